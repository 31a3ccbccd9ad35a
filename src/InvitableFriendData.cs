/*
 * Holds one invitable friend: the Kakao game SDK profile, ids, nickname, image URL, invite flag
 * and a time value.
 */
using UnityEngine;

public class InvitableFriendData
{
	public string userID;
	public string nickName;
	public string profileImgUrl;
	public Texture2D texture;
	public Kakaogame.SDK.KGIdpProfile idpProfile;
	public bool bInvited;
	public string userUuid;
	public long lActiveTime;
	
	public InvitableFriendData(Kakaogame.SDK.KGIdpProfile profile, string uID, string nick, bool invited, string imgUrl="", string uuid="", long delTime=0)
	{
		idpProfile = profile;
		userID = uID;
		nickName = nick;
		profileImgUrl = imgUrl;
		bInvited = invited;
		// Starts null; no code here loads an image from profileImgUrl.
		texture = null;
		userUuid = uuid;
		// The delTime argument fills lActiveTime.
		lActiveTime = delTime;
	}
}
