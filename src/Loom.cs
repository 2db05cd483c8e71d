/*
 * Runs actions from Unity's Update instead of where they were queued. Callers add them with a due
 * time to a locked static list. A scene-persistent Loom object, created on first use, moves that
 * list into its own each frame, runs the entries that are due and keeps the rest.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 主线程调度：任意线程放入的Action在下一帧（或延时后）由主线程执行
/// </summary>
public class Loom : MonoBehaviour
{
    private struct DelayedItem
    {
        public float time;
        public Action action;
    }

    private static Loom current;
    private static readonly List<DelayedItem> queue = new List<DelayedItem>();
    private readonly List<DelayedItem> running = new List<DelayedItem>();

    public static void QueueOnMainThread(Action action)
    {
        QueueOnMainThread(action, 0f);
    }

    public static void QueueOnMainThread(Action action, float time)
    {
        lock (queue)
        {
            // The due time is Time.time at queueing plus the delay, e.g. queued at 12.0 with 0.5
            // it runs on the first Update where Time.time reaches 12.5.
            queue.Add(new DelayedItem { time = Time.time + time, action = action });
        }
        if (!current)
        {
            var go = new GameObject("Loom");
            DontDestroyOnLoad(go);
            current = go.AddComponent<Loom>();
        }
    }

    private void Update()
    {
        lock (queue)
        {
            // Actions run after the lock is released; any they queue wait for the next frame.
            running.AddRange(queue);
            queue.Clear();
        }
        // Time.time is fixed within a frame, so FindAll and RemoveAll split the items the same
        // way.
        var due = running.FindAll(d => d.time <= Time.time);
        running.RemoveAll(d => d.time <= Time.time);
        foreach (var item in due)
        {
            item.action();
        }
    }
}
