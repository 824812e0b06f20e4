/*
 * Drives the end screen shown after a completed run. Start plays the victory music and the dofus
 * clip, starts a slow motion effect, marks completion stats, wires the buttons and the Kerubim
 * popup, fills the labels, and stores any new bests before saving. Update waits 2.5 seconds of
 * game time, then ShowFinishedUI plays the main clip to frame 36, whose end calls OnMainEnd to
 * enable input, check achievements and update leaderboards. Button touches act only after that
 * point: each plays a short clip and then invokes Retry or Collection by name.
 */
using System;
using System.Linq;
using UnityEngine;
using pumpkin.display;
using pumpkin.tween;
using pumpkin.text;

public class GameFinishedGUI : GUIScreen
{
	/// <summary>
	/// Game time at the end of Start; Update measures the 2.5 second delay from it.
	/// </summary>
	float m_startTime;
	/// <summary>
	/// Guards ShowFinishedUI so it runs only once.
	/// </summary>
	bool m_uiShown;
	/// <summary>
	/// False until OnMainEnd runs; OnButtonTouch ignores every touch before that.
	/// </summary>
	bool m_enableInput;

	ButtonDefinition m_main;

	ButtonDefinition m_restart;
	ButtonDefinition m_back;
	ButtonDefinition m_kerubim;
	ButtonDefinition m_dofus;
	ButtonDefinition m_leaderBoard;

	/// <summary>
	/// Set by CompareScores; true when the run equals or exceeds the stored best, which decides
	/// whether the record badge or the Best text stays visible.
	/// </summary>
	bool m_bestScoreBeaten;
	bool m_bestChainBeaten;
	bool m_bestRatioBeaten;
	bool m_bestWaveBeaten;

