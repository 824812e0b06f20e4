/*
 * Runs the main menu on the StartScreen clip: it plays the intro frames, fills localized labels
 * and the completion percentage, freezes the four figure expressions and wires five buttons to one
 * touch handler. Play and collection start an outro frame range that passes, by name, the method
 * that leaves the menu, and the trailer waits for the video's exit callback. m_buttonPressed locks
 * out further touches once one of those three starts. Options disables this component and adds a
 * main-menu OptionsGUI, which re-enables it on close.
 */
using UnityEngine;
using UniSWF;
using pumpkin.text;
using pumpkin.display;
using pumpkin.events;
public class MainMenuGUI : GUIScreen {
	
	private ButtonDefinition m_button01;
	private ButtonDefinition m_button02;
	private ButtonDefinition m_options;
	private ButtonDefinition m_playTrailer;
	private ButtonDefinition m_leaderboards;
	private ButtonDefinition m_root;
	
	/// <summary>
	/// Set once play, collection or the trailer is chosen; blocks OnButtonTouch until OnTrailerExit
	/// clears it.
	/// </summary>
	private bool m_buttonPressed;

	public override void Start()
	{
		base.Start();
		m_button01 = new ButtonDefinition(m_rootView.GetClip("button01"));
		AddComponent(m_button01);
		m_button01.OnTouch += OnButtonTouch;
		
		m_button02 = new ButtonDefinition(m_rootView.GetClip("button02"));
		AddComponent(m_button02);
		m_button02.OnTouch += OnButtonTouch;
		
		m_options = new ButtonDefinition(m_rootView.GetClip("options"));
		AddComponent(m_options);
		m_options.OnTouch += OnButtonTouch;
		
		m_playTrailer = new ButtonDefinition(m_rootView.GetClip("playTrailer"));
		AddComponent(m_playTrailer);
		m_playTrailer.OnTouch += OnButtonTouch;
		
		// The root clip is wrapped too so the menu can play ranges of the main timeline: 292-310
		// on entry, 330-360 for play and 365-395 for the collection.
		m_root = new ButtonDefinition(m_rootView);
		AddComponent(m_root);
		
		m_root.PlayBeetween(292, 310, false);
		
		m_leaderboards = new ButtonDefinition(m_rootView.GetClip("gameCenter"));
		AddComponent(m_leaderboards);
		m_leaderboards.OnTouch += OnButtonTouch;
		
		//completion
		TextField completion = m_rootView.GetClip("completion").GetClip("completion").GetText("label");
		// Completion is padded to two digits, so 7 shows "07%".
		completion.text = AchievementsManager.Instance.GetCompletion().ToString("00") + "%";
		
		//playText
		TextField playText = m_rootView.GetClip("rub").GetClip("playButton").GetText("label");
		playText.text = LocalizationManager.Instance.GetText("main.play");
		
		//collectionText
		TextField collectionText = m_rootView.GetClip("rub").GetClip("collection").GetText("label");
		collectionText.text = LocalizationManager.Instance.GetText("main.collection");

		//expression tof 1 
        MovieClip tof01 = m_rootView.GetClip("tof01");
        SetExpressionFrame(tof01.GetClip("expre"),2);
        
 		//expression tof 2
        MovieClip tof02 = m_rootView.GetClip("tof02");
        SetExpressionFrame(tof02.GetClip("expre"),1);

 		//expression tof 3 
        MovieClip tof03 = m_rootView.GetClip("tof03");
        SetExpressionFrame(tof03.GetClip("expre"),2);
        
 		//expression tof 4
        MovieClip tof04 = m_rootView.GetClip("tof04");
        SetExpressionFrame(tof04.GetClip("expre"),1);
		
		m_buttonPressed = false;
	}
	
	/// <summary>
	/// Stops the clip before setting the frame so the expression stays on that frame.
	/// </summary>
	private void SetExpressionFrame(MovieClip clip, int frame)
	{
		clip.stop();
		clip.setFrame(frame);
	}
	
	private void SetButtonName(ButtonDefinition button, string name)
	{
	}
	
	public override void Update()
	{
		base.Update();
		
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			Quit();
		}
	}
	
	/// <summary>
	/// The play button skips the generic click sound and plays its own start sound in
	/// GoToCountDown; every other button plays the generic one. Leaderboards and options don't set
	/// m_buttonPressed, so they stay usable.
	/// </summary>
	private void OnButtonTouch(ButtonDefinition button)
	{
		if(m_buttonPressed)
			return;
		
		if(button == m_button01)
		{
			GoToCountDown();
			m_buttonPressed = true;
			return;
		}
		
		PlayGenericButtonSound();
		
		if(button == m_button02)
		{
			GoToOpenCollection();
			m_buttonPressed = true;
			return;
		}
		
		if(button == m_playTrailer)
		{
			PlayTrailer();
			m_buttonPressed = true;
			return;
		}
		
		if(button == m_leaderboards)
		{
			ShowLeaderboards();			
			return;
		}
		
		if(button == m_options)
		{
			OpenOptions();
			return;
		}
	}
	
	private void PlayTrailer()
	{
		VideoHelper.Instance.PlayTrailer(2, OnTrailerExit);
	}
	
	/// <summary>
	/// Callback given to the trailer player; clears the lock so the menu responds again.
	/// </summary>
	private void OnTrailerExit()
	{
		m_buttonPressed = false;
	}
	
	private void ShowLeaderboards()
	{
		GameCenter.Instance.UpdateLeaderboards();
        GameCenter.Instance.ShowLeaderboard();
	}
	
	private void Quit()
	{
		Application.Quit();
	}
	
	private void OpenCollection()
	{
		GameManager.Instance.GameHandler.GoToCollection();
	}
	
	private void FixedUpdate()
	{

	}
	
	private void GoToCountDown()
	{
		AudioController.Play("Int_Start");
		// Passes "AdvanceToCoolDown" with this game object; that method has no direct caller and
		// is reached only through this name.
		m_root.PlayBeetween(330, 360, "AdvanceToCoolDown", gameObject);
	}
	
	private void GoToOpenCollection()
	{
		m_root.PlayBeetween(365, 395, "OpenCollection", gameObject);
	}
	
	/// <summary>
	/// Disables this component so Unity stops calling its Update (Escape to quit) while options are
	/// open; OptionsGUI.ExitOptions re-enables it. IsMainOptions true selects the layout with
	/// credit labels and no restart or exit.
	/// </summary>
	private void OpenOptions()
	{
		enabled = false;
		OptionsGUI options = gameObject.AddComponent<OptionsGUI>();
		options.IsMainOptions = true;
	}
	
	private void AdvanceToCoolDown()
	{	
		AdvanceToNextPhase();
	}

	protected override string ClipUrl
	{
		get
		{
			return "Art/GUI/StartScreen.swf:StartScreen";
		}
	}
	
	/// <summary>
	/// Re-attaches OnButtonTouch to the collection, play and options buttons; each call adds one
	/// subscription, and C# events keep duplicates.
	/// </summary>
	public void OnEnabledByOptions()
	{
		m_button02.OnTouch += OnButtonTouch;
		m_button01.OnTouch += OnButtonTouch;
		m_options.OnTouch += OnButtonTouch;
	}
	
}
