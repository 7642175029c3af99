// Stand-in for DOTween (DG.Tweening): transform move tweens with eases, delay, speed-based duration and completion.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease
    {
        Unset, Linear, InSine, OutSine, InOutSine, InQuad, OutQuad, InOutQuad, InCubic, OutCubic, InOutCubic,
        InQuart, OutQuart, InOutQuart, InQuint, OutQuint, InOutQuint, InExpo, OutExpo, InOutExpo, InCirc, OutCirc,
        InOutCirc, InElastic, OutElastic, InOutElastic, InBack, OutBack, InOutBack, InBounce, OutBounce, InOutBounce,
        Flash, InFlash, OutFlash, InOutFlash, INTERNAL_Zero, INTERNAL_Custom
    }

    public delegate void TweenCallback();

    public abstract class Tween
    {
        internal float duration, delay, elapsed;
        internal bool speedBased, killed, started;
        internal Ease ease = Ease.OutQuad;
        internal TweenCallback onComplete;
        internal object target;

        internal abstract void Begin();
        internal abstract void Apply(float t);

        /// <summary>Advances by dt seconds; tells whether the tween ended.</summary>
        internal bool Advance(float dt)
        {
            if (killed) return true;
            if (delay > 0f) { delay -= dt; if (delay > 0f) return false; dt = -delay; delay = 0f; }
            if (!started) { started = true; Begin(); }
            elapsed += dt;
            float t = duration > 0f ? Mathf.Clamp01(elapsed / duration) : 1f;
            Apply(Eases.Evaluate(ease, t));
            if (t < 1f) return false;
            killed = true;
            onComplete?.Invoke();
            return true;
        }
    }

    public sealed class Tweener : Tween
    {
        internal Func<Vector3> getter;
        internal Action<Vector3> setter;
        internal Vector3 from, to;

        internal override void Begin()
        {
            from = getter();
            if (speedBased) duration = duration > 0f ? Vector3.Distance(from, to) / duration : 0f;
        }

        internal override void Apply(float t) => setter(Vector3.LerpUnclamped(from, to, t));
    }

    /// <summary>Runs the tweens of one object, once per frame of the engine.</summary>
    internal sealed class TweenRunner : MonoBehaviour
    {
        internal readonly List<Tween> tweens = new List<Tween>();

        void Update()
        {
            foreach (var tw in tweens.ToArray())
                if (tw.Advance(Time.deltaTime)) tweens.Remove(tw);
        }
    }

    internal static class Eases
    {
        internal static float Evaluate(Ease ease, float t)
        {
            // Flash eases and the internal values are treated as linear here, whereas DOTween
            // makes Flash eases oscillate between the start and end values.
            if (ease == Ease.Linear || ease >= Ease.Flash) return t;
            if (ease == Ease.Unset) ease = Ease.OutQuad;
            int family = ((int)ease - 2) / 3, kind = ((int)ease - 2) % 3;
            if (kind == 0) return In(family, t);
            if (kind == 1) return 1f - In(family, 1f - t);
            // InOut curves here are the In curve mirrored, so InOutBack and InOutElastic differ
            // from DOTween's, which scale the overshoot and the period for them.
            return t < 0.5f ? In(family, 2f * t) / 2f : 1f - In(family, 2f - 2f * t) / 2f;
        }

        static float In(int family, float t)
        {
            switch (family)
            {
                case 0: return 1f - Mathf.Cos(t * Mathf.PI / 2f);
                case 1: return t * t;
                case 2: return t * t * t;
                case 3: return t * t * t * t;
                case 4: return t * t * t * t * t;
                case 5: return t <= 0f ? 0f : Mathf.Pow(2f, 10f * (t - 1f));
                case 6: return 1f - Mathf.Sqrt(1f - t * t);
                case 7: return t <= 0f || t >= 1f ? t : -Mathf.Pow(2f, 10f * (t - 1f)) * Mathf.Sin((t - 1.075f) * 2f * Mathf.PI / 0.3f);
                case 8: return t * t * (2.70158f * t - 1.70158f);
                default: return 1f - Bounce(1f - t);
            }
        }

        static float Bounce(float t)
        {
            if (t < 1f / 2.75f) return 7.5625f * t * t;
            if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
            if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
            t -= 2.625f / 2.75f; return 7.5625f * t * t + 0.984375f;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            var tw = new Tweener { target = target, to = endValue, duration = duration, getter = () => target.position, setter = v => target.position = v };
            Runner(target).tweens.Add(tw);
            return tw;
        }

        /// <summary>Kills the tweens of the target where they are, without completing them; tells how many.</summary>
        public static int DOKill(this Component target)
        {
            var runner = target.GetComponent<TweenRunner>();
            if (runner == null) return 0;
            var killed = runner.tweens.Where(tw => tw.target == (object)target).ToList();
            foreach (var tw in killed) { tw.killed = true; runner.tweens.Remove(tw); }
            return killed.Count;
        }

        /// <summary>
        /// Tweens run from a component on the target's own object, so they pause while it is
        /// inactive; DOTween updates every tween from one global component.
        /// </summary>
        static TweenRunner Runner(Component target) => target.GetComponent<TweenRunner>() ?? target.gameObject.AddComponent<TweenRunner>();
    }

    public static class TweenSettingsExtensions
    {
        public static T SetSpeedBased<T>(this T t) where T : Tween { t.speedBased = true; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
    }
}
