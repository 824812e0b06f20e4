/*
 * Keeps the game's counters as shared Stat objects in a singleton. Poke reads eight of them from
 * PlayerPrefs by name and lists them, the Add and Set methods change values, and SaveVariables
 * writes the listed ones back. AchievementsManager holds references to these same Stat objects, so
 * the values here are what its checks compare against goals. The four game-finished stats are
 * never added to the list, so loading, saving and the reset loop skip them.
 */
using UnityEngine;
using System.Collections.Generic;

public class StatsManager 
{
	private Stat 		m_tofuLaunched 			= new Stat();
	private Stat 		m_mobsKilled 			= new Stat();
	private Stat    	m_bestChain    			= new Stat();
	private Stat    	m_totalGold   			= new Stat();
	private Stat 		m_bestScore 			= new Stat();
	private Stat 		m_bestComboScore 		= new Stat();
	private Stat 		m_bestRatio 			= new Stat();
	private Stat 		m_bestWave 				= new Stat();
	private Stat 		m_gameIsFinished 		= new Stat();
	private Stat		m_gameFinishedChain		= new Stat();
	private Stat		m_gameFinishedTofu		= new Stat();
	private Stat		m_gameFinishedGold		= new Stat();

	/// <summary>
	/// Holds only the stats added through AddStat; SaveVariables and the reset loop both walk it.
	/// </summary>
	private List<Stat> 	m_statList 				= new List<Stat>();

    private static readonly StatsManager s_instance = new StatsManager();
    
    public static StatsManager Instance
    {
        get { return s_instance; }
    }

	/// <summary>
	/// Values are read from PlayerPrefs in CreateStats through AddStat; each call appends the eight
	/// stats to m_statList again.
	/// </summary>
	public void Poke()
	{
		LoadSavedVariables();
		CreateStats();
	}

	private void LoadSavedVariables()
	{

	}

	/// <summary>
	/// The keys are the titles set in AddStat, the same keys AddStat reads next session.
	/// </summary>
	public void SaveVariables()
	{
		foreach(Stat stat in m_statList)
		{
			PlayerPrefs.SetInt(stat.Title, stat.Value);
		}

		PlayerPrefs.Save();
	}

	/// <summary>
	/// Clears every PlayerPrefs key, so achievement statuses are wiped along with the stats. The
	/// stats and statuses held in memory are zeroed too, so the next save does not write them back.
	/// </summary>
	public void ResetVariables()
	{
		PlayerPrefs.DeleteAll();
		foreach(Stat stat in m_statList)
		{
			stat.Value = 0;
		}
		foreach(Achievement achievement in AchievementsManager.Instance.AchievementsList)
		{
			achievement.UnlockedStatus = 0;
		}
	}

	private void CreateStats()
	{
		// These names are the PlayerPrefs keys. Renaming one makes that stat load as 0 from then
		// on, since GetInt returns 0 for a missing key.
		AddStat(TofuLaunched, 		"tofuLaunched");
		AddStat(MobsKilled, 		"mobsKilled");
		AddStat(BestChain, 			"bestChain");
		AddStat(TotalGold, 			"totalGold");
		AddStat(BestScore, 			"bestScore");
		AddStat(BestComboScore, 	"bestComboScore");
		AddStat(BestRatio, 			"bestRatio");
		AddStat(BestWave, 			"bestWave");
	}

	private void AddStat(Stat stat, string name)
	{
		int value = PlayerPrefs.GetInt(name);
		stat.Title = name;
		stat.Value = value;
		m_statList.Add(stat);
	}

	public void AddMobKilled()
	{
		MobsKilled.Value++;
	}

	public void AddTofuLaunched()
	{
		TofuLaunched.Value++;
	}

	public int GetBestScore()
	{
		return BestScore.Value;
	}

	/// <summary>
	/// Overwrites without comparing, so the caller decides whether the score beats the current
	/// best.
	/// </summary>
	public void SetBestScore(int score)
	{
		BestScore.Value = score;
	}

	public int GetBestChain()
	{
		return BestChain.Value;
	}

	public void SetBestChain(int chain)
	{
		BestChain.Value = chain;
	}
	public int GetBestComboScore()
	{
		return BestComboScore.Value;
	}

	public void SetBestComboScore(int score)
	{
		BestComboScore.Value = score;
	}
	public void SetBestWave(int wave)
    {
        BestWave.Value = wave;
    }

    public int GetBestWave()
    {
        return BestWave.Value;
    }

	public void AddGold(int gold)
	{
		// Adds across games, unlike the Set methods, which overwrite.
		TotalGold.Value += gold;
	}

	public int GetTotalGold()
	{
		return TotalGold.Value;
	}

	public int GetBestRatio()
	{
		return BestRatio.Value;
	}

	public void SetBestRatio(int ratio)
	{
		BestRatio.Value = ratio;
	}

	#region Getter / Setter
	public Stat TofuLaunched
	{
		get { return m_tofuLaunched; }
		set { m_tofuLaunched = value; }
	}
	
	public Stat MobsKilled
	{
		get { return m_mobsKilled; }
		set { m_mobsKilled = value; }
	}
	
	public Stat BestChain
	{
		get { return m_bestChain; }
		set { m_bestChain = value; }
	}

	public Stat TotalGold
	{
		get { return m_totalGold; }
		set { m_totalGold = value; }
	}

	public Stat BestScore
	{
		get { return m_bestScore; }
		set { m_bestScore = value; }
	}

	public Stat BestComboScore
	{
		get { return m_bestComboScore; }
		set { m_bestComboScore = value; }
	}

	public Stat BestRatio
	{
		get { return m_bestRatio; }
		set { m_bestRatio = value; }
	}

	public Stat BestWave
	{
		get { return m_bestWave; }
		set { m_bestWave = value; }
	}

	public Stat GameIsFinished
	{
		get { return m_gameIsFinished; }
		set { m_gameIsFinished = value; }
	}

	public Stat GameFinishedChain
	{
		get { return m_gameFinishedChain; }
		set { m_gameFinishedChain = value; }
	}

	public Stat GameFinishedTofu
	{
		get { return m_gameFinishedTofu; }
		set { m_gameFinishedTofu = value; }
	}
	
	public Stat GameFinishedGold
	{
		get { return m_gameFinishedGold; }
		set { m_gameFinishedGold = value; }
	}

	#endregion
}
