/*
 * Turns swipes on a full-screen NGUI drag layer into left, right and jump events. Init
 * instantiates the layer and hooks its touch callbacks. A touch records its start position and
 * time. While the finger moves within the first half second, the offset is tested for jump, then
 * right, then left. The first match releases the layer's event focus and raises onControllerEvent.
 * In tutorial mode a direction counts only when it equals the one set by
 * SetNewbieTutorialDirection.
 */
using UnityEngine;

public class RaceController : MonoBehaviour
{
    /// <summary>
    /// Compared with offsets in touch screen coordinates. A sideways swipe needs more than 30, and
    /// a jump more than 45.
    /// </summary>
    public float controlValidDistance = 30.0f;

    public enum E_ControllerType
    {
        eNone,
        eRight,
        eLeft,
        eUp,
    }

    public delegate void ControllerEvent(E_ControllerType type);

    public event ControllerEvent onControllerEvent;


    protected DragObject mControlLayer = null;


    protected Vector3 mTouchBeginPos;

    protected float mTouchBeginTime;

    protected E_ControllerType mNewbieTutorialDirection = E_ControllerType.eNone;

    protected bool mIsNewbieTutorial = false;

    public bool isNewbieTutorial
    {
        get { return mIsNewbieTutorial; }
        set { mIsNewbieTutorial= value; }
    }

    void Awake()
    {
    }

    void Start()
    {
    }

    void Update()
    {
    }

    protected bool OnControlLayerTouchBegin(DragObject sender)
    {
        mTouchBeginPos = UICamera.currentTouch.pos;
        mTouchBeginTime = Time.time;
        return false;
    }

    protected bool OnControlLayerMoving(DragObject sender, Vector2 delta)
    {
        Vector2 curMoveOffset = Vector2.zero;

        curMoveOffset.x = UICamera.currentTouch.pos.x - mTouchBeginPos.x;
        curMoveOffset.y = UICamera.currentTouch.pos.y - mTouchBeginPos.y;

        // After 0.5 s no swipe is recognised until the next touch begins. Jump is tested first, so
        // an up-right offset of (40, 50) gives eUp rather than eRight.
        if (Time.time - mTouchBeginTime < 0.5f)
        {
            if (SolverJump(curMoveOffset))
            {
                sender.RemoveEventFocus();

                if (onControllerEvent != null)
                {
                    onControllerEvent(E_ControllerType.eUp);
                }
            }
            else if (SolverRight(curMoveOffset))
            {
                sender.RemoveEventFocus();
                if (onControllerEvent != null)
                {
                    onControllerEvent(E_ControllerType.eRight);
                }
            }
            else if (SolverLeft(curMoveOffset))
            {
                sender.RemoveEventFocus();
                if (onControllerEvent != null)
                {
                    onControllerEvent(E_ControllerType.eLeft);
                }
            }
        }

        return false;
    }

    protected bool OnControlLayerTouchEnd(DragObject sender)
    {
        return false;
    }

    protected bool SolverLeft(Vector2 offset)
    {
        bool bSolverLeft = false;
        // In tutorial mode a leftward swipe is ignored unless left is the expected direction. The
        // right and jump solvers follow the same rule.
        if (mIsNewbieTutorial)
        {
            if (mNewbieTutorialDirection == E_ControllerType.eLeft && offset.x < -controlValidDistance)
            {
                bSolverLeft = true;
            }
        }
        else
        {
            if (offset.x < -controlValidDistance)
            {
                bSolverLeft = true;
            }
        }

        return bSolverLeft;
    }

    protected bool SolverRight(Vector2 offset)
    {
        bool bSolverRight = false;
        if (mIsNewbieTutorial)
        {
            if (mNewbieTutorialDirection == E_ControllerType.eRight && offset.x > controlValidDistance)
            {
                bSolverRight = true;
            }
        }
        else
        {
            if (offset.x > controlValidDistance)
            {
                bSolverRight = true;
            }
        }
        return bSolverRight;
    }

    protected bool SolverJump(Vector2 offset)
    {
        bool bSolverJump = false;
        if (mIsNewbieTutorial)
        {
            // A jump needs 1.5 times the sideways distance, which is 45 by default.
            if (mNewbieTutorialDirection == E_ControllerType.eUp && offset.y > controlValidDistance * 1.5f)
            {
                bSolverJump = true;
            }
        }
        else
        {
            if (offset.y > controlValidDistance * 1.5f)
            {
                bSolverJump = true;
            }
        }
        return bSolverJump;
    }

    /// <summary>
    /// Must run before SetControllerEnable, which dereferences mControlLayer. The new layer is
    /// parented under "UI Root".
    /// </summary>
    public void Init(bool _isNewbieTutorial)
    {
        if (mControlLayer != null)
        {
            Destroy(mControlLayer);
        }

        GameObject uiObj = Resources.Load("UI/Utils/ControlLayer") as GameObject;
        uiObj = NGUITools.AddChild(GameObject.Find("UI Root"), uiObj);
        mControlLayer = uiObj.GetComponent<DragObject>();
        mControlLayer.OnTouchBegin += OnControlLayerTouchBegin;
        mControlLayer.OnMoving += OnControlLayerMoving;
        mControlLayer.OnTouchEnd += OnControlLayerTouchEnd;
        uiObj.name = "ControlLayer";

        mIsNewbieTutorial = _isNewbieTutorial;
    }

    public void SetControllerEnable(bool isEnable)
    {
        // Input is switched by the layer's BoxCollider, so the prefab must have one.
        mControlLayer.GetComponent<BoxCollider>().enabled = isEnable;
    }


    public void SetNewbieTutorialDirection(E_ControllerType direction)
    {
        // eNone in tutorial mode makes every solver fail, so no swipe is accepted.
        mNewbieTutorialDirection = direction;

    }
}
