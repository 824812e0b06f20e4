/*
 * Plays the intro cinematic on a world object, then fades out and hands over to the next phase.
 * The animated object is created once, stored on the game handler and reused by later starts; its
 * clip plays frames 2 to 355, with sounds cued per frame from m_soundList. The screen's root clip
 * fades in to frame 50; when the cinematic ends or skip is pressed, GoToFade runs the root clip to
 * frame 100, and GoToCountdown then resets the object, pokes the player and advances the phase.
 */
using UnityEngine;
using System.Collections.Generic;

using pumpkin.swf;
using pumpkin.swf.config;
using pumpkin.text;
using pumpkin.display;
using pumpkin.events;

public class DofusKinematicGUI : GUIScreen
{
	private LoopDefinition m_gameDefinition;
	private ButtonDefinition m_dofus;
	private ButtonDefinition m_root;
	private ButtonDefinition m_skip;
	
	/// <summary>
	/// Set on the first skip press so further presses do not start the fade again.
	/// </summary>
	private bool m_skiped;
	
	/// <summary>
	/// Maps a clip frame to a sound name; filled by SoundDeclaration and handed to the cinematic
	/// clip.
	/// </summary>
	private Dictionary<int, string> m_soundList = new Dictionary<int, string>();
	
	///////////////////////////////////////////
	// PROPERTIES
	///////////////////////////////////////////
	protected override string ClipUrl
	{
		get { return "Art/GUI/Menus.swf:DofusIntroScreen"; }
	}
		
	///////////////////////////////////////////
	// Start
	///////////////////////////////////////////
	public override void Start()
	{
		base.Start();
			
		m_gameDefinition = GameManager.Instance.GameHandler.Definition;
		
		if (GameManager.Instance.GameHandler.DofusObject == null)
		{
			// Created only when none exists yet. Vector3.back is (0,0,-1), so the offset adds 0.25
			// to z and takes 0.1 from y: an init position of (0,0,0) gives (0,-0.1,0.25).
			GameManager.Instance.GameHandler.DofusObject = TaskManager.Instance.NewObject(GlobalConstants.Instance.DofusIntroAnimObject, m_gameDefinition.CharacterInitPosition - Vector3.back * 0.25f - Vector3.up * 0.1f, Quaternion.identity);
		}
		
		m_dofus = new ButtonDefinition(GameManager.Instance.GameHandler.DofusObject.GetComponent<MovieClipBehaviour>().movieClip);
		AddComponent(m_dofus);
		// Reaching frame 355 calls GoToFade by name, the same path the skip button takes.
		m_dofus.PlayBeetween(2, 355, "GoToFade", gameObject);
		
		m_skip = new ButtonDefinition(m_rootView.GetClip("skip"));
		AddComponent(m_skip);
		
		m_skip.OnTouch += OnButtonTouch;
		
		m_root = new ButtonDefinition(m_rootView);
		AddComponent(m_root);
		m_root.ReachFrame(50);
		
		// Runs after the cinematic has started; the cue table reaches the clip only at the end of
		// SoundDeclaration.
		SoundDeclaration();
	}
	
	///////////////////////////////////////////
	// OnButtonTouch
	///////////////////////////////////////////
	private void OnButtonTouch(ButtonDefinition button)
	{
		if (button == m_skip)
		{
			if (m_skiped == false)
			{
				PlayGenericButtonSound();
				GoToFade();
				m_skiped = true;
			}
			
			return;
		}
	}
	
