// Replacement of NGUI's UIScrollView for this project, written from the game's calls: a panel whose
// content (its child widgets) scrolls along its movement. Scrolling moves the scroll view's own
// object and shifts its panel's clipOffset the other way, so the clip region stays on screen.
// Pressed by a touch, it follows that touch along its movement until Press(false), the touch ends
// or its focus is removed; ResetPosition brings it back to where it first stood.
using UnityEngine;

[RequireComponent(typeof(UIPanel))]
public class UIScrollView : MonoBehaviour
{
    public enum Movement { Horizontal, Vertical }

    public Movement movement = Movement.Horizontal;

    private UIPanel mPanel;
    private bool mHasStart;
    private Vector3 mStartPosition;
    private Vector2 mStartClipOffset;
    private int mTouchID = -1;
    private Vector2 mLastTouchPos;

    public UIPanel panel
    {
        get
        {
            if (mPanel == null)
                mPanel = GetComponent<UIPanel>();
            return mPanel;
        }
    }

    /// <summary>The box around the child widgets, in the scroll view's own space.</summary>
    public Bounds bounds
    {
        get
        {
            Bounds b = new Bounds();
            bool any = false;
            foreach (UIWidget w in GetComponentsInChildren<UIWidget>())
            {
                Vector2 p = w.pivotOffset;
                Vector3 min = new Vector3(-p.x * w.width, -p.y * w.height, 0f);
                Vector3 max = min + new Vector3(w.width, w.height, 0f);
                foreach (Vector3 corner in new[] { min, max, new Vector3(min.x, max.y, 0f), new Vector3(max.x, min.y, 0f) })
                {
                    Vector3 local = transform.InverseTransformPoint(w.transform.TransformPoint(corner));
                    if (!any)
                        b = new Bounds(local, Vector3.zero);
                    else
                        b.Encapsulate(local);
                    any = true;
                }
            }
            return b;
        }
    }

    void Start()
    {
        KeepStart();
    }

    private void KeepStart()
    {
        if (mHasStart)
            return;
        mHasStart = true;
        mStartPosition = transform.localPosition;
        mStartClipOffset = panel.clipOffset;
    }

    public void ResetPosition()
    {
        KeepStart();
        transform.localPosition = mStartPosition;
        panel.clipOffset = mStartClipOffset;
    }

    /// <summary>Scrolls the content by this much of its parent's space.</summary>
    public void MoveRelative(Vector3 relative)
    {
        KeepStart();
        transform.localPosition += relative;
        Vector2 clip = panel.clipOffset;
        clip.x -= relative.x;
        clip.y -= relative.y;
        panel.clipOffset = clip;
    }

    /// <summary>Starts following the current touch, or stops following it.</summary>
    public void Press(bool pressed)
    {
        mTouchID = pressed && UICamera.currentTouch != null ? UICamera.currentTouchID : -1;
        if (mTouchID != -1)
            mLastTouchPos = UICamera.currentTouch.pos;
    }

    /// <summary>Follows the pressing touch's move since the last frame until nothing holds the touch.</summary>
    void LateUpdate()
    {
        if (mTouchID == -1)
            return;
        UICamera.MouseOrTouch touch = UICamera.GetTouch(mTouchID, false);
        Camera cam = UICamera.mainCamera;
        if (touch == null || touch.pressed == null || cam == null)
        {
            mTouchID = -1;
            return;
        }
        Vector2 from = mLastTouchPos;
        mLastTouchPos = touch.pos;
        float z = cam.WorldToScreenPoint(transform.position).z;
        Vector3 now = cam.ScreenToWorldPoint(new Vector3(touch.pos.x, touch.pos.y, z));
        Vector3 before = cam.ScreenToWorldPoint(new Vector3(from.x, from.y, z));
        Transform parent = transform.parent;
        Vector3 move = parent != null ? parent.InverseTransformPoint(now) - parent.InverseTransformPoint(before) : now - before;
        if (movement == Movement.Horizontal)
            move.y = 0f;
        else if (movement == Movement.Vertical)
            move.x = 0f;
        move.z = 0f;
        if (move != Vector3.zero)
            MoveRelative(move);
    }
}
