// DOTween replacement: the chainable settings (SetEase, SetLoops, callbacks, Sequence building) and controls (Play, Kill, Restart, IsPlaying).
namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.easeType = ease; return t; }
        public static T SetLoops<T>(this T t, int loops) where T : Tween => t.SetLoops(loops, t.loopType);

        /// <summary>-1 loops forever; 0 counts as 1. Ignored once the tween has started or when it is nested.</summary>
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            if (t.startupDone || t.sequenceParent != null) return t;
            t.loops = loops < -1 ? -1 : loops == 0 ? 1 : loops;
            t.loopType = loopType;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
        public static T SetTarget<T>(this T t, object target) where T : Tween { t.target = target; return t; }
        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion = true) where T : Tween { t.autoKill = autoKillOnCompletion; return t; }
        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween { t.onStart = action; return t; }
        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween { t.onUpdate = action; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }

        /// <summary>Adds t at the end of the sequence; t is then driven by the sequence alone.</summary>
        public static Sequence Append(this Sequence s, Tween t) { s.DoAppend(t); return s; }
        public static Sequence Insert(this Sequence s, float atPosition, Tween t) { s.DoInsert(atPosition, t); return s; }
        public static Sequence AppendInterval(this Sequence s, float interval) { s.DoAppendInterval(interval); return s; }
    }

    public static class TweenExtensions
    {
        /// <summary>Plays a paused tween; a completed one stays complete.</summary>
        public static T Play<T>(this T t) where T : Tween
        {
            if (t.active && t.sequenceParent == null && !t.isComplete) t.isPlaying = true;
            return t;
        }

        public static void Kill(this Tween t, bool complete = false) => t.DoKill(complete);
        /// <summary>Rewinds to the start (delay included) and plays again; the tween must still be alive (see SetAutoKill).</summary>
        public static void Restart(this Tween t) => t.DoRestart();
        public static bool IsPlaying(this Tween t) => t.active && t.isPlaying;
    }
}
