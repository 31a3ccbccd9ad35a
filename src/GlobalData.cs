using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Serializable fish table row. Stats are obscured values so they are not stored as plain numbers
/// in memory.
/// </summary>
[Serializable]
public class RawFishData
{
	public ObscuredInt id;		//pk, fk, not null
	public ObscuredInt index;	//not null
	public ObscuredInt level;	//not null
	public ObscuredFloat str;	//not null
	public ObscuredFloat ccStr;	//not null
	public ObscuredFloat hp;	//not null
	public ObscuredFloat baseSize;	//not null
	public ObscuredFloat priceRatio;//not null
	public ObscuredFloat recover;	//not null
	public ObscuredFloat speed;	//not null
	public ObscuredFloat guard;	//not null
	public string prefabPath;	//not null	len:64
	private ObscuredFloat curSize;
	private ObscuredFloat curPower;
	public ObscuredInt dailyRType;
	public ObscuredInt dailyRVaule;
	/// <summary>
	/// Defaults to 0.4 until the table sets it.
	/// </summary>
	public ObscuredFloat scale = 0.4f;
	public ObscuredInt map1;
	public ObscuredInt map2;
	
	//minigame fishList
	public string name;					// len : 32
    public Vector3 preViewRotation;
    public Vector3 preViewScale;
    
    //daily album info
    public Vector3 fishAlbumPosition;
    public Vector3 fishAlbumRotation;
    public Vector3 fishAlbumScale;
	
	//property
	public string Fishname {
		get {
			// The name is looked up by id in the localised text, not taken from the name field.
			return RF2UI_Control.instance().m_UI_SystemFont.getFishName((int)id);
		}
	}
	
	public float Size {
		get {
			return curSize;
		}
		set {
			curSize = value;
		}
	}
	
	public float Power {
		get {
			return curPower;
		}
		set {
			curPower = value;
		}
	}

	//functions
	public void CloneData(FishData clone) {
		clone.id = id;
		clone.index = index;
		clone.level = level;
		clone.str  = str;
		clone.hp = hp;
		clone.baseSize = baseSize;
		clone.priceRatio = priceRatio;
		clone.recover  = recover;
		clone.speed = speed;
		clone.guard = guard;
		clone.scale = scale;
		clone.Size = curSize;
		clone.Power = curPower;
		clone.ccStr = ccStr;
		clone.prefabPath = prefabPath;
		clone.dailyRType = dailyRType;
		// The source field is spelled dailyRVaule and the target dailyRValue; a rename must change
		// both.
		clone.dailyRValue = dailyRVaule;
		clone.map1 = map1;
		clone.map2 = map2;
	}
	
	/// <summary>
	/// Unlike the FishData overload, this one also copies the album position, rotation and scale.
	/// </summary>
	public void CloneData(RawFishData clone) {
		clone.id = id;
		clone.index = index;
		clone.level = level;
		clone.str  = str;
		clone.hp = hp;
		clone.baseSize = baseSize;
		clone.priceRatio = priceRatio;
		clone.recover  = recover;
		clone.speed = speed;
		clone.guard = guard;
		clone.scale = scale;
		clone.Size = curSize;
		clone.ccStr = ccStr;
		clone.prefabPath = prefabPath;
		clone.dailyRType = dailyRType;
		clone.dailyRVaule = dailyRVaule;
		clone.map1 = map1;
		clone.map2 = map2;
        clone.fishAlbumPosition = fishAlbumPosition;
        clone.fishAlbumRotation = fishAlbumRotation;
        clone.fishAlbumScale = fishAlbumScale;
	}
}

public class MapFishList
{
	public ArrayList fishList;
}

/// <summary>
/// Game-wide state that lives across scenes: the app language, the login ids, the server state
/// step, the fish table with its map lists, and small helpers for remaining-time strings, grade
/// icons and layers.
/// </summary>
public class GlobalData
{
	public enum language { KO, EN, ZH, TC, JA, DE, FR, ES, PT, RU, IT, ID }
	public enum SocialType { SOCIAL_NONE = -1, SOCIAL_INAPP = 2, SOCIAL_GAMECENTER = 3, SOCIAL_KAKAO = 4 }

