/*
 * Runs a paired touch target: two icons, each ringed by a halo that shrinks from scale 3 to 0.9
 * over haloDuration, with a chain-lightning effect joining them. ShowNode places both icons and
 * starts one DOTween sequence per halo. Touching an icon grades it by how close its halo is to
 * scale 1 and reports the grade through onTouchNodeCallback. A halo that finishes untouched
 * reports a miss. mTouchScale holds -1 until its icon is touched, and that is how the timeout
 * callbacks and the second touch know what has already happened. The node destroys itself once
 * both icons are touched or when the second halo's sequence ends, and then raises
 * onTouchNodeDestroy.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class DoubleTouchNode : MonoBehaviour
{
    protected Transform[] mHalo;
    protected GameObject[] mIcon;
    /// <summary>
    /// Halo scale captured when each icon is touched; -1 means not touched yet, and a touched value
    /// is positive because the halo only tweens between 3 and 0.9 while shown.
    /// </summary>
    protected float[] mTouchScale;
    protected GameObject mChainLightning;

    public float haloDuration = 3.5f;
    public float offsetScale = 0.3f;
    public event TouchNodeManager.TouchNodeCallback onTouchNodeCallback;
    public event TouchNodeManager.TouchNodeCallback onTouchNodeDestroy;

    void Awake()
    {
        mHalo = new Transform[2];
        mIcon = new GameObject[2];
        mTouchScale = new float[2];
        for (int i = 0; i < 2; i++)
        {
            // Children must be named Halo_0/Halo_1 and TouchIcon_0/TouchIcon_1, because
            // OnTouchBegin parses the digit back out of the icon's name.
            mHalo[i] = WJUtils.FindGameObjectByName(this.gameObject, "Halo_" + i).transform;
            mIcon[i] = WJUtils.FindGameObjectByName(this.gameObject, "TouchIcon_" + i);

            NGUIEventDelegate event_delegate = mIcon[i].GetComponent<NGUIEventDelegate>();
            event_delegate.OnTouchBegin += OnTouchBegin;

            mTouchScale[i] = -1f;
        }
        mChainLightning = WJUtils.FindGameObjectByName(this.gameObject, "ChainLightning");
        // Starts inactive with zero-scale halos until ShowNode is called.
        HideNode();
    }

    void Start()
    {

    }

    void Update()
    {

    }

    protected void OnTouchBegin(NGUIEventDelegate sender)
    {       
        // Disabling the collider first keeps an icon from reporting more than once.
        sender.gameObject.GetComponent<BoxCollider>().enabled = false;
        string[] splits = sender.name.Split('_');
        // An icon named TouchIcon_1 gives index 1 and sibling 0.
        int to_index = int.Parse(splits[1]);
        int sibling_index = (to_index + 1) % 2;
        mTouchScale[to_index] = mHalo[to_index].localScale.x;
        TouchNodeManager.E_TouchGrade touch_grade = TouchNodeManager.E_TouchGrade.eGood;
        // Worked example: a scale of 1.2 gives an offset of 0.2, and 0.2/0.3/3 ≈ 0.22 is below
        // 0.4, so the touch is Perfect. A scale of 2 gives 1.11, clamped to 1, so the touch is
        // Good. A touch is never graded lower than Good.
        float ratio = JudgeRatio(mTouchScale[to_index], 1f);
        if (ratio < 0.4f)
        {
            touch_grade = TouchNodeManager.E_TouchGrade.ePerfect;
        }
        if (onTouchNodeCallback != null)
        {
            onTouchNodeCallback(mIcon[to_index], touch_grade);
        }
        // The sibling was already touched, so both icons are done and the node removes itself.
        // Destroy only takes effect at the end of the frame, so the lines below still run.
        if (mTouchScale[sibling_index] > 0f)
        {
            DestroyTouchNode();
        }
        // Once either icon is touched, the link between them is hidden.
        mChainLightning.SetActive(false);
        mHalo[to_index].gameObject.SetActive(false);
        mIcon[to_index].gameObject.SetActive(false);
    }

    protected float JudgeRatio(float triggerScale, float referScale)
    {
        float offset = Mathf.Abs(triggerScale - referScale);
        float ratio = offset / offsetScale;
        ratio /= 3;
        ratio = Mathf.Clamp(ratio, 0f, 1f);
        return ratio;
    }

    protected void DestroyTouchNode()
    {
        for (int i = 0; i < 2; i++)
        {
            mHalo[i].DOKill();
        }
        gameObject.SetActive(false);
        GameObject.Destroy(gameObject);
        if (onTouchNodeDestroy != null)
        {
            onTouchNodeDestroy(null, TouchNodeManager.E_TouchGrade.eDestroy);
        }
    }

    /// <summary>
    /// Reports a miss only if icon 0 was never touched; it does not destroy the node, which is left
    /// to icon 1's timeout.
    /// </summary>
    protected void TouchNode0TimeUp()
    {
        if(onTouchNodeCallback != null && mTouchScale[0] < 0f)
        {
            onTouchNodeCallback(mIcon[0], TouchNodeManager.E_TouchGrade.eMiss);
        }
    }

    protected void TouchNode1TimeUp()
    {
        if (onTouchNodeCallback != null && mTouchScale[1] < 0f)
        {
            onTouchNodeCallback(mIcon[1], TouchNodeManager.E_TouchGrade.eMiss);
        }
        // Ends the node whether or not icon 1 was touched, so an untouched icon 0 is not waited on
        // any further.
        DestroyTouchNode();
    }

    public void ShowNode(Vector3 position0, Vector3 position1, int stage)
    {
        string sprite_name = mIcon[0].GetComponent<UISprite>().spriteName;
        // Replaces the suffix after the last underscore with the stage number, e.g. icon_0 with
        // stage 2 becomes icon_2; both icons share the result.
        sprite_name = sprite_name.Remove(sprite_name.LastIndexOf("_") + 1);
        sprite_name += stage;
        mIcon[0].GetComponent<UISprite>().spriteName = sprite_name;
        mIcon[1].GetComponent<UISprite>().spriteName = sprite_name;
        mHalo[0].position = position0;
        mIcon[0].transform.position = position0;
        mHalo[1].position = position1;
        mIcon[1].transform.position = position1;
        for (int i = 0; i < 2; i++)
        {
            // Each halo restarts at scale 3, and any tween still running on it is killed before
            // the new sequence is built.
            mHalo[i].localScale = new Vector3(3, 3, 1);
            mHalo[i].DOKill();
            Sequence sequence = DOTween.Sequence();
            sequence.Append(mHalo[i].DOScale(0.9f, haloDuration).SetEase(Ease.OutCubic));
            if (i == 0)
            {
                sequence.AppendCallback(TouchNode0TimeUp);
            }
            else
            {
                sequence.AppendCallback(TouchNode1TimeUp);
            }
            // Using the halo as the sequence id lets DOKill, DOPause and DOPlay on the halo reach
            // this sequence.
            sequence.SetId(mHalo[i]);
        }

        gameObject.SetActive(true);
        mChainLightning.GetComponent<ChainLightning>().DrawChainLightning();
    }

    public void HideNode()
    {
        gameObject.SetActive(false);
        for (int i = 0; i < 2; i++)
        {
            mHalo[i].localScale = Vector3.zero;
        }
    }

    public void Pause()
    {
        for (int i = 0; i < 2; i++)
        {
            mHalo[i].DOPause();
        }
    }

    public void Resume()
    {
        for (int i = 0; i < 2; i++)
        {
            mHalo[i].DOPlay();
        }
    }
}
