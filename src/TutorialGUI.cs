/*
 * Steps one timeline through fixed pause frames, showing one localised text per pause and moving
 * on when the main button is tapped. Frame events on the root clip act out touches by a drawn
 * hand: touch frames call OnHandTouch and release frames call OnHandRelease. While the hand is
 * down, Update passes its position to PlayerController as a held touch. Player input stays off
 * until the last pause, and one tap after that plays to frame 610 and asks the game handler to
 * reinitialise gameplay.
 */
using System.Linq;
using UnityEngine;
using System.Collections.Generic;
using pumpkin.display;
using pumpkin.events;
using pumpkin.swf;
using System;

public class TutorialGUI : GUIScreen
{

	private ButtonDefinition m_hand;
	private ButtonDefinition m_root;
	private ButtonDefinition m_mainButton;
	private readonly Dictionary<int, string> m_soundList = new Dictionary<int, string>();
	/// <summary>
	/// There are eight pause frames but seven texts. Update changes the text only while the index
	/// is below seven, so the eighth pause keeps the seventh text.
	/// </summary>
	private readonly List<int> m_stopFrames = new List<int> { 28, 108, 120, 294, 342, 414, 478, 594 };
	private readonly List<string> m_stopTexts = new List<string>
	{
		LocalizationManager.Instance.GetText("tuto.text01"),
		LocalizationManager.Instance.GetText("tuto.text02") ,
		LocalizationManager.Instance.GetText("tuto.text03") ,
		LocalizationManager.Instance.GetText("tuto.text04") ,
		LocalizationManager.Instance.GetText("tuto.text05") ,
		LocalizationManager.Instance.GetText("tuto.text06") ,
		LocalizationManager.Instance.GetText("tuto.text07")
	};

	/// <summary>
	/// These pair by position with m_releaseFrames: the hand presses at 80 and lets go at 127, and
	/// so on. Each frame event fires once.
	/// </summary>
	private readonly List<int> m_touchFrames = new List<int> { 80, 160, 216, 256, 331 };
	private readonly List<int> m_releaseFrames = new List<int> { 127, 170, 226, 266, 420 };
	private Vector3 m_handWorldPos;
	private Vector2 m_handScreenPos;
	private bool m_isHandOnTouch = false;
	private int m_currentStopFrame;
	private pumpkin.text.TextField m_text;
	private float m_touchTime;

	protected override string ClipUrl { get { return "Art/GUI/Tuto.swf:Tutorial"; } }

	public override void Start()
	{
		base.Start();
		m_text = m_rootView.GetClip("textField").GetText("label");
		m_hand = new ButtonDefinition(m_rootView.GetClip("hand"));
		AddComponent(m_hand);
		m_root = new ButtonDefinition(m_rootView);
		AddComponent(m_root);
		m_mainButton = new ButtonDefinition(m_rootView.GetClip("mainButton"));
		AddComponent(m_mainButton);
		m_root.ReachFrame(m_stopFrames[m_currentStopFrame]);
		m_text.text = m_stopTexts[m_currentStopFrame];
		m_handScreenPos = GetClipScreenPosition(m_hand.Clip);
		// The depth is the negated camera Z, which is the camera's distance to the z = 0 plane
		// when the camera sits at negative Z.
		m_handWorldPos = Camera.main.ScreenToWorldPoint(new Vector3(m_handScreenPos.x, m_handScreenPos.y, -Camera.main.transform.position.z));
		PlayerController.Instance.ActivateInputs(false);
		m_mainButton.OnTouch += OnButtonTouch;
		SetTouchFrames();
		SetReleaseFrames();
		m_touchTime = Time.time;
		SoundDeclaration();
	}

