/*
 * Builds the in-game HUD from the HUD clip: score, combo popup, chain gauge and counter, score
 * multiplier, wave banner with an eleven-item progression strip, bomb button and an achievement
 * popup. Start wraps each sub-clip in a ButtonDefinition, caches the text fields it rewrites, then
 * subscribes to ScoringManager, AchievementsManager and BombController events, and from then on
 * those events drive the animations and text changes. Escape or the restart button pauses play,
 * hides the HUD and adds an in-game OptionsGUI to the same game object, which later re-enables and
 * shows this screen.
 */
using UnityEngine;
using UniSWF;
using pumpkin.display;
using pumpkin.text;
using pumpkin.events;

public class GameplayGUI : GUIScreen {

	private ButtonDefinition  m_restart;
	private ButtonDefinition  m_score;
	private ButtonDefinition  m_combo;
	private ButtonDefinition  m_wave;
	private ButtonDefinition  m_waveIndicator;
	private ButtonDefinition  m_chainIndicator;
	private ButtonDefinition  m_chainGauge;
	private ButtonDefinition m_chainBroken;
	private ButtonDefinition m_chain;
	private ButtonDefinition[] m_waveProgressionItems;
	private ButtonDefinition m_dofusBomb;
	private ButtonDefinition m_kerubim;
	private ButtonDefinition m_chainNum;
	private ButtonDefinition m_scoreMult;
	
	private TextField m_comboScoreText;
	private TextField m_chainNumberText;
	private TextField m_chainNumberShadowText;
	private TextField m_multText;
	private TextField m_factorText;
	private TextField m_scoreText;
	private TextField m_scoreTextShadow;
	private TextField m_waveText;
	private TextField m_waveIndicatorNum;
	
	/// <summary>
	/// Last factor passed to OnMultiplyFactorChanged, starting at 1, so the handler can tell a drop
	/// back to 1 from a factor that stays at 1.
	/// </summary>
	private int m_previousMultipleFactor = 1;
	
	/// <summary>
	/// Number of wave progression items, item01 to item11; also the highest wave number OnNewWave
	/// can index.
	/// </summary>
	private int numOfWaves = 11;
	
	protected override string ClipUrl
	{
		get
		{
			return "Art/GUI/HUD.swf:HUD";
		}
	}
	
	
	
