/// <summary>
/// Creates and holds one instance of each tofu state for a single TofuBehaviour, and maps TofuState
/// values to those instances. The constructor only stores the tofu, so StatesCreate must run before
/// any lookup; until then every state property and GetTofuStateBehaviour return null. TofuBehaviour
/// calls StatesCreate right after construction in InitStates. ChangeState(TofuState) looks up the
/// matching instance and passes it to the base ChangeState, and an unmapped value is ignored
/// without a message. Because the same instances are reused, a state keeps its fields between
/// visits, and subscribers such as TofuAudioView can keep a reference to AttackState.
/// </summary>
public class TofuStateManager : StateManager
{

    private TofuBehaviour m_tofu;

    private FloatingTofuStateBehaviour m_floatingState;
    private GroundTofuStateBehaviour m_groundState;
    private AttackTofuStateBehaviour m_attackState;
    private ImpactCooldownTofuStateBehaviour m_impactCooldownState;
    private GameOverTofuStateBehaviour m_gameOverState;
	private SpawnFromBonusTofuStateBehaviour m_spawnFromBonusTofuState;

    public TofuStateManager(TofuBehaviour tofu)
    {
        this.m_tofu = tofu;
    }

    public FloatingTofuStateBehaviour FloatingState { get { return m_floatingState; } }
    public GroundTofuStateBehaviour GroundState { get { return m_groundState; } }
    public AttackTofuStateBehaviour AttackState { get { return m_attackState; } }
    public ImpactCooldownTofuStateBehaviour ImpactCooldownState { get { return m_impactCooldownState; } }
    public GameOverTofuStateBehaviour GameOverState { get { return m_gameOverState; } }
	public SpawnFromBonusTofuStateBehaviour SpawnFromBonusTofuState { get { return m_spawnFromBonusTofuState; } }

    public override void StatesCreate()
    {

        m_floatingState = new FloatingTofuStateBehaviour(m_tofu, this);
        m_groundState = new GroundTofuStateBehaviour(m_tofu, this);
        m_attackState = new AttackTofuStateBehaviour(m_tofu, this);
        m_impactCooldownState = new ImpactCooldownTofuStateBehaviour(m_tofu, this);
        m_gameOverState = new GameOverTofuStateBehaviour(m_tofu, this);
        m_spawnFromBonusTofuState = new SpawnFromBonusTofuStateBehaviour(m_tofu, this);
    }

    public TofuStateBehaviour GetTofuStateBehaviour(TofuState state)
    {
        switch (state)
        {
            case TofuState.Ground:
                return GroundState;

            case TofuState.Attack:
                return AttackState;

            case TofuState.Floating:
                return FloatingState;

            case TofuState.ImpactCooldown:
                return ImpactCooldownState;

            case TofuState.GameOver:
                return GameOverState;

			case TofuState.SpawnFromBonus:
				return SpawnFromBonusTofuState;
        }

        return null;
    }

    public void ChangeState(TofuState newStateEnum)
    {
        TofuStateBehaviour newState = GetTofuStateBehaviour(newStateEnum);

        if (newState == null)
            return;

        ChangeState(newState);
    }
}
