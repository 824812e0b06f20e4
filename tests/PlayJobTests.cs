/// <summary>
/// A returning player's run: the countdown, throws, the fight, the waves, the bonus pot and the bomb.
/// </summary>
public class PlayJobTests
{
	/// <summary>
	/// Script reaching live play for a returning player: start screen, play, intro skipped, then
	/// six seconds for the countdown.
	/// </summary>
	const string ToPlay = "wait 1; tap button; wait 2; tap button01; wait 2; tap skip; wait 6";

	/// <summary>
	/// Tofus in a look, ordered left to right by x.
	/// </summary>
	static List<(string kind, int x, int y)> Tofus(string look) =>
		Session.Objects(look, "Tofu").OrderBy(o => o.x).ToList();

	/// <summary>
	/// The tofu highest on screen, the one in flight, since resting tofus sit at y 70.
	/// </summary>
	static (string kind, int x, int y) Highest(string look) => Tofus(look).MaxBy(o => o.y);

	[Fact]
	public void SkippedIntroLeadsThroughCountdownToPlay()
	{
		var output = new GameRun().Returning().Play(ToPlay + "; look");

		Assert.Contains("sound Come_Get_Some", output);
		Assert.Contains("HUD/score/score/scoreText = 0", output);
		Assert.Contains("HUD/wave/wave/waveText = WAVE 1", output);
		// The three tofus start at fixed x positions across the width.
		Assert.Equal(new[] { 281, 360, 439 }, Session.Objects(output, "Tofu").Select(o => o.x));
	}

	[Fact]
	public void NearestTofuIsThrownAlongTheAimAndComesBack()
	{
		using var game = new GameRun().Returning().Start();
		game.Do(ToPlay);

		// The drag starts at x 200, so the tofu at x 281 is the nearest and the one thrown.
		var output = game.Do("touch 200 300; move 300 600; release; wait 0.3; look");

		Assert.Contains("sound Shoot", output);
		var thrown = Highest(output);
		Assert.InRange(thrown.y, 300, 1280);
		Assert.InRange(thrown.x, 230, 330);
		// The other two stay on the ground below y 80, so only one tofu was thrown.
		Assert.Equal(new[] { 360, 439 }, Tofus(output).Where(o => o.y < 80).Select(o => o.x));
		var landed = Session.Objects(game.Do("wait 4; look"), "Tofu");
		// Four seconds later every tofu rests at y 70 again.
		Assert.All(landed, tofu => Assert.Equal(70, tofu.y));

		// Thrown again, the same tofu flaps its wings again as it charges.
		int x = landed.Single(tofu => tofu.x != 360 && tofu.x != 439).x;
		// The landed x that is neither 360 nor 439 belongs to the thrown tofu, wherever it came
		// back to.
		Assert.Contains("sound Flap_Wings\nsound Shoot", game.Do($"touch {x} 300; move {x} 600; wait 1; release; wait 0.1"));
	}

	[Fact]
	public void FlatAimIsClampedAndShortAimGoesStraightUp()
	{
		using var game = new GameRun().Returning().Start();
		game.Do(ToPlay);

		// A flat drag from (200,150) to (700,150). Two looks 0.05 s apart give the flight
		// direction.
		var from = Highest(game.Do("touch 200 150; move 700 150; release; wait 0.05; look"));
		var to = Highest(game.Do("wait 0.05; look"));
		// The flight angle must be close to 20 degrees, so a flat aim is raised instead of sent
		// sideways.
		Assert.InRange(Math.Atan2(to.y - from.y, to.x - from.x) * 180 / Math.PI, 18, 22);

		// A tap at (600,100) with no drag. In each look the tofu followed is the one nearest x
		// 600.
		from = Tofus(game.Do("wait 4; touch 600 100; release; wait 0.2; look")).MinBy(o => Math.Abs(o.x - 600));
		to = Tofus(game.Do("wait 0.05; look")).MinBy(o => Math.Abs(o.x - 600));
		Assert.InRange(to.y - from.y, 50, 1280);
		// It climbs at least 50 in 0.05 s while shifting at most 3 in x, so it flies straight up.
		Assert.InRange(to.x, from.x - 3, from.x + 3);
	}