	public override void Start()
	{
		base.Start();
		// createsButtons
		m_restart = new ButtonDefinition(m_rootView.GetClip("restart"));
		AddComponent(m_restart);
		
		m_score = new ButtonDefinition(m_rootView.GetClip("score"));
		AddComponent(m_score);
		
		m_combo = new ButtonDefinition(m_rootView.GetClip("combo"));
		AddComponent(m_combo);
		
		m_wave = new ButtonDefinition(m_rootView.GetClip("wave"));
		AddComponent(m_wave);
		
		m_waveIndicator = new ButtonDefinition(m_rootView.GetClip("waveIndicator"));
		AddComponent(m_waveIndicator);
		
		m_chainIndicator = new ButtonDefinition(m_rootView.GetClip("chain").GetClip("chainIndicator"));
		AddComponent(m_chainIndicator);
		
		// The gauge and the chain number sit inside chain/chainIndicator and are wrapped
		// separately so each can play its own frames.
		m_chainGauge = new ButtonDefinition(m_rootView.GetClip("chain").GetClip("chainIndicator").GetClip("gauge"));
		AddComponent(m_chainGauge);
		
		m_chainNum = new ButtonDefinition(m_rootView.GetClip("chain").GetClip("chainIndicator").GetClip("chainNum"));
		AddComponent(m_chainNum);
		
		m_chain = new ButtonDefinition(m_rootView.GetClip("chain"));
		AddComponent(m_chain);
		
		m_scoreMult = new ButtonDefinition(m_rootView.GetClip("scoreMult"));
		AddComponent(m_scoreMult);
		
		m_chainBroken = new ButtonDefinition(m_rootView.GetClip("chainBroken"));
		AddComponent(m_chainBroken);
		
		m_dofusBomb = new ButtonDefinition(m_rootView.GetClip("dofus"));
		AddComponent(m_dofusBomb);
		
		// The achievement character is loaded from a separate SWF and added as a child of the root
		// view before it is wrapped.
		MovieClip kerubimAnim = new  MovieClip( "Art/GUI/GUI_Characaters.swf:Keru_Anim" );
		m_rootView.addChild(kerubimAnim);
		m_kerubim = new ButtonDefinition(kerubimAnim);
		AddComponent(m_kerubim);
		
		
		//chainText
		m_chainNumberText = m_chainIndicator.Clip.GetClip("chainNum").GetClip("chainNum").GetText("num");
		// The shadow text always mirrors the number and is drawn at 30% alpha.
		m_chainNumberShadowText = m_chainIndicator.Clip.GetClip("chainNum").GetClip("chainNum").GetText("numShadow");
		m_chainNumberShadowText.alpha = .3f;
		
		//chainTextMultiplier
		m_factorText = m_chainIndicator.Clip.GetClip("factor").GetClip("factor").GetText("label");
		
		//multiplicateur
		m_multText = m_scoreMult.Clip.GetClip("mult").GetText("label");
		
		//scoreText
		m_scoreText = m_score.Clip.GetClip("score").GetText("scoreText");
		m_scoreTextShadow = m_score.Clip.GetClip("score").GetText("scoreTextShadow");
		
		// Sized from numOfWaves; the loop below fills it from clips named with i + 1 padded to two
		// digits, so i = 0 gives "item01" and i = 10 gives "item11".
		m_waveProgressionItems = new ButtonDefinition[numOfWaves];
		
		m_waveIndicatorNum = m_waveIndicator.Clip.GetText("waveNum");
		
		TextField waveText = m_waveIndicator.Clip.GetText("scoreText");
		waveText.text = LocalizationManager.Instance.GetText("hud.wave");
		//waveText
		m_waveText = m_wave.Clip.GetClip("wave").GetText("waveText");
		
		
		for(int i = 0; i < numOfWaves; i++)
		{
			m_waveProgressionItems[i] = new ButtonDefinition(m_wave.Clip.GetClip("waveProgression").GetClip("item" + (i + 1).ToString("00")));
			AddComponent(m_waveProgressionItems[i]);
		}
		
		m_restart.OnTouch += OnButtonTouch;
		m_dofusBomb.OnTouch += OnButtonTouch;
		
		ScoringManager.Instance.ScoreUpdated += UpdateScore;
		ScoringManager.Instance.Combo += OnCombo;
		ScoringManager.Instance.NewWave += OnNewWave;
		ScoringManager.Instance.NewChain += OnNewChain;
		ScoringManager.Instance.ChainReset += OnChainReset;
		ScoringManager.Instance.MultiplyFactorChanged += OnMultiplyFactorChanged;
		
		// The two bomb handlers stay after OnDestroy: the bomb controller is destroyed with the run,
		// and SetBombEnabled needs a subscriber until then.
		AchievementsManager.Instance.OnAchievementUnlocked += ShowKerubim;
		
		BombController.Instance.OnBombEnabled += OnBombEnabled;
		BombController.Instance.OnBombTriggered += OnBombTriggered;
		
		// Shows the current score and a "00" chain count before the first ScoringManager event
		// arrives.
		UpdateScore();
		ReinitChainNumber();
		
	}
	
