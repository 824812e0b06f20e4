/*
 * Base for mob states that can be struck by a tofu or another mob. An attack first checks the
 * mob's hit-contact zone, defined by direction, angle window and on/off timing. If that zone is
 * struck, the attacker suffers a kill or stun effect and HP is untouched. Otherwise HP drops by
 * one, the next state is chosen (HitStop, Bounce, Move, Smash, or death by Smash or Explode), the
 * attacker gets an attack confirm and the score chain grows. The angle window is built in
 * InitState, which the base constructor also re-runs on definition change.
 */
using UnityEngine;

public abstract class HitMobStateBehaviour : MobStateBehaviour
{
    #region Fields
    /// <summary>
    /// Only the MoveState instance's end time is written (StartCooldown) and read
    /// (IsInHitByMobCooldown), so the cooldown holds across state changes.
    /// </summary>
    private const float m_hitByMobCooldownLength = 0.5f;
    private float m_hitByMobCooldownEndTime;
    
    private float m_hitContactAngleMin;
    private float m_hitContactAngleMax;
    private bool m_hitContactAngleOver180;
    #endregion

    protected HitMobStateBehaviour(MobBehaviour mob, StateManager stateManager)
        : base(mob, stateManager)
    {}
    protected override void InitState() {
        InitKillAngles();
    }
    private void InitKillAngles() {
        var direction = m_mob.Definition.HitContactDirection;

        // A window of 360 or more accepts every angle, so no bounds are needed.
        if (m_mob.Definition.HitContactAngleWindow >= 360)
            return;

        m_hitContactAngleMin = direction - m_mob.Definition.HitContactAngleWindow * 0.5f;
        m_hitContactAngleMax = direction + m_mob.Definition.HitContactAngleWindow * 0.5f;

        // Wraps the bounds into -180..180 using C#'s sign-keeping remainder. With direction -170
        // and window 40, min is -190, and -190 % 180 = -10, so min becomes 170 while max stays
        // -150. Direction 170 with the same window gives max 190, which becomes -170.
        if (m_hitContactAngleMin < -180)
            m_hitContactAngleMin = 180 + (m_hitContactAngleMin % 180);
        if (m_hitContactAngleMax > 180)
            m_hitContactAngleMax = -180 + (m_hitContactAngleMax % 180);

        // True when the window straddles ±180, which flips the angle test into an either-side
        // check.
        m_hitContactAngleOver180 = m_hitContactAngleMin > m_hitContactAngleMax;
    }
    
    public float HitByMobCooldownEndTime {
        get { return m_hitByMobCooldownEndTime; }
        set { m_hitByMobCooldownEndTime = value; }
    }

    protected override void Enter() {}
    protected override void Exit() {}

    protected override void EventsHookUp() {
        m_mob.AttackedByTofu += OnAttackedByTofu;
        m_mob.AttackedByMob += OnAttackedByMob;
        m_mob.CollisionWithKillContactMob += OnCollisionWithKillContactMob;
    }
    protected override void EventsHookOff() {
        m_mob.AttackedByTofu -= OnAttackedByTofu;
        m_mob.AttackedByMob -= OnAttackedByMob;
        m_mob.CollisionWithKillContactMob -= OnCollisionWithKillContactMob;
    }
    
    #region Callbacks
    protected virtual void OnAttackedByTofu(TofuBehaviour tofu) {
        // Ignored before the mob enters the game area, or once the tofu's current attack has
        // already hit.
        if (!m_mob.HasEnteredGameArea || tofu.TofuStateManager.AttackState.HasHit)
            return;

        AttackedBy(tofu.gameObject, true);
    }
    private void OnAttackedByMob(MobBehaviour mob) {
        if (!m_mob.HasEnteredGameArea)
            return;

        if (IsInHitByMobCooldown())
            return;

        AttackedBy(mob.gameObject, false);
    }

    /// <summary>
    /// The hit-contact check comes before HP, so a contact hit costs no HP, and for a tofu it also
    /// resets the score chain.
    /// </summary>
    private void AttackedBy(GameObject attackerGo, bool isAttackerTofu) {
        if (IsHitContact(attackerGo)) { // not 'isAttackerTofu' to force hitContact if attacker is a mob
            if (isAttackerTofu) ScoringManager.Instance.ResetChain();
            CollisionWithHitContactMob(attackerGo, isAttackerTofu);
            return;
        }

        // HP is updated first because SendAttackConfirmToTofu picks its slowdown ratio from the
        // resulting HP.
        UpdateHP(attackerGo, isAttackerTofu);
        SendAttackConfirm(attackerGo, isAttackerTofu);
        ScoringManager.Instance.AddChain(1);
    }

