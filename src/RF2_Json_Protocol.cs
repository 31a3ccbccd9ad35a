/*
 * Request payload classes that read player identity from global singletons in their constructors,
 * so each object holds the values present at construction and later changes don't reach it.
 * Json_4020 and Json_4022 also stamp the current date through RF2Facebook_Json.nowDateToInt.
 * Json_4023 copies the three login fields unchanged. BestUserData only holds fields and has no
 * logic.
 */
using System;
using JsonFx.Json;

public class Json_4020: UnityJsonDataHeader
{
	public string nickName;

	public Json_4020()
	{
		username = GlobalData.Instance().FACEBOOKNAME;
		firstname = RF2UI_Control.instance().GetUserFirstName;
		today = RF2Facebook_Json.nowDateToInt();
		// The nickname is read from nickInput at construction, so the input field must already
		// hold the chosen value when this request is built.
		nickName = FaceBookID_Login_NGUI.Instance.nickInput.value;

		string cmpFaceBookID = GlobalData.Instance().FACEBOOKID;

		// A stored ID of "-1" sets the user ID to -1 and overwrites the username and first name
		// assigned above with "0". Any other ID takes the numeric user ID from RF2UI_Control.
		if(cmpFaceBookID.Equals("-1"))
		{
			userid = -1;
			username = "0";
			firstname = "0";
		}
		else
		{
			userid = RF2UI_Control.instance().GetFaceBookUserID_Long;
		}
	}
	
	public long userid {get; set;}
	public string username { get; set; }
	public string firstname { get; set; }
	public int today { get; set; }
}

public class BestUserData
{
	public int spot;
	public int point;
	public string nickName;
	public string country;
	public int userLv;
	public string socialID;
	public int socialType;
}


public class Json_4022: UnityJsonDataHeader
{
	public Json_4022()
	{
		socialType = GlobalData.Instance().login_SocialType;
		userid = MonoSingleton<KakaoManager>.Instance.GetPlayerID();
		// Every string field defaults to "0". Only socialType 4 fills username, profileURL and
		// nickName from the manager, and firstname stays "0" in all cases.
		username = "0";
		firstname = "0";
		nickName = "0";
		profileURL = "0";
		if(socialType == 4)
		{
			username = MonoSingleton<KakaoManager>.Instance.GetNickName();
			profileURL = MonoSingleton<KakaoManager>.Instance.GetMyProfileURL();
			nickName = username;
		}
		today = RF2Facebook_Json.nowDateToInt();
	}
	
	public string userid {get; set;}
	public int socialType {get; set;}
	public string username { get; set; }
	public string firstname { get; set; }
	public int today { get; set; }
	public string nickName;
	public string profileURL;
}

public class Json_4023: UnityJsonDataHeader
{
	public Json_4023()
	{
		socialType = GlobalData.Instance().login_SocialType;
		socialID = GlobalData.Instance().login_SocialAccount;
		userid = GlobalData.Instance().login_SocialID;
	}
	
	public int socialType { get; set; }
	public string socialID { get; set; }
	public string userid { get; set; }
}
