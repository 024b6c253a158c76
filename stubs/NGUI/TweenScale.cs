// Replacement of NGUI's TweenScale for this project, written from the game's calls: scales its
// object's local scale from `from` to `to` while enabled (see UITweener).
using UnityEngine;

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    protected override void OnUpdate(float f)
    {
        transform.localScale = Vector3.Lerp(from, to, f);
    }
}
