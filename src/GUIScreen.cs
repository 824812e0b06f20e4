/*
 * Base class for full-screen GUIs drawn on the overlay camera's stage. Start loads the subclass's
 * ClipUrl into a root clip, adds it to the stage and centres it. Update advances the registered
 * GUIComponents in the order they were added, and OnDestroy removes the root clip. Start and
 * OnDestroy both fetch a MovieClipOverlayCameraBehaviour from the same object.
 */
using System.Collections.Generic;
using pumpkin.display;
using UnityEngine;

public abstract class GUIScreen : MonoBehaviour
{
	protected GameManager m_game;
	protected MovieClipOverlayCameraBehaviour m_overlay;
	protected MovieClip m_rootView;

	private readonly List<GUIComponent> m_components = new List<GUIComponent>();
	
	protected abstract string ClipUrl { get; }

	public virtual void Start()
	{
		m_overlay = GetComponent<MovieClipOverlayCameraBehaviour>();
		m_rootView = new MovieClip(ClipUrl);
		m_overlay.stage.addChild(m_rootView);
		DoLayout();
	}

	public virtual void Update()
	{
		UpdateComponents();
	}

	protected void AdvanceToNextPhase()
	{
		GameManager.Instance.GameHandler.AdvanceToNextPhase(string.Empty);
	}

	public void UpdateComponents()
	{
		for (int i = 0; i < m_components.Count; i++)
		{
			m_components[i].Update();
		}
	}

	private static ILoopPhaseHandler Handler()
	{
		return GameManager.Instance.GameHandler.PhaseHandler;
	}

	public void RemoveAllComponents()
	{
		this.m_components.Clear();
	}

	public void AddComponent(GUIComponent component)
	{
		m_components.Add(component);
	}

	public virtual void OnDestroy()
	{
		var overlay = GetComponent<MovieClipOverlayCameraBehaviour>();
		overlay.stage.removeChild(m_rootView);
	}

	public virtual void DoLayout()
	{
		// DoLayout can arrive through SendMessage from GUIScreenSizeHandler before Start has built
		// the root view.
		if (m_rootView == null)
		{
			return;
		}
		var stageScale = m_overlay.stageScale;
		// The screen size is divided by the stage scale; for example, a 1280-pixel-wide screen at
		// scale 2 puts x at 320 stage units.
		m_rootView.x = Screen.width / stageScale.x / 2;
		m_rootView.y = Screen.height / stageScale.y / 2;
	}

    protected void PlayGenericButtonSound()
    {
        AudioController.Play("Int_Gen_Button");
    }
}
