// Replacement of DOTween (DG.Tweening), written for this project from the calls in src/: the
// settings chained on a tween, and the shortcuts that tween the engine's transforms and materials.
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// Chains settings onto a tween by writing its fields and returning the same tween, and builds
    /// shortcut tweens on transforms and materials through DOTween.To or DOTween.Play, marking each
    /// with its transform or material as target so that DOKill, DOPause and DOPlay find it and a
    /// destroyed target ends it.
    /// </summary>
    public static class TweenExtensions
    {
        public static T SetEase<T>(this T tween, Ease ease) where T : Tween
        {
            tween.ease = ease;
            return tween;
        }

        public static T SetDelay<T>(this T tween, float delay) where T : Tween
        {
            tween.delay = delay;
            return tween;
        }

        public static T SetLoops<T>(this T tween, int loops) where T : Tween
        {
            tween.loops = loops;
            return tween;
        }

        public static T SetId<T>(this T tween, object id) where T : Tween
        {
            tween.id = id;
            return tween;
        }

        public static T OnComplete<T>(this T tween, TweenCallback action) where T : Tween
        {
            tween.onComplete = action;
            return tween;
        }

        public static T OnUpdate<T>(this T tween, TweenCallback action) where T : Tween
        {
            tween.onUpdate = action;
            return tween;
        }

        // Stops the tween (none is fine); with complete, it ends first.
        public static void Kill(this Tween tween, bool complete = false)
        {
            if (tween != null && tween.active)
            {
                DOTween.Kill(tween, complete);
            }
        }
    }

    public static class ShortcutExtensions
    {
        public static Tween DOMove(this Transform transform, Vector3 endValue, float duration, bool snapping = false)
        {
            // The snapping argument is ignored in this stub, so positions are never rounded,
            // unlike DOTween, where snapping rounds the tweened values to whole numbers.
            return On(transform, DOTween.To(() => transform.position, value => transform.position = value, endValue, duration));
        }

        public static Tween DOMoveX(this Transform transform, float endValue, float duration)
        {
            return On(transform, DOTween.To(() => transform.position.x, x => transform.position = new Vector3(x, transform.position.y, transform.position.z), endValue, duration));
        }

        public static Tween DOLocalMove(this Transform transform, Vector3 endValue, float duration)
        {
            return On(transform, DOTween.To(() => transform.localPosition, value => transform.localPosition = value, endValue, duration));
        }

        public static Tween DOLocalMoveX(this Transform transform, float endValue, float duration)
        {
            return On(transform, DOTween.To(() => transform.localPosition.x, x => transform.localPosition = new Vector3(x, transform.localPosition.y, transform.localPosition.z), endValue, duration));
        }

        public static Tween DOLocalMoveY(this Transform transform, float endValue, float duration)
        {
            return On(transform, DOTween.To(() => transform.localPosition.y, y => transform.localPosition = new Vector3(transform.localPosition.x, y, transform.localPosition.z), endValue, duration));
        }

        public static Tween DOLocalMoveZ(this Transform transform, float endValue, float duration)
        {
            return On(transform, DOTween.To(() => transform.localPosition.z, z => transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, z), endValue, duration));
        }

        public static Tween DOScale(this Transform transform, Vector3 endValue, float duration)
        {
            return On(transform, DOTween.To(() => transform.localScale, value => transform.localScale = value, endValue, duration));
        }

        public static Tween DOScale(this Transform transform, float endValue, float duration)
        {
            return transform.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tween DORotate(this Transform transform, Vector3 endValue, float duration)
        {
            return transform.DORotateQuaternion(Quaternion.Euler(endValue), duration);
        }

        public static Tween DORotateQuaternion(this Transform transform, Quaternion endValue, float duration)
        {
            return On(transform, DOTween.Play(new Core.TweenerCore<Quaternion>(() => transform.rotation, value => transform.rotation = value, endValue, duration, Quaternion.Slerp)));
        }

        public static Tween DOLocalRotate(this Transform transform, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            if (mode == RotateMode.Fast)
            {
                return transform.DOLocalRotateQuaternion(Quaternion.Euler(endValue), duration);
            }
            return On(transform, DOTween.Play(new Core.TweenerCore<Quaternion>(() => transform.localRotation, value => transform.localRotation = value, Quaternion.identity, duration,
                (from, unused, share) => from * Quaternion.Euler(endValue * share))));
        }

        public static Tween DOLocalRotateQuaternion(this Transform transform, Quaternion endValue, float duration)
        {
            return On(transform, DOTween.Play(new Core.TweenerCore<Quaternion>(() => transform.localRotation, value => transform.localRotation = value, endValue, duration, Quaternion.Slerp)));
        }

        public static Tween DOColor(this Material material, Color endValue, float duration)
        {
            return On(material, DOTween.To(() => material.color, value => material.color = value, endValue, duration));
        }

        public static void DOKill(this Component component, bool complete = false)
        {
            DOTween.Kill(component, complete);
        }

        public static void DOKill(this Material material, bool complete = false)
        {
            DOTween.Kill(material, complete);
        }

        public static void DOPause(this Component component)
        {
            DOTween.SetPlaying(component, false);
        }

        public static void DOPlay(this Component component)
        {
            DOTween.SetPlaying(component, true);
        }

        static Tween On(object target, Tween tween)
        {
            tween.target = target;
            return tween;
        }
    }
}
