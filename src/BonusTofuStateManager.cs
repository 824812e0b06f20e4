/// <summary>
/// Holds one move state and one explode state per bonus tofu, both created in StatesCreate, and
/// maps a BonusTofuState value to its state object. ChangeState ignores a value that has no state
/// object. This covers any value other than Move and Explode, and any call made before StatesCreate
/// has run.
/// </summary>
public class BonusTofuStateManager : StateManager
{
	private BonusTofuBehaviour m_bonusTofu;

	private MoveBonusTofuStateBehaviour m_moveState;

	private ExplodeBonusTofuStateBehaviour m_explodeState;

	public ExplodeBonusTofuStateBehaviour ExplodeState
	{
		get
		{
			return m_explodeState;
		}
	}

	public BonusTofuStateManager(BonusTofuBehaviour bonusTofu)
	{
		m_bonusTofu = bonusTofu;
	}

	public override void StatesCreate()
	{
		m_moveState = new MoveBonusTofuStateBehaviour(m_bonusTofu, this);
		m_explodeState = new ExplodeBonusTofuStateBehaviour(m_bonusTofu, this);
	}

	public BonusTofuStateBehaviour GetBonusTofuStateBehaviour(BonusTofuState state)
	{
		switch (state)
		{
		case BonusTofuState.Move:
			return m_moveState;
		case BonusTofuState.Explode:
			return ExplodeState;
		default:
			return null;
		}
	}

	public void ChangeState(BonusTofuState newStateEnum)
	{
		BonusTofuStateBehaviour bonusTofuStateBehaviour = GetBonusTofuStateBehaviour(newStateEnum);
		if (bonusTofuStateBehaviour == null)
		{
			return;
		}
		ChangeState(bonusTofuStateBehaviour);
	}
}
