/*
 * Builds the game's 25 achievements from localized text, shared StatsManager stats and goal
 * values, and loads each unlock status from PlayerPrefs under its id. Every achievement sits in
 * the master list and in one group list, so a caller can check a single group with
 * CheckAchievementList. A check unlocks an achievement once its stat value reaches the goal: it
 * sets the status to 1, raises OnAchievementUnlocked and calls the game handler's GlobalSave.
 * SaveAchievementsProgression writes all statuses back, and GetCompletion turns the unlocked share
 * into a percentage.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class AchievementsManager 
{
	/// <summary>
	/// CreateAchievements fills each instance once; after that the code reaches them only through
	/// the lists below.
	/// </summary>
	private Achievement m_score01 = new Achievement();
	private Achievement m_score02 = new Achievement();
	private Achievement m_score03 = new Achievement();
	private Achievement m_score04 = new Achievement();

	private Achievement m_chain01 = new Achievement();
	private Achievement m_chain02 = new Achievement();
	private Achievement m_chain03 = new Achievement();
	private Achievement m_chain04 = new Achievement();

	private Achievement m_wave01 = new Achievement();
	private Achievement m_wave02 = new Achievement();
	private Achievement m_wave03 = new Achievement();
	private Achievement m_wave04 = new Achievement();
	private Achievement m_wave05 = new Achievement();

	private Achievement m_gold01 = new Achievement();
	private Achievement m_gold02 = new Achievement();
	private Achievement m_gold03 = new Achievement();
	private Achievement m_gold04 = new Achievement();

	private Achievement m_mob01 = new Achievement();
	private Achievement m_mob02 = new Achievement();
	private Achievement m_mob03 = new Achievement();
	private Achievement m_mob04 = new Achievement();

	private Achievement m_finished01 = new Achievement();
	private Achievement m_finished02 = new Achievement();
	private Achievement m_finished03 = new Achievement();
	private Achievement m_finished04 = new Achievement();

	/// <summary>
	/// Master list of every achievement, in CreateAchievements call order; saving and completion
	/// walk it.
	/// </summary>
	private List<Achievement> m_achievementsList = new List<Achievement>();

	/// <summary>
	/// Each achievement also lands in exactly one of these six group lists, picked by the
	/// secondaryList argument; the TotalGold achievements are filed under this game-over group.
	/// </summary>
	private List<Achievement> m_gameOverAchievements = new List<Achievement>();
	private List<Achievement> m_gameFinishedAchievements = new List<Achievement>();
	private List<Achievement> m_waveFinishedAchievements = new List<Achievement>();
	private List<Achievement> m_bestScoreAchievements = new List<Achievement>();
	private List<Achievement> m_bestChainAchievements = new List<Achievement>();
	private List<Achievement> m_mobKilledAchievements = new List<Achievement>();

    /// <summary>
    /// Built when the class is first touched; every list stays empty until Poke runs.
    /// </summary>
    private static readonly AchievementsManager s_instance = new AchievementsManager();
    
    public static AchievementsManager Instance
    {
        get { return s_instance; }
    }
    #region Getter / Setter
    /// <summary>
    /// Raised once per unlock, after the status is already 1. It is invoked directly, so at least
    /// one handler has to be attached before any check can unlock.
    /// </summary>
    public event System.Action<Achievement>  OnAchievementUnlocked;

    public List<Achievement> BestScoreAchievements
    {
    	get { return m_bestScoreAchievements; }
    	set {m_bestScoreAchievements = value;}
    }
    public List<Achievement> WaveFinishedAchievements
    {
    	get { return m_waveFinishedAchievements; }
    	set {m_waveFinishedAchievements = value;}
    }
    public List<Achievement> GameFinishedAchievements
    {
    	get { return m_gameFinishedAchievements; }
    	set {m_gameFinishedAchievements = value;}
    }
    public List<Achievement> BestChainAchievements
    {
    	get { return m_bestChainAchievements; }
    	set {m_bestChainAchievements = value;}
    }
    /// <summary>
    /// Replacing this list after Poke changes which achievements SaveAchievementsProgression and
    /// GetCompletion see; the group lists are unaffected.
    /// </summary>
    public List<Achievement> AchievementsList
    {
    	get { return m_achievementsList; }
    	set {m_achievementsList = value;}
    }
    public List<Achievement> GameOverAchievements
    {
    	get { return m_gameOverAchievements; }
    	set {m_gameOverAchievements = value;}
    }

    public List<Achievement> MobKilledAchievements
    {
    	get { return m_mobKilledAchievements; }
    	set {m_mobKilledAchievements = value;}
    }

    #endregion


	/// <summary>
	/// Each call appends every achievement again to the master and group lists, so it should run
	/// once. LocalizationManager must be ready first, since the texts are copied in here and not
	/// refreshed later.
	/// </summary>
	public void Poke ()
	{
		CreateAchievements();
	}

	/// <summary>
	/// Arguments per row: object, PlayerPrefs id, title, description, watched stat, goal, value,
	/// group list, card text and optional showValue. Each achievement keeps a reference to the
	/// StatsManager Stat object, so later changes to its Value are seen by checks, but a Stat
	/// swapped in through StatsManager's setters would not be.
	/// </summary>
	private void CreateAchievements() 
	{
		AddAchievement(m_score01,		"ach_score01", 		       	LocalizationManager.Instance.GetText("ach.title01"),LocalizationManager.Instance.GetText("ach.desc01"),  StatsManager.Instance.BestScore, 		GlobalConstants.Instance.ScoreLimit01,  1, 		BestScoreAchievements, 			LocalizationManager.Instance.GetText("card.desc01"));			
		AddAchievement(m_chain01,		"ach_chain01", 		       	LocalizationManager.Instance.GetText("ach.title02"),LocalizationManager.Instance.GetText("ach.desc02"),  StatsManager.Instance.BestChain, 		GlobalConstants.Instance.ChainLimit01,  1, 		BestChainAchievements, 			LocalizationManager.Instance.GetText("card.desc02"));			
		// Wave goals are literal wave numbers, 6 to 10 across the five wave achievements, and
		// these rows pass showValue false.
		AddAchievement(m_wave01,		"ach_wave01", 		       	LocalizationManager.Instance.GetText("ach.title03"),LocalizationManager.Instance.GetText("ach.desc03"),  StatsManager.Instance.BestWave, 		6,  					1, 		WaveFinishedAchievements, 		LocalizationManager.Instance.GetText("card.desc03"), false);	
		AddAchievement(m_gold01,		"ach_gold01", 		       	LocalizationManager.Instance.GetText("ach.title04"),LocalizationManager.Instance.GetText("ach.desc04"),  StatsManager.Instance.TotalGold, 		GlobalConstants.Instance.TotalGoldLimit01,  1, 	GameOverAchievements, 						LocalizationManager.Instance.GetText("card.desc04"));	
		AddAchievement(m_mob01,			"ach_mob01", 		       	LocalizationManager.Instance.GetText("ach.title05"),LocalizationManager.Instance.GetText("ach.desc05"),  StatsManager.Instance.MobsKilled, 		 GlobalConstants.Instance.EnemyLimit01,  1, 		MobKilledAchievements, 			LocalizationManager.Instance.GetText("card.desc05"));	

		AddAchievement(m_score02,		"ach_score02", 		       	LocalizationManager.Instance.GetText("ach.title06"),LocalizationManager.Instance.GetText("ach.desc06"),  StatsManager.Instance.BestScore, 		GlobalConstants.Instance.ScoreLimit02,  2, 		BestScoreAchievements, 			LocalizationManager.Instance.GetText("card.desc06"));	
		AddAchievement(m_chain02,		"ach_chain02", 		       	LocalizationManager.Instance.GetText("ach.title07"),LocalizationManager.Instance.GetText("ach.desc07"),  StatsManager.Instance.BestChain, 		GlobalConstants.Instance.ChainLimit02,  2, 		BestChainAchievements, 			LocalizationManager.Instance.GetText("card.desc07"));			
		AddAchievement(m_mob02,			"ach_mob02", 		       	LocalizationManager.Instance.GetText("ach.title08"),LocalizationManager.Instance.GetText("ach.desc08"),  StatsManager.Instance.MobsKilled, 		 GlobalConstants.Instance.EnemyLimit02,  2, 		MobKilledAchievements, 			LocalizationManager.Instance.GetText("card.desc08"));	
		AddAchievement(m_wave02,		"ach_wave02", 		       	LocalizationManager.Instance.GetText("ach.title09"),LocalizationManager.Instance.GetText("ach.desc09"),  StatsManager.Instance.BestWave, 		7,  					2, 		WaveFinishedAchievements, 		LocalizationManager.Instance.GetText("card.desc09"), false);	
		AddAchievement(m_wave03,		"ach_wave03", 		       	LocalizationManager.Instance.GetText("ach.title10"),LocalizationManager.Instance.GetText("ach.desc10"),  StatsManager.Instance.BestWave, 		8,  					2, 		WaveFinishedAchievements, 		LocalizationManager.Instance.GetText("card.desc10"), false);	
		AddAchievement(m_gold02,		"ach_gold02", 		       	LocalizationManager.Instance.GetText("ach.title11"),LocalizationManager.Instance.GetText("ach.desc11"),  StatsManager.Instance.TotalGold, 		GlobalConstants.Instance.TotalGoldLimit02,  2, 	GameOverAchievements, 						LocalizationManager.Instance.GetText("card.desc11"));	

		AddAchievement(m_score03,		"ach_score03", 		       	LocalizationManager.Instance.GetText("ach.title12"),LocalizationManager.Instance.GetText("ach.desc12"),  StatsManager.Instance.BestScore, 		GlobalConstants.Instance.ScoreLimit03,  3, 		BestScoreAchievements, 			LocalizationManager.Instance.GetText("card.desc12"));	
		AddAchievement(m_chain03,		"ach_chain03", 		       	LocalizationManager.Instance.GetText("ach.title13"),LocalizationManager.Instance.GetText("ach.desc13"),  StatsManager.Instance.BestChain, 		GlobalConstants.Instance.ChainLimit03,  3, 		BestChainAchievements, 			LocalizationManager.Instance.GetText("card.desc13"));			
		AddAchievement(m_wave04,		"ach_wave04", 		       	LocalizationManager.Instance.GetText("ach.title14"),LocalizationManager.Instance.GetText("ach.desc14"),  StatsManager.Instance.BestWave, 		9,  					3, 		WaveFinishedAchievements, 		LocalizationManager.Instance.GetText("card.desc14"), false);	
		AddAchievement(m_gold03,		"ach_gold03", 		       	LocalizationManager.Instance.GetText("ach.title15"),LocalizationManager.Instance.GetText("ach.desc15"),  StatsManager.Instance.TotalGold, 		GlobalConstants.Instance.TotalGoldLimit03,  3, 	GameOverAchievements, 						LocalizationManager.Instance.GetText("card.desc15"));	
		AddAchievement(m_mob03,			"ach_mob03", 		       	LocalizationManager.Instance.GetText("ach.title16"),LocalizationManager.Instance.GetText("ach.desc16"),  StatsManager.Instance.MobsKilled, 		 GlobalConstants.Instance.EnemyLimit03,  3, 		MobKilledAchievements, 			LocalizationManager.Instance.GetText("card.desc16"));	

		AddAchievement(m_score04,		"ach_score04", 		       	LocalizationManager.Instance.GetText("ach.title17"),LocalizationManager.Instance.GetText("ach.desc17"),  StatsManager.Instance.BestScore, 		GlobalConstants.Instance.ScoreLimit04,  4, 		BestScoreAchievements, 			LocalizationManager.Instance.GetText("card.desc17"));	
		AddAchievement(m_chain04,		"ach_chain04", 		       	LocalizationManager.Instance.GetText("ach.title18"),LocalizationManager.Instance.GetText("ach.desc18"),  StatsManager.Instance.BestChain, 		GlobalConstants.Instance.ChainLimit04,  4, 		BestChainAchievements, 			LocalizationManager.Instance.GetText("card.desc18"));			
		AddAchievement(m_wave05,		"ach_wave05", 		       	LocalizationManager.Instance.GetText("ach.title19"),LocalizationManager.Instance.GetText("ach.desc19"),  StatsManager.Instance.BestWave, 		10,  					4, 		WaveFinishedAchievements, 		LocalizationManager.Instance.GetText("card.desc19"), false);	
		AddAchievement(m_gold04,		"ach_gold04", 		       	LocalizationManager.Instance.GetText("ach.title20"),LocalizationManager.Instance.GetText("ach.desc20"),  StatsManager.Instance.TotalGold, 		GlobalConstants.Instance.TotalGoldLimit04,  4, 	GameOverAchievements, 						LocalizationManager.Instance.GetText("card.desc20"));	
		AddAchievement(m_mob04,			"ach_mob04", 		       	LocalizationManager.Instance.GetText("ach.title21"),LocalizationManager.Instance.GetText("ach.desc21"),  StatsManager.Instance.MobsKilled, 		 GlobalConstants.Instance.EnemyLimit04,  4, 		MobKilledAchievements, 			LocalizationManager.Instance.GetText("card.desc21"));	

		// The finished achievements use goal 1, so any stat value of 1 or more unlocks them; their
		// stats are not in StatsManager's saved list.
		AddAchievement(m_finished01,	"ach_finished01", 		       	LocalizationManager.Instance.GetText("ach.title22"),LocalizationManager.Instance.GetText("ach.desc22"),  StatsManager.Instance.GameIsFinished, 		1,  								4, 		GameFinishedAchievements, 		LocalizationManager.Instance.GetText("card.desc22"), false);	
		AddAchievement(m_finished02,	"ach_finished02", 		     	LocalizationManager.Instance.GetText("ach.title23"),LocalizationManager.Instance.GetText("ach.desc23"),  StatsManager.Instance.GameFinishedTofu, 		1,  								5, 		GameFinishedAchievements, 		LocalizationManager.Instance.GetText("card.desc23"), false);	
		AddAchievement(m_finished03,	"ach_finished03", 		       	LocalizationManager.Instance.GetText("ach.title24"),LocalizationManager.Instance.GetText("ach.desc24"),  StatsManager.Instance.GameFinishedGold, 		1,  									5, 		GameFinishedAchievements, 		LocalizationManager.Instance.GetText("card.desc24"), false);	
		AddAchievement(m_finished04,	"ach_finished04", 		       	LocalizationManager.Instance.GetText("ach.title25"),LocalizationManager.Instance.GetText("ach.desc25"),  StatsManager.Instance.GameFinishedChain, 		1,  									5, 		GameFinishedAchievements, 		LocalizationManager.Instance.GetText("card.desc25"), false);	
	}

    /// <summary>
    /// Overwrites every field of the given object, then appends it to both the master list and the
    /// chosen group.
    /// </summary>
    private void AddAchievement(Achievement achievement, string id, string title, string description, Stat stat, int goalValue, int value, List<Achievement> secondaryList, string cardDesc, bool showValue = true ) 
    {
    	achievement.Id =  id;
    	achievement.Title =  title;
    	achievement.Description =  description;
    	achievement.Stat =  stat;
    	achievement.GoalValue =  goalValue;
    	// PlayerPrefs.GetInt returns 0 for a missing key, so an achievement that was never saved
    	// starts locked.
    	achievement.UnlockedStatus =  PlayerPrefs.GetInt(id);
    	achievement.Value =  value;
    	achievement.ShowValue =  showValue;
    	achievement.CardDescription =  cardDesc;

    	AchievementsList.Add(achievement);
    	secondaryList.Add(achievement);
    }

    public void CheckAchievementList(List<Achievement> list)
    {
    	// The count is read once before looping; a null list throws.
    	for(int i = list.Count, j = 0; j < i; j++)
    	{
    		CheckAchievement(list[j]);
    	}
    }

    public void CheckAchievement(Achievement achievement)
    {
    	// Any non-zero status, not only 1, counts as already unlocked and ends the check.
    	if(achievement.UnlockedStatus != 0)
    	{
    		return;
    	}

    	// Example: wave01 has goal 6, so a BestWave value of 6 unlocks it, while 5 leaves it
    	// locked until a later check.
    	if(achievement.Stat.Value >= achievement.GoalValue)
    	{
    		SetAchievementUnlocked(achievement);
    	}
    }


    private void SetAchievementUnlocked(Achievement achievement) 
    {
    	// Repeats the locked test so this path cannot raise the event twice for one achievement.
    	if(achievement.UnlockedStatus == 0)
    	{
			// Set before raising the event, so a handler that checks this achievement again
			// returns early instead of unlocking it a second time.
			achievement.UnlockedStatus = 1;

    		OnAchievementUnlocked(achievement);
    		GameManager.Instance.GameHandler.GlobalSave();
    	}
    }

    public void SaveAchievementsProgression ()
    {
    	// Each status is stored under its own id, the same key AddAchievement reads at startup.
    	for(int i = AchievementsList.Count, j = 0; j < i; j++)
    	{
    		PlayerPrefs.SetInt(AchievementsList[j].Id, AchievementsList[j].UnlockedStatus);
    	}

		// Flushes the pending PlayerPrefs writes to storage.
		PlayerPrefs.Save();
    }

    public int GetCompletion()
    {
    	int counter = 0;
    	// Before Poke this is 0, and the division below then yields NaN.
    	int size = AchievementsList.Count;

    	for(int i = AchievementsList.Count, j = 0; j < i; j++)
    	{
    		// Any positive status counts as unlocked.
    		if(AchievementsList[j].UnlockedStatus > 0)
    		{
    			counter++;
    		}
    	}

    	// The cast makes the division floating point; integer division would give 0 until
    	// everything is unlocked. With 25 achievements and 3 unlocked, 3 / 25 * 100 = 12, and
    	// CeilToInt rounds any fraction up.
    	float res = (float)counter / size * 100f;
    	return Mathf.CeilToInt(res);
    }
}
