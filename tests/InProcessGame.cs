using UnityEngine;

/// <summary>
/// The game's singletons, started once for the in-process rule tests as the boot does, with
/// PlayerPrefs in a folder of their own.
/// </summary>
public sealed class InProcessGame
{
	public InProcessGame()
	{
		Directory.SetCurrentDirectory(Directory.CreateTempSubdirectory("game").FullName);
		new GameObject("InitGame").AddComponent<GameManager>();
		StatsManager.Instance.Poke();
		AchievementsManager.Instance.Poke();
		AchievementsManager.Instance.OnAchievementUnlocked += achievement => Unlocked.Add(achievement.Id);
	}

	public List<string> Unlocked { get; } = new();
}

[CollectionDefinition("in-process")]
public sealed class InProcessCollection : ICollectionFixture<InProcessGame>
{
}
