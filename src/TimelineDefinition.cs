using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Timeline scriptable object. Stores :
/// - Line templates.
/// - Cooldown and difficulty tuning settings.
/// </summary>
public class TimelineDefinition : ScriptableObject {
	
	// Private attributes :
	
	// Waves datas.
	[SerializeField] private List<WaveDefinition>	m_waves;
	
	// Final lines data.
	// Each of these lists are just containing a set of line definition that correspond to a difficulty.
	// These lines are not linked to waves and will be used to print screen faster.
	[SerializeField] private List<LineDefinition>	m_easyFinalLines;
	[SerializeField] private List<LineDefinition>	m_mediumFinalLines;
	[SerializeField] private List<LineDefinition>	m_hardFinalLines;
	[SerializeField] private List<LineDefinition>	m_bossesFinalLines;
	[SerializeField] private List<LineDefinition>	m_hardBossesFinalLines;
	
	/// <summary>
	/// Defaults: the cooldown runs from 2 down to 0.5, dropping 0.1 per difficulty step. Speed
	/// gains 0.1 per step, scaled by a factor of 0.5.
	/// </summary>
	[SerializeField] private float					m_maxCooldown = 2.0f;
	[SerializeField] private float					m_minCooldown = 0.5f;
	[SerializeField] private float					m_difficultyCooldownDecrement = 0.1f;
	[SerializeField] private float					m_difficultySpeedIncrement = 0.1f;
	[SerializeField] private float					m_difficultySpeedFactor = 0.5f;

	public List<WaveDefinition> Waves {
		get {
			return m_waves;
		}
		set {
			m_waves = value;
		}
	}

	public float MaxCooldown {
		get {
			return m_maxCooldown;
		}
		set {
			m_maxCooldown = value;
		}
	}

	public float DifficultyCooldownDecrement {
		get {
			return m_difficultyCooldownDecrement;
		}
		set {
			m_difficultyCooldownDecrement = value;
		}
	}

	public float MinCooldown {
		get {
			return m_minCooldown;
		}
		set {
			m_minCooldown = value;
		}
	}

	public float DifficultySpeedIncrement {
		get {
			return m_difficultySpeedIncrement;
		}
		set {
			m_difficultySpeedIncrement = value;
		}
	}

	public float DifficultySpeedFactor {
		get {
			return m_difficultySpeedFactor;
		}
		set {
			m_difficultySpeedFactor = value;
		}
	}

	public List<LineDefinition> EasyFinalLines {
		get {
			return m_easyFinalLines;
		}
		set {
			m_easyFinalLines = value;
		}
	}

	public List<LineDefinition> MediumFinalLines {
		get {
			return m_mediumFinalLines;
		}
		set {
			m_mediumFinalLines = value;
		}
	}

	public List<LineDefinition> HardFinalLines {
		get {
			return m_hardFinalLines;
		}
		set {
			m_hardFinalLines = value;
		}
	}

	public List<LineDefinition> BossesFinalLines {
		get {
			return m_bossesFinalLines;
		}
		set {
			m_bossesFinalLines = value;
		}
	}

	public List<LineDefinition> HardBossesFinalLines {
		get {
			return m_hardBossesFinalLines;
		}
		set {
			m_hardBossesFinalLines = value;
		}
	}
}