    private void CollisionWithHitContactMob(GameObject attackerGo, bool isAttackerTofu) {
        // A tofu striking the zone is killed or stunned according to HitContactBehaviour, and a
        // stunned tofu is still confirmed with ratio 1. A mob attacker gets a kill-contact event,
        // which OnCollisionWithKillContactMob turns into Explode if it is in a hit state.
        if (isAttackerTofu) {
            if (m_mob.Definition.HitContactBehaviour == HitContactBehaviour.Kill) {
                attackerGo.GetTofu().CollisionWithKillContactMob(m_mob);
                m_mob.SendEventMobCollisionWithKillContact();
            }
            else {
                attackerGo.GetTofu().SendEventTofuCollisionWithStunContact();
                attackerGo.GetTofu().AttackConfirm(m_mob, true, false, 1);
                m_mob.SendEventMobCollisionWithStunContact();
            }
        }
        else {
            attackerGo.GetMob().SendEventCollisionWithKillContactMob();
        }
    }

    private void UpdateHP(GameObject attackerGo, bool isAttackerTofu) {
        // HP can drop below zero. For example, a tofu hit on a mob already at 0 gives -1, which
        // DeathBehaviour turns into Explode.
        m_mob.Hp--;

        if (m_mob.Hp <= 0) {
            DeathBehaviour(attackerGo, isAttackerTofu);
            return;
        }

        HitBehaviour(attackerGo, isAttackerTofu);
    }
    /// <summary>
    /// Priority order: HitStop, then Bounce, then Move, taken when a mob attacker is still alive
    /// and this mob is in Smash, then Smash. If Smash is not allowed either, the state stays as it
    /// is.
    /// </summary>
    private void HitBehaviour(GameObject attackerGo, bool isAttackerTofu) {
        if (ExitToHitStopState())
            return;

        if (ExitToBounceState(attackerGo))
            return;

        if (!isAttackerTofu && m_mob.GetState() == MobState.Smash && attackerGo.GetMob().Hp > 0) {
            ExitToMoveState();
            return;
        }

        ExitToSmashState(attackerGo);
    }
    private void DeathBehaviour(GameObject attackerGo, bool isAttackerTofu) {
        var deathBehaviour = m_mob.Definition.DeathBehaviour;

        // Being killed by a mob that is still alive always explodes, whatever the definition says.
        if (!isAttackerTofu) {
            var attackerMob = attackerGo.GetComponent<MobBehaviour>();
            if (attackerMob != null && attackerMob.Hp > 0) {
                deathBehaviour = global::DeathBehaviour.Explode;
            }
        }
        else if(m_mob.Hp < 0) {
            deathBehaviour = global::DeathBehaviour.Explode;
        }

        // Any value other than these two changes no state here.
        switch (deathBehaviour) {
        case global::DeathBehaviour.Smash:
            DeathBehaviourSmash(attackerGo, isAttackerTofu);
            break;
        case global::DeathBehaviour.Explode:
            DeathBehaviourExplode();
            break;
        }
    }
    private void DeathBehaviourSmash(GameObject attackerGo, bool isAttackerTofu) {
        ExitToSmashState(attackerGo);

        if (!isAttackerTofu) {
            m_mob.SendEventSmashedByMob(attackerGo.GetMob());
        }
    }
    private void DeathBehaviourExplode() {
        ExitToExplodeState();
    }