	public override void Start()
	{

		AudioController.PlayMusic("Victory");
		
		base.Start();
		
		// Wraps the dofus object's clip so it can be played by frame range; Collection and Retry
		// later rewind it to frame 1.
		m_dofus = new ButtonDefinition(GameManager.Instance.GameHandler.DofusObject.GetComponent<MovieClipBehaviour>().movieClip);
		AddComponent(m_dofus);

		AudioController.Play("Dofus_Out");
		
		m_dofus.PlayBeetween(360, 425, false);
		
		TimeManipulator.Instance.StartSlomo(1.5f, 0.4f, 0.5f, 0.5f, null);

		m_startTime = Time.time;
		
		// Marks the completion flags in StatsManager before the bests are written and
		// SaveVariables is called at the end of Start.
		FinishedAchievmentsCheck();
		
		// The root clip itself is wrapped so ShowFinishedUI can play it to a frame.
		m_main = new ButtonDefinition(m_rootView);
		AddComponent(m_main);
		
		m_restart = new ButtonDefinition(m_rootView.GetClip("buttonRestart"));
		m_restart.OnTouch += OnButtonTouch;
		AddComponent(m_restart);
		
		m_back = new ButtonDefinition(m_rootView.GetClip("buttonBack"));
		m_back.OnTouch += OnButtonTouch;
		AddComponent(m_back);
		
		m_leaderBoard = new ButtonDefinition(m_rootView.GetClip("leaderBoard"));
		m_leaderBoard.OnTouch += OnButtonTouch;
		AddComponent(m_leaderBoard);

		// The Kerubim clip replaces whatever the dummy placeholder holds and becomes the popup
		// that ShowKerubim plays.
		MovieClip component = new MovieClip("Art/GUI/GUI_Characaters.swf:Keru_Anim");
		MovieClip dummy = m_rootView.GetClip("dummy");
		dummy.removeAllChildren();
		dummy.addChild(component);
		m_kerubim = new ButtonDefinition(component);
		AddComponent(m_kerubim);
		
		// Set values
		TextField score = m_rootView.GetClip("score").GetText("buttonLabel");
		score.text = ScoringManager.Instance.Score.ToString();

		TextField victoryLabel = m_rootView.GetClip("victory").GetText("label");
		victoryLabel.text = LocalizationManager.Instance.GetText("gameFinished.victory");

		TextField scoreTitle = m_rootView.GetClip("score").GetText("scoreTitle");
		scoreTitle.text = LocalizationManager.Instance.GetText("gameOver.score");
		
		TextField waveTitle = m_rootView.GetClip("score").GetText("waveTitle");
		waveTitle.text= LocalizationManager.Instance.GetText("gameOver.wave");

		TextField chainTitle = m_rootView.GetClip("score").GetText("chainTitle");
		chainTitle.text = LocalizationManager.Instance.GetText("gameOver.chain");

		TextField retryLabel = m_rootView.GetClip("buttonRestart").GetClip("button").GetText("label");
		retryLabel.text = LocalizationManager.Instance.GetText("gameOver.retry");

		TextField backLabel = m_rootView.GetClip("buttonBack").GetClip("button").GetText("label");
		backLabel.text = LocalizationManager.Instance.GetText("gameOver.collection");

		// Update and Check Stats

		StatsManager.Instance.SetBestScore(CompareScores((int)ScoringManager.Instance.Score, StatsManager.Instance.GetBestScore(), out m_bestScoreBeaten));
		// Each Set call stores whichever of the run value and the stored best is larger, and the
		// out flag records whether the run value won, with a tie counting as beaten.
		StatsManager.Instance.SetBestChain(CompareScores(ScoringManager.Instance.BestChain, StatsManager.Instance.GetBestChain(), out m_bestChainBeaten));
		StatsManager.Instance.SetBestWave(CompareScores(11, StatsManager.Instance.GetBestWave(), out m_bestWaveBeaten));
		// Kill ratio as a percent rounded up: 7 kills from 9 launches gives 0.777..., times 100 is
		// 77.78, stored as 78.
		float mobKillRatio = (float)ScoringManager.Instance.MobsKilled / ScoringManager.Instance.TofuLaunched;
		StatsManager.Instance.SetBestRatio(CompareScores(Mathf.CeilToInt(mobKillRatio * 100), StatsManager.Instance.GetBestRatio(),  out m_bestRatioBeaten));

		// With no record, the badge is hidden and the Best text shows the larger of the two
		// values, which is the stored best: a score of 120 against a best of 300 shows Best : 300.
		// With a record, the Best text is hidden and the badge stays.
		if (!m_bestScoreBeaten)
		{
			
			m_rootView.GetClip("score").GetClip("scoreRecord").alpha = 0;
			m_rootView.GetClip("score").GetText("bestScore").text = "Best : " + CompareScores((int)ScoringManager.Instance.Score, StatsManager.Instance.GetBestScore(), out m_bestScoreBeaten);
		}
		else
		{
			m_rootView.GetClip("score").GetText("bestScore").alpha = 0;
		}

		if (!m_bestChainBeaten)
		{
			
			m_rootView.GetClip("score").GetClip("chainRecord").alpha = 0;
			m_rootView.GetClip("score").GetText("bestChain").text = "Best : " + CompareScores(ScoringManager.Instance.BestChain, StatsManager.Instance.GetBestChain(), out m_bestChainBeaten);
		}
		else
		{
			m_rootView.GetClip("score").GetText("bestChain").alpha = 0;
		}

		if (!m_bestWaveBeaten)
		{
			
			m_rootView.GetClip("score").GetClip("waveRecord").alpha = 0;
			m_rootView.GetClip("score").GetText("bestWave").text = "Best : " + CompareScores(WaveManager.Instance.CurrentWaveNumber, StatsManager.Instance.GetBestWave(), out m_bestWaveBeaten);
		}
		else
		{
			m_rootView.GetClip("score").GetText("bestWave").alpha = 0;
		}

		TextField waveLabel = m_rootView.GetClip("score").GetText("waveLabel");
		waveLabel.text = 11.ToString();

		TextField chainLabel = m_rootView.GetClip("score").GetText("chainLabel");
		chainLabel.text = ScoringManager.Instance.BestChain.ToString();


		// Taken again after the setup work, so the 2.5 second wait counts from the end of Start.
		m_startTime = Time.time;
		
		// OnDestroy removes this handler again, so the singleton does not keep calling into a
		// destroyed screen.
		AchievementsManager.Instance.OnAchievementUnlocked += ShowKerubim;
		StatsManager.Instance.SaveVariables();
	}

	// Update is called once per frame
	public override void Update()
	{
		base.Update();

		// Time.time is scaled game time, so the slow motion started in Start stretches this 2.5
		// second wait in real time.
		if (Time.time > m_startTime + 2.5f && !m_uiShown)
		{
			m_uiShown = true;
			ShowFinishedUI();
		}
	}
	
	/// <summary>
	/// Display the GameFinished Screen
	/// </summary>
	void ShowFinishedUI()
	{
		// Plays the root clip to frame 36 and then calls OnMainEnd on this gameObject by name, so
		// renaming OnMainEnd would break the link.
		m_main.ReachFrame(36, "OnMainEnd", gameObject);
		GameManager.Instance.GameHandler.GameIsFinished = true;
	}
	
	public override void OnDestroy()
	{
		base.OnDestroy();
		AchievementsManager.Instance.OnAchievementUnlocked -= ShowKerubim;
	}
	
