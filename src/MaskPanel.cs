/*
 * Fades a child sprite named "mask". Awake finds it and makes it fully transparent, and MaskAction
 * tweens its colour linearly with DOTween toward a target colour. The returned tween runs the
 * optional callback when it completes, and the caller can chain it or kill it.
 */
using UnityEngine;
using DG.Tweening;

using DG.Tweening.Core;

public class MaskPanel : MonoBehaviour
{
    protected UISprite mMaskSprite;

    void Awake()
    {
        mMaskSprite = WJUtils.FindGameObjectByName(gameObject, "mask").GetComponent<UISprite>();
        mMaskSprite.color = Color.clear;
    }

    void Start()
    {
    }

    void Update()
    {
    }

    public void SetMaskColor(Color color)
    {
        mMaskSprite.color = color;
    }

    public Color GetMaskColor()
    {
        return mMaskSprite.color;
    }

    public Tween MaskAction(Color target, float duration, TweenCallback action = null)
    {
        Tween result = DOTween.To(() => mMaskSprite.color, value => mMaskSprite.color = value, target, duration).SetEase(Ease.Linear).OnComplete(action);

        return result;
    }
}
