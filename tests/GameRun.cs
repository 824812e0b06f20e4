using System.Diagnostics;

/// <summary>
/// Runs the built game as the player does: in a folder of its own, the player's lines on standard
/// input, what it prints read back.
/// </summary>
public sealed class GameRun
{
	public string Folder { get; } = Directory.CreateTempSubdirectory("game").FullName;

	public string Play(string script, string lang = "en_US.UTF-8", params string[] args)
	{
		var start = new ProcessStartInfo("dotnet")
		{
			WorkingDirectory = Folder,
			RedirectStandardInput = true,
			RedirectStandardOutput = true,
			RedirectStandardError = true,
		};
		start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "Game.dll"));
		foreach (var arg in args)
			start.ArgumentList.Add(arg);
		start.Environment["LANG"] = lang;
		using var process = Process.Start(start);
		var output = process.StandardOutput.ReadToEndAsync();
		var errors = process.StandardError.ReadToEndAsync();
		process.StandardInput.Write(script.Replace("; ", "\n") + "\n");
		process.StandardInput.Close();
		Assert.True(process.WaitForExit(120000), "the game did not end");
		Assert.Equal("", errors.Result);
		return output.Result;
	}

	public string Prefs => File.ReadAllText(Path.Combine(Folder, "PlayerPrefs.txt"));
}
