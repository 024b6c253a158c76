// Replacement of NGUI's UIAnchor for this project, written from the game's calls: it puts its object
// on a side or corner of the screen, moved by pixelOffset screen pixels, as seen through the UI
// camera (UICamera.mainCamera). It places the object on its next update and then disables itself,
// so the game enables it again after changing the side or the offset.
using UnityEngine;

public class UIAnchor : MonoBehaviour
{
    public enum Side { BottomLeft, TopLeft, Top, TopRight, Right, BottomRight, Bottom, Center }

    public Side side = Side.Center;
    public Vector2 pixelOffset = Vector2.zero;

    void Update()
    {
        Camera cam = UICamera.mainCamera;
        if (cam == null)
            return;
        Vector2 view = Viewport(side);
        Vector3 screen = new Vector3(view.x * Screen.width + pixelOffset.x, view.y * Screen.height + pixelOffset.y,
            cam.WorldToScreenPoint(transform.position).z);
        transform.position = cam.ScreenToWorldPoint(screen);
        enabled = false;
    }

    /// <summary>The side's point on the screen, from (0, 0) bottom left to (1, 1) top right.</summary>
    private static Vector2 Viewport(Side side)
    {
        switch (side)
        {
            case Side.BottomLeft: return new Vector2(0f, 0f);
            case Side.TopLeft: return new Vector2(0f, 1f);
            case Side.Top: return new Vector2(0.5f, 1f);
            case Side.TopRight: return new Vector2(1f, 1f);
            case Side.Right: return new Vector2(1f, 0.5f);
            case Side.BottomRight: return new Vector2(1f, 0f);
            case Side.Bottom: return new Vector2(0.5f, 0f);
            default: return new Vector2(0.5f, 0.5f);
        }
    }
}
