/*
 * An asset that holds bonus tofu tuning: graphic and FX definitions, the ordered list of bonus
 * types a tofu cycles through, seconds per type (default 0.5) and score value (default 200).
 */
using System.Collections.Generic;
using UnityEngine;

public class BonusTofuDefinition : ScriptableObject
{
	[SerializeField]
	private BonusTofuGraphicDefinition m_graphicDefinition;

	[SerializeField]
	private MobFXDefinition m_fxDefinition;

	[SerializeField]
	private List<BonusType> m_bonusTypes = new List<BonusType>();

	[SerializeField]
	private float m_bonusTypeDuration = 0.5f;

	[SerializeField]
	private float m_bonusScoreValue = 200;

	public BonusTofuGraphicDefinition GraphicDefinition
	{
		get { return m_graphicDefinition; }
	}

	/// <summary>
	/// Returns the live list, so changes made by callers alter the asset's data.
	/// </summary>
	public List<BonusType> BonusTypes
	{
		get { return m_bonusTypes; }
	}

	public MobFXDefinition FxDefinition
	{
		get { return m_fxDefinition; }
		set { m_fxDefinition = value; }
	}

	public float BonusTypeDuration
	{
		get { return m_bonusTypeDuration; }
	}

	public float BonusScoreValue
	{
		get { return m_bonusScoreValue; }
	}
}
