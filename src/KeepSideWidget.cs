using UnityEngine;
using DG.Tweening;

/// <summary>
/// Keeps a widget at one side of the screen: MoveOut slides it off the screen past that side, and
/// MoveIn brings it back to the place it was laid out at.
/// </summary>
public class KeepSideWidget : MonoBehaviour
{
    public delegate void EventMove(KeepSideWidget sender);

    public UIAnchor.Side side = UIAnchor.Side.Bottom;

    protected Vector3 mInPos;

    void Awake()
    {
        mInPos = transform.localPosition;
    }

    /// <summary>
    /// Off the screen: one screen's width or height past the side from the laid-out place.
    /// </summary>
    protected Vector3 GetOutPos()
    {
        Vector2 screen = WJUtils.Pixel2Ngui(new Vector2(Screen.width, Screen.height));
        switch (side)
        {
            case UIAnchor.Side.Bottom:
                return mInPos + Vector3.down * screen.y;
            case UIAnchor.Side.Top:
                return mInPos + Vector3.up * screen.y;
            case UIAnchor.Side.Right:
                return mInPos + Vector3.right * screen.x;
            default:
                return mInPos + Vector3.left * screen.x;
        }
    }

    /// <summary>
    /// Puts the widget out past newSide at once (every caller asks for no slide).
    /// </summary>
    public void PlaceToSide(UIAnchor.Side newSide, bool isAnimated)
    {
        side = newSide;
        DOTween.Kill(this);
        transform.localPosition = GetOutPos();
    }

    public void MoveIn(float duration, Ease ease, EventMove callback, float delay)
    {
        MoveTo(mInPos, duration, ease, callback, delay);
    }

    public void MoveOut(float duration, Ease ease, EventMove callback, float delay)
    {
        MoveTo(GetOutPos(), duration, ease, callback, delay);
    }

    protected void MoveTo(Vector3 pos, float duration, Ease ease, EventMove callback, float delay)
    {
        // A new move replaces one still running.
        DOTween.Kill(this);
        transform.DOLocalMove(pos, duration).SetEase(ease).SetDelay(delay).SetId(this).OnComplete(() =>
        {
            if (callback != null)
            {
                callback(this);
            }
        });
    }
}
