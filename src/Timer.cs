/*
 * Schedules delayed callbacks. On first use, Register creates a scene-persistent driver object,
 * and its Update ticks each timer once a frame. A tick adds the time since the last tick, passes
 * the total to onUpdate, and fires onComplete once the total reaches duration. After that, a
 * looping timer carries the overshoot into its next round and any other timer ends. A timer also
 * leaves the list when cancelled or when its owner is destroyed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 计时器：到时回调，可循环、暂停、恢复、取消，owner销毁后自动取消；由一个常驻对象每帧驱动
/// </summary>
public class Timer
{
    private static TimerDriver driver;

    private readonly float duration;
    private readonly Action onComplete;
    private readonly Action<float> onUpdate;
    private readonly bool isLooped;
    private readonly bool useRealTime;
    private readonly MonoBehaviour owner;
    /// <summary>
    /// A destroyed owner and no owner both test false in Unity; without this flag, ownerless timers
    /// would end on their first tick.
    /// </summary>
    private readonly bool hasOwner;
    private float elapsed;
    private float lastTime;
    private bool paused;
    private bool done;

    private Timer(float duration, Action onComplete, Action<float> onUpdate, bool isLooped, bool useRealTime, MonoBehaviour owner)
    {
        this.duration = duration;
        this.onComplete = onComplete;
        this.onUpdate = onUpdate;
        this.isLooped = isLooped;
        this.useRealTime = useRealTime;
        this.owner = owner;
        hasOwner = owner != null;
        // The first tick counts from registration.
        lastTime = Now();
    }

    public static Timer Register(float duration, Action onComplete, Action<float> onUpdate = null,
        bool isLooped = false, bool useRealTime = false, MonoBehaviour autoDestroyOwner = null)
    {
        if (!driver)
        {
            var go = new GameObject("Timer");
            UnityEngine.Object.DontDestroyOnLoad(go);
            driver = go.AddComponent<TimerDriver>();
        }
        var timer = new Timer(duration, onComplete, onUpdate, isLooped, useRealTime, autoDestroyOwner);
        driver.timers.Add(timer);
        return timer;
    }

    public static void Pause(Timer timer)
    {
        if (timer != null) timer.paused = true;
    }

    public static void Resume(Timer timer)
    {
        if (timer != null) timer.paused = false;
    }

    public void Cancel()
    {
        done = true;
    }

    private float Now()
    {
        return useRealTime ? Time.realtimeSinceStartup : Time.time;
    }

    /// <summary>
    /// 暂停期间不累计时间；返回false表示计时器已结束
    /// </summary>
    private bool Tick()
    {
        if (done || (hasOwner && !owner)) return false;
        float now = Now();
        if (!paused)
        {
            // lastTime still advances while paused, so paused time is never added after Resume.
            elapsed += now - lastTime;
            if (onUpdate != null) onUpdate(elapsed);
            if (elapsed >= duration)
            {
                if (onComplete != null) onComplete();
                // With duration 1 and elapsed 1.25, a looping timer keeps 0.25; at most one
                // completion fires per tick.
                elapsed = isLooped ? elapsed - duration : elapsed;
                // Keeping done set preserves a Cancel made inside onComplete.
                done = done || !isLooped;
            }
        }
        lastTime = now;
        return !done;
    }

    private class TimerDriver : MonoBehaviour
    {
        public List<Timer> timers = new List<Timer>();

        private void Update()
        {
            // The snapshot lets callbacks register timers mid-loop; new ones start ticking next
            // frame.
            foreach (Timer timer in timers.ToArray())
            {
                if (!timer.Tick()) timers.Remove(timer);
            }
        }
    }
}
