/*
 * Drives one pooled mob. Awake builds its state manager and its scoring, FX, graphics and audio
 * components, then applies the serialized MobDefinition. Each later spawn from MobPoolManager
 * calls SetDefinition again to reset the same object for a new definition. FixedUpdate counts time
 * spent outside the game area and sends the mob back to the pool through Die once the limit is
 * reached. Hits and sensor contacts only raise the matching event, so states, scoring and
 * MobGroupManager react by subscribing.
 */
using System;
using UnityEngine;

public class MobBehaviour : CharacterBehaviour
{
    /// <summary>
    /// Seconds in a row a mob may stay outside the game area before FixedUpdate calls Die.
    /// </summary>
    private const float m_outsideDurationMax = 2;

    private MobFXView m_fxView;
    private MobScoringManager m_scoring;

    [SerializeField]
    private MobDefinition m_definition;

    private MobStateManager m_mobStateManager;
    private MobState m_defaultState;
    private bool m_explodeByBomb;
    private float m_outsideDuration;
    private bool m_hasEnteredGameArea;
    private MobGraphicsView m_mobGraphicsView;
    private MobAudioView m_mobAudioView;

    public MobFXView FxView
    {
        get { return m_fxView; }
        set { m_fxView = value; }
    }

    public MobScoringManager Scoring
    {
        get { return m_scoring; }
        set { m_scoring = value; }
    }

    public MobDefinition Definition
    {
        get { return m_definition; }
    }

    public MobStateManager MobStateManager
    {
        get { return m_mobStateManager; }
    }

    public MobState DefaultState
    {
        get { return m_defaultState; }
        set { m_defaultState = value; }
    }

    public bool ExplodeByBomb
    {
        get { return m_explodeByBomb; }
        set { m_explodeByBomb = value; }
    }

    public bool HasEnteredGameArea
    {
        get { return m_hasEnteredGameArea; }
        set { m_hasEnteredGameArea = value; }
    }
    
    // Events
    public event Action<TofuBehaviour> AttackedByTofu = (a) => { };
    /// <summary>
    /// Each event here starts with an empty handler, so raising it never needs a null check, even
    /// when nothing has subscribed.
    /// </summary>
    public event Action<MobBehaviour> AttackedByMob = (a) => { };
    public event Action<MobBehaviour> SmashedByMobEvent = (a) => { };
    public event Action<TofuBehaviour> HitByTofuEvent = (a) => { };
    public event Action<MobBehaviour> HitByMobEvent = (a) => { };
    public event Action GroundCollision = () => { };
    public event Action CeilingCollision = () => { };
    public event Action WallCollision = () => { };
    public event Action CollisionWithKillContactMob = () => { };
    public event Action Explode = () => { };
    public event Action FarToNearTransition = () => { };
    public event Action MobCollisionWithKillContact = () => { };
    public event Action MobCollisionWithStunContact = () => { };
    public event Action BounceHit = () => { };
    public event Action<MobBehaviour> MobCollision = (a) => { };
    public event Action DefinitionChange = () => { };
    public event Action<MobBehaviour> MobDeadEvent = (a) => { }; 

    protected override void Awake()
    {
        base.Awake();

        // CreateStates must run before SetDefinition, because SetDefinition calls ChangeState on
        // the manager CreateStates builds.
        CreateStates();
        EventsHookUp();

        Scoring = gameObject.AddComponent<MobScoringManager>();
        FxView = gameObject.AddComponent<MobFXView>();
        m_mobGraphicsView = GetComponentInChildren<MobGraphicsView>();
        m_mobAudioView = GetComponent<MobAudioView>();

        // Passing false skips the four component InitDefinition calls on this first setup.
        // MobScoringManager reads the definition itself in Start.
        SetDefinition(m_definition, false);
    }

    /// <summary>
    /// Called on every spawn or reuse. Clears the bomb flag, the time outside and velocity,
    /// records the position, applies scales, restores Hp and enters the default state, then
    /// registers with MobGroupManager, which ignores duplicates.
    /// </summary>
    public void SetDefinition(MobDefinition definition, bool initComponents = true)
    {
        m_explodeByBomb = false;
        m_outsideDuration = 0;
		
		PreviousPosition = transform.position;
		// Without this reset, a reused mob would keep the velocity it had when it was pooled.
		GetComponent<Rigidbody2D>().velocity = Vector3.zero;

        m_definition = definition;

        // Fires after m_definition is replaced but before Hp, scales and the default state change,
        // so listeners see the new definition alongside the old Hp and state.
        DefinitionChange();

        DefaultState = m_definition.DefaultMobState;
        InitScales();
        Hp = Definition.Hp;
        ChangeState(DefaultState);

        if (initComponents)
        {
            m_mobGraphicsView.InitDefinition();
            m_fxView.InitDefinition();
            m_scoring.InitDefinition();
            m_mobAudioView.InitDefinition();
        }

        MobGroupManager.Instance.AddMe(this);
    }

