using System.Diagnostics;
using System.Text;
using System.Text.RegularExpressions;

/// <summary>
/// Runs the built game as the player does: in a folder of its own, the player's lines on standard
/// input, what it prints read back.
/// </summary>
public sealed class GameRun
{
	public string Folder { get; } = Directory.CreateTempSubdirectory("game").FullName;

	public string Prefs => File.ReadAllText(Path.Combine(Folder, "PlayerPrefs.txt"));

	/// <summary>
	/// A player who has played a game before: no tutorial.
	/// </summary>
	public GameRun Returning()
	{
		File.WriteAllText(Path.Combine(Folder, "PlayerPrefs.txt"), "firstGamePlayed\tint\t1\n");
		return this;
	}

	/// <summary>
	/// The whole script at once, then the end of input; lines may be joined with "; ".
	/// </summary>
	public string Play(string script, string lang = "en_US.UTF-8", params string[] args)
	{
		using var session = new Session(this, lang, args);
		session.Input.Write(script.Replace("; ", "\n") + "\n");
		return session.End();
	}

	public Session Start(params string[] args) => new Session(this, "en_US.UTF-8", args);
}

/// <summary>
/// A running game the test talks to line by line.
/// </summary>
public sealed class Session : IDisposable
{
	const string Sync = "unknown command: sync";
	static readonly Regex s_object = new(@"^(\w+)\(Clone\) at \((-?\d+), (-?\d+)\)$", RegexOptions.Multiline);
	readonly Process m_process;
	readonly Task<string> m_errors;

	public Session(GameRun run, string lang, string[] args)
	{
		var start = new ProcessStartInfo("dotnet")
		{
			WorkingDirectory = run.Folder,
			RedirectStandardInput = true,
			RedirectStandardOutput = true,
			RedirectStandardError = true,
		};
		start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "Game.dll"));
		foreach (var arg in args)
			start.ArgumentList.Add(arg);
		start.Environment["LANG"] = lang;
		m_process = Process.Start(start);
		m_errors = m_process.StandardError.ReadToEndAsync();
	}

	public StreamWriter Input => m_process.StandardInput;

	/// <summary>
	/// Runs the lines and returns what they printed (an unknown line marks the end).
	/// </summary>
	public string Do(string script)
	{
		Input.Write(script.Replace("; ", "\n") + "\nsync\n");
		Input.Flush();
		var output = new StringBuilder();
		for (string line; (line = m_process.StandardOutput.ReadLine()) != null && line != Sync;)
			output.Append(line).Append('\n');
		return output.ToString();
	}

	/// <summary>
	/// The objects that look printed, of one kind or all, at their screen position.
	/// </summary>
	public static List<(string kind, int x, int y)> Objects(string look, string kind = null) =>
		s_object.Matches(look).Select(m => (m.Groups[1].Value, int.Parse(m.Groups[2].Value), int.Parse(m.Groups[3].Value)))
			.Where(o => kind == null || o.Item1 == kind).ToList();

	/// <summary>
	/// A look a few seconds into a fresh run: its countdown, score 0, WAVE 1, the three tofus on the
	/// ground and new mobs, none of them left on the ground by the run before.
	/// </summary>
	public static void AssertFreshRun(string look)
	{
		Assert.Contains("sound Come_Get_Some", look);
		Assert.Contains("HUD/score/score/scoreText = 0", look);
		Assert.Contains("HUD/wave/wave/waveText = WAVE 1", look);
		Assert.Equal(new[] { 70, 70, 70 }, Objects(look, "Tofu").Select(o => o.y));
		var mobs = Objects(look, "Mob");
		Assert.NotEmpty(mobs);
		Assert.DoesNotContain(mobs, mob => mob.y < 200);
	}

	/// <summary>
	/// Plays as a simple player would until what it has printed satisfies done: a throw straight up
	/// ahead of a bonus pot on screen (after waiting potDelay seconds; it comes in from the side it
	/// is nearer), else under the lowest mob.
	/// Returns everything printed.
	/// </summary>
	public string Fight(Func<string, bool> done, double potDelay = 0, int steps = 120)
	{
		var all = new StringBuilder();
		bool potSeen = false;
		for (int step = 0; step < steps && !done(all.ToString()); step++)
		{
			var look = Do("look");
			all.Append(look);
			var objects = Objects(look);
			var pot = objects.FirstOrDefault(o => o.kind == "BonusTofu" && o.x > 0 && o.x < 720);
			var mobs = Session.Objects(look, "Mob").OrderBy(o => o.y).ToList();
			if (pot.kind != null && !potSeen)
			{
				potSeen = true;
				all.Append(Do(FormattableString.Invariant($"wait {potDelay}")));
				continue;
			}
			int? x = pot.kind != null ? pot.x + (pot.x < 360 ? 80 : -80) : mobs.Count > 0 ? mobs[0].x : null;
			all.Append(Do(x == null ? "wait 0.5" : $"touch {x} 250; move {x} 500; release; wait 0.6"));
		}
		Assert.True(done(all.ToString()), "not reached by play");
		return all.ToString();
	}

	public string End()
	{
		Input.Close();
		var output = m_process.StandardOutput.ReadToEnd();
		Assert.True(m_process.WaitForExit(120000), "the game did not end");
		Assert.Equal("", m_errors.Result);
		return output;
	}

	public void Dispose()
	{
		if (!m_process.HasExited)
		{
			Input.Close();
			m_process.WaitForExit(10000);
		}
		m_process.Dispose();
	}
}
