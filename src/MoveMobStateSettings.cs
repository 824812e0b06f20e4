/*
 * Asset of movement tuning for MoveMobStateBehaviour. It holds the vertical speeds far from and
 * near the ground with their random jitter, the near-height threshold, the easing time, the
 * horizontal damping and the optional cosine sway. The move state copies these values when it
 * initialises, so edits affect mobs initialised afterwards.
 */
using System;
using UnityEngine;

[Serializable]
public class MoveMobStateSettings : ScriptableObject
{
    [SerializeField]
    private bool m_sinusMove;
    [SerializeField]
    private bool m_sinusGoofy;
    /// <summary>
    /// Negative values move downward. This base is scaled by the difficulty factor before jitter is
    /// added.
    /// </summary>
    [SerializeField]
    private float m_velocityFar          = -5f;
    /// <summary>
    /// Half-width of the random window added to VelocityFar: ±0.5 by default.
    /// </summary>
    [SerializeField]
    private float m_velocityFarRandomRange = 0.5f;
    public float VelocityFar
    {
        get
        {
            return m_velocityFar;
        }
    }

    [SerializeField]
    private float m_velocityNear = -0.75f;
    [SerializeField]
    private float m_velocityNearRandomRange = 0.25f;
    public float VelocityNearRandomRange
    {
        get
        {
            return m_velocityNearRandomRange;
        }
    }

    public float VelocityNear
    {
        get
        {
            return m_velocityNear;
        }
    }

    /// <summary>
    /// Height above ground at which a mob switches to its near speed; jittered by
    /// NearHeightRandomRange.
    /// </summary>
    [SerializeField]
    private float m_nearHeight = 9f;
    public float NearHeight
    {
        get
        {
            return m_nearHeight;
        }
    }

    [SerializeField]
    private float m_nearHeightRandomRange = 1.5f;
    public float NearHeightRandomRange
    {
        get
        {
            return m_nearHeightRandomRange;
        }
    }

    /// <summary>
    /// Despite the name, MoveMobStateBehaviour uses this as the smooth time when easing toward the
    /// near speed.
    /// </summary>
    [SerializeField]
    private float m_velocityFarFactor = 0.75f;
    public float VelocityFarFactor
    {
        get
        {
            return m_velocityFarFactor;
        }
    }

    public float VelocityFarRandomRange
    {
        get
        {
            return m_velocityFarRandomRange;
        }
    }

    /// <summary>
    /// Peak horizontal sway speed; SinusGoofy flips its sign.
    /// </summary>
    [SerializeField]
    private float m_sinusAmp = 1f;
    [SerializeField]
    private float m_sinusFreq = 1f;
    /// <summary>
    /// Multiplier applied to horizontal speed every frame when sway is off; values below 1 damp
    /// sideways drift.
    /// </summary>
    [SerializeField]
    private float m_speedXFactor = 0.75f;

    public bool SinusMove
    {
        get { return m_sinusMove; }
        set { m_sinusMove = value; }
    }

    public float SinusAmp
    {
        get { return m_sinusAmp; }
        set { m_sinusAmp = value; }
    }

    public float SinusFreq
    {
        get { return m_sinusFreq; }
        set { m_sinusFreq = value; }
    }
    
    public bool SinusGoofy
    {
        get { return m_sinusGoofy; }
        set { m_sinusGoofy = value; }
    }

    public float SpeedXFactor
    {
        get { return m_speedXFactor; }
    }
}
