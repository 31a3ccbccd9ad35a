// Stand-in for the Unity engine's Social API and its Game Center / Play Games platform (the engine
// is not rebuilt): a local player is signed in, whose id and name come from the environment
// variables GAME_PLAYER_ID and GAME_PLAYER_NAME (defaults "local-player" and "Player"); the
// achievement and leaderboard screens show nothing.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	public interface IUserProfile
	{
		string id { get; }
		string userName { get; }
	}

	public interface ILocalUser : IUserProfile
	{
		bool authenticated { get; }
	}
}

namespace UnityEngine
{
	public static class Social
	{
		sealed class LocalUser : ILocalUser
		{
			public string id => Environment.GetEnvironmentVariable("GAME_PLAYER_ID") is string s && s != "" ? s : "local-player";
			public string userName => Environment.GetEnvironmentVariable("GAME_PLAYER_NAME") is string s && s != "" ? s : "Player";
			public bool authenticated => true;
		}

		public static ILocalUser localUser { get; } = new LocalUser();
		public static void ShowAchievementsUI() { }
		public static void ShowLeaderboardUI() { }
	}
}
