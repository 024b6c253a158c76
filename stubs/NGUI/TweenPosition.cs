// Replacement of NGUI's TweenPosition for this project, written from the game's calls: moves its
// object's local position from `from` to `to` while enabled (see UITweener).
using UnityEngine;

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float f)
    {
        transform.localPosition = Vector3.Lerp(from, to, f);
    }
}
