/*
 * Runs a single touch target whose halo shrinks from scale 3 to 0.9 over haloDuration. ShowNode
 * sets the icon sprite for the stage, positions the node and starts a DOTween sequence. Touching
 * the icon grades it Good or Perfect by how near the halo is to scale 1, and a sequence that ends
 * untouched reports a miss. Either way, the node then destroys itself and raises
 * onTouchNodeDestroy with a null object and eDestroy.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class SingleTouchNode : MonoBehaviour
{
    protected Transform mHalo;
    protected GameObject mIcon;

    public float haloDuration = 3.5f;
    public float offsetScale = 0.3f;
    public event TouchNodeManager.TouchNodeCallback onTouchNodeCallback;
    public event TouchNodeManager.TouchNodeCallback onTouchNodeDestroy;

    void Awake()
    {
        mHalo = WJUtils.FindGameObjectByName(gameObject, "Halo").transform;
        mIcon = WJUtils.FindGameObjectByName(gameObject, "TouchIcon");
        NGUIEventDelegate event_delegate = mIcon.GetComponent<NGUIEventDelegate>();
        event_delegate.OnTouchBegin += OnTouchBegin;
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
        TouchNodeManager.E_TouchGrade touch_grade = TouchNodeManager.E_TouchGrade.eGood;
        // Same grading as the paired node: Perfect while the halo scale is within 0.36 of 1 (e.g.
        // 1.2 gives a ratio of 0.22), otherwise Good.
        float ratio = JudgeRatio(mHalo.localScale.x, 1f);
        if (ratio < 0.4f)
        {
            touch_grade = TouchNodeManager.E_TouchGrade.ePerfect;
        }
        if (onTouchNodeCallback != null)
        {
            onTouchNodeCallback(mIcon, touch_grade);
        }

        // The grade is reported before the collider is disabled and the node destroyed, so
        // listeners receive it ahead of the eDestroy notification.
        sender.gameObject.GetComponent<BoxCollider>().enabled = false;
        DestroyTouchNode();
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
        // Killing the tween keeps the timeout callback from firing after a touch.
        mHalo.DOKill();
        gameObject.SetActive(false);
        GameObject.Destroy(gameObject);
        if (onTouchNodeDestroy != null)
        {
            onTouchNodeDestroy(null, TouchNodeManager.E_TouchGrade.eDestroy);
        }
    }

    public void ShowNode(Vector3 position, int stage)
    {
        string sprite_name = mIcon.GetComponent<UISprite>().spriteName;
        // If the name has no underscore, LastIndexOf returns -1, so the whole name is dropped and
        // only the stage number remains.
        sprite_name = sprite_name.Remove(sprite_name.LastIndexOf("_") + 1);
        sprite_name += stage;
        mIcon.GetComponent<UISprite>().spriteName = sprite_name;
        gameObject.SetActive(true);
        transform.position = position;
        mHalo.localScale = new Vector3(3, 3, 1);
        mHalo.DOKill();
        Sequence sequence = DOTween.Sequence();
        sequence.Append(mHalo.DOScale(0.9f, haloDuration).SetEase(Ease.OutCubic));
        sequence.AppendCallback(delegate ()
        {
            if (onTouchNodeCallback != null)
            {
                onTouchNodeCallback(mIcon, TouchNodeManager.E_TouchGrade.eMiss);
            }
            DestroyTouchNode();
        });
        // Using the halo as the id lets DOKill, DOPause and DOPlay on mHalo reach this sequence.
        sequence.SetId(mHalo);
    }

    public void HideNode()
    {
        gameObject.SetActive(false);
        mHalo.localScale = Vector3.zero;
    }

    public void Pause()
    {
        mHalo.DOPause();
    }

    public void Resume()
    {
        mHalo.DOPlay();
    }
}
