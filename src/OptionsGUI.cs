/*
 * Shows the options panel, added at run time as a component on the same game object as the screen
 * that opened it. IsMainOptions picks between the main-menu layout, which fills localized credit
 * labels, and the in-game layout, which adds restart and exit buttons. Sound and music toggles
 * flip GameHandler flags and play on or off frames; close, restart, exit and the games link play a
 * frame range with a method name passed alongside. ExitOptions restores the opener and destroys
 * this component.
 */
using UnityEngine;
using pumpkin.display;
using UniSWF;
using pumpkin.events;
using pumpkin.text;

public class OptionsGUI : GUIScreen {

	private bool m_isMainOptions;
	
	/// <summary>
	/// True from the games button touch until the games animation's callback clears it, so repeated
	/// touches meanwhile don't start it again.
	/// </summary>
	private bool m_gamesCalled;
	
	private ButtonDefinition m_main;
	
	private ButtonDefinition m_close;
	private ButtonDefinition m_sound;
	private ButtonDefinition m_music;
	private ButtonDefinition m_restart;
	private ButtonDefinition m_exit;
	private ButtonDefinition m_pelnerixGames;
	
	protected override string ClipUrl
	{
		get
		{
			// Chooses the symbol inside Options.swf, using the in-game one when IsMainOptions is
			// false.
			if(IsMainOptions)
			{
				return "Art/GUI/Options.swf:MainOptions";
			}
			
			return "Art/GUI/Options.swf:InGameOptions";
		}
	}
	
	/// <summary>
	/// Must be set before Start runs: Start reads it to decide which buttons to build, and Unity
	/// calls Start only after AddComponent returns, which is why both callers set it right after
	/// adding the component.
	/// </summary>
	public bool IsMainOptions
	{
		get
		{
			return m_isMainOptions;
		}
		
		set
		{
			m_isMainOptions = value;
		}
	}
	
	public override void Start()
	{
		base.Start();
		
		m_main = new ButtonDefinition(m_rootView);
		AddComponent(m_main);
		
		// Frames 1-15 of the root open the panel; OnTouchButtonClose plays 20-28 to close it.
		m_main.PlayBeetween(1, 15, false);
		
		m_close = new ButtonDefinition(m_rootView.GetClip("main").GetClip("frame").GetClip("frame").GetClip("close"));
		AddComponent(m_close);
		
		
		
		m_sound = new ButtonDefinition(m_rootView.GetClip("main").GetClip("frame").GetClip("frame").GetClip("sound"));
		AddComponent(m_sound);
		if(!GameManager.Instance.GameHandler.SoundOn)
		{
			// Frame 13 is the last frame of the switch-off range 1-13, so jumping there shows the
			// off state without animating.
			m_sound.GoToAndStop(13);
		}
		
		
		m_pelnerixGames = new ButtonDefinition(m_rootView.GetClip("main").GetClip("frame").GetClip("frame").GetClip("games"));
		AddComponent(m_pelnerixGames);
		
		
		m_music = new ButtonDefinition(m_rootView.GetClip("main").GetClip("frame").GetClip("frame").GetClip("music"));
		AddComponent(m_music);
		
		TextField gamesText = m_pelnerixGames.Clip.GetClip("gamesText").GetText("game");
		gamesText.text = LocalizationManager.Instance.GetText("options.more");
		
		if(!GameManager.Instance.GameHandler.MusicOn)
		{
			m_music.GoToAndStop(13);
		}
		
		
		// Restart and exit exist only in the in-game layout; in the main layout m_restart and
		// m_exit stay null and the reference checks in OnTouchButton never match them.
		if(!m_isMainOptions)
		{
			m_restart = new ButtonDefinition(m_rootView.GetClip("main").GetClip("frame").GetClip("frame").GetClip("restart"));
			AddComponent(m_restart);
			
			
			
			m_exit = new ButtonDefinition(m_rootView.GetClip("main").GetClip("frame").GetClip("frame").GetClip("exit"));
			AddComponent(m_exit);
			
			m_restart.OnTouch += OnTouchButton;
			m_exit.OnTouch += OnTouchButton;
		}
		
		else
		{
			TextField gameText = m_rootView.GetClip("main").GetClip("frame").GetClip("frame").GetText("game");
			gameText.text = LocalizationManager.Instance.GetText("options.game");
			
			TextField progText = m_rootView.GetClip("main").GetClip("frame").GetClip("frame").GetText("prog");
			progText.text = LocalizationManager.Instance.GetText("options.prog");
			
			TextField artText = m_rootView.GetClip("main").GetClip("frame").GetClip("frame").GetText("art");
			artText.text = LocalizationManager.Instance.GetText("options.art");
			
			TextField soundText = m_rootView.GetClip("main").GetClip("frame").GetClip("frame").GetText("soundDesign");
			soundText.text = LocalizationManager.Instance.GetText("options.sound");
			
			TextField musicText = m_rootView.GetClip("main").GetClip("frame").GetClip("frame").GetText("musicDesign");
			musicText.text = LocalizationManager.Instance.GetText("options.music");
		}
		
		m_close.OnTouch += OnTouchButton;
		m_sound.OnTouch += OnTouchButton;
		m_music.OnTouch += OnTouchButton;
		m_pelnerixGames.OnTouch += OnTouchButton;
		
	}
	
	
	/// <summary>
	/// Opens the developer's store page on iOS or Android; any other platform type opens nothing.
	/// </summary>
	private static void OpenURLPelnerix()
    {			
		switch(Platform.Type)
		{
			case PlatformType.iOS:
				Application.OpenURL("http://itunes.apple.com/fr/developer/pelnerix/id000000000");
				break;
			
			case PlatformType.Android:
				Application.OpenURL("http://play.google.com/store/apps/developer?id=PELNERIX%20GAMES");
				break;
			
		}
    }
    
