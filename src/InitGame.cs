using System;
using UnityEngine;

/// <summary>
/// Boot component of the scene. It starts what nothing else starts: the platform, the language,
/// the camera and GUI host, the stats and achievements, the platform's game center and the loop.
/// </summary>
public class InitGame : MonoBehaviour
{
	private static bool s_applicationIsQuitting;

	/// <summary>
	/// Set when the application quits, so singletons are not made again during the teardown.
	/// </summary>
	public static bool ApplicationIsQuitting
	{
		get { return s_applicationIsQuitting; }
	}

	private void Awake()
	{
		Platform.Init();
		LocalizationManager.Instance.SetLanguage(Application.systemLanguage == SystemLanguage.French ? LocalizationManager.Language.FR : LocalizationManager.Language.EN);

		Instantiate(Resources.Load("Prefabs/Misc/MainCamera"));
		Instantiate(Resources.Load("Prefabs/Misc/GUI"));

		// Stats first: the achievements capture the Stat objects.
		StatsManager.Instance.Poke();
		AchievementsManager.Instance.Poke();
		GameCenter.Instance.Init();

		GameManager gameManager = gameObject.AddComponent<GameManager>();
		GUIManager.Instance.Initialize();

		// The editor scene runs the level-edition loop.
		bool levelEdition = Array.IndexOf(Environment.GetCommandLineArgs(), "-levelEdition") >= 0;
		gameManager.GameHandler.Start(levelEdition ? (LoopDefinition)new LevelEditionGameDefinition() : new MainGameDefinition());
	}

	private void OnApplicationQuit()
	{
		s_applicationIsQuitting = true;
	}
}
