// Stand-in for the Google Play Games plug-in: the platform is the engine's local social stand-in.
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : Local
	{
		private static PlayGamesPlatform s_instance;

		public static bool DebugLogEnabled { get; set; }

		/// <summary>
		/// This stub ignores the configuration, while the real plug-in builds its client from the
		/// configuration it is given.
		/// </summary>
		public static void InitializeInstance(BasicApi.PlayGamesClientConfiguration configuration)
		{
			if (s_instance == null)
				s_instance = new PlayGamesPlatform();
		}

		public static PlayGamesPlatform Activate()
		{
			InitializeInstance(default);
			UnityEngine.Social.Active = s_instance;
			return s_instance;
		}
	}

	public class PlayGamesLocalUser
	{
		public class PlayerStats {}
	}

	public interface TokenClient {}
}

namespace GooglePlayGames.BasicApi
{
	public enum CommonStatusCodes { }
	public enum ResponseStatus { }

	public struct PlayGamesClientConfiguration
	{
		public class Builder
		{
			public PlayGamesClientConfiguration Build() { return new PlayGamesClientConfiguration(); }
		}
	}
}

namespace GooglePlayGames.BasicApi.Events
{
	public interface IEvent {}
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
	public class Invitation {}
}

namespace GooglePlayGames.Native.PInvoke
{
	public class PlatformConfiguration {}
}
