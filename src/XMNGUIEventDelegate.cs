using UnityEngine;

// NGUI eventcomponent
public class XMNGUIEventDelegate : MonoBehaviour
{
    //NGUI vector2 position
    public Vector2 NguiTouchBeginPos { get { return WJUtils.Pixel2Ngui(PixelTouchBeginPos); } }
    public Vector2 NguiLastTouchPos { get { return WJUtils.Pixel2Ngui(PixelLastTouchPos); } }
    public Vector2 NguiOffsetPos { get { return WJUtils.Pixel2Ngui(PixelOffsetPos); } }
    public Vector2 NguiTotalOffsetPos { get { return WJUtils.Pixel2Ngui(PixelTotalOffsetPos); } }

    [HideInInspector]
    public Vector2 PixelTouchBeginPos = Vector2.zero;

    [HideInInspector]
    public Vector2 PixelLastTouchPos = Vector2.zero;

    [HideInInspector]
    public Vector2 PixelOffsetPos = Vector2.zero;

    [HideInInspector]
    public Vector2 PixelTotalOffsetPos = Vector2.zero;

    public float dragMinDistance = 20f;

    protected int mTouchID;

    protected bool mIsDragOut;


    //input press
    public event EventParams OnTouchBegin;

    //input up
    public event EventParams OnTouchEnd;

    //input drag
    public event EventMoving OnMoving;

    //input double click
    public event EventParams OnDoubleTouch;

    //input 1 click
    public event EventParams OnClick;


    void Awake()
    {
        mTouchID = int.MinValue;
    }

    //internal dc
    void OnDoubleClick()
    {
        if (OnDoubleTouch != null)
            OnDoubleTouch(this);
    }

    //internal press
    void OnPress(bool isPressed)
    {
        if (mTouchID == int.MinValue && isPressed)
        {
            mTouchID = UICamera.currentTouchID;

            PixelTouchBeginPos = UICamera.currentTouch.pos;
            PixelLastTouchPos = PixelTouchBeginPos;

            if (OnTouchBegin != null)
                OnTouchBegin(this);

            mIsDragOut = false;
        }
        else if (mTouchID == UICamera.currentTouchID && !isPressed)
        {
            PixelLastTouchPos = UICamera.currentTouch.pos;
            PixelTotalOffsetPos = PixelLastTouchPos - PixelTouchBeginPos;
            PixelOffsetPos = UICamera.currentTouch.delta;

            if (OnTouchEnd != null)
                OnTouchEnd(this);

            if (!mIsDragOut)
                OnNotifyClick();

            mTouchID = int.MinValue;
            mIsDragOut = false;
        }
    }

    //drag
    void OnDrag(Vector2 delta)
    {
        PixelLastTouchPos = UICamera.currentTouch.pos;
        PixelTotalOffsetPos = PixelLastTouchPos - PixelTouchBeginPos;
        PixelOffsetPos = UICamera.currentTouch.delta;

        if (OnMoving != null)
            OnMoving(this, delta);

        if (PixelTotalOffsetPos.magnitude > dragMinDistance)
        {
            mIsDragOut = true;
        }
    }


    //internal click
    protected virtual void OnNotifyClick()
    {
        UIRoot root = NGUITools.FindInParents<UIRoot>(transform.parent);
        if (root != null)
        {
            if (!WJUtils.IsScreenPointHitGameObject(UICamera.currentTouch.pos,gameObject,UICamera.mainCamera,true))
            {
                return;
            }
        }
        else
        {
            if (!WJUtils.IsScreenPointHitGameObject(UICamera.currentTouch.pos, gameObject, Camera.main, true))
            {
                return;
            }
        }

        if (OnClick != null)
            OnClick(this);
    }

    //disable eventdelegate
    public int RemoveEventFocus()
    {
        // Remove current touch input
        UICamera.MouseOrTouch touch = UICamera.currentTouch;

        if (touch == null && mTouchID != int.MinValue)
            touch = UICamera.GetTouch.Invoke(mTouchID, false);

        if (touch != null)
        {
            touch.dragStarted = false;
            touch.pressed = null;
            touch.dragged = null;
            touch.current = null;
        }
        int temp = mTouchID;
        mTouchID = int.MinValue;
        return temp;
    }

    public delegate void EventMoving(XMNGUIEventDelegate sender, Vector2 delta);

    public delegate void EventParams(XMNGUIEventDelegate sender);
}
