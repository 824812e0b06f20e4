/*
 * A single, eagerly created object that swaps the screen GUI on each phase change once Initialize
 * has subscribed it to the game handler's PhaseStart event. It finds the GUIScreenSizeHandler
 * object, destroys the previous GUI component and adds the component for the new phase type to
 * that same object. A phase type with no case leaves no new GUI.
 */
using UnityEngine;

public class GUIManager
{
	private static readonly GUIManager s_instance = new GUIManager();
	private MonoBehaviour m_currentGUI;

	public static GUIManager Instance
	{
		get
		{
			return s_instance;
		}
	}

	public void Initialize()
	{
		GameManager.Instance.GameHandler.PhaseStart += OnPhaseChanged;
	}

	private void OnPhaseChanged(ILoopPhaseHandler handler)
	{
		// A GUIScreenSizeHandler must be in the scene when a phase starts; with none, the
		// .gameObject access throws.
		var screenSizeHandler = Object.FindObjectOfType<GUIScreenSizeHandler>();
		var guiGO = screenSizeHandler.gameObject;

		// Object.Destroy is deferred to the end of the frame, so the old screen is still present
		// while the new component is added.
		Reset();
		switch (handler.Definition.PhaseType)
		{
			case LoopPhaseType.StartScreen:
				m_currentGUI = guiGO.AddComponent<StartScreenGUI>();
				break;

			case LoopPhaseType.MainMenu:
				m_currentGUI = guiGO.AddComponent<MainMenuGUI>();
				break;

			case LoopPhaseType.CountDown:
				m_currentGUI = guiGO.AddComponent<CountDownGUI>();
				break;

			case LoopPhaseType.Gameplay:
				m_currentGUI = guiGO.AddComponent<GameplayGUI>();
				break;

			case LoopPhaseType.GameOver:
				m_currentGUI = guiGO.AddComponent<GameOverGUI>();
				break;

			case LoopPhaseType.Tutorial:
				m_currentGUI = guiGO.AddComponent<TutorialGUI>();
				break;

			case LoopPhaseType.DofusKinematic:
				m_currentGUI = guiGO.AddComponent<DofusKinematicGUI>();
				break;

			case LoopPhaseType.GameFinished:
				m_currentGUI = guiGO.AddComponent<GameFinishedGUI>();
				break;

			case LoopPhaseType.Collection:
				m_currentGUI = guiGO.AddComponent<CollectionGUI>();
				break;
		}
	}

	public void Reset()
	{
		if (CurrentGui != null) Object.Destroy(CurrentGui);
	}

	public MonoBehaviour CurrentGui
	{
		get { return m_currentGUI; }
		set { m_currentGUI = value; }
	}
}
