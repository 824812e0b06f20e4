/*
 * Holds the tunable numbers for tofu behaviour as a ScriptableObject asset, which TofuBehaviour
 * reads from GlobalConstants. Each tofu state keeps a reference to it through its constructor.
 * Values come from the Unity inspector, and the field initializers are only the defaults for a new
 * asset. Code can only read the values, except for GraphicDefinition, which also has a setter.
 */
using UnityEngine;

[System.Serializable]
public class TofuDefinition : ScriptableObject
{

    [SerializeField]
    TofuGraphicDefinition m_graphicDefinition;

    [SerializeField]
    private float m_radius = 0.3f;
    [SerializeField]
    private float m_floatingDistance = 5f;
    [SerializeField]
    private float m_floatingSpeedY = -2.5f;
    [SerializeField]
    private float m_floatingSpeedFriction = 0.75f;
    /// <summary>
    /// Gravity strength that TofuBehaviour passes to SetGravity at the start of every physics step,
    /// turning it into a downward force.
    /// </summary>
    [SerializeField]
    private float m_gravityDefault = 20f;
    [SerializeField]
    private float m_throwForce = 1400f;
    [SerializeField]
    private float m_throwAngleMin = 20f;
    [SerializeField]
    private float m_sprintSpeed = 0.4f;
    [SerializeField]
    private float m_targetPositionRandomWindow = 1f;
    [SerializeField]
    private float m_idleTimeMin = 0.1f;
    [SerializeField]
    private float m_idleTimeMax = 1f;
    [SerializeField]
    private float m_hurryWalkSpeedMin = 0.075f;
    [SerializeField]
    private float m_hurryWalkSpeedMax = 0.2f;
    [SerializeField]
    private float m_walkSpeedMin = 0.015f;
    [SerializeField]
    private float m_walkSpeedMax = 0.04f;
    [SerializeField]
    private float m_idlePositionRandomWindow = 0.7f;
	/// <summary>
	/// Length of the time freeze on a landed attack, scaled by the stopFrameLengthFactor argument
	/// of AttackConfirm.
	/// </summary>
	[SerializeField]
	private float m_impactStopFrame = .15f;

    #region Properties

    public float Radius { get { return m_radius; } }
    public float FloatingDistance { get { return m_floatingDistance; } }
    public float GravityDefault { get { return m_gravityDefault; } }
    public float ThrowForce { get { return m_throwForce; } }
    public float SprintSpeed { get { return m_sprintSpeed; } }
    public float FloatingSpeedY { get { return m_floatingSpeedY; } }
    public float FloatingSpeedFriction { get { return m_floatingSpeedFriction; } }
    public float TargetPositionRandomWindow { get { return m_targetPositionRandomWindow; } }
    public float IdleTimeMin { get { return m_idleTimeMin; } }
    public float IdleTimeMax { get { return m_idleTimeMax; } }
    public float HurryWalkSpeedMin { get { return m_hurryWalkSpeedMin; } }
    public float HurryWalkSpeedMax { get { return m_hurryWalkSpeedMax; } }
    public float WalkSpeedMin { get { return m_walkSpeedMin; } }
    public float WalkSpeedMax { get { return m_walkSpeedMax; } }
    public float IdlePositionRandomWindow { get { return m_idlePositionRandomWindow; } }
    public float ThrowAngleMin { get { return m_throwAngleMin; } }
	public float ImpactStopFrame { get { return m_impactStopFrame; } }
    public TofuGraphicDefinition GraphicDefinition { get { return m_graphicDefinition; } set { m_graphicDefinition = value;} }

    #endregion
}
