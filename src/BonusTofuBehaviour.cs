/*
 * A bonus tofu cycles through the bonus types in its definition, holding each for
 * BonusTypeDuration seconds, from a random start index chosen in Awake. FixedUpdate counts the
 * time down and rotates to the next type, stepping over one Bomb entry while a bomb is already
 * armed. Awake also builds its state manager and puts it in Move. BombController's explosions
 * arrive through ChangeState, and Explosion raises Explode before destroying the object. Tofu
 * attacks and hits are passed on as events.
 */
using System;
using UnityEngine;

public class BonusTofuBehaviour : CharacterBehaviour
{
	/// <summary>
	/// Each event starts with an empty handler, so raising it needs no null check.
	/// </summary>
	public event Action<TofuBehaviour> AttackedByTofu = a => {};
	public event Action<TofuBehaviour> HitByTofuEvent = a => {};
	public event Action Explode = () => {};

	private BonusTofuDefinition m_definition;
	private BonusTofuStateManager m_bonusTofuStateManager;

	private float m_bonusDurationLeft;
	private int m_currentBonusTypeIndex = 0;
	private BonusType m_currentBonusType;

	public BonusTofuDefinition Definition
	{
		get { return m_definition; }
	}

	public BonusTofuStateManager BonusTofuStateManager
	{
		get { return m_bonusTofuStateManager; }
	}

	public BonusType CurrentBonusType
	{
		get { return m_currentBonusType; }
	}

	protected override void Awake()
	{
		m_definition = GlobalConstants.Instance.BonusTofuDefinition;
		m_bonusDurationLeft = m_definition.BonusTypeDuration;
		// Random start index; its entry is the current bonus type until the first rotation.
		m_currentBonusTypeIndex = UnityEngine.Random.Range(0, m_definition.BonusTypes.Count);
		// With an empty list, Range(0, 0) returns 0 and no type is read, so the default value
		// stays.
		if (m_definition.BonusTypes.Count > 0)
		{
			m_currentBonusType = GetCurrentBonusType();
		}
		base.Awake();
		InitStates();
		InitGraphicView();
	}

	protected override void FixedUpdate()
	{
		base.FixedUpdate();
		UpdateCurrentBonusType();
	}

	private void UpdateCurrentBonusType()
	{
		if (m_definition.BonusTypes.Count <= 0)
		{
			return;
		}
		// In FixedUpdate, Unity reports the fixed timestep as Time.deltaTime.
		m_bonusDurationLeft -= Time.deltaTime;

		if (m_bonusDurationLeft <= 0)
		{
			m_bonusDurationLeft = m_definition.BonusTypeDuration;
			SetNextBonusType();
			// Only one extra step is taken. For example, with types [Bomb, Bomb, X] and the bomb
			// armed, a rotation from X lands on the second Bomb.
			if (BombController.Instance.BombEnabled && m_currentBonusType == BonusType.Bomb )
			{
				SetNextBonusType();
			}
		}
	}

	private void SetNextBonusType()
	{
		// The index wraps around; with three types, index 2 becomes 0.
		m_currentBonusTypeIndex = (m_currentBonusTypeIndex + 1) % m_definition.BonusTypes.Count;
		m_currentBonusType = GetCurrentBonusType();
	}

	private BonusType GetCurrentBonusType()
	{
		return m_definition.BonusTypes[m_currentBonusTypeIndex];
	}

	private void InitStates()
	{
		m_bonusTofuStateManager = new BonusTofuStateManager(this);
		// This fills the base class's m_stateManager, so base logic and GetState use this same
		// manager.
		m_stateManager = BonusTofuStateManager;
		BonusTofuStateManager.StatesCreate();
		ChangeState(BonusTofuState.Move);
	}

	private void InitGraphicView()
	{
		var movieClip = GetComponentInChildren<MovieClipBehaviour>();
		if (movieClip != null)
		{
			movieClip.gameObject.AddComponent<BonusTofuGraphicView>();
		}
	}

	public void ChangeState(BonusTofuState newState)
	{
		BonusTofuStateManager.ChangeState(newState);
	}

	public void TofuAttack(TofuBehaviour tofu)
	{
		AttackedByTofu(tofu);
	}

	public void HitByTofu(TofuBehaviour tofu)
	{
		HitByTofuEvent(tofu);
	}

	public BonusTofuState GetState()
	{
		return m_stateManager.State.BonusTofuState;
	}

	public void Explosion()
	{
		Explode();
		Destroy(gameObject);
	}
}
