// Stand-in for the Unity engine (UnityEngine.Social, UnityEngine.SocialPlatforms): a local platform that prints what is reported.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		void Authenticate(Action<bool> callback);
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ReportScore(long score, string board, Action<bool> callback);
		void ReportProgress(string achievementID, double progress, Action<bool> callback);
		void ShowLeaderboardUI();
	}

	public class LocalUser : ILocalUser
	{
		public virtual void Authenticate(Action<bool> callback)
		{
			callback?.Invoke(true);
		}
	}

	public class Local : ISocialPlatform
	{
		readonly LocalUser m_localUser = new LocalUser();
		readonly Dictionary<string, long> m_scores = new Dictionary<string, long>();
		readonly Dictionary<string, double> m_progress = new Dictionary<string, double>();

		public virtual ILocalUser localUser { get { return m_localUser; } }

		public virtual void ReportScore(long score, string board, Action<bool> callback)
		{
			Console.WriteLine("report score " + score + " to " + board);
			m_scores[board] = m_scores.TryGetValue(board, out long best) ? Math.Max(best, score) : score;
			callback?.Invoke(true);
		}

		public virtual void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			Console.WriteLine("report progress " + achievementID + " " + progress.ToString(CultureInfo.InvariantCulture));
			m_progress[achievementID] = progress;
			callback?.Invoke(true);
		}

		public virtual void ShowLeaderboardUI()
		{
			if (m_scores.Count == 0)
				Console.WriteLine("leaderboard empty");
			foreach (var pair in m_scores)
				Console.WriteLine("leaderboard " + pair.Key + " = " + pair.Value);
		}
	}
}

namespace UnityEngine
{
	public static class Social
	{
		public static ISocialPlatform Active { get; set; } = new Local();
		public static ILocalUser localUser { get { return Active.localUser; } }
		public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }
		public static void ReportProgress(string achievementID, double progress, Action<bool> callback) { Active.ReportProgress(achievementID, progress, callback); }
		public static void ShowLeaderboardUI() { Active.ShowLeaderboardUI(); }
	}
}
