/*
 * Plays the pre-game countdown once and then moves on to the next phase. Start picks the caption
 * frame by language, runs the root clip to frame 115 and starts the voice clip; reaching that
 * frame calls GoToGamePlay by name.
 */
using UnityEngine;

using pumpkin.swf;
using pumpkin.twindow;
using pumpkin.text;
using pumpkin.physics;
using pumpkin.display;
using pumpkin.events;
using pumpkin.tween;
using pumpkin.swf.config;

public class CountDownGUI : GUIScreen
{
	private ButtonDefinition m_main;
	
	///////////////////////////////////////////
	// PROPERTIES
	///////////////////////////////////////////
	protected override string ClipUrl
	{
		get { return "Art/GUI/CountDown.swf:CountDown"; }
	}
		
	///////////////////////////////////////////
	// Start
	///////////////////////////////////////////
	public override void Start()
	{
		base.Start();

		m_main = new ButtonDefinition(m_rootView);
		AddComponent(m_main);

		MovieClip txt = m_rootView.GetClip("txt").GetClip("txt");
		txt.stop();

		// English text sits on frame 2 of the caption clip; every other language uses frame 1.
		if (LocalizationManager.Instance.CurrentLanguage == LocalizationManager.Language.EN)
		{
			txt.setFrame(2);
		}
		else
		{
			txt.setFrame(1);
		}
	
		// GoToGamePlay is looked up by name on this gameObject, so renaming that method breaks the
		// hand-off.
		m_main.ReachFrame(115, "GoToGamePlay", gameObject);
		
		AudioController.Play("Come_Get_Some");
	}
	
	///////////////////////////////////////////
	// FixedUpdate
	///////////////////////////////////////////
	private void FixedUpdate()
	{
	}
	
	///////////////////////////////////////////
	// GoToGamePlay
	///////////////////////////////////////////
	private void GoToGamePlay()
	{
		AdvanceToNextPhase();
	}
}