	// Indexed by AppLanguage: the suffix of the language-dependent data files and the language
	// code sent in every request header.
	public static string[] langStrPath = { "KO", "EN", "ZH", "TC", "JA", "DE", "FR", "ES", "PT", "RU", "IT", "ID" };
	public static string[] LangCode = { "ko", "en", "zh-CN", "zh-TW", "ja", "de", "fr", "es", "pt", "ru", "it", "id" };
	public static int AppLanguage = (int)language.EN;
	public static string AppContryCode = "USA";	// ISO 3166 alpha-3

	// login
	public int ServerStateStep = 0;
	public int ServerFBStateAD = 0;
	public int ServerVersion = 0;
	public string RF2IDFA = string.Empty;
	public int login_SocialType = -2;	// -2 unknown, -1 guest, 1 facebook, 2 google, 3 game center, 4 kakao
	public string login_SocialAccount = string.Empty;
	public string login_SocialID = string.Empty;
	public string FACEBOOKID = "-1";
	public string FACEBOOKNAME = string.Empty;
	public int UserIndexID = 0;
	public bool bLaunchFacebook = false;
	public bool bLaunchWebLink = false;
	public bool bLaunchPlayHeaven = false;
	public bool CheckStart = false;
	public bool IsCheckBucksSync_MainUI = false;
	public bool IsShowDailyBonusEvent = false;

	// server options
	public int ShareON = 0;
	public bool ResultAniOn = false;
	public float TStoreRatio = 1f;
	public string downDataRod = string.Empty;
	public string downDataLine = string.Empty;
	public string downDataLure = string.Empty;

	// device and battle view
	public int BattleCameraView = 1;	// 1 normal, 2 VR
	public int DeviceModel = 0;
	public int Generation = 0;
	public float AsRatio = 1f;
	public bool Excetion = false;

	public int TempAquaFish = -1;	// fish id shown in the aquarium before the server adds it, -1 none

	// fish table
	public bool bLoadFishData = false;
	public RawFishData[] fishObjectList2;	// album order
	private RawFishData[] catchItemList;	// ids 900 and up
	private Dictionary<int, RawFishData> fishTable = new Dictionary<int, RawFishData>();
	private Dictionary<int, MapFishList> mapFishNormal = new Dictionary<int, MapFishList>();
	private Dictionary<int, MapFishList> mapFishRare = new Dictionary<int, MapFishList>();

	private string serverURL;

	private static GlobalData inst = null;
	public static GlobalData Instance()
	{
		if (inst == null)
		{
			inst = new GlobalData();
			inst.LoadLoginInfo();
			inst.LoadFishData();
		}
		return inst;
	}

	/// <summary>
	/// The game server address: GAME_SERVER_URL from the environment when set, otherwise the
	/// settings file shipped with the data.
	/// </summary>
	public string ServerURL
	{
		get {
			if (serverURL == null)
			{
				serverURL = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
				if (string.IsNullOrEmpty(serverURL))
					serverURL = Resources.Load<TextAsset>("Data/Settings/Server").text.Trim();
			}
			return serverURL;
		}
	}

	#region login
	public void SaveLoginInfo()
	{
		EncryptedPlayerPrefs.SetInt("LOGIN_SOCIAL_TYPE", login_SocialType);
		EncryptedPlayerPrefs.SetString("LOGIN_ID", FACEBOOKID);
		EncryptedPlayerPrefs.SetString("LOGIN_NAME", FACEBOOKNAME);
	}

	void LoadLoginInfo()
	{
		login_SocialType = EncryptedPlayerPrefs.GetInt("LOGIN_SOCIAL_TYPE", -2);
		FACEBOOKID = EncryptedPlayerPrefs.GetString("LOGIN_ID", "-1");
		FACEBOOKNAME = EncryptedPlayerPrefs.GetString("LOGIN_NAME", string.Empty);
	}

	public void GoUpdate()
	{
		bLaunchWebLink = true;
		Application.OpenURL("market://details?id=" + Application.identifier);
	}

	public void SendMail()
	{
		bLaunchWebLink = true;
		Application.OpenURL("mailto:?subject=" + Uri.EscapeDataString("User " + UserIndexID));
	}
	#endregion

