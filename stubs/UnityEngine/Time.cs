// Stand-in for the Unity engine (UnityEngine): time, screen, application, console and movies.
using System;
using System.Diagnostics;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		internal static double s_time, s_fixedTime, s_unscaledTime;
		internal static float s_deltaTime;
		internal static bool s_inFixedStep;

		public const float unscaledDeltaTime = 1f / 60;
		public static float fixedDeltaTime = 0.02f;
		public static float timeScale = 1;
		public static int frameCount { get; internal set; }
		public static float time { get { return (float)(s_inFixedStep ? s_fixedTime : s_time); } }
		public static float deltaTime { get { return s_inFixedStep ? fixedDeltaTime : s_deltaTime; } }
	}

	public enum ScreenOrientation { Portrait = 1, LandscapeLeft = 3 }

	public static class Screen
	{
		public static int width { get { return 720; } }
		public static int height { get { return 1280; } }
		public static ScreenOrientation orientation = ScreenOrientation.Portrait;
	}

	public enum SystemLanguage { Chinese, Dutch, English, French, German, Italian, Japanese, Korean, Portuguese, Russian, Spanish, Unknown }

	public static class Application
	{
		internal static bool s_quit;

		public static void Quit() { s_quit = true; }
		public static void OpenURL(string url) { Console.WriteLine("open url " + url); }

		// From LC_ALL or LANG, e.g. fr_FR.UTF-8 -> French; unset or C -> English.
		public static SystemLanguage systemLanguage {
			get {
				string lang = Environment.GetEnvironmentVariable("LC_ALL");
				if (string.IsNullOrEmpty(lang))
					lang = Environment.GetEnvironmentVariable("LANG");
				string code = (lang ?? "").Split('_', '.', '-')[0].ToLowerInvariant();
				switch (code) {
				case "": case "c": case "posix": case "en": return SystemLanguage.English;
				case "fr": return SystemLanguage.French;
				case "de": return SystemLanguage.German;
				case "es": return SystemLanguage.Spanish;
				case "it": return SystemLanguage.Italian;
				case "pt": return SystemLanguage.Portuguese;
				case "nl": return SystemLanguage.Dutch;
				case "ru": return SystemLanguage.Russian;
				case "ja": return SystemLanguage.Japanese;
				case "ko": return SystemLanguage.Korean;
				case "zh": return SystemLanguage.Chinese;
				default: return SystemLanguage.Unknown;
				}
			}
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message ?? "Null"); }
		public static void LogError(object message) { Console.WriteLine("ERROR: " + (message ?? "Null")); }

		// EXCEPTION: <Type>: <message> at <first stack frame of the game's own code>
		public static void LogException(Exception e)
		{
			while ((e is TypeInitializationException || e is System.Reflection.TargetInvocationException) && e.InnerException != null)
				e = e.InnerException;
			string at = "?";
			foreach (var frame in new StackTrace(e, true).GetFrames()) {
				var method = frame.GetMethod();
				string file = frame.GetFileName(), ns = method?.DeclaringType?.Namespace ?? "";
				bool game = file != null ? !file.Replace('\\', '/').Contains("/stubs/")
					: !(ns.StartsWith("System") || ns.StartsWith("Microsoft") || ns.StartsWith("UnityEngine"));
				if (method != null && game) {
					at = method.DeclaringType?.Name + "." + method.Name + (file != null ? " (" + Path.GetFileName(file) + ":" + frame.GetFileLineNumber() + ")" : "");
					break;
				}
			}
			Console.WriteLine("EXCEPTION: " + e.GetType().Name + ": " + e.Message + " at " + at);
		}
	}

	public enum FullScreenMovieControlMode { CancelOnInput }
	public enum FullScreenMovieScalingMode { AspectFill }

	public static class Handheld
	{
		public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode, FullScreenMovieScalingMode scalingMode)
		{
			Console.WriteLine("movie " + path);
			return true;
		}
	}
}
