/*
 * Drives one tofu: it owns a TofuStateManager, applies its own gravity force each physics step,
 * and turns sensor hits and deadly contacts into events for other components. Awake reads the
 * shared TofuDefinition, builds the states, registers with TofuGroupManager and hooks events, in
 * that order. Each FixedUpdate resets gravity to the default, runs the current state, applies the
 * force, checks for ground and then checks whether a pending destruction is due. A death records a
 * timestamp and a flag, and DestroyTofu removes the object once the delay has passed.
 */
using System;
using UnityEngine;

public class TofuBehaviour : CharacterBehaviour
{
    #region Events

    /// <summary>
    /// Each event starts with an empty handler, so it can be raised without a null check even when
    /// nobody has subscribed.
    /// </summary>
    public event Action<MobBehaviour> MobCollision =
        (MobBehaviour a) => { };

    public event Action<BonusTofuBehaviour> BonusTofuCollision =
        (BonusTofuBehaviour a) => { };

    public event Action OnPikesCollision = () => { };

    public event Action OnElecCollision = () => { };

    public event Action OnTofuDestroy = () => { };
    public event Action OnTofuCollisionWithStunContact = () => { };

    #endregion


    #region Private fields
    /// <summary>
    /// Delay in seconds between a death and the destruction of the object; a pikes death lowers it
    /// to 0.1.
    /// </summary>
    float m_destroyTimer = .3f;
    TofuDefinition m_definition;
    Vector2 m_gravity;
    TofuState m_defaultState = TofuState.Floating;
    float m_destroyTime = 0f;
    bool m_destroyed;

    TofuStateManager m_tofuStateManager;
    int m_mustGCCollect;
    #endregion

    #region Properties

    public TofuDefinition Definition
    {
        get { return m_definition; }
    }

    public TofuStateManager TofuStateManager
    {
        get { return m_tofuStateManager; }
    }

    public TofuState DefaultState
    {
        get
        {
            return m_defaultState;
        }
        set
        {
            m_defaultState = value;
        }
    }

    #endregion

    #region Unity Methods

    protected override void Awake()
    {
        // Must be set before InitStates, because every state constructor copies the tofu's
        // Definition.
        m_definition = GlobalConstants.Instance.TofuDefinition;

        base.Awake();

        InitStates();
        TofuGroupManager.Instance.AddMe(this);

        EventsHookUp();
    }

    protected override void EventsHookUp()
    {
        base.EventsHookUp();

        // Every tofu's ground state hears the group-wide WalkTo broadcast; EventsHookOff removes
        // the same handler.
        TofuGroupManager.Instance.WalkTo += m_tofuStateManager.GroundState.OnWalkTo;
    }

    protected override void EventsHookOff()
    {
        // While the application quits, TofuGroupManager.Instance returns null, so unhooking is
        // skipped rather than dereferencing it.
        if (InitGame.ApplicationIsQuitting)
            return;

        base.EventsHookOff();

        TofuGroupManager.Instance.WalkTo -= m_tofuStateManager.GroundState.OnWalkTo;
    }

    void InitStates()
    {


        m_tofuStateManager = new TofuStateManager(this);
        // The base class keeps the same manager under its general type; GetState reads the current
        // state through it.
        m_stateManager = m_tofuStateManager;

        m_tofuStateManager.StatesCreate();

        // Enters m_defaultState, which is Floating unless DefaultState was changed.
        ChangeState(m_defaultState);
    }

    protected override void FixedUpdate()
    {
        // Gravity is reset to the default every step, so a state that calls SetGravity during
        // UpdateState changes it for that step only.
        SetGravity(Definition.GravityDefault);

        UpdateState();

        ApplyGravity();


        DetectGround();

        DestroyTofu();
    }


    public bool SetGroundStateIfOnGround()
    {
        if (IsOnGround())
        {
            ChangeState(TofuState.Ground);
            return true;
        }

        return false;
    }

    public void SetGravity(float gravityValue)
    {
        // The force points straight down; with the default of 20 it is (0, -20) each step.
        m_gravity = -Vector2.up * gravityValue;
    }

