/*
 * Builds a request header whose user fields depend on the login social type: type 4 takes id and
 * nickname from KakaoManager, and any other type sends "-1" and "0".
 */
using UnityEngine;


public class Json_4024 : UnityJsonDataHeader
{
	public Json_4024()
	{
		socialType = GlobalData.Instance().login_SocialType;
		if(socialType == 4)		// kakao
		{
			userid = KakaoManager.Instance.GetPlayerID();
			username = KakaoManager.Instance.GetNickName();
			firstname = ""+0;
		}
		else
		{
			userid = ""+-1;
			username = ""+0;
			firstname = ""+0;
		}
	}
	public string userid { get; set; }
	public int socialType { get; set; }
	public string username { get; set; }
	public string firstname { get; set; }
}
