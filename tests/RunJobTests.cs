/*
 * Plays scripted runs from start to end and checks how each ending leads into the next run: the
 * first-time tutorial, the game-over and victory screens, and the pause menu. Most tests start a
 * returning GameRun, reach play with ToPlay and fight until a given line appears. They then wait
 * with no throws long enough for the run to be lost. Scores read from an end screen are compared
 * with the saved preferences and with the best score shown after a retry.
 */
using System.Text.RegularExpressions;

/// <summary>
/// Runs that end and start again: the tutorial, game over, game finished and the in-game options.
/// </summary>
public class RunJobTests
{
	/// <summary>
	/// Start screen, play, intro skipped, then six seconds for the countdown.
	/// </summary>
	const string ToPlay = "wait 1; tap button; wait 2; tap button01; wait 2; tap skip; wait 6";

	static IEnumerable<(string kind, int x, int y)> Mobs(string look) =>
		Session.Objects(look, "Mob");

	[Fact]
	public void TutorialStepsThenLastPressStartsTheGame()
	{
		using var game = new GameRun().Start();

		// A new player's run: after the intro is skipped, the tutorial greets the player instead
		// of the countdown.
		var output = game.Do("wait 1; tap button; wait 2; tap button01; wait 2; tap skip; wait 3; look");
		Assert.Contains("Tutorial/textField/label = Let me teach you how to throw Tofus.", output);
		output = game.Do("tap mainButton; wait 3; tap mainButton; wait 3; look");
		Assert.Contains("Tutorial/textField/label = Release your finger to attack.", output);

		// Further presses walk the tutorial. A throw happens during them, and the last text
		// invites practice while no mob is out.
		output = game.Do("wait 3; tap mainButton; wait 3; tap mainButton; wait 3; tap mainButton; wait 3; tap mainButton; wait 3; tap mainButton; wait 3; look");
		Assert.Contains("sound Shoot", output);
		Assert.Contains("Tutorial/textField/label = Train yourself before the battle begins!", output);
		Assert.Empty(Mobs(output));
		// During practice a drag-and-release throw works as it does in play.
		Assert.Contains("sound Shoot", game.Do("touch 360 300; move 360 600; release; wait 1"));

		// The last mainButton press ends the tutorial. Six seconds later the countdown has given
		// way to wave 1 with mobs on screen.
		output = game.Do("tap mainButton; wait 3; look; wait 6; look");
		Assert.Contains("sound Come_Get_Some", output);
		Assert.Contains("HUD/wave/wave/waveText = WAVE 1", output);
		Assert.NotEmpty(Mobs(output));
	}

	[Fact]
	public void GameOverShowsTheRunAndSavesRecordsThenBackOpensCollection()
	{
		var run = new GameRun().Returning();
		using var game = run.Start();
		game.Do(ToPlay);
		game.Fight(o => o.Contains("sound Mob_Die_Gen"));

		// Forty seconds with no further throws lose the run.
		var output = game.Do("wait 40; look");
		Assert.Contains("music Defeat", output);
		// The end screen's score, non-zero because a mob died. It must equal the saved best score.
		var score = Regex.Match(output, @"GameOver/score/buttonLabel = ([1-9]\d*)\n").Groups[1].Value;
		Assert.Contains("GameOver/score/waveLabel = 1", output);
		Assert.Matches(@"GameOver/score/chainLabel = [1-9]", output);
		Assert.NotEmpty(score);
		Assert.Contains("bestScore\tint\t" + score + "\n", run.Prefs);

		output = game.Do("tap buttonBack; wait 2; look");
		// From game over, back opens the collection at its first card.
		Assert.Contains("CollectionScreen/cards/card1/texts/cardNumber/label = 1/25", output);
	}

