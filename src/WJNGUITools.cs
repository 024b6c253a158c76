using DG.Tweening;
using UnityEngine;

/// <summary>
/// The studio framework's NGUI helpers.
/// </summary>
public class WJNGUITools
{
    /// <summary>
    /// Shows that a list scrolls: after delay seconds the scroll view runs from its start to the end
    /// of its content and back, in duration seconds in all. A list that fits its panel stays still.
    /// </summary>
    public static void ScrollViewAutoScroll(UIScrollView scrollView, float duration, float delay = 0f)
    {
        scrollView.ResetPosition();
        Bounds bounds = scrollView.bounds;
        Vector3 direction;
        float overflow;
        if (scrollView.movement == UIScrollView.Movement.Horizontal)
        {
            // Horizontal content scrolls toward negative x, vertical content toward positive y.
            direction = Vector3.left;
            overflow = bounds.size.x - scrollView.panel.width;
        }
        else if (scrollView.movement == UIScrollView.Movement.Vertical)
        {
            direction = Vector3.up;
            overflow = bounds.size.y - scrollView.panel.height;
        }
        else
        {
            return;
        }
        if (overflow <= 0f)
        {
            return;
        }

        float moved = 0f;
        DOTween.Kill(scrollView, false);
        Sequence sequence = DOTween.Sequence();
        sequence.AppendInterval(delay);
        sequence.Append(DOTween.To(() => moved, x => { scrollView.MoveRelative(direction * (x - moved)); moved = x; }, overflow, duration * 0.5f).SetEase(Ease.InOutSine));
        sequence.Append(DOTween.To(() => moved, x => { scrollView.MoveRelative(direction * (x - moved)); moved = x; }, 0f, duration * 0.5f).SetEase(Ease.InOutSine));
        sequence.SetId(scrollView);
    }
}