	///////////////////////////////////////////
	// SoundDeclaration
	///////////////////////////////////////////
	private void SoundDeclaration()
	{
		// Frames are keys, so each frame holds one sound and Dictionary.Add throws on a repeated
		// frame; the order of these calls does not matter.
		PlaySoundAtFrame(30, "Tofu_Fsp");
		PlaySoundAtFrame(46, "Tofu_Fsp");
		PlaySoundAtFrame(154, "Tofu_Fsp");
		PlaySoundAtFrame(261, "Tofu_Fsp");
		PlaySoundAtFrame(55, "Cinematique_Intro_squeak_01");
		PlaySoundAtFrame(70, "Cinematique_Intro_Sqeak_02");
		PlaySoundAtFrame(84, "Cinematique_Intro_Sqeak_03");
		PlaySoundAtFrame(96, "Cinematique_Intro_Sqeak_04");
		PlaySoundAtFrame(111, "Cinematique_Intro_Sqeak_05");
		PlaySoundAtFrame(123, "Cinematique_Intro_Sqeak_06");
		PlaySoundAtFrame(92, "Cinematique_Intro_Arakne_Descend");
		PlaySoundAtFrame(63, "Cinematique_Intro_Tofu_Aaah");
		PlaySoundAtFrame(128, "Cinematique_Intro_Arakne_Sors_Dofus");
		PlaySoundAtFrame(132, "Cinematique_Intro_Tofu_What");
		PlaySoundAtFrame(153, "Cinematique_Intro_Tofu_Wings_01");
		PlaySoundAtFrame(183, "Cinematique_Intro_Tofu_Wings_02");
		PlaySoundAtFrame(256, "Cinematique_Intro_Tofu_Wings_03");
		PlaySoundAtFrame(169, "Cinematique_Intro_Tofu_Jump");
		PlaySoundAtFrame(174, "Cinematique_Intro_Arakne_Fly");
		PlaySoundAtFrame(188, "Cinematique_Intro_Dofus_Tombe");
		PlaySoundAtFrame(200, "Cinematique_Intro_Dofus_Cale_Apres_Chute");
		PlaySoundAtFrame(216, "Cinematique_Intro_Dofus_Enfonce_Par_Tofu_01");
		PlaySoundAtFrame(236, "Cinematique_Intro_Dofus_Enfonce_Par_Tofu_02");
		PlaySoundAtFrame(279, "Cinematique_Intro_Tofu_Appel_01");
		PlaySoundAtFrame(297, "Cinematique_Intro_Tofu_Appel_02");
		PlaySoundAtFrame(304, "Cinematique_Intro_Tofu_Debarque_Dans_La_Place_01");
		PlaySoundAtFrame(314, "Cinematique_Intro_Tofu_Debarque_Dans_La_Place_02");
		PlaySoundAtFrame(318, "Cinematique_Intro_Tofu_Debarque_Dans_La_Place_03");
		
		// Frame 51 lies past the fade-in stop at 50, so this sound plays once GoToFade runs the
		// root clip on toward 100.
		m_root.SetEventAtFrame(51, "DofusAppearSound", gameObject);
		m_dofus.SetNewSoundDic(m_soundList);
	}
		
	///////////////////////////////////////////
	// GoToFade
	///////////////////////////////////////////
	private void GoToFade()
	{
		m_root.ReachFrame(100, "GoToCountdown", gameObject);
	}
	
	///////////////////////////////////////////
	// GoToCountdown
	///////////////////////////////////////////
	private void GoToCountdown()
	{
		// Leaves the shared object on its first frame, the state a later intro finds it in when it
		// is reused.
		m_dofus.GoToAndStop(1);
		
		PlayerController.Instance.Poke();
		
		GameManager.Instance.GameHandler.AdvanceToNextPhase(string.Empty);
	}
	
	///////////////////////////////////////////
	// DofusAppearSound
	///////////////////////////////////////////
	private void DofusAppearSound()
	{
		AudioController.Play("Cinematique_Intro_Bonus_Dofus_Appear");
	}
		
	///////////////////////////////////////////
	// PlaySoundAtFrame
	///////////////////////////////////////////
	private void PlaySoundAtFrame(int frame, string sound)
	{
		// Only records the cue; nothing plays here.
		m_soundList.Add(frame, sound);
	}
}