	public override void Update()
	{
		base.Update();
		
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			OpenOptions();
		}
	}
	
	/// <summary>
	/// Both buttons share this handler; the reference checks tell which one was touched.
	/// </summary>
	private void OnButtonTouch(ButtonDefinition button)
	{
		if(button == m_restart)
		{
			OpenOptions();
		}
		
		if(button == m_dofusBomb)
		{
			BombController.Instance.TriggerBomb();
		}
	}
	
	/// <summary>
	/// Hides by setting the root view's alpha to 0 rather than removing it, so the cached clips and
	/// text fields stay valid when OptionsGUI calls this with true.
	/// </summary>
	public void DisplayScreen(bool display)
	{
		if(display)
			m_rootView.alpha = 1;
		else
			m_rootView.alpha = 0;
	}
	
	/// <summary>
	/// Pauses first, then hides, then adds the options screen with IsMainOptions false so it builds
	/// the in-game layout with restart and exit; OptionsGUI.ExitOptions undoes the pause and shows
	/// this screen again.
	/// </summary>
	private void OpenOptions()
	{
		
		PauseGame();
		
		DisplayScreen(false);
		OptionsGUI options = gameObject.AddComponent<OptionsGUI>();
		options.IsMainOptions = false;
	}
	
	/// <summary>
	/// The hot flag doesn't change the call: both branches play the same combo animation with the
	/// same score.
	/// </summary>
	private void OnCombo(int value, bool hot, int score)
	{
		if(hot)
		{
			PlayComboAnim(m_combo, value, score);
		}
		
		else
		{
			PlayComboAnim(m_combo, value, score);
		}
		
	}
	
	/// <summary>
	/// Replays frames 1 to 60 of the given clip once and writes the score as text, so 250 becomes
	/// "+ 250". The text field is looked up on each call rather than cached.
	/// </summary>
	private void PlayComboAnim(ButtonDefinition button, int value, int score)
	{
		button.PlayBeetween(1, 60, false);
		m_comboScoreText = button.Clip.GetClip("comboScore").GetText("comboScore");
		m_comboScoreText.text = "+ " + score.ToString();
	}

	/// <summary>
	/// Moves the chain clip to frame 10, shows the count padded to two digits (7 gives "07", 123
	/// stays "123"), pops the number and sets the gauge frame from the count.
	/// </summary>
	private void OnNewChain(int chainNum)
	{
		m_chain.ReachFrame(10);
		m_chainNumberText.text = chainNum.ToString("00");
		m_chainNumberShadowText.text = m_chainNumberText.text;
		m_chainNum.PlayBeetween(1, 10, false);
		
		// Gauge frames run 1 to 100, so a chain of 0 shows frame 1 and a chain of 150 shows frame
		// 100.
		int frame = Mathf.Clamp(chainNum, 1, 100);
		
		m_chainGauge.ReachFrame(frame);
	}
	
	private void OnChainReset()
	{
		// With no chain counted there is nothing to break, so the broken animation and gauge reset
		// are skipped.
		if(ScoringManager.Instance.ChainCount == 0)
			return;
		
		m_chain.ReachFrame(1);
		
		m_chainBroken.PlayBeetween(1, 60, false);
		
		m_chainGauge.ReachFrame(0);
		
		ReinitChainNumber();
		
	}
	
	private void ReinitChainNumber()
	{
		m_chainNumberText.text = "00";
		m_chainNumberShadowText.text = m_chainNumberText.text;
	}
	
	/// <summary>
	/// Three cases: dropping to 1 from a higher factor plays the indicator's frames 11-20, staying
	/// at 1 plays only frames 19-20, and any other factor plays 1-10 and flashes the separate
	/// multiplier popup. For 1, then 3, then 1: the 3 plays 1-10 and shows "x3", the next 1 plays
	/// 11-20.
	/// </summary>
	private void OnMultiplyFactorChanged(int factor)
	{
		if(factor == 1 && m_previousMultipleFactor != 1)
		{
			m_chainIndicator.PlayBeetween(11, 20, false);
		}
		
		else if(factor == 1 && m_previousMultipleFactor == 1)
		{
			m_chainIndicator.PlayBeetween(19, 20, false);
		}
		
		else
		{
			m_chainIndicator.PlayBeetween(1, 10, false);
			m_multText.text = "x" + factor.ToString("0");
			m_scoreMult.PlayBeetween(1, 60, false);
		}
		
		// The factor label is updated in every case; format "0" turns 3 into "x3".
		m_factorText.text = "x" + factor.ToString("0");
		
		m_previousMultipleFactor = factor;
		
	}
	
	/// <summary>
	/// waveNumber must be 1 to numOfWaves, since it indexes m_waveProgressionItems directly. For
	/// wave 3, item index 1 (wave 2) is set to its frame 1 and item index 2 loops frames 2-16 as
	/// the current wave.
	/// </summary>
	private void OnNewWave(int waveNumber)
	{
		AudioController.Play("Int_Bandeau-Vague_Apparait");
		m_wave.PlayBeetween(1, 150, false);
		// At frame 100 of the banner's 150 frames the method named "OnNewWaveExitSound" runs on
		// this game object; it has no direct caller.
		m_wave.SetEventAtFrame(100, "OnNewWaveExitSound", gameObject);
		m_waveText = m_wave.Clip.GetClip("wave").GetText("waveText");
		m_waveText.text = LocalizationManager.Instance.GetText("hud.wave") + " " + waveNumber.ToString();
		m_waveIndicatorNum.text = waveNumber.ToString();
		Debug.Log("waveNumber = " + waveNumber);
		
		if(waveNumber > 1)
			m_waveProgressionItems[waveNumber - 2].PlayBeetween(1, 1, false);
		
		m_waveProgressionItems[waveNumber - 1].PlayBeetween(2, 16, true);
		
	}
	
	private void OnNewWaveExitSound()
	{
		AudioController.Play("Int_Bandeau-Vague_Disparait");
	}
	
	/// <summary>
	/// Hands the restart to the game handler; OptionsGUI.Restart calls this after re-enabling this
	/// component.
	/// </summary>
	public void ReinitGameplay()
	{
		GameManager.Instance.GameHandler.ReinitGameplayPhase();
	}
	
	/// <summary>
	/// Plays score frames 1-6 and copies ScoringManager's score into the text and its 30% alpha
	/// shadow.
	/// </summary>
	private void UpdateScore()
	{
		m_score.PlayBeetween(1, 6, false);
		m_scoreText.text = ScoringManager.Instance.Score.ToString();
		m_scoreTextShadow.text = m_scoreText.text;
		m_scoreTextShadow.alpha = .3f;
	}
	
	/// <summary>
	/// Removes the six ScoringManager handlers and the achievement handler; the button handlers and
	/// the two BombController handlers stay attached.
	/// </summary>
	public override void OnDestroy()
	{
		base.OnDestroy();
		
		ScoringManager.Instance.ScoreUpdated -= UpdateScore;
		ScoringManager.Instance.Combo -= OnCombo;
		ScoringManager.Instance.NewWave -= OnNewWave;
		ScoringManager.Instance.NewChain -= OnNewChain;
		ScoringManager.Instance.ChainReset -= OnChainReset;
		ScoringManager.Instance.MultiplyFactorChanged -= OnMultiplyFactorChanged;
		AchievementsManager.Instance.OnAchievementUnlocked -= ShowKerubim;
	}
	
	/// <summary>
	/// Frames 2-14 of the bomb button play when it becomes available; frames 15-30 play when the
	/// bomb goes off.
	/// </summary>
	private void OnBombEnabled()
	{
		m_dofusBomb.PlayBeetween(2, 14, false);
	}
	
	private void OnBombTriggered()
	{
		m_dofusBomb.PlayBeetween(15, 30, false);
		CameraHelper.CameraShake(Camera.main, .5f, .5f, 1);
	}
	
	/// <summary>
	/// Plays the popup's 155 frames once, putting the achievement's title and the localized unlock
	/// text into its frame.
	/// </summary>
	private void ShowKerubim(Achievement achievement)
	{
		AudioController.Play("Int_Achievement");
		m_kerubim.PlayBeetween(1, 155, false);
		m_kerubim.Clip.GetClip("frame").GetText("title").text = achievement.Title;
		m_kerubim.Clip.GetClip("frame").GetText("label").text = LocalizationManager.Instance.GetText("achievement.unlock");
	}
	
	/// <summary>
	/// Freezes scaled time with Time.timeScale = 0, pauses camera tweens and turns player input
	/// off; OptionsGUI.ExitOptions sets these three back.
	/// </summary>
	private void PauseGame()
	{
		TimeManipulator.Instance.StopSlomo();
		iTween.Pause(Camera.main.gameObject);
		Time.timeScale = 0;
		PlayerController.Instance.StartAttacks();
		PlayerController.Instance.ActivateInputs(false);
	}
	
	private void ResumeGame()
	{
		Time.timeScale = 1;
		PlayerController.Instance.ActivateInputs(true);
	}
	
}
