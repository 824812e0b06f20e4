/*
 * Launches a freshly spawned child mob outward with a given speed and angle, then lets it slow
 * down. After a set time it switches to the definition's default state. The spawning state sets
 * the four public properties before entering this one, and Enter turns them into the starting
 * velocity.
 */
using UnityEngine;

public class PinataSpawnMobStateBehaviour : HitMobStateBehaviour
{
    private float m_pinataSpeed;
    public float PinataSpeed
    {
        get { return m_pinataSpeed; }
        set { m_pinataSpeed = value; }
    }

    private float m_pinataFriction;
    public float PinataFriction
    {
        get { return m_pinataFriction; }
        set { m_pinataFriction = value; }
    }

    private float m_pinataAngle;
    public float PinataAngle
    {
        get { return m_pinataAngle; }
        set { m_pinataAngle = value; }
    }

    private float m_pinataDuration;
    public float PinataDuration
    {
        get { return m_pinataDuration; }
        set { m_pinataDuration = value; }
    }

    public PinataSpawnMobStateBehaviour(MobBehaviour mob, StateManager stateManager) : base(mob, stateManager) { }

    protected override void Enter()
    {
        base.Enter();
        // The angle is converted to a direction vector and scaled by the speed.
        m_mob.Rigidbody2D.velocity = m_pinataSpeed * MathExtensions.AngleToVector2(m_pinataAngle);
    }

    protected override void Update()
    {
        // Friction multiplies the velocity every frame. With friction 0.9, a speed of 10 becomes
        // 9, then 8.1. A value of 1 keeps the speed constant.
        m_mob.Rigidbody2D.velocity *= m_pinataFriction;
        m_mob.Bounce(false, true);
        if (GetStateTime() > PinataDuration)
        {
            ChangeState(m_mob.Definition.DefaultMobState);
        }
    }

    protected override void OnAttackedByTofu(TofuBehaviour tofu)
    {
        // Tofu attacks in the first 0.25 seconds after entry are ignored, so a child mob is not
        // hit the instant it appears.
        if (Time.time - m_startTime < 0.25f)
        {
            return;
        }
        base.OnAttackedByTofu(tofu);
    }
}
