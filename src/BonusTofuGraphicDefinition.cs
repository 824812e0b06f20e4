/*
 * Holds the move and float animation names and returns each one prefixed by the SWF path and a
 * colon.
 */
using UnityEngine;

public class BonusTofuGraphicDefinition : ScriptableObject
{
	[SerializeField]
	private string m_move;

	[SerializeField]
	private string m_float;

	[SerializeField]
	private string m_swfUri = "Art/Mobs/Mobs.swf";

	public string Float
	{
		get
		{
			return m_swfUri + ":" + m_float;
		}
		// The setter stores only the bare name, and the getter adds the path back on every read.
		set
		{
			m_float = value;
		}
	}

	public string Move
	{
		get
		{
			return m_swfUri + ":" + m_move;
		}
		set
		{
			m_move = value;
		}
	}
}
