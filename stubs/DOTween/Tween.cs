// Stand-in for the DOTween tweening package: a tween's clock, loops and completion.
using System;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// Goto folds a time into a loop and a local time, reversing odd Yoyo loops, before Apply sets
    /// the value; for a 2-second tween with 3 Yoyo loops, time 2.5 gives loop 1, local 0.5,
    /// reversed to 1.5.
    /// </summary>
    public abstract class Tween
    {
        public TweenCallback onComplete;

        internal bool isRelative;
        internal int loops = 1;
        internal LoopType loopType;
        internal bool killed;
        internal bool nested;
        internal float sequenceStart;
        internal bool completed;
        bool started;
        float elapsed;

        public void Kill()
        {
            killed = true;
        }

        public float Duration()
        {
            return loops < 0 ? float.PositiveInfinity : LoopDuration() * loops;
        }

        internal abstract float LoopDuration();

        internal abstract void Startup();

        internal abstract void Apply(float time);

        internal abstract bool TargetLost();

        internal void Advance(float deltaTime)
        {
            if (TargetLost())
            {
                killed = true;
                return;
            }
            elapsed += deltaTime;
            float full = Duration();
            // A small margin absorbs the rounding of the summed frame times.
            bool done = elapsed >= full - 1e-4f;
            Goto(done ? full : elapsed);
            if (done)
            {
                killed = true;
                Complete();
            }
        }

        internal void Goto(float time)
        {
            if (!started)
            {
                started = true;
                Startup();
            }
            float loopDuration = LoopDuration();
            if (loopDuration <= 0f)
            {
                Apply(0f);
                return;
            }
            int loop = (int)Math.Floor(time / loopDuration);
            float local = time - loop * loopDuration;
            if (loops >= 0 && loop >= loops)
            {
                loop = loops - 1;
                local = loopDuration;
            }
            if (loopType == LoopType.Yoyo && loop % 2 == 1)
            {
                local = loopDuration - local;
            }
            Apply(local);
        }

        internal void Complete()
        {
            if (onComplete == null)
            {
                return;
            }
            try
            {
                onComplete();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        internal bool Started
        {
            get { return started; }
        }
    }

    public abstract class Tweener : Tween
    {
    }

    internal sealed class TweenerCore<T> : Tweener
    {
        readonly UnityEngine.Object target;
        readonly DOGetter<T> getter;
        readonly DOSetter<T> setter;
        readonly T endValue;
        readonly float duration;
        readonly Func<T, T, float, T> lerp;
        readonly Func<T, T, T> add;
        T from;
        T to;

        internal TweenerCore(UnityEngine.Object target, DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, Func<T, T, float, T> lerp, Func<T, T, T> add)
        {
            this.target = target;
            this.getter = getter;
            this.setter = setter;
            this.endValue = endValue;
            this.duration = duration;
            this.lerp = lerp;
            this.add = add;
        }

        internal override float LoopDuration()
        {
            return duration;
        }

        internal override void Startup()
        {
            from = getter();
            to = isRelative ? add(from, endValue) : endValue;
        }

        internal override void Apply(float time)
        {
            // The fraction is linear in time, with no ease applied here, while DOTween's default
            // ease is OutQuad.
            float fraction = duration > 0f ? time / duration : 1f;
            setter(lerp(from, to, fraction));
        }

        internal override bool TargetLost()
        {
            return (object)target != null && target == null;
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetRelative<T>(this T t) where T : Tween
        {
            t.isRelative = true;
            return t;
        }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loops = loops == 0 ? 1 : (loops < 0 ? -1 : loops);
            t.loopType = loopType;
            return t;
        }
    }
}
