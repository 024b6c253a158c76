using UnityEngine;
using DG.Tweening;

/// <summary>
/// The studio's touch component. NGUI's OnPress and OnDrag messages on this object's collider
/// become OnTouchBegin, OnMoveBegin, OnMoving and OnTouchEnd, a release close to the press point
/// also gives OnClick, and OnGoBack follows once the object is back at StartPos. A handler returns
/// true when it has handled the event, which skips the default that follows it: the touch effect
/// after OnTouchBegin, following the finger after OnMoving, going back after OnTouchEnd.
/// </summary>
public class DragObject : MonoBehaviour
{
    public delegate bool EventTouchBegin(DragObject sender);
    public delegate bool EventTouchEnd(DragObject sender);
    public delegate bool EventMoveBegin(DragObject sender);
    public delegate bool EventMoving(DragObject sender, Vector2 delta);
    public delegate bool EventGoBack(DragObject sender);
    public delegate bool EventClick(DragObject sender);

    public event EventTouchBegin OnTouchBegin;
    public event EventTouchEnd OnTouchEnd;
    public event EventMoveBegin OnMoveBegin;
    public event EventMoving OnMoving;
    public event EventGoBack OnGoBack;
    public event EventClick OnClick;

    // Free for the owner, e.g. the reward a box stands for.
    public int Tag;

    public bool CanDragMove = true;
    // The object eases after the finger instead of sticking to it.
    public bool IsSmoothMove = false;

    // While pressed the object is lifted, tilted and grown by these (scale as a share of its own).
    public bool NoTouchEffect = false;
    public Vector3 TouchEffectPositionBy = new Vector3(0f, 10f, 0f);
    public Vector3 TouchEffectRotationBy = new Vector3(0f, 0f, 5f);
    public Vector3 TouchEffectScaleBy = Vector3.one * 0.1f;

    // Where GoBack returns to, in the parent's space; taken when the component is added.
    [HideInInspector]
    public Vector3 StartPos;
    [HideInInspector]
    public Quaternion StartRotation;

    // A release farther than this from the press point (pixels) is no click.
    protected const float ClickMaxDistance = 20f;
    protected const float SmoothMoveSpeed = 15f;
    protected const float GoBackDuration = 0.3f;
    protected const int NoTouch = int.MinValue;

    protected int mTouchID = NoTouch;
    protected Vector2 mTouchBeginPos;
    protected bool mIsMoved;
    protected bool mIsDragOut;
    protected bool mHasTouchEffect;
    protected Vector3 mRealPos;
    protected Vector3 mStartScale;

    void Awake()
    {
        StartPos = transform.localPosition;
        StartRotation = transform.localRotation;
        mStartScale = transform.localScale;
        mRealPos = StartPos;
    }

    void Update()
    {
        if (IsSmoothMove && mTouchID != NoTouch)
        {
            transform.localPosition = Vector3.Lerp(transform.localPosition, mRealPos, Mathf.Min(1f, Time.deltaTime * SmoothMoveSpeed));
        }
    }

    void OnPress(bool isPressed)
    {
        if (isPressed && mTouchID == NoTouch)
        {
            mTouchID = UICamera.currentTouchID;
            mTouchBeginPos = UICamera.currentTouch.pos;
            mIsMoved = false;
            mIsDragOut = false;
            // A grab stops a running go-back where it is.
            DOTween.Kill(this);
            mRealPos = transform.localPosition;

            bool handled = OnTouchBegin != null && OnTouchBegin(this);
            // The handler may have dropped the touch already.
            if (!handled && !NoTouchEffect && mTouchID != NoTouch)
            {
                SetTouchEffect(true);
            }
        }
        else if (!isPressed && mTouchID == UICamera.currentTouchID)
        {
            mTouchID = NoTouch;
            SetTouchEffect(false);

            bool handled = OnTouchEnd != null && OnTouchEnd(this);
            if (!mIsDragOut && OnClick != null)
            {
                OnClick(this);
            }
            if (!handled && CanDragMove && mIsMoved)
            {
                GoBack(true);
            }
        }
    }

