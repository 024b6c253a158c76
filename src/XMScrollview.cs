using UnityEngine;

/// <summary>
/// Sideways scroll view of a scene, driven by NGUI's OnPress and OnDrag messages on its collider.
/// A drag moves the pull point, the place its content (the first child) is pulled to; while
/// springEnable the content eases there every frame, and back inside minX..maxX once the finger
/// is up. Something else may move the content while springEnable is off; ResetPullPoint then
/// takes the content's place as the new pull point.
/// </summary>
public class XMScrollview : MonoBehaviour
{
    public bool springEnable = true;
    // Limits of the content's local x.
    public float minX = -17f;
    public float maxX = 17f;

    protected const float SpringStrength = 8f;

    protected Transform mContent;
    protected Vector3 mPullPoint;

    void Awake()
    {
        mContent = transform.GetChild(0);
        mPullPoint = mContent.localPosition;
    }

    void Update()
    {
        if (springEnable)
        {
            mContent.localPosition = Vector3.Lerp(mContent.localPosition, mPullPoint, Mathf.Min(1f, Time.deltaTime * SpringStrength));
        }
    }

    void OnPress(bool isPressed)
    {
        if (!isPressed)
        {
            mPullPoint.x = Mathf.Clamp(mPullPoint.x, minX, maxX);
        }
    }

    /// <summary>
    /// The finger's move, taken through the camera onto the content's plane; past a limit the
    /// content follows at half the pace.
    /// </summary>
    void OnDrag(Vector2 delta)
    {
        Camera cam = Camera.main;
        Vector2 pos = UICamera.currentTouch.pos;
        float depth = cam.WorldToScreenPoint(mContent.position).z;
        Vector3 now = transform.InverseTransformPoint(cam.ScreenToWorldPoint(new Vector3(pos.x, pos.y, depth)));
        Vector3 last = transform.InverseTransformPoint(cam.ScreenToWorldPoint(new Vector3(pos.x - delta.x, pos.y - delta.y, depth)));
        float moveX = now.x - last.x;
        if (mPullPoint.x < minX || mPullPoint.x > maxX)
        {
            moveX *= 0.5f;
        }
        mPullPoint.x += moveX;
    }

    public void ResetPullPoint()
    {
        mPullPoint = mContent.localPosition;
    }
}
