using System;
using UnityEngine;

/// <summary>
/// Runs the phases of a LoopDefinition in order and holds what the phases share: the roots of the
/// run's objects, the stage, the player's flags and the sound settings.
/// </summary>
public class GameHandler
{
	/// <summary>
	/// Raised when a phase begins, before its handler starts.
	/// </summary>
	public event Action<ILoopPhaseHandler> PhaseStart = handler => { };
	public event Action<LoopPhaseType> OnPhaseStart = phaseType => { };

	private LoopDefinition m_definition;
	private int m_phaseIndex;
	private ILoopPhaseHandler m_phaseHandler;

	private readonly GameObject m_instances;
	private readonly GameObject m_mobs;
	private GameObject m_stage;
	private int m_stageIndex;
	private GameObject m_dofusObject;

	private bool m_firstGamePlayed;
	private bool m_tutorialViewed;
	private bool m_gameIsFinished;
	private bool m_soundOn;
	private bool m_musicOn;

	public GameHandler()
	{
		m_instances = new GameObject("Instances");
		m_mobs = new GameObject("Mobs");
		m_mobs.transform.parent = m_instances.transform;
		UnityEngine.Object.DontDestroyOnLoad(m_instances);

		m_firstGamePlayed = PlayerPrefs.GetInt("firstGamePlayed") == 1;
		SoundOn = PlayerPrefs.GetInt("soundOn", 1) == 1;
		MusicOn = PlayerPrefs.GetInt("musicOn", 1) == 1;
	}

	public void Start(LoopDefinition definition)
	{
		m_definition = definition;
		GoToPhase(0, string.Empty);
	}

	public void AdvanceToNextPhase(string jsonParameters)
	{
		GoToPhase((m_phaseIndex + 1) % m_definition.Phases.Count, jsonParameters);
	}

	/// <summary>
	/// Leaves the run for the main menu; the run's objects are cleared so that Play starts anew.
	/// </summary>
	public void GoToMainMenu()
	{
		ClearRun();
		GoToPhase(LoopPhaseType.MainMenu);
	}

	/// <summary>
	/// Leaves the run for the collection; the run's objects are cleared as for the main menu.
	/// </summary>
	public void GoToCollection()
	{
		ClearRun();
		GoToPhase(LoopPhaseType.Collection);
	}

	/// <summary>
	/// The finish screen plays the Dofus of the intro, which the level-edition loop never made.
	/// </summary>
	public void GoToGameFinishedPhase()
	{
		if (m_dofusObject == null)
		{
			m_dofusObject = TaskManager.Instance.NewObject(GlobalConstants.Instance.DofusIntroAnimObject, m_definition.CharacterInitPosition, Quaternion.identity);
		}
		GoToPhase(LoopPhaseType.GameFinished);
	}

	/// <summary>
	/// Starts a fresh run: the run is cleared, the stage is rebuilt and the countdown starts again.
	/// </summary>
	public void ReinitGameplayPhase()
	{
		ClearRun();
		LevelCreationPhaseHandler.CreateStage();
		GoToPhase(LoopPhaseType.CountDown);
	}

	/// <summary>
	/// Destroys the run's objects (the wave manager, the mob pool, the bomb and the mob group are
	/// made again on first use) and resets the score.
	/// </summary>
	private void ClearRun()
	{
		DestroyInstances<MobBehaviour>();
		DestroyInstances<MobSpawner>();
		DestroyInstances<TofuBehaviour>();
		DestroyInstances<BonusTofuBehaviour>();
		DestroyInstances<WaveManager>();
		DestroyInstances<MobPoolManager>();
		DestroyInstances<BombController>();
		DestroyInstances<MobGroupManager>();
		ScoringManager.Instance.Reinit();
	}

	private void DestroyInstances<T>() where T : Component
	{
		foreach (T component in m_instances.GetComponentsInChildren<T>(true))
		{
			UnityEngine.Object.DestroyImmediate(component.gameObject);
		}
	}

	/// <summary>
	/// A loop without the phase (the level-edition loop has no menus) goes back to its first phase.
	/// </summary>
	private void GoToPhase(LoopPhaseType phaseType)
	{
		int index = m_definition.Phases.FindIndex(phase => phase.PhaseType == phaseType);
		GoToPhase(Math.Max(index, 0), string.Empty);
	}

	/// <summary>
	/// The new phase is announced before its handler starts, because a handler may advance again
	/// from its Start.
	/// </summary>
	private void GoToPhase(int index, string jsonParameters)
	{
		if (m_phaseHandler != null)
		{
			m_phaseHandler.Stop();
		}

		m_phaseIndex = index;
		m_phaseHandler = m_definition.Phases[index].CreateHandler();
		PhaseStart(m_phaseHandler);
		OnPhaseStart(m_phaseHandler.Definition.PhaseType);
		m_phaseHandler.Start(jsonParameters);
	}

	/// <summary>
	/// Parents a run object under Instances, or under Mobs for a mob.
	/// </summary>
	public void AddToInstances(GameObject go, bool isMob = false, bool worldPositionStays = true)
	{
		go.transform.parent = isMob ? m_mobs.transform : m_instances.transform;
	}

	/// <summary>
	/// Saves the stats and the achievements' statuses.
	/// </summary>
	public void GlobalSave()
	{
		StatsManager.Instance.SaveVariables();
		AchievementsManager.Instance.SaveAchievementsProgression();
	}

	public LoopDefinition Definition
	{
		get { return m_definition; }
	}

	public ILoopPhaseHandler PhaseHandler
	{
		get { return m_phaseHandler; }
	}

	public GameObject Instances
	{
		get { return m_instances; }
	}

	public GameObject Mobs
	{
		get { return m_mobs; }
	}

	public GameObject Stage
	{
		get { return m_stage; }
		set { m_stage = value; }
	}

	public int StageIndex
	{
		get { return m_stageIndex; }
		set { m_stageIndex = value; }
	}

	public GameObject DofusObject
	{
		get { return m_dofusObject; }
		set { m_dofusObject = value; }
	}

	public bool FirstGamePlayed
	{
		get { return m_firstGamePlayed; }
		set { m_firstGamePlayed = value; }
	}

	public bool TutorialViewed
	{
		get { return m_tutorialViewed; }
		set { m_tutorialViewed = value; }
	}

	public bool GameIsFinished
	{
		get { return m_gameIsFinished; }
		set { m_gameIsFinished = value; }
	}

	public bool SoundOn
	{
		get { return m_soundOn; }
		set { m_soundOn = SetCategoryOn("SFX", "soundOn", value); }
	}

	public bool MusicOn
	{
		get { return m_musicOn; }
		set { m_musicOn = SetCategoryOn("Music", "musicOn", value); }
	}

	/// <summary>
	/// Mutes or unmutes an audio category and keeps the setting for the next runs.
	/// </summary>
	private static bool SetCategoryOn(string category, string key, bool on)
	{
		AudioController.SetCategoryVolume(category, on ? 1 : 0);
		PlayerPrefs.SetInt(key, on ? 1 : 0);
		PlayerPrefs.Save();
		return on;
	}
}