	[Fact]
	public void RetryStartsAFreshRunWhoseGameOverShowsTheBest()
	{
		using var game = new GameRun().Returning().Start();
		game.Do(ToPlay);
		game.Fight(o => o.Contains("sound Mob_Die_Gen"));
		var score = Regex.Match(game.Do("wait 40; look"), @"GameOver/score/buttonLabel = ([1-9]\d*)\n").Groups[1].Value;
		Assert.NotEmpty(score);

		// Restart must give a fresh run, whose own game over shows 0 with the earlier score as
		// best.
		Session.AssertFreshRun(game.Do("tap buttonRestart; wait 8; look"));

		var output = game.Do("wait 40; look");
		Assert.Contains("GameOver/score/buttonLabel = 0", output);
		Assert.Contains("GameOver/score/bestScore = Best : " + score + "\n", output);
	}

	[Fact]
	public void ClearingTheLastWaveShowsVictoryThenRetryWorks()
	{
		using var game = new GameRun().Returning().Start();
		game.Do(ToPlay);
		// Up to 300 steps are allowed to clear every wave.
		game.Fight(o => o.Contains("music Victory"), steps: 300);

		var output = game.Do("wait 5; look");
		Assert.Contains("GameFinished/victory/label = VICTORY!", output);
		Assert.Contains("GameFinished/score/waveTitle = WAVES", output);
		Assert.Matches(@"GameFinished/score/buttonLabel = [1-9]\d*", output);

		output = game.Do("tap buttonRestart; wait 8; look");
		Assert.Contains("HUD/wave/wave/waveText = WAVE 1", output);
		Assert.NotEmpty(Mobs(output));
	}

	[Fact]
	public void PauseMenuStopsTimeTogglesRestartsAndExits()
	{
		using var game = new GameRun().Returning().Start();
		game.Do(ToPlay);

		// Tapping restart during play pauses it: the mob positions stay the same across two
		// seconds.
		var paused = Mobs(game.Do("tap restart; wait 0.5; look"));
		Assert.Equal(paused, Mobs(game.Do("wait 2; look")));
		// While paused, turning sound off plays the deactivation sound once, and turning music off
		// adds nothing more.
		Assert.Equal("sound Int_Desacivate\n", game.Do("tap sound; tap music; wait 0.5"));
		// close resumes play, so the mobs move again.
		Assert.NotEqual(paused, Mobs(game.Do("tap close; wait 1; look")));

		// Escape opens the pause menu, and its restart gives a new run at score 0.
		var output = game.Do("key Escape; wait 1; tap restart; wait 8; look");
		Assert.Contains("HUD/score/score/scoreText = 0", output);
		Assert.NotEmpty(Mobs(output));

		output = game.Do("key Escape; wait 1; tap exit; wait 2; look");
		Assert.Contains("StartScreen/rub/playButton/label = PLAY", output);
		// Once on the menu, the look lists no play objects of any kind.
		Assert.Empty(Session.Objects(output));
		output = game.Do("tap button01; wait 2; tap skip; wait 6; look");
		Assert.Contains("HUD/wave/wave/waveText = WAVE 1", output);
		// Playing again after the exit skips the tutorial.
		Assert.DoesNotContain("Tutorial", output);
	}

	[Fact]
	public void FirstGameLostInTheFirstWaveKeepsTheTutorialAndEscapeRetries()
	{
		var run = new GameRun();
		using var game = run.Start();
		game.Do("wait 1; tap button; wait 2; tap button01; wait 2; tap skip; wait 3");
		// Eight presses walk through the tutorial into wave 1, as in the tutorial test.
		for (int step = 0; step < 8; step++)
			game.Do("tap mainButton; wait 3");

		var output = game.Do("wait 60; look");
		Assert.Contains("GameOver/score/waveLabel = 0", output);
		// A first game lost with no wave cleared is not recorded as played, so the tutorial stays
		// for the next game.
		Assert.DoesNotContain("firstGamePlayed", run.Prefs);

		// On this end screen Escape retries, straight into wave 1.
		output = game.Do("key Escape; wait 8; look");
		Assert.Contains("HUD/wave/wave/waveText = WAVE 1", output);
		Assert.DoesNotContain("GameOver", output);
	}
}
