/// <summary>
/// The start screen, the main menu and its options, run as the player does.
/// </summary>
public class MenuJobTests
{
	/// <summary>
	/// Script prefix that reaches the main menu. The trailing "; " lets a test add its own commands
	/// directly.
	/// </summary>
	const string ToMenu = "wait 1; tap button; wait 2; ";

	[Fact]
	public void StartScreenLeadsToMainMenu()
	{
		var output = new GameRun().Play("wait 1; look; tap button; wait 2; look");

		// Output before the start sound is the start screen's look and output after it is the
		// menu's, so each screen is checked on its own.
		var menu = output.Split("sound Int_Start_Main");
		Assert.Contains("StartScreen/touchText/label = TOUCH TO START", menu[0]);
		Assert.Contains("StartScreen/rub/playButton/label = PLAY", menu[1]);
		Assert.Contains("StartScreen/rub/collection/label = COLLECTION", menu[1]);
		Assert.Matches(@"StartScreen/completion/completion/label = \d+%", menu[1]);
		Assert.DoesNotContain("TOUCH TO START", menu[1]);
	}

	[Fact]
	public void FrenchSystemShowsFrenchTexts()
	{
		var output = new GameRun().Play("wait 1; look; tap button; wait 2; look", "fr_FR.UTF-8");

		Assert.Contains("StartScreen/touchText/label = TOUCHEZ POUR DÉMARRER", output);
		Assert.Contains("StartScreen/rub/playButton/label = JOUER", output);
	}

	[Fact]
	public void EscapeQuitsFromStartScreenAndMainMenu()
	{
		Assert.DoesNotContain("TOUCH", new GameRun().Play("wait 1; key Escape; look"));
		// The second run reaches the main menu before Escape, so quitting is checked from both
		// screens.
		Assert.DoesNotContain("PLAY", new GameRun().Play(ToMenu + "key Escape; look"));
	}

	[Fact]
	public void OptionsToggleSoundAndMusicAndAreKept()
	{
		var run = new GameRun();
		var output = run.Play(ToMenu + "tap options; wait 2; look; tap sound; tap music; tap games; wait 1; tap close; wait 2; tap button01; wait 3");

		Assert.Contains("MainOptions/main/frame/frame/prog = Programming / Game Design", output);
		// After the deactivation sound, the only line is the opened store link. With sound and
		// music off, the close and play taps print nothing.
		var muted = output.Split("sound Int_Desacivate")[1];
		Assert.Equal("\nopen url http://play.google.com/store/apps/developer?id=PELNERIX%20GAMES\n", muted);

		// The same GameRun plays again and starts muted. The whole output is these three lines, so
		// no menu music played until music was switched back on.
		output = run.Play(ToMenu + "tap options; wait 2; tap sound; tap music; wait 1");
		Assert.Equal("sound Int_Acivate\nmusic Menu\nsound Int_Acivate\n", output);
	}

	[Fact]
	public void PlayBuildsStageAndPlaysSkippableIntro()
	{
		var output = new GameRun().Play(ToMenu + "tap button01; wait 2; tap skip; wait 1");

		Assert.Contains("sound Int_Start\nmusic Music_Level_01", output);
		Assert.Contains("sound Cinematique_Intro_squeak_01", output);
		Assert.DoesNotContain("no clip to tap", output);
		Assert.DoesNotContain("EXCEPTION", output);
	}
}
