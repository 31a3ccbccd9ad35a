// Stand-in for the Kakao Game SDK's Kakao profile and KakaoTalk message calls (no KakaoTalk here: no friends, no messages).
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

		/// <summary>There are no KakaoTalk friends to invite: the list is empty. It answers on the next frame, as the SDK answers after its request.</summary>
		public static void LoadRecommendedInvitableFriendProfiles(int offset, int limit, Action<KGResult, int, List<KGKakaoProfile>> callback)
		{
			new UnityEngine.GameObject("KGAnswer").AddComponent<KGAnswer>().Do = () => callback(KGResult.Ok(), 0, new List<KGKakaoProfile>());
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
		/// <summary>No message can be sent: the local player has no KakaoTalk.</summary>
		public static void SendNewInviteMessage(KGKakaoProfile profile, string templateId, Dictionary<string, object> templateArgs, Action<KGResult> callback)
		{
			callback(new KGResult(KGResultCode.NotKakaoTalkUser, "KakaoTalk is not available"));
		}
	}
}
