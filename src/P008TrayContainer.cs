/*
 * Manages a tray of draggable items that slides in from one screen edge, plus an optional hint
 * finger. Awake adds a KeepSideWidget and gives each child of ControlRoot a DragObject whose
 * collider stays off until MoveIn finishes, and whose touch, move and go-back callbacks are passed
 * on through this class's public events. MoveIn and MoveOut slide the tray over 0.5 s and switch
 * the colliders. SetFingerTipEnable uses a FingerTipWithAnimator on the finger if there is one,
 * and otherwise runs a looping DOTween path toward mTargetFingerPosObj.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
public class P008TrayContainer:MonoBehaviour
{
    public UIAnchor.Side side = UIAnchor.Side.Right;
    public GameObject mControlRoot;
    public GameObject mBgRoot;
	public bool mIsFinish;
    public GameObject mTargetFingerPosObj;

    /// <summary>
    /// Added at runtime in Awake and set to the side chosen in the inspector, so the side must be
    /// set before Awake runs.
    /// </summary>
    private KeepSideWidget mSideWidget;
    private List<GameObject> mControlItems;
    private GameObject mFinger;
    private FingerTipWithAnimator mFingerTip;
    /// <summary>
    /// Where the hint finger returns after each pass of the fallback animation and when the hint is
    /// turned off.
    /// </summary>
    private Vector3 mFingerOriginPos = Vector3.zero;
    void Awake()
    {
        mControlRoot = WJUtils.FindGameObjectByName(this.gameObject, "ControlRoot");
        mBgRoot = WJUtils.FindGameObjectByName(this.gameObject, "BgRoot");
		mIsFinish = false;

        mSideWidget = this.gameObject.AddComponent<KeepSideWidget>();
        mSideWidget.side = side;
        mSideWidget.PlaceToSide(side, false);

        mControlItems = new List<GameObject>();
        // Only direct children of ControlRoot become drag items; deeper descendants are left
        // alone.
        foreach (Transform child in mControlRoot.transform)
        {
            mControlItems.Add(child.gameObject);
            DragObject dragObj = child.gameObject.AddComponent<DragObject>();
            // Assumes each child already has a Collider. It stays off so nothing can be dragged
            // before MoveIn completes.
            dragObj.GetComponent<Collider>().enabled = false;
            dragObj.IsSmoothMove = true;
            dragObj.NoTouchEffect = true;
            dragObj.OnTouchBegin += OnTrayContainerTouchBegin;
            dragObj.OnTouchEnd += OnTrayContainerTouchEnd;
            dragObj.OnMoving += OnTrayContainerMoving;
            dragObj.OnGoBack += OnTrayContainerGoback;
        }

        mFinger = WJUtils.FindGameObjectByNameInAllChildren(mBgRoot, "finger");
        if (mFinger)
        {
            mFingerOriginPos = mFinger.transform.position;
            mFingerTip = mFinger.GetComponent<FingerTipWithAnimator>();
            // A finger without FingerTipWithAnimator starts hidden and is later driven by the
            // tween in SetFingerTipEnable.
            if(mFingerTip == null)
            {
                mFinger.SetActive(false);
            }
        }
    }
    public event DragObject.EventTouchBegin OnTouchBegin;
    /// <summary>
    /// Passes the DragObject callback on to subscribers and returns their result; with no
    /// subscriber it returns false.
    /// </summary>
    protected bool OnTrayContainerTouchBegin(DragObject sender)
    {
        if (OnTouchBegin != null)
        {
            return OnTouchBegin(sender);
        }
        return false;
    }
    public event DragObject.EventTouchEnd OnTouchEnd;
    protected bool OnTrayContainerTouchEnd(DragObject sender)
    {
        if (OnTouchEnd != null)
        {
            return OnTouchEnd(sender);
        }
        return false;
    }
    public event DragObject.EventMoving OnMoving;
    protected bool OnTrayContainerMoving(DragObject sender, Vector2 delta)
    {
        if (OnMoving != null)
        {
            return OnMoving(sender, delta);
        }
        return false;
    }
    public event DragObject.EventGoBack OnGoBack;
    protected bool OnTrayContainerGoback(DragObject sender)
    {
        if (OnGoBack != null)
        {
            return OnGoBack(sender);
        }
        return false;
    }
    public void SetColliderEnable(bool isEnable)
    {
        // Children without a DragObject are skipped.
        foreach(Transform child in mControlRoot.transform)
        {
            DragObject dragObj = child.gameObject.GetComponent<DragObject>();
            if(dragObj != null)
            {
                dragObj.GetComponent<Collider>().enabled = isEnable;
            }
        }
    }
    public void MoveIn(ED_Void callback = null, float delay = 0.0f)
    {
        // Colliders come on only in the completion callback, so items cannot be grabbed while the
        // tray is still sliding in.
        mSideWidget.MoveIn(0.5f, Ease.InOutBack, (KeepSideWidget sender) =>
        {
            SetColliderEnable(true);
            if (callback != null)
                callback();
        }, delay);
    }

    public void MoveOut(ED_Void callback = null, float delay = 0.0f)
    {
        // Colliders are switched off before the slide starts, so nothing can be picked up during
        // the exit.
        SetColliderEnable(false);
        mSideWidget.MoveOut(0.5f, Ease.InOutBack, (KeepSideWidget sender) =>
        {
            if (callback != null)
                callback();
        }, delay);
    }

    /// <summary>
    /// intervaltime is only used by the fallback tween, as the pause before the first pass in each
    /// loop.
    /// </summary>
    public void SetFingerTipEnable(bool isEnable, float intervaltime = 5.0f)
    {
        if(mFingerTip)
        {
            mFingerTip.EnableTip = isEnable;
        }
        else if (mFinger)
        {
            if (isEnable)
            {
                // The Animator is switched off before the tween takes over the finger's position.
                mFinger.GetComponent<Animator>().enabled = false;
                mFinger.SetActive(false);

                Vector3 pos = Vector3.zero;               
                mFingerOriginPos = mFinger.transform.position;

                // Maps the target from the main camera into the UI camera's space by going through
                // screen coordinates, then keeps the finger's own z.
                pos = Camera.main.WorldToScreenPoint(mTargetFingerPosObj.transform.position);
                pos = UICamera.mainCamera.ScreenToWorldPoint(pos);
                pos.z = mFingerOriginPos.z;

                // Kills any earlier sequence tagged with this finger, so calling this twice does
                // not leave two loops running.
                DOTween.Kill(mFinger, false);

                var doTweenSequence = DOTween.Sequence();
                doTweenSequence
                       .AppendInterval(intervaltime)
                       .AppendCallback(() =>
                       {
                           mFinger.SetActive(true);
                           // The start point is read again when the finger appears, and each pass
                           // resets the finger to that point.
                           mFingerOriginPos = mFinger.transform.position;
                       })
                        .Append(mFinger.transform.DOMove(pos, 2.5f)).SetEase(Ease.InOutSine)
                        .AppendCallback(() =>
                        {
                            mFinger.SetActive(false);
                            mFinger.transform.position = mFingerOriginPos;
                        })
                        .AppendInterval(0.3f)
                        .AppendCallback(() =>
                        {
                            mFinger.SetActive(true);
                        })
                        .Append(mFinger.transform.DOMove(pos, 2.5f)).SetEase(Ease.InOutSine)
                        .AppendCallback(() =>
                        {
                            mFinger.SetActive(false);
                            mFinger.transform.position = mFingerOriginPos;
                        })
                        .AppendInterval(0.3f)
                        .AppendCallback(() =>
                        {
                            mFinger.SetActive(true);
                        })
                        .Append(mFinger.transform.DOMove(pos, 2.5f)).SetEase(Ease.InOutSine)
                        .AppendCallback(() =>
                        {
                            mFinger.SetActive(false);
                            mFinger.transform.position = mFingerOriginPos;
                        })
                        .AppendInterval(0.3f)
                        .SetLoops(-1)
                        .SetId(mFinger);
            }
            else
            {
                mFinger.SetActive(false);
                DOTween.Kill(mFinger, false);
                mFinger.transform.position = mFingerOriginPos;
            }
        }
    }
}
