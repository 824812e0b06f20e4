/*
 * Stores one spawn line as an editable asset: a difficulty value, timing settings (a
 * wait-for-destroy flag, cooldown and warmup), and four prefab slots (left, middle, right and
 * random). Every field is serialized and exposed through a plain read-write property, so the asset
 * only holds data and computes nothing.
 */
using UnityEngine;

/// <summary>
/// Line definition.
/// </summary>
public class LineDefinition : ScriptableObject {
	
	/// <summary>
	/// Serialized so the value is set per asset in the editor rather than in code.
	/// </summary>
	[SerializeField]
	private float m_difficulty;
	
	// Line timeline data.
	[SerializeField] private bool m_waitForDestroy;
	[SerializeField] private float m_cooldown;
	[SerializeField] private float m_warmup;

	// Line slots.
	[SerializeField] GameObject m_leftSlot;
	[SerializeField] GameObject m_middleSlot;
	[SerializeField] GameObject m_rightSlot;
	[SerializeField] GameObject m_randomSlot;
	
	public GameObject LeftSlot {
		get {
			return m_leftSlot;
		}
		set {
			m_leftSlot = value;
		}
	}

	public GameObject MiddleSlot {
		get {
			return m_middleSlot;
		}
		set {
			m_middleSlot = value;
		}
	}

	public GameObject RightSlot {
		get {
			return m_rightSlot;
		}
		set {
			m_rightSlot = value;
		}
	}

	public float Cooldown {
		get {
			return m_cooldown;
		}
		set {
			m_cooldown = value;
		}
	}

	public GameObject RandomSlot {
		get {
			return m_randomSlot;
		}
		set {
			m_randomSlot = value;
		}
	}

	public float Difficulty {
		get {
			return m_difficulty;
		}
		set {
			m_difficulty = value;
		}
	}

	public float Warmup {
		get {
			return m_warmup;
		}
		set {
			m_warmup = value;
		}
	}

	public bool WaitForDestroy {
		get {
			return m_waitForDestroy;
		}
		set {
			m_waitForDestroy = value;
		}
	}
}
