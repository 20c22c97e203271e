// Stand-in for the Timer library: timers tick in the frame loop, driven by a hidden object of the
// current scene (a scene load ends its timers), and run onComplete once their duration has passed.
using System;
using System.Collections.Generic;
using UnityEngine;

public class Timer
{
    private static TimerDriver s_Driver;

    private readonly float m_Duration;
    private readonly Action m_OnComplete;
    private readonly Action<float> m_OnUpdate;
    private readonly bool m_IsLooped;
    private float m_Elapsed;

    private Timer(float duration, Action onComplete, Action<float> onUpdate, bool isLooped)
    {
        m_Duration = duration;
        m_OnComplete = onComplete;
        m_OnUpdate = onUpdate;
        m_IsLooped = isLooped;
    }

    public bool isDone { get; private set; }

    public static Timer Register(float duration, Action onComplete, Action<float> onUpdate = null, bool isLooped = false, bool useRealTime = false)
    {
        if (!s_Driver)
        {
            GameObject go = new GameObject("TimerDriver");
            s_Driver = go.AddComponent<TimerDriver>();
        }
        Timer timer = new Timer(duration, onComplete, onUpdate, isLooped);
        s_Driver.m_Timers.Add(timer);
        return timer;
    }

    internal void Tick(float dt)
    {
        if (isDone) return;
        m_Elapsed += dt;
        m_OnUpdate?.Invoke(m_Elapsed);
        if (m_Elapsed < m_Duration) return;
        if (m_IsLooped) m_Elapsed -= m_Duration;
        else isDone = true;
        m_OnComplete?.Invoke();
    }

    internal class TimerDriver : MonoBehaviour
    {
        internal readonly List<Timer> m_Timers = new List<Timer>();

        private void Update()
        {
            foreach (Timer timer in m_Timers.ToArray()) timer.Tick(Time.deltaTime);
            m_Timers.RemoveAll(t => t.isDone);
        }
    }
}