    /// <summary>
    /// Gives the root and each child that is present a uniform scale from the definition. Children
    /// that are missing are skipped. Child scales are local, so their world size is multiplied by
    /// ParentScale: ParentScale 2 with ViewScale 0.85 gives a view 1.7 times its base size.
    /// </summary>
    private void InitScales()
    {
        transform.localScale = Vector3.one * m_definition.ParentScale;

        if (m_mobCollider != null)
        {
            m_mobCollider.transform.localScale = Vector3.one * m_definition.MobColliderScale;
        }

        if (m_mobSensor != null)
        {
            m_mobSensor.transform.localScale = Vector3.one * m_definition.MobSensorScale;
        }

        if (m_groundSensor != null)
        {
            m_groundSensor.transform.localScale = Vector3.one * m_definition.GroundSensorScale;
        }

        if (m_wallSensor != null)
        {
            m_wallSensor.transform.localScale = Vector3.one * m_definition.WallSensorScale;
        }

        if (m_ceilingSensor != null)
        {
            m_ceilingSensor.transform.localScale = Vector3.one * m_definition.CeilingSensorScale;
        }

        if (m_graphicView != null)
        {
            m_graphicView.transform.localScale = Vector3.one * m_definition.ViewScale;
        }
    }

    protected override void FixedUpdate()
    {
        base.FixedUpdate();

        // Destrutor automatico caso fique um tempo desnecessario na tela.
        if (!CollisionHelper.InsideGameArea(transform.position))
        {
            // Inside FixedUpdate, Time.deltaTime returns the fixed timestep, so this counts
            // seconds. With a 0.02 s step, the 100th consecutive step outside reaches 2 and kills
            // the mob.
            m_outsideDuration += Time.deltaTime;

            if (m_outsideDuration >= m_outsideDurationMax)
            {
                Die();
            }
        }
        else
        {
            // Any step back inside resets the counter, so only an unbroken stay outside counts.
            // HasEnteredGameArea stays true until Pop clears it on reuse.
            HasEnteredGameArea = true;
            m_outsideDuration = 0;
        }
    }

    private void CreateStates()
    {
        // One instance is stored both in the base class field and in the typed field used by
        // ChangeState and GetState.
        m_stateManager = m_mobStateManager = new MobStateManager(this);
    }

    private void InitStates()
    {
    }

    public void ChangeState(MobState newState)
    {
        m_mobStateManager.ChangeState(newState);
    }

    public void SendEventExplode()
    {
        // Explode is raised first, so MobScoringManager adds this mob's score before the kill
        // counters and mob-kill achievements are updated.
        Explode();
        StatsManager.Instance.AddMobKilled();
        ScoringManager.Instance.MobsKilled++;
        AchievementsManager.Instance.CheckAchievementList(AchievementsManager.Instance.MobKilledAchievements);
    }

    public void SendEventHitByTofu(TofuBehaviour tofu)
    {
        HitByTofuEvent(tofu);
    }

    public void SendEventHitByMob(MobBehaviour mob)
    {
        HitByMobEvent(mob);
    }

    public void SendEventSmashedByMob(MobBehaviour mob)
    {
        SmashedByMobEvent(mob);
    }

    public void SendEventAttackedByTofu(TofuBehaviour tofu)
    {
        AttackedByTofu(tofu);
    }

    public void SendEventAttackedByMob(MobBehaviour mob)
    {
        AttackedByMob(mob);
    }

    public void SendEventCollisionWithKillContactMob()
    {
        CollisionWithKillContactMob();
    }

    public void SendEventFarToNearTransition()
    {
        FarToNearTransition();
    }

    public void SendEventMobCollisionWithKillContact()
    {
        MobCollisionWithKillContact();
    }

    public void SendEventMobCollisionWithStunContact()
    {
        MobCollisionWithStunContact();
    }

    public void SendEventOnBounceHit()
    {
        BounceHit();
    }

    /// <summary>
    /// Each sensor override only forwards to a private raiser. The collider is passed on only for
    /// the mob sensor.
    /// </summary>
    protected override void OnGroundSensorIn(Collider2D other)
    {
        SendEventGroundCollision();
    }

    private void SendEventGroundCollision()
    {
        GroundCollision();
    }

    protected override void OnWallSensorIn(Collider2D other)
    {
        SendEventWallCollision();
    }

    private void SendEventWallCollision()
    {
        WallCollision();
    }

    protected override void OnCeilingSensorIn(Collider2D other)
    {
        SendEventCeilingCollision();
    }

    private void SendEventCeilingCollision()
    {
        CeilingCollision();
    }

    protected override void OnMobSensorIn(Collider2D other)
    {
        SendEventMobCollision(other);
    }

    private void SendEventMobCollision(Collider2D other)
    {
        MobCollision(other.GetMob());
    }

    public bool IsInState(MobState mobState)
    {
        return (GetState() == mobState);
    }

    public MobState GetState()
    {
        // Reads the MobState value of the state object the manager currently holds. IsInState
        // compares that value for equality.
        return m_mobStateManager.State.MobState;
    }

    public void GameOver()
    {
        // Only the first mob to call this plays the sound and enters the GameOver state. Later
        // calls return while WaveManager already holds a GameOverMob.
        if (WaveManager.Instance.GameOverMob != null)
        {
            return;
        }

        AudioController.Play("ET_BIIIIIM");
        ChangeState(MobState.GameOver);
        WaveManager.Instance.GameOverMob = this;
    }

    public void Die()
    {
        // The object is deactivated and pushed into the pool before MobDeadEvent fires. That event
        // is what removes the mob from MobGroupManager.
        MobPoolManager.Instance.KillMob(gameObject);
        MobDeadEvent(this);
    }
}
