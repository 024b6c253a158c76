// Replacement of NGUI's UITweener for this project, written from the game's tweens (TweenPosition,
// TweenScale): while enabled it moves from its start to its end over duration seconds of game time,
// once, then it disables itself.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f;

    private float mTime;

    void Update()
    {
        mTime += Time.deltaTime;
        float t = duration > 0f ? mTime / duration : 1f;
        // How far along the tween is, from 0 at the start to 1 at the end.
        OnUpdate(Mathf.Min(t, 1f));
        if (t >= 1f)
        {
            mTime = 0f;
            enabled = false;
        }
    }

    /// <summary>Shows the tween at factor f.</summary>
    protected abstract void OnUpdate(float f);
}
