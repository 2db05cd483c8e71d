// DOTween replacement: the list of live tweens and the hidden "[DOTween]" MonoBehaviour whose Update advances them each frame.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    static class TweenManager
    {
        static readonly List<Tween> tweens = new List<Tween>();
        static DOTweenComponent host;

        internal static void Add(Tween t)
        {
            tweens.Add(t);
            if (host == null)
            {
                var go = new GameObject("[DOTween]");
                host = go.AddComponent<DOTweenComponent>();
                Object.DontDestroyOnLoad(go);
            }
        }

        internal static void Remove(Tween t) => tweens.Remove(t);
        internal static Tween[] Snapshot() => tweens.ToArray();

        /// <summary>Advances every playing top-level tween by dt (times its timeScale), after its delay.</summary>
        internal static void Update(float dt)
        {
            foreach (var t in Snapshot())
            {
                if (!t.active || !t.isPlaying || t.sequenceParent != null) continue;
                if (t.TargetGone) { t.Kill(); continue; }
                float step = dt * t.timeScale;
                if (t.delayElapsed < t.delay)
                {
                    t.delayElapsed += step;
                    if (t.delayElapsed < t.delay) continue;
                    step = t.delayElapsed - t.delay;
                }
                t.Goto(t.elapsed + step);
            }
            tweens.RemoveAll(t => !t.active || t.sequenceParent != null);
        }
    }

    /// <summary>The hidden object that drives the tweens, created with the first tween.</summary>
    sealed class DOTweenComponent : MonoBehaviour
    {
        void Update() => TweenManager.Update(Time.deltaTime);
    }
}