    private void SendAttackConfirm(GameObject attackerGo, bool isAttackerTofu) {
        if (isAttackerTofu)
        {
            SendAttackConfirmToTofu(attackerGo);
        }
        else
        {
            SendAttackConfirmToMob(attackerGo);
        }
    }
    private void SendAttackConfirmToTofu(GameObject attackerGo) {
        var tofu = attackerGo.GetTofu();

        // The tofu gets 0.8 when the mob survived the hit and 1 when it was killed.
        var slowdownRatio = m_mob.Hp > 0 ? 0.8f : 1;
        tofu.AttackConfirm(m_mob, m_mob.Definition.TofuBounceAfterAttack, true, slowdownRatio);

        m_mob.SendEventHitByTofu(attackerGo.GetTofu());
    }
    private void SendAttackConfirmToMob(GameObject attackerGo) {
        var mob = attackerGo.GetMob();

        // Only attackers in Smash or Bounce receive an AttackConfirm, and the hit-by-mob event is
        // sent in every case.
        switch (mob.GetState()) {
        case MobState.Smash:
            mob.MobStateManager.SmashState.AttackConfirm(m_mob);
            break;
        case MobState.Bounce:
            mob.MobStateManager.BounceState.AttackConfirm(m_mob);
            break;
        default:
            break;
        }

        m_mob.SendEventHitByMob(attackerGo.GetMob());
    }
    #endregion

    private bool ExitToHitStopState() {
        if (!m_mob.Definition.AllowedMobState.HitStop)
            return false;
        
        ChangeState(MobState.HitStop);
        return true;
    }

    /// <summary>
    /// The angle argument is used only when attackerGo is null; otherwise the angle is worked out
    /// from positions.
    /// </summary>
    public bool IsHitContact(GameObject attackerGo = null, float angle = 0) {
        if (!IsHitContactAllowedCondition() || !IsHitContactDurationCondition())
            return false;

        return IsHitContactAngleCondition(attackerGo, angle);
    }
    private bool IsHitContactAllowedCondition() {
        return m_mob.Definition.AllowHitContact;
    }
    public bool IsHitContactDurationCondition() {
        // Zero means contact is always active. With a duration of 1 the cycle is 2 s, and contact
        // is active only when Time.time % 2 exceeds 1, so in the second half of each cycle.
        return m_mob.Definition.HitContactDuration == 0 || Time.time % (m_mob.Definition.HitContactDuration * 2) > m_mob.Definition.HitContactDuration;
    }
    private bool IsHitContactAngleCondition(GameObject attackerGo = null, float angle = 0) {
        if (m_mob.Definition.HitContactAngleWindow >= 360)
            return true;

        if (attackerGo != null) {
            var attackerPosition = attackerGo.transform.position;

            var character = attackerGo.GetCharacter();
            if (character != null)
            {
                // The ref argument lets the character replace the position used for the angle.
                character.IsTouchingMob(ref attackerPosition);
            }

            angle = (attackerPosition - transform.position).normalized.Vector3ToAngle();
        }

        // Both bounds are exclusive. Using the straddling example of 170 and -150, angles above
        // 170 or below -150 count.
        if (!m_hitContactAngleOver180)
            return angle > m_hitContactAngleMin && angle < m_hitContactAngleMax;

        return angle < m_hitContactAngleMax || angle > m_hitContactAngleMin;
    }

    private void OnCollisionWithKillContactMob() {
        ExitToExplodeState();
    }

    private bool ExitToBounceState(GameObject go) {
        if (!m_mob.Definition.AllowedMobState.Bounce)
            return false;

        // Set before ChangeState because the bounce state's Enter reads Attacker to aim the
        // launch.
        m_mob.MobStateManager.BounceState.Attacker = go;
        m_mob.SendEventOnBounceHit();
        ChangeState(MobState.Bounce);

        return true;
    }

    private bool ExitToSmashState(GameObject go) {
        if (!m_mob.Definition.AllowedMobState.Smash)
            return false;

        m_mob.MobStateManager.SmashState.Attacker = go;
        ChangeState(MobState.Smash);

        return true;
    }

    private void ExitToExplodeState() {
        ChangeState(MobState.Explode);
    }
    protected void ExitToMoveState() {
        // The cooldown is written into MoveState so that OnAttackedByMob ignores mob attacks for
        // 0.5 s after the mob returns to Move.
        StartCooldown();
        m_mob.Rigidbody2D.velocity = Vector2.zero;
        ChangeState(MobState.Move);
    }
    private void StartCooldown() {
        m_mob.MobStateManager.MoveState.HitByMobCooldownEndTime = Time.time + m_hitByMobCooldownLength;
    }
    private bool IsInHitByMobCooldown() {
        // A mob that cannot enter Move never has a cooldown.
        if (!m_mob.Definition.AllowedMobState.Move)
            return false;
        return Time.time < m_mob.MobStateManager.MoveState.HitByMobCooldownEndTime;
    }
}
