/*
 * Forwards string-based calls, such as animation events, from a root object to the first direct
 * child that has an Animator, and also plays sounds, particles and a callback. Awake caches that
 * Animator, and the methods that use mAnimator depend on it having been found.
 */
using UnityEngine;
using System;

// ルートノードにつけて
public class RootAnimationReceiver : MonoBehaviour
{
    public ED_Void_S eventCallBack;
    protected Animator mAnimator;

    // Use this for initialization
    void Awake ()
    {
        Transform s_Transform = this.gameObject.transform;

        // Iterating a Transform visits only its direct children, in hierarchy order; the first one
        // with an Animator is kept, and mAnimator stays null if none has one.
        foreach (Transform s_SubTransform in s_Transform)
        {
            if(s_SubTransform.gameObject.GetComponent<Animator>() != null)
            {
                mAnimator = s_SubTransform.gameObject.GetComponent<Animator>();
                break;
            }
        }
    }

    // Use this for initialization
    void Start ()
    {}

    // Update is called once per frame
    void Update ()
    {}

    public void PlaySound(string soundKey)
    {
        Common.PlaySoundEffect(soundKey);
    }

    public void PlayChildAnimation(string aniName)
    {
        mAnimator.CrossFade(aniName, 0.1f);
    }

    public void PlayEffect(string name)
    {
        // The argument must be "effectName,objectName"; for example, "Spark,Hand" shows Spark on
        // the object found by the name Hand.
        string[] lStrs = name.Split(',');
        GameObject particleAttachaObj = GameObject.Find(lStrs[1]);
        Common.ShowParticles(lStrs[0], particleAttachaObj, true, true);
    }

    public void TriggerEvent(string name)
    {
        if (eventCallBack != null)
        {
            eventCallBack(name);
        }

    }

    public void Pause()
    {
        // Speed 0 freezes playback, and Resume sets the speed back to 1 rather than to any earlier
        // value.
        mAnimator.speed = 0f;
    }

    public void Resume()
    {
        mAnimator.speed = 1f;
    }

    public void SetPrincessSpringSkeleton(string _isEnable)
    {
        Boolean lIsEnable = Boolean.Parse(_isEnable);
        // The search starts at the Animator's object, so only skeletons under that cached child
        // are switched.
        TORVILOR.SpringSkeleton[] lSpringSkeletons = mAnimator.gameObject.GetComponentsInChildren<TORVILOR.SpringSkeleton>();
        for (int i = 0; i < lSpringSkeletons.Length; i++)
        {
            lSpringSkeletons[i].SetEnable(lIsEnable);
        }
    }
}
