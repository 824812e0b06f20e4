/*
 * Drives a tofu while it flies after being thrown. Mob and bonus-tofu collisions are passed on to
 * those objects as attacks. Each update, once the tofu is falling at or below the floating height,
 * it either lands on the ground or goes back to floating. The hit flag is cleared on entry and
 * exposed through HasHit, and it decides whether landing resets the scoring chain.
 */
using UnityEngine;

public class AttackTofuStateBehaviour : TofuStateBehaviour
{
    public AttackTofuStateBehaviour(TofuBehaviour tofu, StateManager stateManager) : base(tofu, stateManager)
    {
    }

    /// <summary>
    /// Cleared in Enter and set here only through the public HasHit setter, so another object has
    /// to mark a hit for the chain to survive landing.
    /// </summary>
    bool m_hasHit;

    public bool HasHit
    {
        get
        {
            return m_hasHit;
        }

        set
        {
            m_hasHit = value;
        }
    }

    protected override void Enter()
    {
        HasHit = false;
    }

    protected override void EventsHookUp()
    {
        m_tofu.MobCollision += OnMobCollision;
        m_tofu.BonusTofuCollision += OnBonusTofuCollision;
    }

    protected override void EventsHookOff()
    {
        m_tofu.MobCollision -= OnMobCollision;
        m_tofu.BonusTofuCollision -= OnBonusTofuCollision;
    }

    protected override void Update()
    {
        // Gravity is reset to zero on every update, not just on entry, so the flight comes only
        // from the velocity the tofu already has and from Bounce.
        m_tofu.SetGravity(0f);
        m_tofu.Bounce(false, false);
        
        // Landing is checked only while the tofu is not rising and has come down to or below the
        // floating height.
        if( rigidbody2D.velocity.y <= 0 )
        {
            if( transform.position.y <= CollisionHelper.TofuFloatingY )
            {
                bool onGround = false;

                // If a mob is below that height, the tofu lands only when SetGroundStateIfOnGround
                // reports ground. If there is none, the tofu counts as landed but switches to
                // Floating.
                if( MobGroupManager.Instance.IsAnyMobBelow(CollisionHelper.TofuFloatingY) )
                {
                    onGround = m_tofu.SetGroundStateIfOnGround();
                }
                else
                {
                    onGround = true;
                    ChangeState(TofuState.Floating);
                }

                // A landing without a hit breaks the chain. For example, a throw that touches no
                // mob lands with m_hasHit false, so ResetChain runs.
                if( onGround && !m_hasHit )
                {
                    ScoringManager.Instance.ResetChain();
                }
            }
        }
    }

    protected override void Exit ()
    {
    }

    void OnMobCollision(MobBehaviour mob)
    {
        mob.SendEventAttackedByTofu(m_tofu);
    }

    void OnBonusTofuCollision(BonusTofuBehaviour bonusTofu)
    {
        bonusTofu.TofuAttack(m_tofu);
    }
}
