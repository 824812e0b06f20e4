/*
 * Tuning asset for the bounce state, read only through a mob definition's BounceMobStateSettings
 * and exposed by read-only properties.
 */
using UnityEngine;

public class BounceMobStateSettings : ScriptableObject {

    /// <summary>
    /// Launch speed applied on Enter, whatever the attacker's speed.
    /// </summary>
    [SerializeField] private float m_velocity = 5;
    /// <summary>
    /// Zero, the default, means the bounce never times out and disables the exit slow-down.
    /// </summary>
    [SerializeField] private float m_bounceLength;
    [SerializeField] private float m_exitSlowDownLength;
    /// <summary>
    /// Subtracted from vertical velocity on each Update call.
    /// </summary>
    [SerializeField] private float m_gravity = 0.1f;
    /// <summary>
    /// Zero, the default, leaves falling speed uncapped.
    /// </summary>
    [SerializeField] private float m_maxFallingSpeed;
    /// <summary>
    /// Evaluated at progress 0 to 1 as a multiplier on the speed captured when the slow-down
    /// starts.
    /// </summary>
    [SerializeField] private AnimationCurve m_exitSlowDownCurve;
    [SerializeField] private bool m_attackOtherMobs = true;
    [SerializeField] private bool m_allowRandomSpeedx;
    [SerializeField] private bool m_allowRandomOrientation;
    /// <summary>
    /// Launches whose absolute x speed is at or below this value get a random x speed from the
    /// range below.
    /// </summary>
    [SerializeField] private float m_activateRandomMinSpeedX;
    [SerializeField] private float m_randomSpeedXMin;
    [SerializeField] private float m_randomSpeedXMax;

    public float Velocity                   { get { return m_velocity; } }
    public float BounceLength               { get { return m_bounceLength; } }
    public float ExitSlowDownLength         { get { return m_exitSlowDownLength; } }
    public AnimationCurve ExitSlowDownCurve { get { return m_exitSlowDownCurve; } }
    public float Gravity                    { get { return m_gravity; } }
    public bool  AttackOtherMobs            { get { return m_attackOtherMobs; } }
    public bool  AllowRandomSpeedx          { get { return m_allowRandomSpeedx; } }
    public bool  AllowRandomOrientation     { get { return m_allowRandomOrientation; } }
    public float ActivateRandomMinSpeedX    { get { return m_activateRandomMinSpeedX; } }
    public float RandomSpeedXMin            { get { return m_randomSpeedXMin; } }
    public float RandomSpeedXMax            { get { return m_randomSpeedXMax; } }
    public float MaxFallingSpeed            { get { return m_maxFallingSpeed; }}
}
