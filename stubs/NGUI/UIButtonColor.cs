// Replacement of NGUI's UIButtonColor for this project, written from the game's calls: a button's
// state. A disabled button tints the widget on its object with disabledColor; the other states show
// the widget's own colour, taken when the button wakes.
using UnityEngine;

public class UIButtonColor : MonoBehaviour
{
    public enum State { Normal, Hover, Pressed, Disabled }

    public Color disabledColor = Color.gray;

    [SerializeField] protected State mState = State.Normal;
    [SerializeField] protected Color mDefaultColor = Color.white;

    protected virtual void Awake()
    {
        UIWidget widget = GetComponent<UIWidget>();
        if (widget != null)
            mDefaultColor = widget.color;
    }

    /// <summary>Enters the state and tints the widget at once (nothing is animated here).</summary>
    public virtual void SetState(State state, bool instant)
    {
        mState = state;
        UIWidget widget = GetComponent<UIWidget>();
        if (widget == null)
            return;
        widget.color = state == State.Disabled ? disabledColor : mDefaultColor;
    }
}
