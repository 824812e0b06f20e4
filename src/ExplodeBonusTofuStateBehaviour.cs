/*
 * Entering this state plays the smash sound, grants the reward for the current bonus type, and
 * then calls the owner's Explosion. A tofu bonus spawns and registers a new character and puts it
 * in its spawn-from-bonus state. A coins bonus adds the definition's score, and a bomb bonus
 * enables the bomb controller. This state does no update, event or exit work.
 */
using UnityEngine;

public class ExplodeBonusTofuStateBehaviour : BonusTofuStateBehaviour
{
	public ExplodeBonusTofuStateBehaviour(BonusTofuBehaviour bonusTofu, StateManager stateManager) : base(bonusTofu, stateManager)
	{
	}

	protected override void Enter()
	{
		Die();
	}

	private void Die()
	{
		AudioController.Play("Pot_Smash");
		switch (m_bonusTofu.CurrentBonusType)
		{
		case BonusType.Tofu:
			TriggerBonusTypeTofu();
			break;
		case BonusType.Coins:
			TriggerBonusTypeCoins();
			break;
		case BonusType.Bomb:
			TriggerBonusTypeBomb();
			break;
		}
		// Explosion runs after the reward, and it also runs for a bonus type with no case above.
		m_bonusTofu.Explosion();
	}

	private void TriggerBonusTypeTofu()
	{
		AudioController.Play("Tofu_Bonus");
		GameObject tofuGo = Object.Instantiate(GameManager.Instance.GameHandler.Definition.CharacterPrefab, transform.position, Quaternion.identity) as GameObject;
		// The new character is registered with the game handler before its state is changed.
		GameManager.Instance.GameHandler.AddToInstances(tofuGo);
		TofuBehaviour tofu = tofuGo.GetComponent<TofuBehaviour>();
		tofu.ChangeState(TofuState.SpawnFromBonus);
	}

	private void TriggerBonusTypeCoins()
	{
		ScoringManager.Instance.AddScore(m_bonusTofu.Definition.BonusScoreValue);
	}

	private void TriggerBonusTypeBomb()
	{
		AudioController.Play("Dofus_Bonus");
		BombController.Instance.SetBombEnabled();
	}

	protected override void EventsHookUp()
	{
	}

	protected override void EventsHookOff()
	{
	}

	protected override void Update()
	{
	}

	protected override void Exit()
	{
	}
}
