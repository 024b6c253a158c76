using System;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// A heart that flies from a point of the page to the page's heart bar ("HeartProgressBar", a
/// UIProgressBar with its "Heart" icon) and fills the bar by value when it arrives; the callback
/// gets the bar's new value, 1 when it is full.
/// </summary>
public class FlyHeart
{
    public static void CreateHeart(Vector3 origin, float value, Action<float> callback)
    {
        GameObject bar = GameObject.Find("HeartProgressBar");
        UIProgressBar progressBar = bar.GetComponent<UIProgressBar>();
        GameObject barHeart = WJUtils.FindGameObjectByNameInAllChildren(bar, "Heart");

        // The flying heart is a copy of the bar's heart icon beside the bar.
        GameObject heart = NGUITools.AddChild(bar.transform.parent.gameObject, barHeart);
        heart.name = "FlyHeart";
        heart.transform.position = origin;

        heart.transform.DOMove(barHeart.transform.position, 0.8f).SetEase(Ease.InOutSine).OnComplete(delegate ()
        {
            GameObject.Destroy(heart);
            Common.PlaySoundEffect("Particles:getheart");

            progressBar.value = Mathf.Clamp01(progressBar.value + value);

            if (callback != null)
            {
                callback(progressBar.value);
            }
        });
    }
}
