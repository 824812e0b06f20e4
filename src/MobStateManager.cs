/*
 * Owns one instance of every mob state for a single mob, all created by the constructor. Each
 * state's constructor immediately runs its InitState and subscribes to the mob's definition
 * changes. The typed properties give direct access to particular states. Other mobs use them too,
 * for example through SmashState.AttackConfirm and BounceState.AttackConfirm during hit handling.
 * ChangeState maps a MobState value to its instance before handing it to the base StateManager.
 */
using UnityEngine;

public class MobStateManager : StateManager
{
    #region Fields
    private MobBehaviour m_mob;

    private MoveMobStateBehaviour m_moveState;
    private SmashMobStateBehaviour m_smashState;
    private ExplodeMobStateBehaviour m_explodeState;
    private DeadMobStateBehaviour m_deadState;
    private HitStopMobStateBehaviour m_hitStopState;
    private BounceMobStateBehaviour m_bounceState;
    private PinataSpawnMobStateBehaviour m_pinataSpawnState;
    private GameOverMobStateBehaviour m_gameOverState;
    #endregion

    public MobStateManager(MobBehaviour mob) {
        m_mob = mob;
        StatesCreate();
    }
    #region Properties
    public MoveMobStateBehaviour MoveState {
        get { return m_moveState; }
    }
    public SmashMobStateBehaviour SmashState {
        get { return m_smashState; }
    }
    public ExplodeMobStateBehaviour ExplodeState {
        get { return m_explodeState; }
    }
    public DeadMobStateBehaviour DeadState {
        get { return m_deadState; }
    }
    public HitStopMobStateBehaviour HitStopState {
        get { return m_hitStopState; }
    }
    public BounceMobStateBehaviour BounceState {
        get { return m_bounceState; }
    }
    public PinataSpawnMobStateBehaviour PinataSpawnState {
        get { return m_pinataSpawnState; }
    }

    /// <summary>
    /// The only settable state: replacing it changes what GetMobStateBehaviour returns for
    /// GameOver.
    /// </summary>
    public GameOverMobStateBehaviour GameOverState {
        get { return m_gameOverState; }
        set { m_gameOverState = value; }
    }
    #endregion

    #region Methods
    /// <summary>
    /// Every state receives this manager and the same mob, so all of them share its transform and
    /// Rigidbody2D.
    /// </summary>
    public override void StatesCreate() {
        m_moveState = new MoveMobStateBehaviour(m_mob, this);
        m_smashState = new SmashMobStateBehaviour(m_mob, this);
        m_explodeState = new ExplodeMobStateBehaviour(m_mob, this);
        m_deadState = new DeadMobStateBehaviour(m_mob, this);
        m_hitStopState = new HitStopMobStateBehaviour(m_mob, this);
        m_bounceState = new BounceMobStateBehaviour(m_mob, this);
        m_gameOverState = new GameOverMobStateBehaviour(m_mob, this);
        m_pinataSpawnState = new PinataSpawnMobStateBehaviour(m_mob, this);
    }
    public MobStateBehaviour GetMobStateBehaviour(MobState state) {
        switch (state) {
        case MobState.Move:
            return MoveState;
        case MobState.Smash:
            return SmashState;
        case MobState.Explode:
            return ExplodeState;
        case MobState.Dead:
            return DeadState;
        case MobState.HitStop:
            return HitStopState;
        case MobState.Bounce:
            return BounceState;
        case MobState.PinataSpawn:
            return PinataSpawnState;
        case MobState.GameOver:
            return GameOverState;
        default:
            // Any MobState value without an instance here gives null.
            return null;
        }
    }

    public void ChangeState(MobState newStateEnum) {
        var newState = GetMobStateBehaviour(newStateEnum);

        // An unmapped value leaves the current state unchanged instead of passing null on.
        if (newState == null)
            return;

        ChangeState(newState);
    }
    #endregion
}