    void ApplyGravity()
    {
		Rigidbody2D.AddForce(m_gravity);
    }

    protected override void OnGroundSensorIn(Collider2D other)
    {
        DetectGround();
    }

    protected override void OnMobSensorIn(Collider2D other)
    {
        MobBehaviour mob = other.GetMob();

        if (mob == null) return;

        MobCollision(mob);
    }

    protected override void OnBonusTofuSensorIn(Collider2D other)
    {
        BonusTofuBehaviour bonus = other.GetBonusTofu();

        if (bonus == null) return;

        BonusTofuCollision(bonus);
    }


    /// <summary>
    /// Marks the tofu for destruction and picks the death by the mob's contact duration: zero means
    /// a pikes death with a 0.1 s delay, while any other value means an electric death that keeps
    /// the current delay, 0.3 s by default.
    /// </summary>
    public void CollisionWithKillContactMob(MobBehaviour mob)
    {
        m_destroyTime = Time.time;
        m_destroyed = true;

        ChangeState(TofuState.GameOver);

		// This is an exact float comparison, so only a duration of exactly zero counts as pikes.
		if( mob.Definition.HitContactDuration == 0f )
		{
			OnPikesCollision();
			m_destroyTimer = .1f;
		}
		else
		{
			OnElecCollision();
		}
    }

    #region Contact Shell (not a Mob!)
    /// <summary>
    /// This method is used when the TOFU hit a ContactMob which is not a MOB! Shell for instance.
    /// Stun it !
    /// </summary>
    public void SendEventTofuCollisionWithStunContact()
    {
        OnTofuCollisionWithStunContact();
    }
    #endregion

    public void DestroyTofu()
    {
        // Example: a death at time 10.0 with the 0.3 s delay is handled on the first physics step
        // after 10.3. m_destroyed is cleared first so that OnTofuDestroy is raised once.
        if (Time.time > m_destroyTime + m_destroyTimer && m_destroyed)
        {
            m_destroyed = false;
            OnTofuDestroy();
            Destroy(gameObject);
            m_destroyTime = 0;
        }
    }

    /// <summary>
    /// Called when an attack lands: it flags the hit, snaps to the collider position when
    /// IsTouchingMob reports contact, and then freezes time, entering ImpactCooldown when the
    /// freeze ends. With the default ImpactStopFrame of 0.15 and a factor of 2, the freeze lasts
    /// 0.3.
    /// </summary>
    public void AttackConfirm(CharacterBehaviour characterBehaviour, bool mustBounce = true, bool addChain = true, float stopFrameLengthFactor = 1f)
    {
        m_tofuStateManager.AttackState.HasHit = true;

        Vector3 colliderCenterPosition = transform.position;

        if (IsTouchingMob(ref colliderCenterPosition))
            transform.position = colliderCenterPosition;

        if (mustBounce)
            Rigidbody2D.velocity *= -1f;

        TimeManipulator.Instance.StartStopFrame(m_definition.ImpactStopFrame * stopFrameLengthFactor, AttackStopFrameEndCallback);
    }

    private void AttackStopFrameEndCallback()
    {
        ChangeState(TofuState.ImpactCooldown);
    }

    public void OnGameOver()
    {
        m_destroyTime = Time.time;
        m_destroyed = true;
        ChangeState(TofuState.GameOver);
    }

    public void ChangeState(TofuState newState)
    {
        // Launch statistics are added on every call with Attack, after the switch, whether or not
        // the tofu was already attacking.
        TofuStateManager.ChangeState(newState);

        if (newState == TofuState.Attack)
        {
            StatsManager.Instance.AddTofuLaunched();
            ScoringManager.Instance.TofuLaunched++;
        }
    }

    public bool IsInState(TofuState tofuState)
    {
        return GetState() == tofuState;
    }

    public TofuState GetState()
    {
        // Reads the current state from the base manager field, which InitStates points at the
        // TofuStateManager.
        return m_stateManager.State.TofuState;
    }

    #endregion
}
