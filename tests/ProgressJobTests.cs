/*
 * Drives whole game runs through command scripts and checks the screen labels, sounds, platform
 * reports and saved preferences that come out of them. Each test builds a GameRun, which may be
 * marked returning or seeded with a preferences file. It then starts the run, sends strings of
 * tap, wait, touch, key and look commands, and asserts on the text they print. Some tests start
 * one GameRun twice, so the second start sees what the first saved. ToPlay extends ToMenu, so both
 * share the same start-screen steps.
 */
using System.Text.RegularExpressions;

/// <summary>
/// The collection, achievements, progress kept between runs, leaderboards, the trailer and the
/// level-edition loop.
/// </summary>
public class ProgressJobTests
{
	/// <summary>
	/// No trailing separator, so each use adds "; " before the next command.
	/// </summary>
	const string ToMenu = "wait 1; tap button; wait 2";
	const string ToPlay = ToMenu + "; tap button01; wait 2; tap skip; wait 6";

	[Fact]
	public void CollectionBrowsesCardsAndGoesBack()
	{
		using var game = new GameRun().Start();
		// button02 opens the collection from the main menu, and the first card shown is card 1 of
		// 25.
		var output = game.Do(ToMenu + "; tap button02; wait 3; look");
		Assert.Contains("CollectionScreen/cards/card1/texts/title/label = GOOD SCORE", output);
		Assert.Contains("CollectionScreen/cards/card1/texts/cardNumber/label = 1/25", output);

		// A right-arrow tap and a right-to-left swipe each move on one card and each plays the
		// right-arrow sound, so card 1 becomes card 3.
		output = game.Do("tap buttonRight; wait 1; touch 600 600; move 100 600; release; wait 1; look");
		Assert.Contains("sound Int_Fleche_Droite\nsound Int_Fleche_Droite", output);
		Assert.Contains("CollectionScreen/cards/card1/texts/cardNumber/label = 3/25", output);
		output = game.Do("tap buttonLeft; wait 1; tap locks; wait 1; look");
		Assert.Contains("CollectionScreen/cards/card2/texts/cardNumber/label = 2/25", output);
		// Tapping locks here must neither report progress to the platform nor open the info label.
		Assert.DoesNotContain("report progress", output);
		Assert.DoesNotContain("keru/info", output);

		Assert.Contains("StartScreen/rub/playButton/label = PLAY", game.Do("tap quit; wait 2; look"));
		// Both quit and Escape lead from the collection back to the main menu.
		Assert.Contains("StartScreen/rub/playButton/label = PLAY", game.Do("tap button02; wait 3; key Escape; wait 2; look"));
	}

	[Fact]
	public void NewUnlockIsRevealedReportedAndSaved()
	{
		var run = new GameRun();
		// Each preferences line holds a key, a type and a value, separated by tabs. A value of 1
		// counts as unlocked but not yet revealed: the menu already counts it in completion and
		// the collection announces a new card. Revealing it raises the value to 2, as asserted
		// below.
		File.WriteAllText(Path.Combine(run.Folder, "PlayerPrefs.txt"), "ach_chain01\tint\t1\n");
		using var game = run.Start();

		var output = game.Do(ToMenu + "; look; tap button02; wait 3; look");
		Assert.Contains("StartScreen/completion/completion/label = 04%", output);
		Assert.Contains("CollectionScreen/keru/frame/label = You have unlocked a new card!", output);
		Assert.Contains("CollectionScreen/cards/card1/texts/title/label = GOOD CHAIN", output);

		// Tapping locks reveals the card, reporting it to the platform at 100 before the reveal
		// sound plays.
		Assert.Contains("report progress YOUR_ACHIEVEMENT_ID_1 100\nsound Int_Card_Reveal", game.Do("tap locks; wait 2"));
		Assert.Contains("ach_chain01\tint\t2", run.Prefs);
		// After the reveal, neither the slider nor the back tap may print "no clip to tap".
		Assert.DoesNotContain("no clip to tap", game.Do("tap slider"));
		Assert.Contains("CollectionScreen/keru/info/label = From this dance", game.Do("tap locks; wait 1; look"));
		Assert.DoesNotContain("no clip to tap", game.Do("tap back; wait 1; tap slider"));
	}

	[Fact]
	public void AchievementUnlocksInPlayAndCompletionFollows()
	{
		var run = new GameRun().Returning();
		using var game = run.Start();
		game.Do(ToPlay);

		// Play goes on until the achievement sound. The HUD banner names the card, and its
		// preference is set to 1, unlocked but unrevealed.
		game.Fight(o => o.Contains("sound Int_Achievement"));
		Assert.Contains("HUD/Keru_Anim/frame/title = GOOD SCORE", game.Do("look"));
		Assert.Contains("ach_score01\tint\t1", run.Prefs);

		var output = game.Do("key Escape; wait 1; tap exit; wait 2; look");
		// Leaving through the pause menu shows the raised completion on the start screen.
		Assert.Contains("StartScreen/completion/completion/label = 04%", output);
	}

