/*
 * A named integer; StatsManager uses the name as its PlayerPrefs key.
 */
using UnityEngine;

public class Stat
{
	private string 	m_title;
	private int 	m_value;

	public string Title
	{
		get { return m_title; }
		set { m_title = value; }
	}

	public int Value
	{
		get { return m_value; }
		set { m_value = value; }
	}
}
