// Stand-in for DOTween: DOTween.To moves a Vector3 from its value at the first frame to the end value
// over the duration, in the engine's frame loop, with an ease and a completion callback.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate T DOGetter<out T>();

    public delegate void DOSetter<in T>(T pNewValue);

    public delegate void TweenCallback();

    /// <summary>
    /// Only three eases exist in this stub; DOTween's Ease enum has many more, such as InOutSine
    /// and OutElastic.
    /// </summary>
    public enum Ease
    {
        Linear,
        OutQuad,
        OutBounce
    }

    public static class DOTween
    {
        internal static readonly List<Tweener> running = new List<Tweener>();

        static DOTween()
        {
            Engine.lateFrame += step;
            Engine.resetting += running.Clear;
        }

        /// <summary>
        /// This stub offers only the Vector3 overload of To, while DOTween also has overloads for
        /// float, int, Color and other types.
        /// </summary>
        public static Tweener To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            Tweener t = new Tweener(getter, setter, endValue, duration);
            running.Add(t);
            return t;
        }

        private static void step()
        {
            foreach (Tweener t in running.ToArray())
            {
                if (t.step(Time.deltaTime)) running.Remove(t);
            }
        }
    }

    public sealed class Tweener
    {
        private readonly DOGetter<Vector3> getter;
        private readonly DOSetter<Vector3> setter;
        private readonly Vector3 endValue;
        private readonly float duration;
        private Vector3 startValue;
        private float elapsed = -1f;
        private Ease ease = Ease.OutQuad;
        private TweenCallback onComplete;

        internal Tweener(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            this.getter = getter;
            this.setter = setter;
            this.endValue = endValue;
            this.duration = duration;
        }

        public Tweener SetEase(Ease ease)
        {
            this.ease = ease;
            return this;
        }

        public Tweener OnComplete(TweenCallback action)
        {
            onComplete = action;
            return this;
        }

        /// <summary>Advances the tween; true once it has reached its end.</summary>
        internal bool step(float dt)
        {
            if (elapsed < 0f)
            {
                startValue = getter();
                elapsed = 0f;
            }
            elapsed += dt;
            float t = duration <= 0f ? 1f : Mathf.Min(1f, elapsed / duration);
            float e = eased(t);
            setter(new Vector3(startValue.x + (endValue.x - startValue.x) * e, startValue.y + (endValue.y - startValue.y) * e, startValue.z + (endValue.z - startValue.z) * e));
            if (t < 1f) return false;
            if (onComplete != null) onComplete();
            return true;
        }

        private float eased(float t)
        {
            switch (ease)
            {
                case Ease.Linear:
                    return t;
                case Ease.OutBounce:
                    if (t < 1f / 2.75f) return 7.5625f * t * t;
                    if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
                    if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
                    t -= 2.625f / 2.75f;
                    return 7.5625f * t * t + 0.984375f;
                default:
                    return t * (2f - t);
            }
        }
    }
}
