/*
 * One ranking row: the rank, the name, the record weight in the user's unit, a crown for first
 * place, and a profile picture. A coroutine fetches the picture from Facebook or Google, depending
 * on soType. FriendID caches the textures under a prefixed key, so a picture already cached skips
 * the download.
 */
using UnityEngine;
using System.Collections;

public class AlbumRankingItem : MonoBehaviour {
	public UILabel labRank;
	public UILabel labUserName;
	public UILabel labRecord;
	public UISprite sprCrown;
	public UITexture texProfile;
	
	private readonly Color topColor = new Color(0.976470588f, 0.9137254902f, 0.3843137255f);
	private readonly Color myColor = new Color(0.552941176f, 0.9058823529f, 1.0f);
	
	public void SetInfo(int index, int myIndex, AlbumRankingData rankData) {
		// index is zero-based, so entry 0 shows rank 1.
		labRank.text = (index + 1).ToString();
		labUserName.text = rankData.firstname;
		labRecord.text = string.Format("{0:f2} " + RF2UI_Control.instance().m_SourceTextData.GetLbs(), RF2UI_Control.instance().GetWeightValue(rankData.fishrecord));
		// First place always gets the crown and the top colour, even when it is the player. The
		// player colour applies only from second place down.
		if(index == 0) {
			sprCrown.gameObject.SetActive(true);
			labRank.color = topColor;
			labUserName.color = topColor;
			labRecord.color = topColor;
		} else {
			sprCrown.gameObject.SetActive(false);
			if(index == myIndex) {
				labRank.color = myColor;
				labUserName.color = myColor;
				labRecord.color = myColor;
			} else {
				labRank.color = Color.white;
				labUserName.color = Color.white;
				labRecord.color = Color.white;
			}
		}
		
		// soType 2 selects Google using so_userid. Any other value goes to Facebook using the
		// numeric userid.
		if(index != myIndex) {
			if(rankData.soType == 2) {
				StartCoroutine(GetTexture_GoogleFriends(rankData.so_userid, false));
			} else {
				StartCoroutine(GetTexture_FacebookFriends(rankData.userid, false));
			}
		} else {
			if(rankData.soType == 2) {
				StartCoroutine(GetTexture_GoogleFriends(rankData.so_userid, true));
			} else {
				StartCoroutine(GetTexture_FacebookFriends(rankData.userid, true));
			}
		}
	}
	
	// ['소셜친구 사진얻기'] 페이스북 사진얻기 //
	private IEnumerator GetTexture_FacebookFriends(long longId, bool isMyProfile)
	{
		// The "f_" and "g_" prefixes keep Facebook and Google IDs apart in the shared picture
		// cache.
		string socialID = "f_" + longId.ToString();
		long m_longId = longId;
		
		Texture2D tex = FriendID.GetFriendPics(socialID);
		
		if (tex == null) 
		{
			using ( WWW www = new WWW ( "https://graph.facebook.com/"+ m_longId +"/picture" ) ) 
			{
				yield return (WWW)www;
				
				// The picture is cached and shown only if the request succeeded and the texture is
				// at least 50 pixels wide. Otherwise the profile texture stays as it was.
				if(string.IsNullOrEmpty (www.error) && www.texture!=null && www.texture.width>=50)
				{ 
					FriendID.AddFriendPics(socialID,www.texture);
					texProfile.mainTexture = www.texture;
				}
			}			
		}
		else
		{
			texProfile.mainTexture = tex;
		}
	}
	
	// ['소셜친구 사진얻기']구글 사진얻기 //
	private IEnumerator GetTexture_GoogleFriends(string googleID, bool isMyProfile)
	{
		string socialID = "g_" + googleID;
		
		Texture2D tex = FriendID.GetFriendPics(socialID);
		
		if(tex == null) {
			// Two requests run in sequence: the profile JSON gives the image URL, then the image
			// is downloaded. If the first request fails, purl stays null and the second request is
			// skipped.
			string purl = null;
			using(WWW gwww = new  WWW("https://www.googleapis.com/plus/v1/people/" + googleID + "?fields=image&key=YOUR_GOOGLE_API_KEY")) {
				yield return gwww;
				
				if(string.IsNullOrEmpty(gwww.error)) {
					Result_GoogleProfile gData = JsonFx.Json.JsonReader.Deserialize<Result_GoogleProfile>(gwww.text);
					purl = gData.image.url;
				}
			}
			
			if(purl != null) {
				using(WWW gwww2 = new WWW(purl)) {
					yield return gwww2;
					
					if(string.IsNullOrEmpty(gwww2.error)) {
						FriendID.AddFriendPics(socialID, gwww2.texture);
						texProfile.mainTexture = gwww2.texture;
					}
				}
			}
		} else
		{
			texProfile.mainTexture = tex;
		}
	}
}
