// DOTween replacement, namespace DG.Tweening.Core: the getter/setter delegates and TweenerCore, the tweener that drives one value.
using System;
using DG.Tweening;

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    /// <summary>Tweens a T1 value from its start (read at startup) to endValue; plugin computes the value at eased progress e.</summary>
    public class TweenerCore<T1, T2, TPlugOptions> : Tweener where TPlugOptions : struct
    {
        public T1 startValue;
        public T2 endValue;
        public TPlugOptions plugOptions;
        public DOGetter<T1> getter;
        public DOSetter<T1> setter;
        internal UnityEngine.Object guard;
        readonly Func<TweenerCore<T1, T2, TPlugOptions>, float, T1> plugin;

        internal TweenerCore(DOGetter<T1> getter, DOSetter<T1> setter, T2 endValue, float duration,
            Func<TweenerCore<T1, T2, TPlugOptions>, float, T1> plugin)
        {
            this.getter = getter;
            this.setter = setter;
            this.endValue = endValue;
            this.duration = Math.Max(0, duration);
            this.plugin = plugin;
        }

        bool GuardGone => !ReferenceEquals(guard, null) && guard == null;
        internal override bool TargetGone => base.TargetGone || GuardGone;

        internal override void Startup()
        {
            if (getter != null && !GuardGone) startValue = getter();
        }

        internal override void Evaluate(float e)
        {
            if (!GuardGone) setter(plugin(this, e));
        }
    }
}
