// Stand-in for the DOTween tweening package: linear tweens driven by the engine's frame loop.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    public enum LoopType { Restart, Yoyo }

    public enum LogBehaviour { ErrorsOnly }

    public static class DOTween
    {
        static readonly List<Tween> running = new List<Tween>();

        static DOTween()
        {
            Engine.AfterLateUpdate += Update;
            Engine.Resetting += running.Clear;
        }

        /// <summary>
        /// This stub's Init does nothing and ignores all three arguments, whereas DOTween's Init
        /// applies the recycling, safe-mode and logging options it is given.
        /// </summary>
        public static void Init(bool? recycleAllByDefault = null, bool? useSafeMode = null, LogBehaviour? logBehaviour = null)
        {
        }

        public static Tweener To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            return Vector(null, getter, setter, endValue, duration);
        }

        public static Sequence Sequence()
        {
            return Play(new Sequence());
        }

        internal static Tweener Float(Object target, DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return Play(new TweenerCore<float>(target, getter, setter, endValue, duration,
                (a, b, t) => a + (b - a) * t,
                (a, b) => a + b));
        }

        internal static Tweener Vector(Object target, DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            return Play(new TweenerCore<Vector3>(target, getter, setter, endValue, duration,
                Vector3.LerpUnclamped,
                (a, b) => a + b));
        }

        internal static Tweener Colour(Object target, DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration)
        {
            return Play(new TweenerCore<Color>(target, getter, setter, endValue, duration,
                Color.LerpUnclamped,
                (a, b) => new Color(a.r + b.r, a.g + b.g, a.b + b.b, a.a + b.a)));
        }

        static T Play<T>(T tween) where T : Tween
        {
            running.Add(tween);
            return tween;
        }

        static void Update()
        {
            float deltaTime = Time.deltaTime;
            foreach (Tween tween in running.ToArray())
            {
                if (!tween.killed && !tween.nested)
                {
                    tween.Advance(deltaTime);
                }
            }
            running.RemoveAll(tween => tween.killed || tween.nested);
        }
    }
}
