// DOTween replacement: Tween, Tweener and Sequence, the timeline that moves each tween along its ease, loops it and runs its callbacks.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public abstract class Tween
    {
        public float timeScale = 1f;
        public object target;
        public TweenCallback onStart, onUpdate, onComplete;

        internal Ease easeType = Ease.OutQuad;
        internal float delay, delayElapsed, elapsed;
        internal int loops = 1;
        internal LoopType loopType;
        internal bool autoKill = true, active = true, isPlaying = true, startupDone, playedOnce, isComplete;
        internal Sequence sequenceParent;

        internal Tween() => TweenManager.Add(this);

        /// <summary>Length of one loop.</summary>
        internal abstract float Duration { get; }
        internal float FullDuration => loops < 0 ? float.PositiveInfinity : Duration * loops;
        internal virtual void Startup() { }
        /// <summary>Sets the state at position p (0..Duration) of one loop.</summary>
        internal abstract void ApplyAt(float p);
        /// <summary>Goes silently back to the state at the start of a loop.</summary>
        internal abstract void RewindInner();
        internal virtual bool TargetGone => target is UnityEngine.Object o && o == null;

        /// <summary>Moves to time `to` (0..FullDuration, delay excluded), running the callbacks it passes.</summary>
        internal void Goto(float to)
        {
            if (!startupDone) { startupDone = true; Startup(); }
            if (!playedOnce) { playedOnce = true; Call(onStart); if (!active) return; }
            float d = Duration;
            if (d <= 0) { elapsed = 0; ApplyAt(0); if (active) { Call(onUpdate); if (active) Finish(true); } return; }
            if (loops < 0 && elapsed >= 2 * d) { float k = 2 * d * MathF.Floor(elapsed / (2 * d)); elapsed -= k; to -= k; }
            to = Math.Clamp(to, 0, FullDuration);
            int from = LoopOf(elapsed, d), toLoop = LoopOf(to, d);
            for (; from < toLoop; from++)
            {
                ApplyLoop(from, d);
                if (!active) return;
                if (loopType == LoopType.Restart) RewindInner();
            }
            elapsed = to;
            ApplyLoop(toLoop, to - toLoop * d);
            if (!active) return;
            Call(onUpdate);
            if (active) Finish(to >= FullDuration);
        }

        int LoopOf(float x, float d)
        {
            int l = (int)MathF.Floor(x / d);
            return loops > 0 && l >= loops ? loops - 1 : l;
        }

        /// <summary>
        /// Any loop type other than Yoyo replays each loop forward from the start value here, so an
        /// Incremental loop does not carry on from where the previous loop ended, as it does in
        /// DOTween.
        /// </summary>
        void ApplyLoop(int loop, float p) => ApplyAt(loopType == LoopType.Yoyo && (loop & 1) == 1 ? Duration - p : p);

        void Finish(bool complete)
        {
            if (!complete) { isComplete = false; return; }
            if (isComplete) return;
            isComplete = true;
            if (sequenceParent == null) isPlaying = false;
            Call(onComplete);
            if (autoKill && isComplete && sequenceParent == null) Kill();
        }

        /// <summary>Silently back to the start, if it ever started.</summary>
        internal void Rewind()
        {
            if (startupDone) RewindInner();
            elapsed = 0;
            isComplete = false;
        }

        internal void DoRestart()
        {
            if (!active || sequenceParent != null) return;
            Rewind();
            delayElapsed = 0;
            isPlaying = true;
        }

        internal void DoKill(bool complete)
        {
            if (!active || sequenceParent != null) return;
            if (complete && loops >= 0 && !isComplete) Goto(FullDuration);
            Kill();
        }

        internal virtual void Kill() { active = false; isPlaying = false; }

        internal static void Call(TweenCallback cb)
        {
            if (cb == null) return;
            try { cb(); }
            catch (Exception e) { Debug.LogError("DOTween: an error inside a tween callback: " + e); }
        }
    }

    public abstract class Tweener : Tween
    {
        internal float duration;
        internal override float Duration => duration;
        /// <summary>Writes the value at eased progress e to the target.</summary>
        internal abstract void Evaluate(float e);
        internal override void ApplyAt(float p) => Evaluate(EaseCurve.Evaluate(easeType, duration > 0 ? p / duration : 1));
        internal override void RewindInner() => Evaluate(0);
    }

    public sealed class Sequence : Tween
    {
        readonly List<(float start, Tween tween)> items = new List<(float, Tween)>();
        float duration, position;

        internal Sequence() { }
        internal override float Duration => duration;

        internal void DoInsert(float at, Tween t)
        {
            if (t == null || !t.active || t.sequenceParent != null || t == this) return;
            TweenManager.Remove(t);
            t.sequenceParent = this;
            if (t.loops < 0) t.loops = 1;
            items.Add((at, t));
            duration = Math.Max(duration, at + t.FullDuration);
        }

        internal void DoAppend(Tween t) => DoInsert(duration, t);
        internal void DoAppendInterval(float interval) => duration += Math.Max(0, interval);

        /// <summary>
        /// A sequence's own ease is never applied here, because p is used as the raw position on
        /// the timeline; DOTween, by contrast, eases the timeline of a whole Sequence.
        /// </summary>
        internal override void ApplyAt(float p)
        {
            bool forward = p >= position;
            position = p;
            // At the end every item ends too, whatever float error summing the item starts left.
            if (p >= duration) p = float.PositiveInfinity;
            if (forward) { for (int i = 0; i < items.Count && active; i++) Touch(items[i].start, items[i].tween, p); }
            else { for (int i = items.Count - 1; i >= 0 && active; i--) Touch(items[i].start, items[i].tween, p); }
        }

        static void Touch(float start, Tween t, float p)
        {
            float local = p - start;
            if (local < 0)
            {
                if (t.startupDone && (t.elapsed > 0 || t.isComplete)) t.Goto(0);
                return;
            }
            float to = Math.Min(local, t.FullDuration);
            if (t.startupDone && t.elapsed == to && (t.isComplete || to < t.FullDuration)) return;
            t.Goto(to);
        }

        internal override void RewindInner()
        {
            for (int i = items.Count - 1; i >= 0; i--) items[i].tween.Rewind();
            position = 0;
        }

        internal override void Kill()
        {
            base.Kill();
            foreach (var it in items) it.tween.Kill();
        }
    }
}