	[Fact]
	public void ThrownTofuHitsMobsAndScores()
	{
		using var game = new GameRun().Returning().Start();
		game.Do(ToPlay);

		// The predicate stops at a mob's death sound, and half a second more lets the HUD show the
		// new score and chain.
		var output = game.Fight(o => o.Contains("sound Mob_Die_Gen"));
		output += game.Do("wait 0.5; look");

		Assert.Contains("sound Mob_Hit_Gen", output);
		Assert.Matches(@"HUD/score/score/scoreText = [1-9]\d*", output);
		Assert.Contains("HUD/chain/chainIndicator/chainNum/chainNum/num = 01", output);
	}

	[Fact]
	public void TofuKilledOnAContactLeavesPlayGoing()
	{
		using var game = new GameRun().Returning().Start();
		game.Do(ToPlay);
		game.Fight(o => o.Contains("sound Tofu_Die") || o.Contains("sound Tofu_Electric_Death"));

		var before = Session.Objects(game.Do("wait 0.5; look"), "Mob");
		var after = Session.Objects(game.Do("wait 0.5; look"), "Mob");
		// Two looks half a second apart must differ, so mobs keep moving after a tofu dies.
		Assert.NotEqual(before, after);
	}

	[Fact]
	public void PotSmashedBeforeItsFirstTurnGivesTheBonusDrawnForIt()
	{
		using var game = new GameRun().Returning().Start();
		var look = game.Do(ToPlay + "; wait 0.3; look");
		// Throws under the lowest mob, looking every 0.05 s until the pot comes in.
		for (int step = 0; step < 600 && !look.Contains("BonusTofu"); step++)
		{
			var mob = Session.Objects(look, "Mob").OrderBy(o => o.y).FirstOrDefault();
			// FirstOrDefault yields a tuple with a null kind when no mob is listed. Throws happen
			// only on every twelfth step and only when a mob is seen; the other steps just wait
			// and look.
			look = game.Do((step % 12 == 0 && mob.kind != null ? $"touch {mob.x} 250; move {mob.x} 500; release; " : "") + "wait 0.05; look");
		}

		// Met at the right edge within its first half second, it gives the coins drawn for it, not an extra tofu.
		var output = game.Do("touch 439 250; move 700 900; release; wait 0.5");
		Assert.Contains("sound Pot_Smash", output);
		Assert.Contains("sound Coin_Appear_Huge", output);
	}

	[Fact]
	public void WavesFollowWithBonusPotBetweenAndBombClearsMobs()
	{
		using var game = new GameRun().Returning().Start();
		game.Do(ToPlay);

		var output = game.Fight(o => o.Contains("sound Dofus_Bonus"), potDelay: 0.25);
		// While the pot is out, every mob stands in one of three fixed columns.
		Assert.All(Session.Objects(output, "Mob"), mob => Assert.Contains(mob.x, new[] { 122, 360, 598 }));
		// The group's spawner counts as living until its last mob is out: the pot comes after.
		Assert.InRange(output.LastIndexOf("Spawner(Clone)"), 0, output.IndexOf("BonusTofu(Clone)"));
		Assert.Contains("sound Pot_Smash", output);

		// Four seconds after the pot, wave 2 has begun with mobs on screen.
		output = game.Do("wait 4; look");
		Assert.Contains("HUD/wave/wave/waveText = WAVE 2", output);
		Assert.NotEmpty(Session.Objects(output, "Mob"));
		output = game.Do("tap dofus; look");
		// The bomb kills at once: a mob death follows the launch sound directly, and the next look
		// lists no mob.
		Assert.Contains("sound Dofus_Launch\nsound Mob_Die_Gen", output);
		Assert.Empty(Session.Objects(output, "Mob"));
	}
}
