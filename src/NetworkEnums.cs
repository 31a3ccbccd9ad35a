/// <summary>
/// Protocol numbers and result codes named in the code. The numbers are the request numbers that
/// RF2Facebook_Json.SetJsonData takes (an int), so the groups passed without a cast are int
/// constants.
/// </summary>
public static class RF2Define
{
	public static class REMOTE_CODE
	{
		// Switches the signed-in account to the social id set in GlobalData (reply: ret 0 fail,
		// 1 new account, 2 replace).
		public const int ENUM_REMOTE_EVENT_KAKAO_ID_CHANGE = 4025;
	}
}

public static class ServerRequest
{
	public const int REQ_5023_GEAR_SHOP_LIST = 5023;
	public const int REQ_6015_INAPP_STORE_LIST = 6015;
}

/// <summary>
/// Rival league requests (replies Result_7401, 7403, 7410, 7411).
/// </summary>
public enum eProtocol722
{
	getRivalRanking = 7401,
	getRivalResult = 7403,
	getLastBattle = 7410,
	requestRivalToken = 7411,
}

public enum eNetworkKind
{
	Send_Invite = 3000,
}

public enum eRet
{
	SUCCEED = 1,
}

/// <summary>
/// Ad setting sent by the server as an int, and the ad network it selects.
/// </summary>
public enum ADSTATUS
{
	None = 0,
	UnityAd_Only,
	UnityAd_First,
	UnityAd_Vungle,
	Vungle_Only,
	Vungle_First,
}

public enum ADKind
{
	None = 0,
	UnityADs,
	Vungle,
}