	public override void Update()
	{
		base.Update();
		
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			OnTouchButtonClose();
		}
	}
	
	/// <summary>
	/// Reached through the name passed with the games button animation; clears m_gamesCalled after
	/// opening the page.
	/// </summary>
	private void ShowPelnerixGames()
	{
		OpenURLPelnerix();
		m_gamesCalled = false;
	}
	
	/// <summary>
	/// Dispatches by reference. The games branch doesn't return, but no later check can match the
	/// same button.
	/// </summary>
	private void OnTouchButton(ButtonDefinition button)
	{
		if(button == m_close)
		{
			OnTouchButtonClose();
			return;
		}
		
		if(button == m_pelnerixGames && !m_gamesCalled)
		{
			m_pelnerixGames.PlayBeetween(1, 13, "ShowPelnerixGames", gameObject);
			m_gamesCalled = true;
			PlayGenericButtonSound();
		}
		
		if(button == m_music)
		{
			OnTouchButtonMusic();
			return;
		}
		
		if(button == m_sound)
		{
			OnTouchButtonSound();
			return;
		}
		
		if(button == m_restart)
		{
			OnTouchButtonRestart();
			return;
		}
		
		if(button == m_exit)
		{
			OnTouchButtonExit();
			return;
		}
		
	}
	
	
	private void OnTouchButtonExit()
	{
		
		m_exit.PlayBeetween(1, 10, "GoToMainMenu", gameObject);
		
		PlayGenericButtonSound();
	}
	
	private void OnTouchButtonRestart()
	{
		
		m_restart.PlayBeetween(1, 10, "Restart", gameObject);
		
		PlayGenericButtonSound();
	}
	
	/// <summary>
	/// Off plays frames 1-13 and on plays 40-52; the off sound plays before the flag is cleared and
	/// the on sound after it is set.
	/// </summary>
	private void OnTouchButtonSound()
	{
		if(GameManager.Instance.GameHandler.SoundOn)
		{
			AudioController.Play("Int_Desacivate");
			GameManager.Instance.GameHandler.SoundOn = false;
			m_sound.PlayBeetween(1, 13, false);
		}
		else
		{
			GameManager.Instance.GameHandler.SoundOn = true;
			m_sound.PlayBeetween(40, 52, false);
			AudioController.Play("Int_Acivate");
		}
	}
	
	private void OnTouchButtonMusic()
	{
		if(GameManager.Instance.GameHandler.MusicOn)
		{
			GameManager.Instance.GameHandler.MusicOn = false;
			m_music.PlayBeetween(1, 13, false);
			AudioController.Play("Int_Desacivate");
		}
		else
		{
			GameManager.Instance.GameHandler.MusicOn = true;
			m_music.PlayBeetween(40, 52, false);
			AudioController.Play("Int_Acivate");
		}
	}
	
	/// <summary>
	/// Both Escape and the close button end here; the name "ExitOptions" is passed with closing
	/// frames 20-28.
	/// </summary>
	private void OnTouchButtonClose()
	{
		m_main.PlayBeetween(20, 28, "ExitOptions", gameObject);
		AudioController.Play("Int_Ferme_Fenetre");
	}
	
	/// <summary>
	/// Reached by name after the restart button frames. It calls ReinitGameplay before showing the
	/// HUD, restores time scale and input itself, then destroys this component.
	/// </summary>
	private void Restart()
	{
		GameplayGUI gameplayGUI = GetComponent<GameplayGUI>();
		gameplayGUI.enabled = true;
		gameplayGUI.ReinitGameplay();
		gameplayGUI.DisplayScreen(true);
		Time.timeScale = 1;
		PlayerController.Instance.ActivateInputs(true);
		Destroy(this);
	}
	
	/// <summary>
	/// ExitOptions runs first, so the opener is restored before the handler switches to the main
	/// menu.
	/// </summary>
	private void GoToMainMenu()
	{
		ExitOptions();
		GameManager.Instance.GameHandler.GoToMainMenu();
	}
	
	/// <summary>
	/// Undoes whichever opener IsMainOptions records: the main menu only needs re-enabling, while
	/// the HUD side reverses GameplayGUI.PauseGame's time scale, camera tween pause and input lock.
	/// Unity applies Destroy at the end of the frame.
	/// </summary>
	private void ExitOptions()
	{
		if(IsMainOptions)
		{
			MainMenuGUI mainMenuGUI = GetComponent<MainMenuGUI>();
			mainMenuGUI.enabled = true;
		}
		
		else
		{
			GameplayGUI gameplayGUI = GetComponent<GameplayGUI>();
			gameplayGUI.enabled = true;
			
			gameplayGUI.DisplayScreen(true);
			iTween.Resume(Camera.main.gameObject);
			Time.timeScale = 1;
			PlayerController.Instance.ActivateInputs(true);
		}
		
		Destroy(this);
	}
	
	/// <summary>
	/// Detaches only the close handler and takes the root view off the overlay stage.
	/// </summary>
	public override void OnDestroy()
	{
		m_close.OnTouch -= OnTouchButton;
		m_overlay.stage.removeChild(m_rootView);
	}
}
