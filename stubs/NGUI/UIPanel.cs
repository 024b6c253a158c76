// Replacement of NGUI's UIPanel for this project, written from the game's calls: the group that its
// child widgets belong to, with a depth that puts all of them above or below other panels (UICamera
// compares it before the widget's own depth), an alpha, and a clip region of width x height seen
// through clipOffset (a scroll view moves it against its own movement).
using UnityEngine;

public class UIPanel : MonoBehaviour
{
    public int depth;
    public Vector2 clipOffset;
    public float width;
    public float height;

    [SerializeField] private float mAlpha = 1f;

    public float alpha
    {
        get { return mAlpha; }
        set { mAlpha = Mathf.Clamp01(value); }
    }
}
