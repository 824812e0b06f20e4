/*
 * Shows the title screen on the same StartScreen clip the main menu uses, playing its frames
 * 237-291 while the main menu starts at 292. Start begins the menu music, wires one touch button
 * and a localized prompt, and tints and freezes the four figures. Touching the button plays the
 * start sound and advances to the next phase; Escape quits.
 */
using UnityEngine;
using pumpkin.events;
using pumpkin.display;
using pumpkin.text;
using UniSWF;

public class StartScreenGUI : GUIScreen {
	
	private ButtonDefinition m_button;
	private ButtonDefinition m_root;
	
	protected override string ClipUrl
	{
		get
		{
			return "Art/GUI/StartScreen.swf:StartScreen";
		}
	}

	public override void Start()
	{
		AudioController.PlayMusic("Menu");
		
		base.Start();
		
		m_button = new ButtonDefinition(m_rootView.GetClip("button"));
		m_button.OnTouch += OnButtonTouch;
		AddComponent(m_button);
		
		TextField touchText = m_rootView.GetClip("touchText").GetText("label");
		touchText.text = LocalizationManager.Instance.GetText("main.touch");
		
 		//expression tof 1 
        MovieClip tof01 = m_rootView.GetClip("tof01");
		// Tints tof01 with grey 0.5 and tof02 with 0.55 per channel; tof03 and tof04 are left
		// untinted.
		tof01.colorTransform = new Color(1f/2, 1f/2, 1f/2);
        SetExpressionFrame(tof01.GetClip("expre"),2);
        
 		//expression tof 2
        MovieClip tof02 = m_rootView.GetClip("tof02");
		tof02.colorTransform = new Color(0.55f, 0.55f, 0.55f);
        SetExpressionFrame(tof02.GetClip("expre"),1);

 		//expression tof 3 
        MovieClip tof03 = m_rootView.GetClip("tof03");
        SetExpressionFrame(tof03.GetClip("expre"),2);
        
 		//expression tof 4
        MovieClip tof04 = m_rootView.GetClip("tof04");
        SetExpressionFrame(tof04.GetClip("expre"),1);
		
		
		m_root = new ButtonDefinition(m_rootView);
		AddComponent(m_root);
		
		m_root.PlayBeetween(237, 291, false);
		
	}
	
	/// <summary>
	/// Stops before setting the frame so the figure holds that expression.
	/// </summary>
	private void SetExpressionFrame(MovieClip clip, int frame)
	{
		clip.stop();
		clip.setFrame(frame);
	}
	
	public override void Update()
	{
		base.Update();
		
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			Quit();
		}
	}
	
	private void Quit()
	{
		Application.Quit();
	}
	
	private void GoToMainMenu()
	{
		AdvanceToNextPhase();
	}
	
	/// <summary>
	/// Advances straight away with no closing animation, unlike the main menu's play button.
	/// </summary>
	private void OnButtonTouch(ButtonDefinition button)
	{
		if(button == m_button)
		{
			AudioController.Play("Int_Start_Main");
			AdvanceToNextPhase();
		}
	}
}