	[Fact]
	public void ProgressIsKeptForTheNextRun()
	{
		var run = new GameRun();
		using (var first = run.Start())
		{
			// First start as a new player: turns the music off, starts play and walks the tutorial
			// with eight mainButton taps.
			first.Do(ToMenu + "; tap options; wait 2; tap music; tap close; wait 2; tap button01; wait 2; tap skip; wait 3");
			for (int step = 0; step < 8; step++)
				first.Do("tap mainButton; wait 3");
			// Played until wave 3 begins, then a minute without throws ends the run, with 2 waves
			// shown.
			first.Fight(o => o.Contains("waveNumber = 3"), steps: 300);
			Assert.Contains("GameOver/score/waveLabel = 2", first.Do("wait 60; look"));
			first.End();
		}
		// Preferences are read only after this run has ended.
		var prefs = run.Prefs;
		foreach (var key in new[] { "bestScore", "bestChain", "bestWave", "bestRatio", "totalGold", "mobsKilled", "tofuLaunched", "ach_score01" })
			Assert.Contains(key + "\tint\t", prefs);
		// The saved best score, kept so it can be compared with the second run's end screen.
		var best = Regex.Match(prefs, @"bestScore\tint\t(\d+)").Groups[1].Value;

		using var second = run.Start();
		// Same folder, so the second start is a returning player: no tutorial, and with music off
		// no level music plays.
		var output = second.Do(ToPlay + "; look; wait 60; look");
		Assert.DoesNotContain("Tutorial", output);
		Assert.DoesNotContain("music Music_Level_01", output);
		Assert.Contains("GameOver/score/bestScore = Best : " + best + "\n", output);
		Assert.Contains("musicOn\tint\t0", run.Prefs);
	}

	[Fact]
	public void LeaderboardsGoToThePlatformFromMenuAndEndScreen()
	{
		using var game = new GameRun().Returning().Start();

		var output = game.Do(ToMenu + "; tap gameCenter; wait 1");
		// The leaderboard button reports the best score and then opens the completion board, both
		// at 0.
		Assert.Contains("report score 0 to YOUR_LEADERBOARD_ID_BEST_SCORE\n", output);
		Assert.Contains("leaderboard YOUR_LEADERBOARD_ID_COMPLETION = 0\n", output);

		// Fifty seconds without a throw end the run in the first wave. The end screen's
		// leaderboard button reports wave 1, and the output ends with the wave board followed by
		// the completion board.
		output = game.Do("tap button01; wait 2; tap skip; wait 50; tap leaderBoard; wait 1");
		Assert.Contains("report score 1 to YOUR_LEADERBOARD_ID_BEST_WAVE\n", output);
		Assert.EndsWith("leaderboard YOUR_LEADERBOARD_ID_BEST_WAVE = 1\nleaderboard YOUR_LEADERBOARD_ID_COMPLETION = 0\n", output);
	}

	[Fact]
	public void TrailerPlaysForTheLanguageAndReturnsToTheMenu()
	{
		var output = new GameRun().Play(ToMenu + "; tap playTrailer; wait 5; tap options; wait 2; look", "fr_FR.UTF-8");

		// Under the French locale the trailer file without the _EN suffix plays, then the blank
		// movie. The default locale plays the _EN file, and options opened afterwards show French
		// credits.
		Assert.Contains("movie Trailer_Dofus_Android.mp4\nmovie blank.mp4", output);
		Assert.Contains("MainOptions/main/frame/frame/prog = Développement / Game Design", output);
		Assert.Contains("movie Trailer_Dofus_Android_EN.mp4", new GameRun().Play(ToMenu + "; tap playTrailer; wait 5"));
	}

	[Fact]
	public void LevelEditionLoopPlaysWithoutMenus()
	{
		// With -levelEdition the run skips the start screen and menus, so level music and the
		// countdown sound are the first output.
		using var game = new GameRun().Start("-levelEdition");

		var output = game.Do("wait 7; look");
		Assert.StartsWith("music Music_Level_01\nsound Come_Get_Some", output);
		Assert.Contains("HUD/wave/wave/waveText = WAVE 1", output);
		Assert.Contains("GameOver/score/scoreTitle = SCORE", game.Do("wait 50; look"));

		// With no collection in this loop, GO TO COLLECTION starts a fresh run, on either end screen.
		Session.AssertFreshRun(game.Do("tap buttonBack; wait 8; look"));
		// The same loop is then played to victory to check the other end screen.
		output = game.Fight(o => o.Contains("music Victory"), steps: 300) + game.Do("wait 5; look");
		Assert.Contains("GameFinished/victory/label = VICTORY!", output);
		Session.AssertFreshRun(game.Do("tap buttonBack; wait 8; look"));
		Assert.DoesNotContain("StartScreen", output);
		Assert.DoesNotContain("EXCEPTION", output);
	}
}
