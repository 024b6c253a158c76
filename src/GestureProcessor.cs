using UnityEngine;
using ED;

/// <summary>
/// Turns the fingers on the screen into one- and two-finger gestures; its owner calls Update once
/// a frame. One finger reports its position; two report their middle point and their spread as a
/// share of the screen's width, so a pinch opened by half the screen adds 0.5.
/// </summary>
public class GestureProcessor
{
    public event ED_Void_V2 onSingleTouchBegin;
    public event ED_Void_V2 onSingleMoving;
    public event ED_Void_V2_F onDoubleTouchBegin;
    public event ED_Void_V2_F onDoubleMoving;
    public event ED_Void_V2_F onDoubleTouchEnd;

    protected int mLastCount = 0;
    protected Vector2 mLastPosition;
    protected float mLastDistance;

    public void Update()
    {
        // Only fingers still on the screen count; a third finger is left out.
        int count = 0;
        Touch first = new Touch();
        Touch second = new Touch();
        for (int i = 0; i < Input.touchCount; i++)
        {
            Touch touch = Input.GetTouch(i);
            if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
            {
                continue;
            }
            if (count == 0)
            {
                first = touch;
            }
            else if (count == 1)
            {
                second = touch;
            }
            count = Mathf.Min(count + 1, 2);
        }

        if (count == 2)
        {
            Vector2 center = (first.position + second.position) * 0.5f;
            float distance = (first.position - second.position).magnitude / Screen.width;
            if (mLastCount != 2)
            {
                if (onDoubleTouchBegin != null)
                {
                    onDoubleTouchBegin(center, distance);
                }
            }
            else if (onDoubleMoving != null)
            {
                onDoubleMoving(center, distance);
            }
            mLastPosition = center;
            mLastDistance = distance;
        }
        else
        {
            if (mLastCount == 2 && onDoubleTouchEnd != null)
            {
                onDoubleTouchEnd(mLastPosition, mLastDistance);
            }
            // The finger left over from a pinch starts a new single touch, so nothing jumps.
            if (count == 1)
            {
                if (mLastCount != 1)
                {
                    if (onSingleTouchBegin != null)
                    {
                        onSingleTouchBegin(first.position);
                    }
                }
                else if (first.phase == TouchPhase.Moved && onSingleMoving != null)
                {
                    onSingleMoving(first.position);
                }
            }
        }
        mLastCount = count;
    }
}
