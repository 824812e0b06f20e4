/*
 * Plain data for one achievement: display texts, the Stat it watches, the goal value that stat
 * must reach, and the unlock status that AchievementsManager fills, checks and saves.
 */
using UnityEngine;

public class Achievement  
{
	private string							m_title;
	private string 							m_id;
	private string 							m_description;
	private Stat							m_stat;
	private int								m_goalValue;
	/// <summary>
	/// 0 means locked; AchievementsManager sets 1 on unlock and stores it in PlayerPrefs under
	/// m_id.
	/// </summary>
	private int 							m_unlockedStatus;
	/// <summary>
	/// This is not progress: the stat's current number lives in m_stat.Value and is compared with
	/// m_goalValue.
	/// </summary>
	private int 							m_value;
	private bool 							m_showValue;
	private string							m_cardDescription;

	public string Title
	{
		get { return m_title; }
		set { m_title = value; }
	}

	public string Description
	{
		get { return m_description; }
		set { m_description = value; }
	}

	public Stat Stat
	{
		get { return m_stat; }
		set { m_stat = value; }
	}

	public int GoalValue
	{
		get { return m_goalValue; }
		set { m_goalValue = value; }
	}

	public int UnlockedStatus
	{
		get 
		{
			return m_unlockedStatus; 
		}
		set { m_unlockedStatus = value; }
	}
	
	public string Id
	{
		get { return m_id; }
		set { m_id = value; }
	}

	public int Value
	{
		get { return m_value; }
		set { m_value = value; }
	}

	public bool ShowValue
	{
		get { return m_showValue; }
		set { m_showValue = value; }
	}

	public string CardDescription
	{
		get { return m_cardDescription; }
		set { m_cardDescription = value; }
	}
}
