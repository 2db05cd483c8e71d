// Test helper: runs the game's own code inside the test process on a fresh engine, for rules that need no launch.
using System;
using System.Diagnostics;
using System.IO;
using UnityEngine;

namespace Tests
{
    public static class InProcess
    {
        /// <summary>A fresh engine with its own save folder.</summary>
        public static void Reset()
        {
            EngineHost.Reset();
            EngineHost.DataPath = Path.Combine(Path.GetTempPath(), "spotgame-inproc-" + Guid.NewGuid().ToString("N"));
        }

        /// <summary>Runs frames until the condition holds (web requests take real time), at most ten real seconds.</summary>
        public static bool RunUntil(Func<bool> condition)
        {
            var watch = Stopwatch.StartNew();
            while (!condition())
            {
                if (watch.Elapsed.TotalSeconds > 10) return false;
                if (EngineHost.PendingOperations > 0) System.Threading.Thread.Sleep(2);
                EngineHost.Frame();
            }
            return true;
        }
    }
}