	#region fish table
	/// <summary>
	/// Reads Data/FishData/Fish: rows keyed by fish id, each a positional array in the order read
	/// below. The map lists come from map1 and map2 (0 for none); ids 500 to 799 are the rare
	/// ones.
	/// </summary>
	void LoadFishData()
	{
		Dictionary<string, object> fishDic = FileIO.Instance().loadJsonDataTxt("Data/FishData/Fish");
		List<RawFishData> albumList = new List<RawFishData>();
		List<RawFishData> itemList = new List<RawFishData>();

		foreach (KeyValuePair<string, object> entry in fishDic)
		{
			List<object> list = new List<object>((IEnumerable<object>)entry.Value);
			int i = 0;

			RawFishData fish = new RawFishData();
			fish.id				= Convert.ToInt32(entry.Key);
			fish.index			= Convert.ToInt32(list[i++]);
			fish.level			= Convert.ToInt32(list[i++]);
			fish.str			= float.Parse(list[i++].ToString());
			fish.ccStr			= float.Parse(list[i++].ToString());
			fish.hp				= float.Parse(list[i++].ToString());
			fish.baseSize		= float.Parse(list[i++].ToString());
			fish.priceRatio		= float.Parse(list[i++].ToString());
			fish.recover		= float.Parse(list[i++].ToString());
			fish.speed			= float.Parse(list[i++].ToString());
			fish.guard			= float.Parse(list[i++].ToString());
			fish.prefabPath		= list[i++].ToString();
			fish.map1			= Convert.ToInt32(list[i++]);
			fish.map2			= Convert.ToInt32(list[i++]);
			fish.dailyRType		= Convert.ToInt32(list[i++]);
			fish.dailyRVaule	= Convert.ToInt32(list[i++]);
			fish.name			= fish.prefabPath;
			// No art is shipped, so the preview and album placements are the plain ones.
			fish.preViewRotation	= Vector3.zero;
			fish.preViewScale		= Vector3.one;
			fish.fishAlbumPosition	= Vector3.zero;
			fish.fishAlbumRotation	= Vector3.zero;
			fish.fishAlbumScale		= Vector3.one;

			fishTable[fish.id] = fish;
			// 800s are the event fish and 900s the catch items: neither is in the album or a map.
			if (fish.id >= 900)
				itemList.Add(fish);
			if (fish.id >= 800)
				continue;
			albumList.Add(fish);
			AddMapFish(fish.map1, fish.id);
			AddMapFish(fish.map2, fish.id);
		}

		albumList.Sort((a, b) => ((int)a.index).CompareTo((int)b.index));
		fishObjectList2 = albumList.ToArray();
		catchItemList = itemList.ToArray();
		bLoadFishData = true;
	}

	void AddMapFish(int map, int fishID)
	{
		if (map <= 0)
			return;
		Dictionary<int, MapFishList> table = (fishID >= 500 && fishID < 800) ? mapFishRare : mapFishNormal;
		if (!table.ContainsKey(map))
		{
			table[map] = new MapFishList();
			table[map].fishList = new ArrayList();
		}
		table[map].fishList.Add(fishID);
	}

	public RawFishData GetFishLoadPathFromID(int fishID)
	{
		return fishTable[fishID];
	}

	public RawFishData GetFishDataFromIndex(int index)
	{
		return fishObjectList2[index];
	}

	/// <summary>
	/// A new copy of the table entry on each call, since callers roll size and stats into it.
	/// </summary>
	public FishData GetFishDataOriginal(int fishID)
	{
		FishData fish = new GameObject("FishData_" + fishID).AddComponent<FishData>();
		fishTable[fishID].CloneData(fish);
		return fish;
	}

	public FishData GetFishDataFromID(int fishID)
	{
		return GetFishDataOriginal(fishID);
	}

	public FishData GetCatchItemFromIndex(int index)
	{
		return GetFishDataOriginal(catchItemList[index % catchItemList.Length].id);
	}

	public RawFishData GetCatchItemDataFromIndex(int index)
	{
		return catchItemList[index % catchItemList.Length];
	}

	public ArrayList GetMapFishListNormal(int map)
	{
		return mapFishNormal.ContainsKey(map) ? mapFishNormal[map].fishList : new ArrayList();
	}