    void OnDrag(Vector2 delta)
    {
        if (mTouchID != UICamera.currentTouchID)
        {
            return;
        }

        if ((UICamera.currentTouch.pos - mTouchBeginPos).magnitude > ClickMaxDistance)
        {
            mIsDragOut = true;
        }
        if (!mIsMoved)
        {
            mIsMoved = true;
            if (OnMoveBegin != null)
            {
                OnMoveBegin(this);
            }
        }

        bool handled = mTouchID != NoTouch && OnMoving != null && OnMoving(this, delta);
        if (!handled && CanDragMove && mTouchID != NoTouch)
        {
            FollowTouch(delta);
        }
    }

    /// <summary>
    /// Moves the object by the finger's move, taken through the camera that sees it onto the plane
    /// the object lies in.
    /// </summary>
    protected void FollowTouch(Vector2 delta)
    {
        Camera cam = NGUITools.FindInParents<UIRoot>(gameObject) != null ? UICamera.mainCamera : Camera.main;
        Vector2 pos = UICamera.currentTouch.pos;
        float depth = cam.WorldToScreenPoint(transform.position).z;
        Vector3 now = cam.ScreenToWorldPoint(new Vector3(pos.x, pos.y, depth));
        Vector3 last = cam.ScreenToWorldPoint(new Vector3(pos.x - delta.x, pos.y - delta.y, depth));
        if (transform.parent != null)
        {
            now = transform.parent.InverseTransformPoint(now);
            last = transform.parent.InverseTransformPoint(last);
        }
        SetRealPos(mRealPos + now - last);
    }

    /// <summary>
    /// The position the object is moving to, in the parent's space; with IsSmoothMove the object
    /// itself lags behind it.
    /// </summary>
    public Vector3 GetRealPos()
    {
        return mRealPos;
    }

    public void SetRealPos(Vector3 pos)
    {
        mRealPos = pos;
        if (!IsSmoothMove)
        {
            transform.localPosition = pos;
        }
    }

    protected void SetTouchEffect(bool isOn)
    {
        if (mHasTouchEffect == isOn)
        {
            return;
        }
        mHasTouchEffect = isOn;

        float sign = isOn ? 1f : -1f;
        SetRealPos(mRealPos + TouchEffectPositionBy * sign);
        transform.localRotation = isOn ? StartRotation * Quaternion.Euler(TouchEffectRotationBy) : StartRotation;
        transform.localScale = isOn ? mStartScale + Vector3.Scale(mStartScale, TouchEffectScaleBy) : mStartScale;
    }

    /// <summary>
    /// Ends the touch: the object hears nothing more of it, and NGUI sends it nowhere else.
    /// </summary>
    public void RemoveEventFocus()
    {
        if (mTouchID == NoTouch)
        {
            return;
        }
        UICamera.MouseOrTouch touch = UICamera.GetTouch.Invoke(mTouchID, false);
        if (touch != null)
        {
            touch.dragStarted = false;
            touch.pressed = null;
            touch.dragged = null;
            touch.current = null;
        }
        mTouchID = NoTouch;
        SetTouchEffect(false);
    }

    /// <summary>
    /// Ends the touch and returns the object to StartPos and StartRotation, over a short move when
    /// isAnimated; OnGoBack follows on arrival.
    /// </summary>
    public void GoBack(bool isAnimated)
    {
        RemoveEventFocus();
        DOTween.Kill(this);
        mRealPos = StartPos;

        if (isAnimated)
        {
            transform.DOLocalRotateQuaternion(StartRotation, GoBackDuration).SetId(this);
            transform.DOLocalMove(StartPos, GoBackDuration).SetEase(Ease.OutSine).SetId(this).OnComplete(NotifyGoBack);
        }
        else
        {
            transform.localPosition = StartPos;
            transform.localRotation = StartRotation;
            NotifyGoBack();
        }
    }

    protected void NotifyGoBack()
    {
        if (OnGoBack != null)
        {
            OnGoBack(this);
        }
    }
}
