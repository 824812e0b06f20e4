/*
 * Drives the defeat screen. Start plays the defeat music, wires the restart, back and leaderboard
 * buttons and the Kerubim popup, shows the score, wave and best chain, and stores any new bests
 * before saving. Three seconds of game time after Start, Update freezes game time and plays the
 * main clip to frame 40, whose end calls OnMainEnd to enable input, check the game over
 * achievements and update leaderboards. Touches then play a button clip that calls Retry or
 * Collection by name, and Escape calls Retry directly at any time.
 */
using UnityEngine;
using pumpkin.display;
using pumpkin.tween;
using pumpkin.text;

public class GameOverGUI : GUIScreen
{
	ButtonDefinition m_main;
	ButtonDefinition m_restart;
	ButtonDefinition m_back;
	ButtonDefinition m_kerubim;
	ButtonDefinition m_leaderBoard;

	/// <summary>
	/// False until OnMainEnd runs; OnButtonTouch ignores touches before then.
	/// </summary>
	bool m_enableInput;
	/// <summary>
	/// Guards the one-time freeze and main clip playback in Update.
	/// </summary>
	bool m_screenDisplayed;
	
	float m_startTime;
			
	/// <summary>
	/// Set by CompareScores; true when the run equals or beats the stored best, which chooses
	/// between the record badge and the Best text.
	/// </summary>
	bool m_bestScoreBeaten;
	bool m_bestChainBeaten;
	bool m_bestRatioBeaten;
	bool m_bestWaveBeaten;

	public override void Start()
	{
		AudioController.PlayMusic("Defeat");

		base.Start();
		
		m_main = new ButtonDefinition(m_rootView);
		AddComponent(m_main);

		m_restart = new ButtonDefinition(m_rootView.GetClip("buttonRestart"));
		m_restart.OnTouch += OnButtonTouch;
		AddComponent(m_restart);
		
		m_leaderBoard = new ButtonDefinition(m_rootView.GetClip("leaderBoard"));
		m_leaderBoard.OnTouch += OnButtonTouch;
		AddComponent(m_leaderBoard);
		
		m_back = new ButtonDefinition(m_rootView.GetClip("buttonBack"));
		m_back.OnTouch += OnButtonTouch;
		AddComponent(m_back);
		
		// Kerubim clip swapped into the dummy placeholder; ShowKerubim plays it when an
		// achievement unlocks.
		MovieClip component = new MovieClip("Art/GUI/GUI_Characaters.swf:Keru_Anim");
		MovieClip dummy = m_rootView.GetClip("dummy");
		dummy.removeAllChildren();
		dummy.addChild(component);
		m_kerubim = new ButtonDefinition(component);
		AddComponent(m_kerubim);
		
		// Set values
		TextField score = m_rootView.GetClip("score").GetText("buttonLabel");
		score.text = ScoringManager.Instance.Score.ToString();
		
		// Update and Check Stats

		StatsManager.Instance.SetBestScore(CompareScores((int)ScoringManager.Instance.Score, StatsManager.Instance.GetBestScore(), out m_bestScoreBeaten));
		// Each Set call stores the larger of the run value and the stored best; the wave value
		// here is the wave reached.
		StatsManager.Instance.SetBestChain(CompareScores(ScoringManager.Instance.BestChain, StatsManager.Instance.GetBestChain(), out m_bestChainBeaten));
		StatsManager.Instance.SetBestWave(CompareScores(WaveManager.Instance.CurrentWaveNumber, StatsManager.Instance.GetBestWave(), out m_bestWaveBeaten));
		// Kills over launches as a percent rounded up: 3 kills from 4 launches gives 0.75, times
		// 100 is 75.
		float mobKillRatio = (float)ScoringManager.Instance.MobsKilled / ScoringManager.Instance.TofuLaunched;
		StatsManager.Instance.SetBestRatio(CompareScores(Mathf.CeilToInt(mobKillRatio * 100), StatsManager.Instance.GetBestRatio(),  out m_bestRatioBeaten));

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

		// With no record, the badge is hidden and the Best text shows the larger value, which is
		// the stored best. With a record, the Best text is hidden and the badge stays.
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
		waveLabel.text = WaveManager.Instance.CurrentWaveNumber.ToString();

		TextField chainLabel = m_rootView.GetClip("score").GetText("chainLabel");
		chainLabel.text = ScoringManager.Instance.BestChain.ToString();


		// Taken at the end of Start, so the three second delay in Update counts from here.
		m_startTime = Time.time;
		
		// Removed again in OnDestroy, so the singleton does not keep a handler on a destroyed
		// screen.
		AchievementsManager.Instance.OnAchievementUnlocked += ShowKerubim;
		StatsManager.Instance.SaveVariables();
	}
	
	public override void Update()
	{
		base.Update();
		
		// Runs once. Setting Time.timeScale to 0 stops scaled game time, so time-scaled gameplay
		// halts behind the menu.
		if (Time.time > m_startTime + 3f && !m_screenDisplayed)
		{
			m_screenDisplayed = true;
			Time.timeScale = 0;
			// Plays the root clip to frame 40, then OnMainEnd is called by name on this
			// gameObject.
			m_main.ReachFrame(40, "OnMainEnd", gameObject);
		}
		
		// Escape restarts immediately, without the m_enableInput check that the buttons use.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			Retry();
		}		
	}
	
	public override void OnDestroy()
	{
		base.OnDestroy();
		AchievementsManager.Instance.OnAchievementUnlocked -= ShowKerubim;
	}
	
	void OnButtonTouch(ButtonDefinition button)
	{
		// Touches before OnMainEnd are dropped.
		if (!m_enableInput) return;
	
		PlayGenericButtonSound();
		
		if (button == m_restart)
		{
			// Press frames 1 to 9 play first; Retry is then called by name, so that method name
			// must stay in step with this string.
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
	
	void Collection()
	{
		GameManager.Instance.GameHandler.GoToCollection();
	}
	
	/// <summary>
	/// Unlike the finished screen, only the game over achievement list is checked.
	/// </summary>
	void OnMainEnd()
	{
		m_enableInput = true;
		AchievementsManager.Instance.CheckAchievementList(AchievementsManager.Instance.GameOverAchievements);
		GameCenter.Instance.UpdateLeaderboards();
	}
	
	void Retry()
	{
		GameManager.Instance.GameHandler.ReinitGameplayPhase();
	}

	/// <summary>
	/// Returns the larger of the two values, and a tie counts as beaten: 40 against 40 gives 40
	/// with scoreBeaten true.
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
	/// Plays the popup's frames 1 to 155 and fills in the achievement title and the localized
	/// unlock text.
	/// </summary>
	private void ShowKerubim(Achievement achievement)
	{
		m_kerubim.PlayBeetween(1, 155, false);
		m_kerubim.Clip.GetClip("frame").GetText("title").text = achievement.Title;
		m_kerubim.Clip.GetClip("frame").GetText("label").text = LocalizationManager.Instance.GetText("achievement.unlock");
	}
		
	protected override string ClipUrl 
	{
		// Uses the GameOver symbol from the same swf as the finished screen.
		get { return @"Art/GUI/GameFinished.swf:GameOver"; }
	}
}