	void OnButtonTouch(ButtonDefinition button)
	{
		// Touches before OnMainEnd are dropped, so the buttons cannot act while the intro
		// animation plays.
		if (!m_enableInput) return;
	
		PlayGenericButtonSound();
		
		if (button == m_restart)
		{
			// Plays the button's press frames 1 to 9, then Retry is called by name on this
			// gameObject.
			m_restart.PlayBeetween(1,9, "Retry", gameObject);
		}
		
		if (button == m_back)
		{
			m_back.PlayBeetween(1,9, "Collection", gameObject);
		}
		
		if (button == m_leaderBoard)
		{
			ShowLeaderboards();
		}
	}
	
	void ShowLeaderboards()
	{
		GameCenter.Instance.ShowLeaderboard();
	}
	
	/// <summary>
	/// Reached by name from the back button animation; it also rewinds the dofus clip to frame 1.
	/// </summary>
	void Collection()
	{
		GameManager.Instance.GameHandler.GoToCollection();
		m_dofus.GoToAndStop(1);
	}
	
	/// <summary>
	/// Checks the game over list as well as the game finished list, so a finished run can also earn
	/// game over achievements.
	/// </summary>
	void OnMainEnd()
	{
		m_enableInput = true;
		AchievementsManager.Instance.CheckAchievementList(AchievementsManager.Instance.GameOverAchievements);
		AchievementsManager.Instance.CheckAchievementList(AchievementsManager.Instance.GameFinishedAchievements);
		GameCenter.Instance.UpdateLeaderboards();
	}
	
	void Retry()
	{
		GameManager.Instance.GameHandler.ReinitGameplayPhase();
		m_dofus.GoToAndStop(1);
	}
	
	/// <summary>
	/// Returns the larger of score and best and sets scoreBeaten. A tie favours the score: 500
	/// against 500 gives 500 with true, while 120 against 300 gives 300 with false.
	/// </summary>
	private int CompareScores (int score, int best, out bool scoreBeaten)
	{
		if (score >= best)
		{
			scoreBeaten = true;
			return score;
		}
		else
		{
			scoreBeaten = false;
			return best;
		}
	}
	
	/// <summary>
	/// Plays frames 1 to 155 of the popup and writes the unlocked achievement's title beside the
	/// localized unlock label.
	/// </summary>
	private void ShowKerubim(Achievement achievement)
	{
		m_kerubim.PlayBeetween(1, 155, false);
		m_kerubim.Clip.GetClip("frame").GetText("title").text = achievement.Title;
		m_kerubim.Clip.GetClip("frame").GetText("label").text = LocalizationManager.Instance.GetText("achievement.unlock");
	}
	
	protected override string ClipUrl 
	{
		// Symbol inside the GameFinished swf that is used for this screen.
		get { return @"Art/GUI/GameFinished.swf:GameFinished"; }
	}
	
	//////////////////////////////////////////////////
	/// ACHIEVEMENTS
	/////////////////////////////////////////////////
	
	private void FinishedAchievmentsCheck()
	{
		// Counts the TofuBehaviour objects still in the scene; the count is compared with
		// FinishedTofuLimit below.
		int tofuNum = UnityEngine.Object.FindObjectsOfType<TofuBehaviour>().Count();
		
		
		
		Debug.Log("tofuNum = " + tofuNum);
		// Each flag is written only while it is still 0, so a completion from an earlier run is
		// never overwritten.
		if (StatsManager.Instance.GameIsFinished.Value == 0)
		{
			StatsManager.Instance.GameIsFinished.Value = (int)CompletionStatus.COMPLETE;
		}

		// Gold needs a score strictly above FinishedGoldLimit, while the tofu check below accepts
		// a count equal to FinishedTofuLimit.
		if (StatsManager.Instance.GameFinishedGold.Value == 0 && ScoringManager.Instance.Score > GlobalConstants.Instance.FinishedGoldLimit)
		{
			StatsManager.Instance.GameFinishedGold.Value = (int)CompletionStatus.COMPLETE;
		}

		if (StatsManager.Instance.GameFinishedTofu.Value == 0 && tofuNum >= GlobalConstants.Instance.FinishedTofuLimit)
		{
			StatsManager.Instance.GameFinishedTofu.Value = (int)CompletionStatus.COMPLETE;
		}

		// Granted only when the chain was never broken during the run.
		if (StatsManager.Instance.GameFinishedChain.Value == 0 && !ScoringManager.Instance.ChainBrokenOnce)
		{
			StatsManager.Instance.GameFinishedChain.Value = (int)CompletionStatus.COMPLETE;
		}
	}
}
