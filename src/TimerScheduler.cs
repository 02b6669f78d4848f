using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 计时器: runs actions after a delay in unscaled time, so they fire while timeScale is 0.
/// Tick is called every frame by UnityCallSDK.Update.
/// </summary>
public static class TimerScheduler
{
    private class Timer
    {
        public float interval;
        public float nextTime;
        public int repeat;
        public Action action;
    }

    private static readonly List<Timer> timers = new List<Timer>();

    /// <summary>
    /// Runs action after milliseconds, then repeat more times at the same interval (0 = once).
    /// </summary>
    public static void AddTimer(int milliseconds, int repeat, Action action)
    {
        float interval = milliseconds / 1000f;
        timers.Add(new Timer { interval = interval, nextTime = Time.realtimeSinceStartup + interval, repeat = repeat, action = action });
    }

    public static void Tick()
    {
        float now = Time.realtimeSinceStartup;
        // A copy, so a callback may add timers; those wait for the next tick.
        foreach (Timer timer in timers.ToArray())
        {
            if (now < timer.nextTime)
            {
                continue;
            }
            if (timer.repeat-- <= 0)
            {
                timers.Remove(timer);
            }
            else
            {
                timer.nextTime += timer.interval;
            }
            timer.action();
        }
    }
}
