using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Stores all final waves which can be randomly picked.
/// </summary>
public class FinalLinesDefinition : ScriptableObject {
	
	// Private attributes :
	
	// Lines datas.
	[SerializeField] private List<LineDefinition>	m_finalLines;

	public List<LineDefinition> FinalLines {
		get {
			return m_finalLines;
		}
		set {
			m_finalLines = value;
		}
	}
}
