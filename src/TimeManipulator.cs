/*
 * Slows game time by driving Time.timeScale each frame from an object that Instance creates and
 * keeps across scene loads. StartSlomo splits a real-time duration into fade-in, hold and fade-out
 * phases. GetTimeScaleRatio turns the active phase into a 0–1 weight that blends between a scale
 * of 1 and the minimum. StopSlomo restores the configured time scale and fires the queued
 * callbacks. A non-positive length holds the minimum scale until StopSlomo is called.
 */
using UnityEngine;
using System;

public class TimeManipulator : MonoBehaviour
{
    private struct SlomoPhase
    {
        private float m_max;
        private float m_length;

        public SlomoPhase(float length)
        {
            m_max = m_length = Mathf.Max(length, 0);
        }

        public void Init(float length)
        {
            m_max = m_length = Mathf.Max(length, 0);
        }

        public float Length
        {
            get
            {
                return m_length;
            }
        }

        public float Ratio
        {
            get
            {
                if (m_max <= 0)
                {
                    return 0;
                }

                return m_length / m_max;
            }
        }

        public void UpdateLength()
        {
            // Uses unscaledDeltaTime so that phases last real seconds even while timeScale is low
            // or zero.
            m_length = Mathf.Max(m_length - Time.unscaledDeltaTime, 0);
        }
    }

    static TimeManipulator s_instance;

    SlomoPhase m_fadeInPhase = new SlomoPhase(0);
    SlomoPhase m_fadeOutPhase = new SlomoPhase(0);
    SlomoPhase m_mainPhase = new SlomoPhase(0);

    float m_slomoTotalLength = 0;
    float m_timeScaleMin = 0;
    bool m_infiniteSlomo = false;

    public static TimeManipulator Instance
    {
        get
        {
            if (s_instance != null)
            {
                return s_instance;
            }

            if (InitGame.ApplicationIsQuitting == true)
            {
                return null;
            }

            s_instance = new GameObject("TimeManipulator").AddComponent<TimeManipulator>();
            DontDestroyOnLoad(s_instance.gameObject);

            return s_instance;
        }
    }

    public void StartStopFrame(float length = 0, Action callback = null)
    {
        StartSlomo(length, 0, 0, 0, callback);
    }

    public void StopSlomo()
    {
        m_infiniteSlomo = false;
        m_slomoTotalLength = 0;

        Time.timeScale = GlobalConstants.Instance.TimeScale;

        if (OnSlomoEndCallback != null)
        {
            OnSlomoEndCallback();
            OnSlomoEndCallback = null;
        }
    }

    public void StopStopFrame()
    {
        StopSlomo();
    }

    public void StartSlomo(float fullLength = 3.0f, float timeScaleMin = 0.25f, float fadeInLength = 0.5f, float fadeOutLength = 0.5f, Action callback = null)
    {
        m_infiniteSlomo = fullLength <= 0;

        m_fadeInPhase.Init(fadeInLength);
        m_fadeOutPhase.Init(fadeOutLength);
        // The hold phase gets whatever time the fades leave, floored at zero; the defaults give 3
        // − 0.5 − 0.5 = 2 seconds.
        m_mainPhase.Init(fullLength - fadeInLength - fadeOutLength);

        m_timeScaleMin = timeScaleMin;
        m_slomoTotalLength = fullLength;

        if (callback != null)
        {
            // Callbacks accumulate across StartSlomo calls. All of them fire together at the next
            // StopSlomo, which then clears the list.
            OnSlomoEndCallback += callback;
        }

        // A weight of 1 gives timeScaleMin and a weight of 0 gives 1. With a minimum of 0.25 and a
        // weight of 0.5, the scale is 1 − 0.75 × 0.5 = 0.625.
        Time.timeScale = 1.0f - (1.0f - m_timeScaleMin) * GetTimeScaleRatio();
    }

    private void Update()
    {
        if (m_infiniteSlomo)
        {
            Time.timeScale = m_timeScaleMin;

            return;
        }

        if (m_slomoTotalLength <= 0)
        {
            return;
        }

        m_slomoTotalLength -= Time.unscaledDeltaTime;

        if (m_slomoTotalLength <= 0)
        {
            StopSlomo();

            return;
        }

        Time.timeScale = 1.0f - (1.0f - m_timeScaleMin) * GetTimeScaleRatio();
    }

    /// <summary>
    /// Each call consumes one unscaled frame time from the active phase, so it must run once per
    /// frame. The call StartSlomo makes already consumes one.
    /// </summary>
    private float GetTimeScaleRatio()
    {
        if (m_fadeInPhase.Length > 0)
        {
            m_fadeInPhase.UpdateLength();
            return 1.0f - m_fadeInPhase.Ratio;
        }

        if (m_mainPhase.Length > 0)
        {
            m_mainPhase.UpdateLength();
            return 1.0f;
        }

        if (m_fadeOutPhase.Ratio > 0)
        {
            m_fadeOutPhase.UpdateLength();
            return m_fadeOutPhase.Ratio;
        }

        return 0.0f;
    }

    private event Action OnSlomoEndCallback = delegate { };
}
