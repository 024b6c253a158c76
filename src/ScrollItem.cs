using UnityEngine;

/// <summary>
/// One item of a scroll list, made from a ScrollItemTemplate row. Its icon carries a DragObject: a
/// tap gives OnClick, a move along the list scrolls the list (the list is pressed with it), and a move across it past the drag
/// value pulls the icon out (OnDragOut, then OnMoving with the icon's place). On release OnMoveEnd
/// is asked about the drop, and the icon goes back into the list (OnReturnBack): at once when the
/// drop was taken, else flying.
/// </summary>
public class ScrollItem : MonoBehaviour
{
    public enum State
    {
        Normal,
        New,
        Selected,
        GetFree,
        Locked,
        LevelLimit,
        Costed,
    }

    public delegate void EventNormal(ScrollItem sender);
    public delegate void EventMoving(ScrollItem sender, Vector3 collisionPos);
    public delegate bool EventCollision(ScrollItem sender, Vector3 collisionPos);

    public event EventNormal OnTouchBegin;
    public event EventNormal OnTouchEnd;
    public event EventNormal OnClick;
    public event EventNormal OnDragOut;
    public event EventMoving OnMoving;
    public event EventCollision OnMoveEnd;
    public event EventNormal OnReturnBack;

    public ScrollItemTemplate Template;
    public UISprite mIcon;
    public int index;
    // NGUI units: a move along the list past moveMinDistance scrolls it; a move across it past
    // dragValue (x for a vertical list, y for a horizontal one) pulls the icon out.
    public float moveMinDistance = 10f;
    public Vector2 dragValue = Vector2.zero;
    public bool canMultipleChoice;
    // While set, taps and pulls are ignored, e.g. while this item's reward video plays.
    public bool isLockState;

    protected State mCurState = State.Normal;
    protected UIScrollView mScrollView;
    protected Vector2 mTouchBeginPos;
    protected bool mIsScrolling;
    protected bool mIsDragOut;

    public string key { get { return Template.key; } }

    public string GetFreeKey { get { return Template.key; } }

    /// <summary>
    /// Each state but Normal has a mark, the item's child of the same name, shown only in that
    /// state.
    /// </summary>
    public State CurState
    {
        get { return mCurState; }
        set
        {
            mCurState = value;
            foreach (State state in System.Enum.GetValues(typeof(State)))
            {
                Transform mark = transform.Find(state.ToString());
                if (mark != null)
                {
                    mark.gameObject.SetActive(state == value);
                }
            }
        }
    }

    public static ScrollItem Generate(string prefabPath, string itemKey, Transform parent, Vector3 localPos, Vector2 dragValue)
    {
        GameObject newItem = WJUtils.InstantiatePrefab(prefabPath, parent.gameObject);
        newItem.transform.localPosition = localPos;
        ScrollItem ret = newItem.AddComponent<ScrollItem>();
        ret.Template = ScrollItemTemplate.Tem(itemKey);
        ret.canMultipleChoice = ret.Template.CanMultipleChoice;
        ret.dragValue = dragValue;
        return ret;
    }

    void Awake()
    {
        mIcon = WJUtils.FindComponent<UISprite>(gameObject, "Icon");
        DragObject drag = mIcon.gameObject.AddComponent<DragObject>();
        // The icon only follows the finger once it is pulled out.
        drag.CanDragMove = false;
        drag.NoTouchEffect = true;
        drag.OnTouchBegin += OnIconTouchBegin;
        drag.OnMoving += OnIconMoving;
        drag.OnTouchEnd += OnIconTouchEnd;
        drag.OnClick += OnIconClick;
        drag.OnGoBack += OnIconGoBack;
    }

    void Start()
    {
        // Template is set by Generate after Awake.
        mIcon.spriteName = Template.Icon;
        CurState = mCurState;
    }

    protected bool OnIconTouchBegin(DragObject sender)
    {
        mTouchBeginPos = UICamera.currentTouch.pos;
        mIsScrolling = false;
        mIsDragOut = false;
        mScrollView = NGUITools.FindInParents<UIScrollView>(gameObject);
        mScrollView.Press(true);
        if (OnTouchBegin != null)
        {
            OnTouchBegin(this);
        }
        return false;
    }

    protected bool OnIconMoving(DragObject sender, Vector2 delta)
    {
        if (!mIsScrolling && !mIsDragOut)
        {
            bool isHorizontal = mScrollView.movement == UIScrollView.Movement.Horizontal;
            Vector2 offset = WJUtils.Pixel2Ngui(UICamera.currentTouch.pos - mTouchBeginPos);
            float across = Mathf.Abs(isHorizontal ? offset.y : offset.x);
            float along = Mathf.Abs(isHorizontal ? offset.x : offset.y);
            if (Template.CanDrag && !isLockState && across > (isHorizontal ? dragValue.y : dragValue.x))
            {
                mIsDragOut = true;
                mScrollView.Press(false);
                sender.CanDragMove = true;
                if (!string.IsNullOrEmpty(Template.IconDrag))
                {
                    mIcon.spriteName = Template.IconDrag;
                }
                if (OnDragOut != null)
                {
                    OnDragOut(this);
                }
            }
            else if (along > moveMinDistance)
            {
                mIsScrolling = true;
            }
        }

        // The pressed scroll view follows the finger by itself.
        if (mIsScrolling)
        {
            return true;
        }
        if (mIsDragOut && OnMoving != null)
        {
            OnMoving(this, mIcon.transform.position);
        }
        return false;
    }

    protected bool OnIconTouchEnd(DragObject sender)
    {
        if (!mIsDragOut)
        {
            mScrollView.Press(false);
        }
        if (OnTouchEnd != null)
        {
            OnTouchEnd(this);
        }
        if (mIsDragOut && OnMoveEnd != null && OnMoveEnd(this, mIcon.transform.position))
        {
            sender.GoBack(false);
            return true;
        }
        // A pulled-out icon flies back; one that stayed in the list has nowhere to go.
        return !mIsDragOut;
    }

    protected bool OnIconClick(DragObject sender)
    {
        if (!isLockState && OnClick != null)
        {
            OnClick(this);
        }
        return false;
    }

    protected bool OnIconGoBack(DragObject sender)
    {
        sender.CanDragMove = false;
        mIsDragOut = false;
        mIcon.spriteName = Template.Icon;
        if (OnReturnBack != null)
        {
            OnReturnBack(this);
        }
        return false;
    }
}
