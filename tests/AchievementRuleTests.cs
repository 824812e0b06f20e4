using UnityEngine;

/// <summary>
/// Achievements and stats, called in-process.
/// </summary>
[Collection("in-process")]
public class AchievementRuleTests(InProcessGame game)
{
	static Achievement Find(string id) => AchievementsManager.Instance.AchievementsList.Single(a => a.Id == id);

	[Fact]
	public void AchievementUnlocksOnceWhenItsStatReachesTheGoalAndIsSaved()
	{
		var mob = Find("ach_mob01");
		mob.Stat.Value = mob.GoalValue - 1;
		AchievementsManager.Instance.CheckAchievement(mob);
		Assert.Equal(0, mob.UnlockedStatus);

		mob.Stat.Value = mob.GoalValue + 5;
		AchievementsManager.Instance.CheckAchievement(mob);
		AchievementsManager.Instance.CheckAchievement(mob);

		Assert.Equal(1, mob.UnlockedStatus);
		Assert.Single(game.Unlocked, "ach_mob01");
		Assert.Equal(1, PlayerPrefs.GetInt("ach_mob01"));
		Assert.Equal(mob.GoalValue + 5, PlayerPrefs.GetInt("mobsKilled"));
		Assert.Contains("ach_mob01\tint\t1", File.ReadAllText("PlayerPrefs.txt"));
	}

	[Fact]
	public void GoldGoalsFollowTheirTiers()
	{
		Assert.Equal(GlobalConstants.Instance.TotalGoldLimit01, Find("ach_gold01").GoalValue);
		Assert.Equal(GlobalConstants.Instance.TotalGoldLimit02, Find("ach_gold02").GoalValue);
		Assert.Equal(GlobalConstants.Instance.TotalGoldLimit04, Find("ach_gold04").GoalValue);
	}

	[Fact]
	public void CompletionRoundsUpTheUnlockedShare()
	{
		var all = AchievementsManager.Instance.AchievementsList;
		var saved = all.Select(a => a.UnlockedStatus).ToList();
		all.ForEach(a => a.UnlockedStatus = 0);
		Assert.Equal(0, AchievementsManager.Instance.GetCompletion());

		all[3].UnlockedStatus = 2;
		Assert.Equal(4, AchievementsManager.Instance.GetCompletion());
		all[4].UnlockedStatus = 1;
		all[5].UnlockedStatus = 1;
		Assert.Equal(12, AchievementsManager.Instance.GetCompletion());
		for (int i = 0; i < all.Count; i++)
			all[i].UnlockedStatus = saved[i];
	}
}
