// Replacement of NGUI's UIBasicSprite for this project, written from the game's calls: the widget
// part that sprites share, with the filled share of the image (a progress ring's fillAmount).
using UnityEngine;

public class UIBasicSprite : UIWidget
{
    [SerializeField] private float mFillAmount = 1f;

    public float fillAmount
    {
        get { return mFillAmount; }
        set { mFillAmount = Mathf.Clamp01(value); }
    }
}
