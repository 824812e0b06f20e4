/*
 * Base class for bonus tofu states that can be hit. While hooked up, it listens for AttackedByTofu
 * and asks the owner to switch to the explode state. It then confirms the hit to the attacking
 * tofu and reports it to the owner.
 */
using UnityEngine;

public class HitBonusTofuStateBehaviour : BonusTofuStateBehaviour
{
	public HitBonusTofuStateBehaviour(BonusTofuBehaviour bonusTofu, StateManager stateManager) : base(bonusTofu, stateManager)
	{
	}

	protected override void Enter()
	{
	}

	protected override void EventsHookUp()
	{
		m_bonusTofu.AttackedByTofu += OnAttackedByTofu;
	}

	protected override void EventsHookOff()
	{
		m_bonusTofu.AttackedByTofu -= OnAttackedByTofu;
	}

	protected override void Update()
	{
	}

	protected override void Exit()
	{
	}

	private void OnAttackedByTofu(TofuBehaviour tofu)
	{
		// The explode state is requested before the attacker is told of the hit.
		Explode();
		AttackConfirm(tofu.gameObject);
	}

	private void AttackConfirm(GameObject attackerGo)
	{
		attackerGo.GetTofu().AttackConfirm(m_bonusTofu);
		m_bonusTofu.HitByTofu(attackerGo.GetTofu());
	}

	private void Explode()
	{
		ChangeState(BonusTofuState.Explode);
	}
}