	public ArrayList GetMapFishListRare(int map)
	{
		return mapFishRare.ContainsKey(map) ? mapFishRare[map].fishList : new ArrayList();
	}

	/// <summary>
	/// Every fish of the map: the normal ones, then the rare ones (the 700s, if any, last).
	/// </summary>
	public ArrayList GetMapFishList(int map)
	{
		ArrayList all = new ArrayList(GetMapFishListNormal(map));
		all.AddRange(GetMapFishListRare(map));
		return all;
	}

	public bool IsFishInMap(int fishID, int map)
	{
		return GetMapFishList(map).Contains(fishID);
	}

	/// <summary>
	/// The names of the (up to two) maps where the fish lives; "-" for none.
	/// </summary>
	public string[] GetFishAppearPlaces(RawFishData fish)
	{
		string[] places = { "-", "-" };
		SourceTextData text = RF2UI_Control.instance().m_SourceTextData;
		if (fish.map1 > 0)
			places[0] = text.Get_MapName(fish.map1);
		if (fish.map2 > 0)
			places[1] = text.Get_MapName(fish.map2);
		return places;
	}

	/// <summary>
	/// The grade (0 to 6) that a weight reaches over the base size, on the same size steps that
	/// GameData.SetFishData rolls within.
	/// </summary>
	public int GetGrade(float weight, float baseSize, int level)
	{
		float[] gradeRate = { 1f, 1.07f, 1.12f, 1.19f, 1.26f, 1.32f, 1.42f };
		float rate = weight / baseSize;
		for (int grade = gradeRate.Length - 1; grade > 0; grade--)
		{
			if (rate >= gradeRate[grade])
				return grade;
		}
		return 0;
	}

	public string getGradeSmallIconName(int grade)
	{
		return "ico_grade_s" + grade;
	}

	public void UnLoadResource()
	{
		Resources.UnloadUnusedAssets();
	}
	#endregion

	public void SetLayerRecursively(GameObject obj, int newLayer)
	{
		if (obj == null)
			return;
		obj.layer = newLayer;
		foreach (Transform child in obj.transform)
			SetLayerRecursively(child.gameObject, newLayer);
	}

	#region remaining time
	// All take an end time in epoch milliseconds (server time) and count down to it.
	TimeSpan GetRemain(long endTime)
	{
		long remain = endTime - GotchaUI.UtcNowMilliseconds;
		return TimeSpan.FromMilliseconds(remain > 0 ? remain : 0);
	}

	public string getReminTime(long endTime)
	{
		TimeSpan t = GetRemain(endTime);
		if (t.Days > 0)
			return string.Format("{0}d {1:00}:{2:00}:{3:00}", t.Days, t.Hours, t.Minutes, t.Seconds);
		return string.Format("{0:00}:{1:00}:{2:00}", t.Hours, t.Minutes, t.Seconds);
	}

	public string GetRemainTime(long endTime, bool bShowSecond = true)
	{
		if (bShowSecond)
			return getReminTime(endTime);
		TimeSpan t = GetRemain(endTime);
		if (t.Days > 0)
			return string.Format("{0}d {1:00}:{2:00}", t.Days, t.Hours, t.Minutes);
		return string.Format("{0:00}:{1:00}", t.Hours, t.Minutes);
	}

	public string getReminTimeHHMMSS(long endTime)
	{
		TimeSpan t = GetRemain(endTime);
		return string.Format("{0:00}:{1:00}:{2:00}", (int)t.TotalHours, t.Minutes, t.Seconds);
	}

	public string getReminTimeHHMM(long endTime)
	{
		TimeSpan t = GetRemain(endTime);
		return string.Format("{0:00}:{1:00}", (int)t.TotalHours, t.Minutes);
	}

	public string getReminTimeMMSS(long endTime)
	{
		TimeSpan t = GetRemain(endTime);
		return string.Format("{0:00}:{1:00}", (int)t.TotalMinutes, t.Seconds);
	}

	public string getReminTimeMMSSWithTxt(long endTime)
	{
		TimeSpan t = GetRemain(endTime);
		return string.Format("{0}m {1:00}s", (int)t.TotalMinutes, t.Seconds);
	}
	#endregion
}
