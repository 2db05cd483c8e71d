// DOTween replacement: the DOTween entry points (Sequence, To, Kill), TweenCallback and the Ease, LoopType, PathType and PathMode enums.
using System;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum LoopType { Restart, Yoyo }
    public enum PathType { Linear, CatmullRom, CubicBezier }
    public enum PathMode { Ignore, Full3D, TopDown2D, Sidescroller2D }

    public enum Ease
    {
        Unset, Linear,
        InSine, OutSine, InOutSine, InQuad, OutQuad, InOutQuad, InCubic, OutCubic, InOutCubic,
        InQuart, OutQuart, InOutQuart, InQuint, OutQuint, InOutQuint, InExpo, OutExpo, InOutExpo,
        InCirc, OutCirc, InOutCirc, InElastic, OutElastic, InOutElastic, InBack, OutBack, InOutBack,
        InBounce, OutBounce, InOutBounce,
        Flash, InFlash, OutFlash, InOutFlash
    }

    public static class DOTween
    {
        public static Sequence Sequence() => new Sequence();

        public static TweenerCore<int, int, NoOptions> To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
            => new TweenerCore<int, int, NoOptions>(getter, setter, endValue, duration,
                (t, e) => (int)Math.Round(t.startValue + (t.endValue - t.startValue) * (double)e));

        public static TweenerCore<float, float, FloatOptions> To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
            => new TweenerCore<float, float, FloatOptions>(getter, setter, endValue, duration, ShortcutExtensions.LerpFloat);

        /// <summary>A virtual tween: hands each value between startValue and endValue to setter.</summary>
        public static Tweener To(DOSetter<float> setter, float startValue, float endValue, float duration)
            => new TweenerCore<float, float, FloatOptions>(null, setter, endValue, duration, ShortcutExtensions.LerpFloat) { startValue = startValue };

        /// <summary>Kills the running tweens whose target is targetOrId, completing them first if asked; returns how many.</summary>
        public static int Kill(object targetOrId, bool complete = false)
        {
            // DOTween matches the argument against a tween's id as well as its target; this stub
            // compares only the target, so no tween is found by its id.
            int n = 0;
            foreach (var t in TweenManager.Snapshot())
                if (t.active && t.sequenceParent == null && Equals(t.target, targetOrId)) { t.DoKill(complete); n++; }
            return n;
        }
    }

    /// <summary>The ease curves: 0..1 in, 0..1 (Back and Elastic overshoot) out.</summary>
    static class EaseCurve
    {
        public static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                // Flash is linear here, and InFlash, OutFlash and InOutFlash become the quad
                // curves, while DOTween's Flash eases make the value flash back and forth. Unset
                // is always OutQuad here, whereas DOTween uses its configurable default ease.
                case Ease.Linear: case Ease.Flash: return t;
                case Ease.Unset: case Ease.OutFlash: ease = Ease.OutQuad; break;
                case Ease.InFlash: ease = Ease.InQuad; break;
                case Ease.InOutFlash: ease = Ease.InOutQuad; break;
            }
            if (t <= 0) return 0;
            if (t >= 1) return 1;
            int family = (ease - Ease.InSine) / 3, kind = (ease - Ease.InSine) % 3;
            if (kind == 0) return In(family, t);
            if (kind == 1) return 1 - In(family, 1 - t);
            return t < 0.5f ? In(family, 2 * t) / 2 : 1 - In(family, 2 - 2 * t) / 2;
        }

        static float In(int family, float t)
        {
            switch (family)
            {
                case 0: return 1 - MathF.Cos(t * MathF.PI / 2);
                case 1: return t * t;
                case 2: return t * t * t;
                case 3: return t * t * t * t;
                case 4: return t * t * t * t * t;
                case 5: return MathF.Pow(2, 10 * t - 10);
                case 6: return 1 - MathF.Sqrt(1 - t * t);
                case 7: return -MathF.Pow(2, 10 * t - 10) * MathF.Sin((10 * t - 10.75f) * 2 * MathF.PI / 3);
                case 8: return 2.70158f * t * t * t - 1.70158f * t * t;
                default: return 1 - OutBounce(1 - t);
            }
        }

        static float OutBounce(float t)
        {
            const float n = 7.5625f, d = 2.75f;
            if (t < 1 / d) return n * t * t;
            if (t < 2 / d) { t -= 1.5f / d; return n * t * t + 0.75f; }
            if (t < 2.5f / d) { t -= 2.25f / d; return n * t * t + 0.9375f; }
            t -= 2.625f / d; return n * t * t + 0.984375f;
        }
    }
}
