/*
 * Base class for the bonus tofu's state objects. It caches the owner's transform and Rigidbody2D,
 * and tags each instance with its BonusTofuState by looking up its runtime type in a static table.
 * State changes go through the owner.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class BonusTofuStateBehaviour : StateBehaviour
{
	private static readonly Dictionary<System.Type, BonusTofuState> m_bonusTofuStateDictionary;

	protected BonusTofuBehaviour m_bonusTofu;

	protected Transform transform;

	protected Rigidbody2D rigidbody2D;

	public BonusTofuStateBehaviour(BonusTofuBehaviour bonusTofu, StateManager stateManager) : base(bonusTofu, stateManager)
	{
		m_bonusTofu = bonusTofu;
		transform = m_bonusTofu.transform;
		rigidbody2D = bonusTofu.GetComponent<Rigidbody2D>();
		m_bonusTofuState = GetBonusTofuState(this);
	}

	static BonusTofuStateBehaviour()
	{
		Dictionary<System.Type, BonusTofuState> dictionary = new Dictionary<System.Type, BonusTofuState>();
		dictionary.Add(typeof(MoveBonusTofuStateBehaviour), BonusTofuState.Move);
		dictionary.Add(typeof(ExplodeBonusTofuStateBehaviour), BonusTofuState.Explode);
		m_bonusTofuStateDictionary = dictionary;
	}

	protected static BonusTofuState GetBonusTofuState(BonusTofuStateBehaviour bonusTofuStateBehaviour)
	{
		BonusTofuState value;
		// The TryGetValue result is ignored, so any type not in the table gets
		// default(BonusTofuState).
		m_bonusTofuStateDictionary.TryGetValue(bonusTofuStateBehaviour.GetType(), out value);
		return value;
	}

	protected void ChangeState(BonusTofuState state)
	{
		m_bonusTofu.ChangeState(state);
	}
}
