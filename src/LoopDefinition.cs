using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of the game loops: the ordered phases and the characters a run starts with.
/// </summary>
public abstract class LoopDefinition
{
	private readonly List<ILoopPhaseDefinition> m_phases = new List<ILoopPhaseDefinition>();

	protected LoopDefinition()
	{
	}

	protected void AddPhase(ILoopPhaseDefinition phase)
	{
		m_phases.Add(phase);
	}

	public List<ILoopPhaseDefinition> Phases
	{
		get { return m_phases; }
	}

	public GameObject CharacterPrefab
	{
		get { return Resources.Load("Prefabs/Tofu/Tofu") as GameObject; }
	}

	public int CharacterNumber
	{
		get { return 3; }
	}

	/// <summary>
	/// The centre of the characters' line, on the ground of the current stage.
	/// </summary>
	public Vector3 CharacterInitPosition
	{
		get { return new Vector3(0, CollisionHelper.TofuGroundY, 0); }
	}
}
