// Replacement of DOTween (DG.Tweening), written for this project from the calls in src/: a tween,
// the tweener that moves one value through a getter and a setter, and the sequence that plays
// tweens, pauses and callbacks one after another.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    // Waits its delay, then plays its duration once per loop (-1 loops: for ever, restarting each time).
    public abstract class Tween
    {
        public TweenCallback onComplete;
        internal TweenCallback onUpdate;
        internal object id;
        internal object target;
        internal Ease ease;
        internal float delay;
        internal float duration;
        internal int loops = 1;
        internal bool playing = true;
        internal bool active = true;
        internal bool completed;
        internal float position;        // time since the tween began, its delay included
        internal float startInSequence;
        int loop;

        internal float FullDuration
        {
            get { return loops < 0 ? float.PositiveInfinity : delay + duration * loops; }
        }

        // Shows the tween as it is at the given time, firing onUpdate and, at the end, onComplete.
        internal void Goto(float time)
        {
            position = Math.Max(0, Math.Min(time, FullDuration));
            float played = position - delay;
            if (played < 0 || completed)
            {
                return;
            }
            bool done = duration <= 0 || position >= FullDuration;
            int currentLoop = done ? loop : (int)(played / duration);
            if (currentLoop > loop)
            {
                Render(1);
                Restart();
                loop = currentLoop;
            }
            Render(DOTween.Evaluate(ease, done ? 1 : (played - currentLoop * duration) / duration));
            if (!active)
            {
                return;
            }
            if (onUpdate != null)
            {
                onUpdate();
            }
            if (done)
            {
                completed = true;
                if (onComplete != null)
                {
                    onComplete();
                }
            }
        }

        // Puts the tween back where it was before it began.
        internal virtual void Rewind()
        {
            position = 0;
            loop = 0;
            completed = false;
        }

        // Shows the eased share (0..1) of the loop.
        internal abstract void Render(float share);

        // Called when a loop ends and the next begins.
        internal virtual void Restart()
        {
        }
    }

    public sealed class Sequence : Tween
    {
        readonly List<Tween> children = new List<Tween>();
        float previous = -1;

        internal Sequence()
        {
            ease = Ease.Linear;
        }

        // The tween now plays as a part of this sequence, after what is already in it.
        public Sequence Append(Tween tween)
        {
            DOTween.Remove(tween);
            tween.active = true;
            tween.startInSequence = duration;
            children.Add(tween);
            duration += tween.FullDuration;
            return this;
        }

        public Sequence AppendInterval(float interval)
        {
            duration += interval;
            return this;
        }

        // An empty sequence takes no time and only calls back.
        public Sequence AppendCallback(TweenCallback callback)
        {
            return Append(new Sequence { onComplete = callback });
        }

        internal override void Render(float share)
        {
            float time = share * duration;
            foreach (Tween child in children)
            {
                if (!active)
                {
                    return;
                }
                if (child.startInSequence <= time && child.startInSequence + child.FullDuration > previous)
                {
                    child.Goto(time - child.startInSequence);
                }
            }
            previous = time;
        }

        internal override void Restart()
        {
            for (int i = children.Count - 1; i >= 0; i--)
            {
                children[i].Rewind();
            }
            previous = -1;
        }

        internal override void Rewind()
        {
            base.Rewind();
            Restart();
        }
    }
}

namespace DG.Tweening.Core
{
    public delegate T DOGetter<T>();
    public delegate void DOSetter<T>(T pNewValue);

    // Moves a value from where it is when the tween begins to the end value.
    public sealed class TweenerCore<T> : Tween
    {
        readonly DOGetter<T> getter;
        readonly DOSetter<T> setter;
        readonly Func<T, T, float, T> lerp;
        readonly T endValue;
        T startValue;
        bool started;

        internal TweenerCore(DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, Func<T, T, float, T> lerp)
        {
            this.getter = getter;
            this.setter = setter;
            this.endValue = endValue;
            this.duration = duration;
            this.lerp = lerp;
            ease = Ease.OutQuad;
        }

        internal override void Render(float share)
        {
            if (!started)
            {
                startValue = getter();
                started = true;
            }
            setter(lerp(startValue, endValue, share));
        }

        internal override void Rewind()
        {
            base.Rewind();
            if (started)
            {
                setter(startValue);
            }
        }
    }
}

namespace DG.Tweening.Plugins.Options
{
    // How a Vector3 tween moves between its ends: in a straight line.
    public struct VectorOptions
    {
        internal Vector3 Lerp(Vector3 from, Vector3 to, float share)
        {
            return from + (to - from) * share;
        }
    }
}
