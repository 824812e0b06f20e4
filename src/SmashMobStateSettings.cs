/*
 * Asset of tuning for SmashMobStateBehaviour: flight speed, total smash time, and the length and
 * curve of the slowdown at the end.
 */
using System;
using UnityEngine;

[Serializable]
public class SmashMobStateSettings : ScriptableObject
{
    /// <summary>
    /// Seconds before a smashed mob with health returns to Move. Zero, the default, disables the
    /// timeout.
    /// </summary>
    [SerializeField]
    private float m_smashLength;
    [SerializeField]
    private float m_exitSmashSlowDownLength;
    /// <summary>
    /// Evaluated on 0 to 1 across the slowdown window; its value multiplies Velocity.
    /// </summary>
    [SerializeField]
    private AnimationCurve m_exitSmashSlowDownCurve;
    /// <summary>
    /// Constant speed of the smash flight in world units per second.
    /// </summary>
    [SerializeField]
    private float m_velocity = 5f;

    public float Velocity
    {
        get { return m_velocity; }
    }

    public float SmashLength
    {
        get { return m_smashLength; }
    }

    public float ExitSmashSlowDownLength
    {
        get { return m_exitSmashSlowDownLength; }
    }

    public AnimationCurve ExitSmashSlowDownCurve
    {
        get { return m_exitSmashSlowDownCurve; }
    }
}
