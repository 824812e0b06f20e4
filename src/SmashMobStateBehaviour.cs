/*
 * Sends a mob flying after it has been struck. The direction comes from the attacker's velocity,
 * and the speed comes from SmashMobStateSettings. It bounces off walls, and it passes its smash on
 * to any mob it collides with. A mob with health left returns to Move when the smash length runs
 * out, easing down over the final stretch. A mob with no health left explodes on leaving the
 * vertical bounds or on its second horizontal bounce.
 */
using UnityEngine;

public class SmashMobStateBehaviour : HitMobStateBehaviour
{
    private GameObject m_attacker;
    /// <summary>
    /// Must be set before the state is entered, because Enter reads the attacker's Rigidbody2D.
    /// </summary>
    public GameObject Attacker
    {
        get
        {
            return m_attacker;
        }
        set
        {
            m_attacker = value;
        }
    }

    private Vector2 m_direction;
    /// <summary>
    /// Horizontal bounces taken while at zero health. The first is allowed, and the second triggers
    /// the explosion.
    /// </summary>
    private int m_bounceCount;

    public SmashMobStateBehaviour(MobBehaviour mob, StateManager stateManager) : base(mob, stateManager)
    {
    }

    protected override void EventsHookUp()
    {
        base.EventsHookUp();
        m_mob.MobCollision += OnMobCollision;
    }

    protected override void EventsHookOff()
    {
        base.EventsHookOff();
        m_mob.MobCollision -= OnMobCollision;
    }

    public void AttackConfirm(MobBehaviour mob)
    {
        // Casts a circle the size of the scaled mob sensor up to 10 units along the current motion
        // and snaps the mob to the first hit point. It then explodes the mob if its health is gone
        // and triggers a 0.06-second stop frame.
        var hit = Physics2D.CircleCast(transform.position, m_mob.MobSensor.radius * m_mob.MobSensor.transform.lossyScale.x, rigidbody2D.velocity.normalized, 10.0f);
        if (hit.collider != null)
            transform.position = hit.point;
        
        if (m_mob.Hp <= 0)
        {
            ExitToExplodeState();
        }
        TimeManipulator.Instance.StartStopFrame(0.06f);
    }

    private void ExitToExplodeState()
    {
        ChangeState(MobState.Explode);
    }

    private void OnMobCollision(MobBehaviour mob)
    {
        // Forwards the smash by reporting this mob as the attacker to the mob it touched.
        mob.SendEventAttackedByMob(m_mob);
    }

    protected override void Enter()
    {
        m_direction = Attacker.GetComponent<Rigidbody2D>().velocity.normalized;
        m_bounceCount = 0;
        // Velocity is applied immediately on entry rather than waiting for the first Update.
        SmashMovement();
    }

    protected override void Update()
    {
        // SmashMovement sets full speed first. During the slowdown window, SmashToMoveState then
        // overrides it with the curve-scaled speed.
        SmashMovement();
        SmashToMoveState();
    }

    private void SmashToMoveState()
    {
        // A SmashLength of zero or less means the smash never times out on its own.
        if (m_mob.Definition.SmashMobStateSettings.SmashLength <= 0f)
        {
            return;
        }
        var stateTime = GetStateTime();
        if (m_mob.Definition.SmashMobStateSettings.ExitSmashSlowDownLength > 0f &&
            GetStateTime() > m_mob.Definition.SmashMobStateSettings.SmashLength - m_mob.Definition.SmashMobStateSettings.ExitSmashSlowDownLength)
        {
            var vel = m_mob.Definition.SmashMobStateSettings.Velocity;
            // Normalised progress through the slowdown window. For example, with length 1,
            // slowdown 0.4 and state time 0.8, it is (0.8 - 0.6) / 0.4 = 0.5, and the speed
            // becomes curve(0.5) × Velocity.
            var time =
                Mathf.Clamp01((stateTime - (m_mob.Definition.SmashMobStateSettings.SmashLength - m_mob.Definition.SmashMobStateSettings.ExitSmashSlowDownLength)) / m_mob.Definition.SmashMobStateSettings.ExitSmashSlowDownLength);
            vel      = m_mob.Definition.SmashMobStateSettings.ExitSmashSlowDownCurve.Evaluate(time) * vel;
            rigidbody2D.velocity = m_direction * vel;
        }
        if (stateTime >= m_mob.Definition.SmashMobStateSettings.SmashLength)
        {
            // Velocity is zeroed before switching, so the move state starts from rest.
            rigidbody2D.velocity = Vector2.zero;
            ChangeState(MobState.Move);
        }
    }

    private void SmashMovement()
    {
        if (m_mob.Hp <= 0)
        {
            if (CollisionHelper.OutOfBoundariesY(transform.position.y))
            {
                ExitToExplodeState();
                return;
            }
            // At zero health, only horizontal bounces are taken, and PreviousPosition is updated
            // at the bounce point.
            if (m_mob.HorizontalBounce(false))
            {
                m_mob.PreviousPosition = transform.position;
                if (m_bounceCount >= 1)
                {
                    ExitToExplodeState();
                    return;
                }
                m_bounceCount++;
                m_direction = m_mob.GetDirection();
            }
        }
        else
        {
            // A mob with health left bounces on all edges, and its direction follows each bounce.
            if (m_mob.Bounce())
            {
                m_direction = m_mob.GetDirection();
            }
        }
        rigidbody2D.velocity = m_direction * m_mob.Definition.SmashMobStateSettings.Velocity;
    }

    protected override void Exit()
    {
    }
}
