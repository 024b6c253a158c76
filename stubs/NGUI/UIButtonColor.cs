// Replacement of NGUI's UIButtonColor for this project, written from the game's calls: the state a
// button is in (UIButton shows the sprite named for it).
using UnityEngine;

public class UIButtonColor : MonoBehaviour
{
    public enum State { Normal, Hover, Pressed, Disabled }

    [SerializeField] protected State mState = State.Normal;

    /// <summary>Enters the state at once (nothing is animated here).</summary>
    public virtual void SetState(State state, bool instant)
    {
        mState = state;
    }
}
