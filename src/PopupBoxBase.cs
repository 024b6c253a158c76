using UnityEngine;
using DG.Tweening;

/// <summary>
/// Base of every dialog. Show pops the dialog up from nothing and counts it in PopupCount; Hide
/// shrinks it away, calls back, and destroys it unless asked not to. Subclasses extend the Super*
/// hooks instead of the Unity callbacks.
/// </summary>
public class PopupBoxBase : MonoBehaviour
{
    public enum PopupMode
    {
        ScaleOutback,
        // As ScaleOutback, and the dialog's panel fades in and out with it.
        ScaleOutbackWithAlpha,
    }

    /// <summary>
    /// Dialogs shown and not hidden yet. A dialog destroyed while shown must take itself off.
    /// </summary>
    public static int PopupCount = 0;

    protected const float ShowDuration = 0.4f;
    protected const float HideDuration = 0.3f;

    protected bool mIsShowed = false;
    protected PopupMode mPopupMode;
    protected Vector3 mShowScale = Vector3.one;

    void Awake()
    {
        SuperAwake();
    }

    void Start()
    {
        SuperStart();
    }

    protected virtual void SuperAwake()
    {
        // The prefab's own scale is the size the dialog pops up to.
        mShowScale = transform.localScale;
    }

    protected virtual void SuperStart()
    {
    }

    public void Show(ED_Void callback, PopupMode mode)
    {
        Show(0f, callback, mode);
    }

    /// <summary>
    /// callback runs once the dialog has popped up, delay seconds after the call plus the
    /// animation.
    /// </summary>
    public void Show(float delay, ED_Void callback, PopupMode mode)
    {
        if (!mIsShowed)
        {
            mIsShowed = true;
            PopupCount++;
        }
        mPopupMode = mode;

        // The tweens use this dialog as their id, so a Hide cuts a running Show short.
        DOTween.Kill(this);
        transform.localScale = Vector3.zero;
        transform.DOScale(mShowScale, ShowDuration).SetEase(Ease.InOutBack).SetDelay(delay).SetId(this).OnComplete(() =>
        {
            if (callback != null)
            {
                callback();
            }
        });
        if (mode == PopupMode.ScaleOutbackWithAlpha)
        {
            UIPanel panel = GetComponent<UIPanel>();
            panel.alpha = 0f;
            DOTween.To(() => panel.alpha, (float a) => panel.alpha = a, 1f, ShowDuration).SetDelay(delay).SetId(this);
        }
        Common.PlaySoundEffect("Common:popup");
    }

    /// <summary>
    /// callback runs once the dialog has shrunk away, before it is destroyed.
    /// </summary>
    public void Hide(ED_Void callback = null, bool isDestroy = true)
    {
        if (mIsShowed)
        {
            mIsShowed = false;
            PopupCount--;
        }

        DOTween.Kill(this);
        transform.DOScale(Vector3.zero, HideDuration).SetEase(Ease.InOutBack).SetId(this).OnComplete(() =>
        {
            if (callback != null)
            {
                callback();
            }
            if (isDestroy)
            {
                Destroy(gameObject);
            }
        });
        if (mPopupMode == PopupMode.ScaleOutbackWithAlpha)
        {
            UIPanel panel = GetComponent<UIPanel>();
            DOTween.To(() => panel.alpha, (float a) => panel.alpha = a, 0f, HideDuration).SetId(this);
        }
        Common.PlaySoundEffect("Common:close");
    }
}
