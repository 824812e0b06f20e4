/*
 * Launches a mob along its attacker's direction of travel at a fixed speed, then drives its
 * velocity every frame until a configured duration sends it back to Move. Each frame applies its
 * own gravity and falling-speed cap, or, near the end, an eased slow-down curve in their place.
 * While the state is hooked up, touching ground ends the game and touching another mob can pass an
 * attacked-by-mob event to it. Attacker must be set before the state is entered, which
 * ExitToBounceState in the hit base class does. The struck mob's hit handling calls AttackConfirm
 * to snap this mob to the contact point.
 */
using System;
using UnityEngine;

public class BounceMobStateBehaviour : HitMobStateBehaviour
{
    /// <summary>
    /// Written by ExitToBounceState just before ChangeState(Bounce); Enter reads its Rigidbody2D
    /// velocity for the launch direction. It is not cleared on exit.
    /// </summary>
    private GameObject m_attacker;

    /// <summary>
    /// Set once the exit slow-down begins, and reset on every Enter so each new bounce starts on
    /// gravity-driven movement.
    /// </summary>
    private bool m_inExitSlowDown;
    /// <summary>
    /// Time.time when the slow-down began, paired with the speed magnitude captured at that moment,
    /// which the curve then scales.
    /// </summary>
    private float m_exitSlowDownStartTime;
    private float m_exitSlowDownVelocity;

    public BounceMobStateBehaviour(MobBehaviour mob, StateManager stateManager)
        : base(mob, stateManager)
    {}

    public GameObject Attacker
    {
        get { return m_attacker; }
        set { m_attacker = value; }
    }

    protected override void EventsHookUp()
    {
        base.EventsHookUp();
        m_mob.MobCollision += OnMobCollision;
        m_mob.GroundCollision += OnGroundCollision;
    }
    protected override void EventsHookOff()
    {
        base.EventsHookOff();
        m_mob.MobCollision -= OnMobCollision;
        m_mob.GroundCollision -= OnGroundCollision;
    }

    private void OnGroundCollision() {
        m_mob.GameOver();
    }
    /// <summary>
    /// Mobs already in Smash are skipped, so a bouncing mob does not attack them again.
    /// </summary>
    private void OnMobCollision(MobBehaviour mob)
    {
        if (!m_mob.Definition.BounceMobStateSettings.AttackOtherMobs)
            return;
        
        if (mob.GetState() == MobState.Smash)
            return;

        mob.SendEventAttackedByMob(m_mob);
    }

    protected override void Enter()
    {
        m_inExitSlowDown = false;

        if (Attacker != null)
        {
            // Only the attacker's direction is used; the speed is always Velocity. For example, an
            // attacker moving at (3,4) with Velocity 10 gives (6,8). A zero attacker velocity
            // normalizes to zero, which leaves this mob still.
            rigidbody2D.velocity = Attacker.GetComponent<Rigidbody2D>().velocity.normalized * m_mob.Definition.BounceMobStateSettings.Velocity;

            if (m_mob.Definition.BounceMobStateSettings.AllowRandomSpeedx)
            {
                // Near-vertical launches get a random horizontal speed. With
                // ActivateRandomMinSpeedX 1 and x = 0.5, x becomes a value in [RandomSpeedXMin,
                // RandomSpeedXMax]. It keeps the old sign, where Mathf.Sign(0) gives 1, unless a
                // random orientation is allowed.
                if (Mathf.Abs(rigidbody2D.velocity.x) <= m_mob.Definition.BounceMobStateSettings.ActivateRandomMinSpeedX)
                {
                    var value = UnityEngine.Random.Range(m_mob.Definition.BounceMobStateSettings.RandomSpeedXMin, m_mob.Definition.BounceMobStateSettings.RandomSpeedXMax);
                    var sign = Mathf.Sign(rigidbody2D.velocity.x);

                    if (m_mob.Definition.BounceMobStateSettings.AllowRandomOrientation)
                        sign = UnityEngine.Random.value > 0.5f ? 1 : -1;

                    rigidbody2D.velocity = rigidbody2D.velocity.SetX(value * sign);
                }
            }
        }

        WaveManager.Instance.RemoveFromHotList(m_mob);
    }
    protected override void Update()
    {
        // A BounceLength of zero or less means no time limit. With BounceLength 2, the mob returns
        // to Move once two seconds of state time have passed.
        if (m_mob.Definition.BounceMobStateSettings.BounceLength > 0 && GetStateTime() >= m_mob.Definition.BounceMobStateSettings.BounceLength)
        {
            ExitToMoveState();
            return;
        }

        // Once the slow-down is active it replaces gravity and the falling-speed cap.
        if (!SlowDownVelocityUpdate())
            VelocityUpdate();

        if (m_mob.HasEnteredGameArea)
            m_mob.Bounce(false, false);
    }

