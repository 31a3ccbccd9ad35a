// Stand-in for the Kakao Game SDK's Kakao profile and KakaoTalk message calls (no KakaoTalk here: the invitable friends come from a setting, a message goes nowhere).
using System;
using System.Collections.Generic;

namespace Kakaogame.SDK.Kakao
{
	public enum KGKakaoTalkOS { Unknown, Android, iOS }

	public class KGKakaoProfile : KGIdpProfile
	{
		public string nickname;
		public string thumbnailImageUrl;
		public string idpUserId;
		public long serviceUserId;
		public string uuid;
		public int remainingInviteCount;
		public bool isAppRegistered;
		public bool isAllowedMessage;
		public KGKakaoTalkOS kakaoTalkOS;

		/// <summary>The KakaoTalk friends without the game that GAME_INVITABLE_FRIENDS names (nicknames, comma-separated; each is its friend's id). It answers on the next frame, as the SDK answers after its request.</summary>
		public static void LoadRecommendedInvitableFriendProfiles(int offset, int limit, Action<KGResult, int, List<KGKakaoProfile>> callback)
		{
			var friends = new List<KGKakaoProfile>();
			foreach (string name in (Environment.GetEnvironmentVariable("GAME_INVITABLE_FRIENDS") ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
				friends.Add(new KGKakaoProfile { idpCode = KGIdpCodeString.Kakao, nickname = name, thumbnailImageUrl = "", idpUserId = name, uuid = name, isAllowedMessage = true, kakaoTalkOS = KGKakaoTalkOS.Android });
			new UnityEngine.GameObject("KGAnswer").AddComponent<KGAnswer>().Do = () => callback(KGResult.Ok(), friends.Count, friends);
		}
	}

	/// <summary>Calls an answer back on the next frame, then goes.</summary>
	class KGAnswer : UnityEngine.MonoBehaviour
	{
		public Action Do;
		void Update() { Do(); Destroy(gameObject); }
	}

	public static class KGKakaoTalkMessage
	{
		/// <summary>The message is sent: the signed-in player has one invite fewer left today (30 a day; none left, the day's use is exceeded).</summary>
		public static void SendNewInviteMessage(KGKakaoProfile profile, string templateId, Dictionary<string, object> templateArgs, Action<KGResult> callback)
		{
			var me = (KGKakaoProfile)KGLocalPlayer.currentPlayer.idpProfile;
			if (me.remainingInviteCount == 0)
			{
				callback(new KGResult(KGResultCode.ExceedDailyUsage));
				return;
			}
			me.remainingInviteCount--;
			KGLocalPlayer.invitesToday++;
			callback(KGResult.Ok());
		}
	}
}
