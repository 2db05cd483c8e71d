// DOTween replacement: the DO* shortcuts on Transform, RectTransform, CanvasGroup and UI graphics that the game uses.
using System;
using DG.Tweening.Core;
using DG.Tweening.Plugins;
using DG.Tweening.Plugins.Options;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        // ---- Transform
        public static TweenerCore<Vector3, Vector3, VectorOptions> DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
            => V3(target, () => target.position, x => target.position = x, endValue, duration, snapping);

        public static TweenerCore<float, float, FloatOptions> DOMoveY(this Transform target, float endValue, float duration, bool snapping = false)
            => F(target, () => target.position.y, y => { var p = target.position; p.y = y; target.position = p; }, endValue, duration, snapping);

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
            => V3(target, () => target.localPosition, x => target.localPosition = x, endValue, duration, snapping);

        public static TweenerCore<float, float, FloatOptions> DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
            => F(target, () => target.localPosition.x, x => { var p = target.localPosition; p.x = x; target.localPosition = p; }, endValue, duration, snapping);

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform target, Vector3 endValue, float duration)
            => V3(target, () => target.localScale, x => target.localScale = x, endValue, duration, false);

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform target, float endValue, float duration)
            => target.DOScale(new Vector3(endValue, endValue, endValue), duration);

        /// <summary>Rotates to the euler angles endValue, each axis the short way round.</summary>
        public static TweenerCore<Vector3, Vector3, VectorOptions> DORotate(this Transform target, Vector3 endValue, float duration)
            => Track(target, new TweenerCore<Vector3, Vector3, VectorOptions>(() => target.eulerAngles, x => target.eulerAngles = x, endValue, duration,
                (t, e) => new Vector3(t.startValue.x + DeltaAngle(t.startValue.x, t.endValue.x) * e,
                    t.startValue.y + DeltaAngle(t.startValue.y, t.endValue.y) * e, t.startValue.z + DeltaAngle(t.startValue.z, t.endValue.z) * e)));

        /// <summary>Moves along the straight segments from the current position through each point of path, at even speed.
        /// Every path type is walked as Linear; the mode and resolution only matter for orientation and curves.</summary>
        public static TweenerCore<Vector3, Vector3[], NoOptions> DOPath(this Transform target, Vector3[] path, float duration,
            PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Full3D, int resolution = 10)
            => Track(target, new TweenerCore<Vector3, Vector3[], NoOptions>(() => target.position, x => target.position = x,
                path == null ? null : (Vector3[])path.Clone(), duration, (t, e) => PathPlugin.Evaluate(t.startValue, t.endValue, e)));

        /// <summary>Moves to endValue while making numJumps arcs jumpPower high (world units).</summary>
        public static Sequence DOJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration, bool snapping = false)
        {
            int jumps = Math.Max(1, numJumps);
            var arc = Track(target, new TweenerCore<Vector3, Vector3, VectorOptions>(() => target.position, x => target.position = x, endValue, duration,
                (t, e) =>
                {
                    float s = e * jumps; s -= MathF.Floor(s);
                    var p = LerpV3(t, e);
                    return Snap(new Vector3(p.x, p.y + 4 * jumpPower * s * (1 - s), p.z), t.plugOptions.snapping);
                }));
            arc.plugOptions.snapping = snapping;
            return DOTween.Sequence().Append(arc).SetTarget(target);
        }

        // ---- RectTransform
        public static TweenerCore<float, float, FloatOptions> DOAnchorPosY(this RectTransform target, float endValue, float duration, bool snapping = false)
            => F(target, () => target.anchoredPosition.y, y => { var p = target.anchoredPosition; p.y = y; target.anchoredPosition = p; }, endValue, duration, snapping);

        // ---- CanvasGroup and UI graphics
        public static TweenerCore<float, float, FloatOptions> DOFade(this CanvasGroup target, float endValue, float duration)
            => F(target, () => target.alpha, x => target.alpha = x, endValue, duration, false);

        public static TweenerCore<float, float, FloatOptions> DOFade(this Graphic target, float endValue, float duration)
            => F(target, () => target.color.a, x => { var c = target.color; c.a = x; target.color = c; }, endValue, duration, false);

        public static TweenerCore<Color, Color, NoOptions> DOColor(this Graphic target, Color endValue, float duration)
            => Track(target, new TweenerCore<Color, Color, NoOptions>(() => target.color, x => target.color = x, endValue, duration,
                (t, e) => new Color(t.startValue.r + (t.endValue.r - t.startValue.r) * e, t.startValue.g + (t.endValue.g - t.startValue.g) * e,
                    t.startValue.b + (t.endValue.b - t.startValue.b) * e, t.startValue.a + (t.endValue.a - t.startValue.a) * e)));

        public static TweenerCore<float, float, FloatOptions> DOFillAmount(this Image target, float endValue, float duration)
            => F(target, () => target.fillAmount, x => target.fillAmount = x, endValue, duration, false);

        // ---- helpers
        internal static float LerpFloat(TweenerCore<float, float, FloatOptions> t, float e)
        {
            float v = t.startValue + (t.endValue - t.startValue) * e;
            return t.plugOptions.snapping ? MathF.Round(v) : v;
        }

        static Vector3 LerpV3(TweenerCore<Vector3, Vector3, VectorOptions> t, float e)
            => new Vector3(t.startValue.x + (t.endValue.x - t.startValue.x) * e, t.startValue.y + (t.endValue.y - t.startValue.y) * e,
                t.startValue.z + (t.endValue.z - t.startValue.z) * e);

        static Vector3 Snap(Vector3 v, bool snapping) => snapping ? new Vector3(MathF.Round(v.x), MathF.Round(v.y), MathF.Round(v.z)) : v;

        static float DeltaAngle(float from, float to)
        {
            float d = (to - from) % 360f;
            if (d > 180f) d -= 360f;
            if (d < -180f) d += 360f;
            return d;
        }

        /// <summary>Targets the tween at the component and kills it once that component is destroyed.</summary>
        static TweenerCore<T1, T2, TO> Track<T1, T2, TO>(Component c, TweenerCore<T1, T2, TO> t) where TO : struct
        {
            t.target = c;
            t.guard = c;
            return t;
        }

        static TweenerCore<Vector3, Vector3, VectorOptions> V3(Component c, DOGetter<Vector3> get, DOSetter<Vector3> set, Vector3 end, float duration, bool snapping)
        {
            var t = Track(c, new TweenerCore<Vector3, Vector3, VectorOptions>(get, set, end, duration, (tc, e) => Snap(LerpV3(tc, e), tc.plugOptions.snapping)));
            t.plugOptions.snapping = snapping;
            return t;
        }

        static TweenerCore<float, float, FloatOptions> F(Component c, DOGetter<float> get, DOSetter<float> set, float end, float duration, bool snapping)
        {
            var t = Track(c, new TweenerCore<float, float, FloatOptions>(get, set, end, duration, LerpFloat));
            t.plugOptions.snapping = snapping;
            return t;
        }
    }
}
