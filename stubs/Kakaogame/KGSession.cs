// Stand-in for the Kakao Game SDK's session, player and result types (the SDK and its service are absent): it signs in one local player.
using System;
using System.Collections.Generic;
using Kakaogame.SDK.Kakao;

namespace Kakaogame.SDK
{
	public static class KGResultCode
	{
		public const int Success = 200;
		public const int Forbidden = 403;
		public const int NetworkFailure = 1001;
		public const int ServerTimeout = 2001;
		public const int ServerConnectionFailed = 2002;
		public const int AlreadyUsedIDPAccount = 3002;
		public const int NotKakaoTalkUser = 7001;
		public const int MessageSettingDisabled = 7002;
		public const int ExceedDailyUsage = 7003;
		public const int ExceedMonthlyUsage = 7004;
		public const int UserCanceled = 9001;
	}

	public class KGResult
	{
		public int code;
		public string description;

		internal KGResult(int code, string description = "")
		{
			this.code = code;
			this.description = description;
		}

		public bool isSuccess { get { return code == KGResultCode.Success; } }

		internal static KGResult Ok() { return new KGResult(KGResultCode.Success); }
	}

	public delegate void KGResultCallbackWithPermissionGranted(KGResult result, bool granted);

	public enum KGIdpCode { KGIdpCodeNone, KGIdpCodeKakao, KAKAO, KAKAOTALK_OFFICIAL }

	public static class KGIdpCodeString
	{
		public const string Kakao = "Kakao";
		public const string Guest = "Guest";
	}

	public class KGIdpProfile
	{
		public string idpCode;

		/// <summary>The local profile comes from the settings, so it is always up to date.</summary>
		public static void RefreshLocalIdpProfile(Action<KGResult> callback) { callback(KGResult.Ok()); }
	}

	public class KGPlayer
	{
		public string playerId;
		public KGIdpProfile idpProfile;

		/// <summary>The platform friend list is empty here.</summary>
		public static void LoadFriendPlayers(Action<KGResult, List<KGPlayer>> callback)
		{
			callback(KGResult.Ok(), new List<KGPlayer>());
		}
	}

	/// <summary>The signed-in player: null until a login, null again after a logout. The device keeps the last sign-in, the logouts and the day's invites (PlayerPrefs), as the SDK keeps its session.</summary>
	public class KGLocalPlayer : KGPlayer
	{
		public static KGLocalPlayer currentPlayer;
		internal static int logouts { get { return UnityEngine.PlayerPrefs.GetInt("KGLogouts"); } set { UnityEngine.PlayerPrefs.SetInt("KGLogouts", value); } }
		internal static int invitesToday { get { return UnityEngine.PlayerPrefs.GetInt("KGInvites" + DateTime.Today.ToString("yyyyMMdd")); } set { UnityEngine.PlayerPrefs.SetInt("KGInvites" + DateTime.Today.ToString("yyyyMMdd"), value); } }

		/// <summary>The player id and nickname come from GAME_PLAYER_ID and GAME_PLAYER_NAME; a guest after a logout is a new player with its own id; playerId keeps a player's own id (a resumed or linked one).</summary>
		internal static void SignIn(bool kakao, string playerId = null)
		{
			string id = Environment.GetEnvironmentVariable("GAME_PLAYER_ID");
			string name = Environment.GetEnvironmentVariable("GAME_PLAYER_NAME");
			if (string.IsNullOrEmpty(id)) id = "local-player";
			if (string.IsNullOrEmpty(name)) name = "Player";
			if (!kakao && logouts > 0) id += "-guest" + logouts;
			KGIdpProfile profile = kakao
				? new KGKakaoProfile { idpCode = KGIdpCodeString.Kakao, nickname = name, thumbnailImageUrl = "", idpUserId = id, uuid = id, isAppRegistered = true, remainingInviteCount = 30 - invitesToday }
				: new KGIdpProfile { idpCode = KGIdpCodeString.Guest };
			currentPlayer = new KGLocalPlayer { playerId = playerId ?? id, idpProfile = profile };
			UnityEngine.PlayerPrefs.SetString("KGPlayer", (kakao ? "kakao:" : "guest:") + currentPlayer.playerId);
		}
	}

	public static class KGSession
	{
		/// <summary>Authorized while a login is still signed in: a later start resumes the player last signed in on the device.</summary>
		public static void Start(Action<KGResult, bool> callback)
		{
			string saved = UnityEngine.PlayerPrefs.GetString("KGPlayer");
			if (KGLocalPlayer.currentPlayer == null && saved != "") KGLocalPlayer.SignIn(saved.StartsWith("kakao:"), saved.Substring(6));
			callback(KGResult.Ok(), KGLocalPlayer.currentPlayer != null);
		}
		public static void Pause(Action<KGResult> callback) { callback(KGResult.Ok()); }
		public static void Resume(Action<KGResult> callback) { callback(KGResult.Ok()); }
	}

	public static class KGSessionForCustomUI
	{
		/// <summary>KGIdpCodeNone signs in as a guest, any other code with a Kakao profile.</summary>
		public static void Login(KGIdpCode idpCode, Action<KGResult> callback)
		{
			KGLocalPlayer.SignIn(idpCode != KGIdpCode.KGIdpCodeNone);
			callback(KGResult.Ok());
		}

		public static void Logout(Action<KGResult> callback)
		{
			KGLocalPlayer.currentPlayer = null;
			KGLocalPlayer.logouts++;
			UnityEngine.PlayerPrefs.DeleteKey("KGPlayer");
			callback(KGResult.Ok());
		}

		/// <summary>Links the signed-in player to a Kakao profile under the same player id.</summary>
		public static void Connect(KGIdpCode idpCode, Action<KGResult> callback)
		{
			if (KGLocalPlayer.currentPlayer == null)
			{
				callback(new KGResult(401, "not signed in"));
				return;
			}
			KGLocalPlayer.SignIn(true, KGLocalPlayer.currentPlayer.playerId);
			callback(KGResult.Ok());
		}
	}

	public static class KGGoogleGames
	{
		public static void Login(Action<KGResult> callback) { callback(KGResult.Ok()); }
	}

	public static class KGApplication
	{
		public static void CheckPermissions(List<string> permissions, KGResultCallbackWithPermissionGranted callback)
		{
			callback(KGResult.Ok(), true);
		}

		public static void RequestPermissionsWithDescriptionPopup(List<string> permissions, List<string> descriptions, string message, KGResultCallbackWithPermissionGranted callback)
		{
			callback(KGResult.Ok(), true);
		}
	}

	public static class KGSystem
	{
		public static string countryCode { get { return "kr"; } }
	}
}

namespace Kakaogame.Base
{
	// The game imports this namespace but uses nothing from it.
	internal static class NamespaceMarker { }
}
