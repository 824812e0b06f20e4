/*
 * Describes one wave as an editable asset: its ordered lines, its kind, how many spawns it makes,
 * its cooldown, its speed and which final-line difficulty it uses. It only holds data behind
 * read-write properties.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Wave scriptable object definition.
/// </summary>
public class WaveDefinition : ScriptableObject { 

	/// <summary>
	/// The three wave kinds a wave asset can be set to.
	/// </summary>
	public enum WaveType {
		FixedWave,
		FreeWave,
		TestWave
	}
	
	[SerializeField] private List<LineDefinition>	m_lines;
	[SerializeField] private FinalWaveType		m_finalLineDifficulty;
	/// <summary>
	/// Initializers only seed newly created assets; a saved asset keeps its stored values, so
	/// editing these defaults leaves existing waves unchanged.
	/// </summary>
	[SerializeField] private WaveType			m_waveType 			= WaveType.FreeWave;
	[SerializeField] private int				m_totalSpawn		= 5;
	/// <summary>
	/// Whole numbers only, unlike the float cooldown on LineDefinition.
	/// </summary>
	[SerializeField] private int				m_coolDown			= 3;
	[SerializeField] private float				m_waveSpeed			= 1.0f;

	public List<LineDefinition> Lines {
		get {
			return m_lines;
		}
		set {
			m_lines = value;
		}
	}

	public int TotalSpawn {
		get {
			return m_totalSpawn;
		}
		set {
			m_totalSpawn = value;
		}
	}

	public WaveType Type {
		get {
			return m_waveType;
		}
		set {
			m_waveType = value;
		}
	}

	public int CoolDown {
		get {
			return m_coolDown;
		}
		set {
			m_coolDown = value;
		}
	}

	public float WaveSpeed {
		get {
			return m_waveSpeed;
		}
		set {
			m_waveSpeed = value;
		}
	}

	public FinalWaveType FinalLineDifficulty {
		get {
			return m_finalLineDifficulty;
		}
		set {
			m_finalLineDifficulty = value;
		}
	}
}
