/*
 * Calls the scoring, stats and collision singletons directly inside the shared in-process game
 * instead of going through scripts. Because their state is process-wide, each test sets up what it
 * reads. The chain and score are reset, the best score is set to 0, gold is read before and
 * compared after, and the walls are placed explicitly.
 */
using UnityEngine;

/// <summary>
/// The rules play rests on, called in-process: the chain multiplier, the score and the projections
/// of the throw preview. The game's singletons are process-wide, so these share one collection.
/// </summary>
[Collection("in-process")]
public class ScoringRuleTests
{
	[Fact]
	public void MultiplierStepsEveryTwentyFiveLinksUpToFiveAndResetKeepsBestChain()
	{
		var scoring = ScoringManager.Instance;
		scoring.ResetChain();
		// Both resets come before the handler is added, so only changes caused by this test are
		// recorded.
		scoring.Reinit();
		var changes = new List<int>();
		scoring.MultiplyFactorChanged += changes.Add;

		scoring.AddChain(24);
		Assert.Equal(1, scoring.MultiplyFactor);
		scoring.AddChain();
		Assert.Equal(2, scoring.MultiplyFactor);
		// 24 + 1 + 200 = 225 links, far past four steps of 25, yet the factor stops at 5. Events
		// fire only when the value changes, which gives 2, 5 and then 1 on reset.
		scoring.AddChain(200);
		Assert.Equal(5, scoring.MultiplyFactor);
		scoring.ResetChain();

		Assert.Equal(new[] { 2, 5, 1 }, changes);
		Assert.Equal(0, scoring.ChainCount);
		Assert.Equal(225, scoring.BestChain);
		Assert.True(scoring.ChainBrokenOnce);
		scoring.MultiplyFactorChanged -= changes.Add;
	}

	[Fact]
	public void ScoreAddsTruncatedGoldAndRaisesBestScore()
	{
		var stats = StatsManager.Instance;
		ScoringManager.Instance.Reinit();
		int gold = stats.GetTotalGold();
		stats.SetBestScore(0);

		ScoringManager.Instance.AddScore(12.7f);
		ScoringManager.Instance.AddScore(10);

		Assert.Equal(22.7f, ScoringManager.Instance.Score, 3);
		// Gold takes the truncated amounts, 12 from 12.7 plus 10, giving 22, while the score keeps
		// 22.7.
		Assert.Equal(gold + 22, stats.GetTotalGold());
		Assert.Equal(22, stats.GetBestScore());
	}

	[Fact]
	public void CeilingAndWallProjectionsFollowTheAim()
	{
		CollisionHelper.LeftWallX = -5;
		CollisionHelper.RightWallX = 5;
		CollisionHelper.CeilingY = 10;
		CollisionHelper.GroundY = -6;

		Assert.True(CollisionHelper.GetCeilingProjection(Vector2.zero, new Vector2(1, 1).normalized, out var ceiling));
		Assert.Equal(10, ceiling.x, 3);
		Assert.Equal(10, ceiling.y, 3);
		// Aimed downward there is no ceiling hit, and the point given out lies on the tofu ground
		// line.
		Assert.False(CollisionHelper.GetCeilingProjection(Vector2.zero, new Vector2(-1, -1).normalized, out var ground));
		Assert.Equal(CollisionHelper.TofuGroundY, ground.y, 3);

		// From the origin aimed up and left, the point found is (-4.5, 4.5), half a unit inside
		// the wall at -5.
		Assert.True(CollisionHelper.GetWallProjection(Vector2.zero, new Vector2(-1, 1).normalized, out var wall, true));
		Assert.Equal(-4.5f, wall.x, 3);
		Assert.Equal(4.5f, wall.y, 3);
		Assert.False(CollisionHelper.GetWallProjection(Vector2.zero, Vector2.up, out _));
		Assert.True(CollisionHelper.OutOfBoundariesY(CollisionHelper.TofuGroundY - 0.1f));
	}
}