    private bool IsInSlowDown()
    {
        return m_inExitSlowDown;
    }
    private bool SlowDownVelocityUpdate()
    {
        // The slow-down only exists when both lengths are positive.
        if (m_mob.Definition.BounceMobStateSettings.BounceLength <= 0 || m_mob.Definition.BounceMobStateSettings.ExitSlowDownLength <= 0)
            return false;

        if (!IsInSlowDown())
        {
            if (StartExitSlowDownCondition())
                StartExitSlowDown();
            return false;
        }

        ExitSlowDownVelocityUpdate();
        return true;
    }
    private bool StartExitSlowDownCondition()
    {
        // With BounceLength 2 and ExitSlowDownLength 0.5, the slow-down starts once state time
        // passes 1.5 s.
        return GetStateTime() > m_mob.Definition.BounceMobStateSettings.BounceLength - m_mob.Definition.BounceMobStateSettings.ExitSlowDownLength;
    }
    private void StartExitSlowDown()
    {
        m_inExitSlowDown = true;
        m_exitSlowDownStartTime = Time.time;
        m_exitSlowDownVelocity = m_mob.Rigidbody2D.velocity.magnitude;
    }
    private void ExitSlowDownVelocityUpdate()
    {
        // Progress runs from 0 to 1 over ExitSlowDownLength: 0.25 s into a 0.5 s slow-down gives
        // 0.5. The curve's value at that point multiplies the captured speed while the direction
        // of travel is kept.
        var progress = Mathf.Clamp01((Time.time - m_exitSlowDownStartTime) / m_mob.Definition.BounceMobStateSettings.ExitSlowDownLength);
        var speed = m_exitSlowDownVelocity * m_mob.Definition.BounceMobStateSettings.ExitSlowDownCurve.Evaluate(progress);
        
        rigidbody2D.velocity = m_mob.Rigidbody2D.velocity.normalized * speed;
    }

    private void VelocityUpdate()
    {
        if (IsInSlowDown())
            return;

        ApplyGravity();

        ClampFallingSpeed();
    }
    private void ClampFallingSpeed()
    {
        // A cap of zero means falling speed is unlimited. With a cap of 8, a y of -10 becomes -8.
        if (m_mob.Definition.BounceMobStateSettings.MaxFallingSpeed == 0)
            return;

        var velocity = rigidbody2D.velocity;
        velocity.y = Mathf.Max(velocity.y, -m_mob.Definition.BounceMobStateSettings.MaxFallingSpeed);

        rigidbody2D.velocity = velocity;
    }
    private void ApplyGravity()
    {
        // Gravity is a fixed amount taken off y on each Update call; it is not scaled by frame
        // time.
        rigidbody2D.velocity = rigidbody2D.velocity.SetY(rigidbody2D.velocity.y - m_mob.Definition.BounceMobStateSettings.Gravity);
    }

    public void AttackConfirm(MobBehaviour mob)
    {
        // Casts a circle the size of the mob sensor in world scale, up to 10 units along the
        // direction of travel. If it hits, the mob moves to the hit point, and then a 0.1 stop
        // frame is requested.
        var hit = Physics2D.CircleCast(transform.position, m_mob.MobSensor.radius * m_mob.MobSensor.transform.lossyScale.x, rigidbody2D.velocity.normalized, 10);

        if (hit.collider != null)
            transform.position = hit.point;

        TimeManipulator.Instance.StartStopFrame(0.1f);
    }
}