	private void SoundDeclaration()
	{
		PlaySoundAtFrame(10, "Int_Zoom_In");
		PlaySoundAtFrame(90, "Int_Zoom_In");
		PlaySoundAtFrame(115, "Int_Zoom_In");
		PlaySoundAtFrame(276, "Int_Zoom_In");
		PlaySoundAtFrame(324, "Int_Zoom_In");
		PlaySoundAtFrame(396, "Int_Zoom_In");
		PlaySoundAtFrame(459, "Int_Zoom_In");
		// The map is passed only after every entry is added, because SetNewSoundDic copies it and
		// later additions would not reach the clip.
		m_root.SetNewSoundDic(m_soundList);
	}

	private void PlaySoundAtFrame(int frame, string sound)
	{
		// Dictionary.Add throws on a duplicate frame.
		m_soundList.Add(frame, sound);
	}

	private void OnHandTouch()
	{
		PlayerController.Instance.OnTouchDown(0, m_handWorldPos, m_handScreenPos);
		m_isHandOnTouch = true;
	}

	private void OnHandRelease()
	{
		PlayerController.Instance.OnTouchUp(0, m_handWorldPos, m_handScreenPos);
		m_isHandOnTouch = false;
	}

	private void SetTouchFrames()
	{
		foreach (var frame in m_touchFrames)
		{
			m_root.SetEventAtFrame(frame, "OnHandTouch" , gameObject);
		}
	}

	private void SetReleaseFrames()
	{
		foreach (var frame in m_releaseFrames)
		{
			m_root.SetEventAtFrame(frame, "OnHandRelease", gameObject);
		}
	}

	public bool IsInGameplay()
	{
		// Index 7 is the last pause frame, reached after seven taps, where player input is
		// switched on.
		return m_currentStopFrame >= 7;
	}

	private void OnButtonTouch(ButtonDefinition button)
	{
		if (button == m_mainButton)
		{
			// Each tap moves on one pause. Resetting m_touchTime keeps the old text on screen for
			// 0.15 s after the tap.
			m_currentStopFrame++;
			m_touchTime = Time.time;
			if (m_currentStopFrame < m_stopFrames.Count)
			{
				m_root.ReachFrame(m_stopFrames[m_currentStopFrame]);
				// Reaching the last pause gives the controls to the player.
				if (m_currentStopFrame == m_stopFrames.Count - 1)
				{
					PlayerController.Instance.ActivateInputs(true);
				}
			}
			else
			{
				// A tap after the last pause plays on to frame 610 and then sends
				// ReinitGameplayPhase to this object.
				PlayGenericButtonSound();
				m_root.ReachFrame(610, "ReinitGameplayPhase", gameObject);
			}
		}
	}

	void ReinitGameplayPhase()
	{
		GameManager.Instance.GameHandler.ReinitGameplayPhase();
	}

	public override void Update()
	{
		base.Update();
		// Recomputed on every update, as the hand clip moves along the timeline.
		m_handScreenPos = GetClipScreenPosition(m_hand.Clip);
		m_handWorldPos = Camera.main.ScreenToWorldPoint(new Vector3(m_handScreenPos.x, m_handScreenPos.y, -Camera.main.transform.position.z));
		if (m_currentStopFrame < m_stopFrames.Count - 1 && Time.time > m_touchTime + 0.15f)
		{
			m_text.text = m_stopTexts[m_currentStopFrame];
		}

		// While the acted-out touch is held, each update reports it as a continuing touch on
		// pointer 0.
		if (m_isHandOnTouch)
		{
			PlayerController.Instance.OnTouch(0, m_handWorldPos, m_handScreenPos);
		}
	}

	private Vector2 GetClipScreenPosition(MovieClip clip)
	{
		var layoutScale = m_overlay.stageScale;

		// Converts a position relative to the centred root view, with Y pointing down, into screen
		// pixels, with Y pointing up. For example, at scale 1 on a 1280x720 screen, a clip at
		// (100, 50) maps to (740, 310).
		var mousePosX = clip.x * layoutScale.x + Screen.width / 2;
		var mousePosY = -(clip.y * layoutScale.y - Screen.height / 2);
		var newPosition = new Vector2(mousePosX, mousePosY);
		return newPosition;
	}
}
