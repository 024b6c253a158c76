// Replacement of DOTween (DG.Tweening), written for this project from the calls in src/: the entry
// class, the eases, and the driver that advances every playing tween on the engine's frame loop.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease
    {
        Linear,
        InOutSine,
        OutSine,
        InOutQuad,
        OutQuad,
        OutCubic,
        InOutCubic,
        InQuint,
        OutExpo,
        InOutBack
    }

    public enum RotateMode
    {
        Fast,           // to the given angles by the shortest way
        LocalAxisAdd    // adds the given angles around the local axes, whole turns included
    }

    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();
        static TweenDriver driver;

        public static Tween To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return Play(new TweenerCore<float>(getter, setter, endValue, duration, (a, b, f) => a + (b - a) * f));
        }

        public static Tween To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
        {
            return Play(new TweenerCore<int>(getter, setter, endValue, duration, (a, b, f) => (int)Math.Round(a + (b - a) * (double)f)));
        }

        public static Tween To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            return Play(new TweenerCore<Vector3>(getter, setter, endValue, duration, new VectorOptions().Lerp));
        }

        public static Tween To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration)
        {
            return Play(new TweenerCore<Color>(getter, setter, endValue, duration, (a, b, f) =>
                new Color(a.r + (b.r - a.r) * f, a.g + (b.g - a.g) * f, a.b + (b.b - a.b) * f, a.a + (b.a - a.a) * f)));
        }

        public static Sequence Sequence()
        {
            return Play(new Sequence());
        }

        // Kills the tweens whose id or target is the given object; with complete, they end first.
        public static void Kill(object targetOrId, bool complete = false)
        {
            foreach (Tween tween in Find(targetOrId))
            {
                Kill(tween, complete);
            }
        }

        // Ends the tweens whose id or target is the given object; endless ones go on.
        public static void Complete(object targetOrId)
        {
            foreach (Tween tween in Find(targetOrId))
            {
                if (tween.loops >= 0)
                {
                    Kill(tween, true);
                }
            }
        }

        public static void KillAll()
        {
            foreach (Tween tween in tweens)
            {
                tween.active = false;
            }
            tweens.Clear();
        }

        internal static void SetPlaying(object targetOrId, bool playing)
        {
            foreach (Tween tween in Find(targetOrId))
            {
                tween.playing = playing;
            }
        }

        internal static void Kill(Tween tween, bool complete)
        {
            if (complete && tween.active && tween.loops >= 0)
            {
                tween.Goto(tween.FullDuration);
            }
            Remove(tween);
        }

        // A tween plays from the next frame on. The driver lives on a hidden object that outlives
        // scene loads; when the engine has been restarted it is gone, and so are the old tweens.
        internal static T Play<T>(T tween) where T : Tween
        {
            if (driver == null)
            {
                tweens.Clear();
                GameObject holder = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(holder);
                driver = holder.AddComponent<TweenDriver>();
            }
            tweens.Add(tween);
            return tween;
        }

        internal static void Remove(Tween tween)
        {
            tween.active = false;
            tweens.Remove(tween);
        }

        internal static void Update(float deltaTime)
        {
            foreach (Tween tween in tweens.ToArray())
            {
                if (!tween.active || !tween.playing)
                {
                    continue;
                }
                // A tween on a destroyed object ends with it.
                if (tween.target is UnityEngine.Object target && target == null)
                {
                    Remove(tween);
                    continue;
                }
                tween.Goto(tween.position + deltaTime);
                if (tween.completed)
                {
                    Remove(tween);
                }
            }
        }

        static List<Tween> Find(object targetOrId)
        {
            return tweens.FindAll(tween => targetOrId != null && (Equals(targetOrId, tween.id) || Equals(targetOrId, tween.target)));
        }

        // The eased share of the way, for a share t of the time (0..1).
        internal static float Evaluate(Ease ease, float t)
        {
            const float back = 1.70158f * 1.525f;
            switch (ease)
            {
                case Ease.InOutSine: return (float)(1 - Math.Cos(Math.PI * t)) / 2;
                case Ease.OutSine: return (float)Math.Sin(Math.PI * t / 2);
                case Ease.InOutQuad: return t < 0.5f ? 2 * t * t : 1 - 2 * (1 - t) * (1 - t);
                case Ease.OutQuad: return 1 - (1 - t) * (1 - t);
                case Ease.OutCubic: return 1 - (1 - t) * (1 - t) * (1 - t);
                case Ease.InOutCubic: return t < 0.5f ? 4 * t * t * t : 1 - 4 * (1 - t) * (1 - t) * (1 - t);
                case Ease.InQuint: return t * t * t * t * t;
                case Ease.OutExpo: return t >= 1 ? 1 : 1 - (float)Math.Pow(2, -10 * t);
                case Ease.InOutBack:
                    float u = 2 * t;
                    return t < 0.5f ? u * u * ((back + 1) * u - back) / 2 : ((u - 2) * (u - 2) * ((back + 1) * (u - 2) + back) + 2) / 2;
                default: return t;
            }
        }
    }

    sealed class TweenDriver : MonoBehaviour
    {
        void Update()
        {
            DOTween.Update(Time.deltaTime);
        }
    }
}
