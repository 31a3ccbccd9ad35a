using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using JsonFx.Json;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// The game's client for its server. Every request is a POST of the protocol's Json_N body (its
/// header filled by SetHeader) to GlobalData.ServerURL; the reply is the JSON of that protocol's
/// Result_N. An HTTP error or an unreadable reply shows the connection error popup and the
/// callback is not called; any readable reply goes to the callback, which reads ret itself.
/// The named methods send their own protocol and hand the reply to the screens that show it.
/// </summary>
public class RF2Facebook_Json : MonoBehaviour
{
	public delegate void OnServerReturn(string wwwdata);

	/// <summary>
	/// Protocol numbers of the rival and friend battles and of the named requests.
	/// </summary>
	public enum RequestKind
	{
		GetRival_in = 7404,
		GetRival_Battle_Start = 7405,
		GetRival_Battle_Log = 7406,
		GetRival_Retry = 7407,
		GetRival_Battle_End = 7408,
		GetRival_View_Result = 7409,
		GetFriendBattle_End = 7402,
		GetFriendBattle_Enter = 7412,
		GetFriendBattle_Log = 7413,
		GetFriendBattle_View = 7414,

		ServerState = 2080,
		EnergySync = 2003,
		UserData = 2040,
		FishCatch = 2060,
		LureDestroy = 2061,
		GameStart = 2062,
		CheatReport = 2093,
		FriendInvite = 3000,
		FriendList = 3002,
		GiftList = 3005,
		GetGift = 3006,
		GetGiftAll = 3012,
		StoreInfo = 4008,
		ChangeInfo = 4009,
		MailList = 4010,
		MessageCount = 4011,
		DailyConnect = 4012,
		GetMail = 4013,
		HelpEnd = 4014,
		EquipChange = 5001,
		EquipRepair = 5002,
		EquipUpgrade = 5003,
		EquipBuy = 5004,
		BonusGotcha = 5019,
		FishRank = 6006,
		AlbumQuest = 6010,
		AlbumQuestDone = 6011,
		DailyMission = 6012,
		QuestList = 6019,
		SpotAlbum = 6027,
		SpotAlbumDone = 6028,
		TournamentEnter = 7101,
		TournamentRanking = 7102,
		TournamentPrize = 7103,
		ChampTopRanker = 7303,
		BuyCashItem = 8001,
		BuySpecialPackage = 8004,
	}

	public const int gamever = 100;		// 1.0.0
	const int GAME_ID = 1;
	const int MSG_CONNECTION_FAILED = 32;

	public GameObject loadingPanel;		// shown while a blocking request waits

	public Result_2040 result_Json_2040;
	public Result_3005 result_Json_3005;
	public Result_4008 result_Json_4008;
	public Result_4010 result_Json_4010;
	public Result_4012 result_Json_4012;
	public Result_4020 result_Json_4020;
	public bool bEnd4008;
	public int reqFishID;

	int m_iNetworkCount = 0;
	int m_iBlockCount = 0;

	// The fishing battle log, sent with the catch (2060) or the loss (2061).
	Json_2060 m_BattleLog = new Json_2060();
	float m_fBattleStart;
	float m_fPauseStart;
	float m_fPauseTotal;
	float m_fReeling;

	// The last rival or time attack catch, sent with the next battle log (7406, 7413, 9011).
	bool m_bRivalCatch;
	int m_iRivalFishID;
	int m_iRivalFishGrade;
	float m_fRivalFishWe;

	int m_iSpotMapCount;	// maps with a spot album quest (2040)
	int m_iSpotMapIndex;	// the map whose spot album window is open

	void Awake()
	{
		if (loadingPanel != null)
			loadingPanel.SetActive(false);
	}

	public FriendEvent mFriendEvent
	{
		get { return RF2UI_Control.instance().firend_Manager; }
	}

	/// <summary>
	/// Body of the named requests that have no Json_N class; each request sets the fields it uses.
	/// </summary>
	public class Json_Req : UnityJsonDataHeader
	{
		public int kind;			// 5001 tackle (0 rod, 1 line, 2 lure, 3 reel); 5004 what is bought (0 coins, 1 energy, 2 items, 3 gear)
		public long index;			// 5001 server index; 2061 lure index; 4013 mail index
		public int id;				// 5002/5003 gear id (5002: 99 = all equipped); 5004 product code; 6011 fish id; 4014 tutorial; 6028 quest index
		public int count;			// 5004 how many; 6011 reward list index
		public int mode;			// 5002/5003 payment mode (2 = tutorial, free)
		public int type;			// 6006 0 album, 1 battle result; 7102 ranking type; 2062 1 = tournament
		public int mapIndex;		// 2062, 6027, 7101-7103
		public int spendEnergy;		// 2062
		public int fishid;			// 6006
		public string fishwe;		// 6006
		public int rewardType;		// 4013
		public int rewardAmount;	// 4013
	}

	/// <summary>
	/// Reply of the named requests that have no Result_N class. The balances are sent only when the
	/// request changed them; the other members belong to the requests named beside them.
	/// </summary>
	public class Result_State : Result_JsonBase
	{
		public StateData data;
	}

	public class StateData
	{
		public int? SC;
		public int? bucks;
		public int? energy;
		public long? energyTime;
		public int? token;
		public int? fPoint;
		public long? serverTime;
		public int getID;			// 5004, 4013: what was received
		public long getIndex;
		public int getCount;
		public GotchaResultInner gotcha;	// 4013: a draw sent by mail
		public int count;			// 2061: lures left
		public int mailCount;		// 4011
		public int inviteCount;
		public int fMessageCount;
		public int rGroup;			// 4009: rival league
		public int rRank;
		public int rPoint;
		public int rResult;
		public int rTimes;
		public long rEndTime;
		public int succ;			// 7101: 1 entered, 2 refused
		public int getEnergy;
		public int get_count;		// 6011: rewards taken for this fish
		public List<AlbumQuestData> albumList = new List<AlbumQuestData>();	// 6010
		public List<int> catchList = new List<int>();					// 6027: fish ids caught on the map
		public SpotAlbumQuestData quest;								// 6028: the next quest of the map
		public List<RankData> rankList = new List<RankData>();			// 7102
		public int myRanking;
		public float myScore;
		public List<TournamentPrizeData> prizeList = new List<TournamentPrizeData>();	// 7103
		public int[] mapOpen;		// 5017
		public int[] spendEnergy;	// 5017: the energy a cast costs, by SpendEnergyCode
		public List<CrazyRatio> crazyRatio;	// 5017: the battle's guard (crazy) rows, by lowest fish id
	}

	/// <summary>
	/// 2080: the maintenance reply of Result_90 (ret 80, 81, 90) plus the ad setting, the server's
	/// game version and the notices.
	/// </summary>
	public class Result_ServerState : Result_90
	{
		public int adStatus;
		public int adTime;
		public int version;
		public int forceUpdate;
		public List<object> notice;
	}

	/// <summary>
	/// 6006: fish size ranking among friends (GetData) and in the rival league (RivalData).
	/// </summary>
	public class Result_FishRank : Result_6006
	{
		public Result_6006.Result_6006_Data[] RivalData;
	}

	/// <summary>
	/// Today as yyyymmdd, e.g. 20240131.
	/// </summary>
	public static int nowDateToInt()
	{
		DateTime now = DateTime.Now;
		return now.Year * 10000 + now.Month * 100 + now.Day;
	}

	public bool getNetworkLocks()
	{
		return m_iNetworkCount > 0;
	}

	#region send
	/// <summary>
	/// Sends the protocol with the body it takes; a null callback hands the reply to the game's
	/// own receiver of that protocol, where it has one.
	/// </summary>
	public void SetJsonData(int protocol, bool bloding = true, OnServerReturn callback = null)
	{
		if (protocol == 3003 || protocol == 3013)
			callback = KeepFriendPoint(callback);
		Send(protocol, MakePacket(protocol), bloding, callback != null ? callback : DefaultReturn(protocol));
	}

	/// <summary>
	/// A gift to friends: the reply's friendship point total is kept before the window reads it.
	/// </summary>
	OnServerReturn KeepFriendPoint(OnServerReturn callback)
	{
		return w =>
		{
			Result_State re = JsonReader.Deserialize<Result_State>(w);
			if (re.ret == 1 && re.data != null)
				ApplyState(re.data);
			callback(w);
		};
	}

	void Send(int protocol, UnityJsonDataHeader packet, bool bloding, OnServerReturn callback)
	{
		GlobalData gd = GlobalData.Instance();
		packet.SetHeader(protocol.ToString(), gd.FACEBOOKID, gd.RF2IDFA, gd.UserIndexID, gamever, GAME_ID, GotchaUI.UtcNowMilliseconds);
		StartCoroutine(Post(JsonWriter.Serialize(packet), bloding, callback));
	}

	void Send(RequestKind kind, UnityJsonDataHeader packet, bool bloding, OnServerReturn callback)
	{
		Send((int)kind, packet, bloding, callback);
	}

	IEnumerator Post(string body, bool bloding, OnServerReturn callback)
	{
		m_iNetworkCount++;
		if (bloding && m_iBlockCount++ == 0 && loadingPanel != null)
			loadingPanel.SetActive(true);

		Dictionary<string, string> headers = new Dictionary<string, string>();
		headers["Content-Type"] = "application/json; charset=utf-8";
		WWW www = new WWW(GlobalData.Instance().ServerURL, Encoding.UTF8.GetBytes(body), headers);
		yield return www;

		m_iNetworkCount--;
		if (bloding && --m_iBlockCount == 0 && loadingPanel != null)
			loadingPanel.SetActive(false);

		string text = www.error == null ? www.text : null;
		Result_JsonBase result = null;
		try
		{
			if (!string.IsNullOrEmpty(text))
				result = JsonReader.Deserialize<Result_JsonBase>(text);
		}
		catch (Exception)
		{
		}
		if (result == null)
		{
			Debug.Log("server request failed: " + (www.error != null ? www.error : text));
			ShowConnectionError();
			yield break;
		}
		if (callback != null)
			callback(text);
	}

	void ShowFailPopup()
	{
		RF2UI_Control.instance().popup_control.ShowGeneralPopup(MSG_CONNECTION_FAILED, RF2UI_Popup_Control.PopupType.PB_OK);
	}

	void ShowConnectionError()
	{
		RF2UI_Control ui = RF2UI_Control.instance();
		ui.blockPanel.SetActive(false);
		ShowFailPopup();
	}

	/// <summary>
	/// The body of each protocol: its Json_N, built by its constructor or by the screen that
	/// keeps its values, or the bare header.
	/// </summary>
	UnityJsonDataHeader MakePacket(int protocol)
	{
		RF2UI_Control ui = RF2UI_Control.instance();
		switch (protocol)
		{
		case 2002: return new Json_2002();
		case 2004: return new Json_2004();
		case 3000: return new Json_3000 { userid = GlobalData.Instance().FACEBOOKID, friendID = MonoSingleton<KakaoManager>.Instance.SendInviteUUID, today = nowDateToInt() };
		case 3001: return new Json_3001 { friendsID = MonoSingleton<KakaoManager>.Instance.KakaoFriendID_str };
		case 3003: return new Json_3003();
		case 3004: return new Json_3004 { userid = GlobalData.Instance().UserIndexID };
		case 3007: return new Json_3007();
		case 3008: return new Json_3008();
		case 3009: return new Json_3009();
		case 3010: return new Json_3010();
		case 3013: return new Json_3013();
		case 3022: return EventManager.instance().GetRouletteResultPacket();
		case 3030: return new Json_3030();
		case 3031: return new Json_3031();
		case 4007: return new Json_4007();
		case 4020: return new Json_4020();
		case 4022: return new Json_4022();
		case 4023: return new Json_4023();
		case 4024: return new Json_4024();
		case 5020: return new Json_5020();
		case 5022: return new Json_5015();
		case 5024: return new Json_5024();
		case 6005: return ui.GetSellFishResultPacket();
		case 6015: return new Json_6015();
		case 6017: return new Json_6017();
		case 6018: return new Json_6018();
		case 6020: return ui.mainQuest_Mamanger.GetPacket6020();
		case 6021: return new Json_6021();
		case 6022: return new Json_6022();
		case 6026: return ui.mainQuest_Mamanger.GetStarQuestDonePacket();
		case 7105:
			TournamentData tData = ui.mTournamentDataMgr.CurrentTournament;
			return new Json_7105 { type = tData.tType, tIndex = tData.tIndex };
		case 7301: return new Json_7301();
		case 7304: return new Json_7304 { viewUserIndex = Player.Instance().EquipCheckUserIndex };
		case 7405: return new Json_7405 { bUserIndex = ui.rival_Manager.battle_requestUserIndex };
		case 7412: return new Json_7412 { bUserIndex = ui.rival_Manager.battle_requestUserIndex };
		case 7406:
		case 7413: return GetRivalLogPacket();
		case 7407: return new Json_7407 { battleIndex = ui.rival_Manager.GetRivalBattleIndex() };
		case 7402:
		case 7408: return ui.rival_Manager.GetResultPacket();
		case 7409: return ui.rival_Manager.GetFinalResultPacket();
		case 7414: return Friend_Panel.Instance.GetPacket_7414();
		case 8008: return PackageShopMgr.Instance.packageShopUI.GetRequestPackagePacket();
		case 9002: return ui.GetAddAquaPacket() ?? new Json_9002();
		case 9003: return new Json_9003();
		case 9004: return new Json_9004();
		case 9005: return new Json_9005();
		case 9006: return new Json_9006();
		case 9007: return new Json_9007();
		case 9009: return new Json_9009();
		case 9011: return GetTimeAttackLogPacket();
		case 9012: return ui.timeAttack_Manager.GetResultPacket();
		case 9013: return new Json_9013();
		}
		return new UnityJsonDataHeader();
	}

	/// <summary>
	/// The game's receivers of the replies that their senders pass no callback for.
	/// </summary>
	OnServerReturn DefaultReturn(int protocol)
	{
		switch (protocol)
		{
		case 3001: return w => OnFriendSuggest(w, 3001);
		case 3007: return w => OnFriendSuggest(w, 3007);
		case 3011: return w => OnFriendSuggest(w, 3011);
		case 4010: return OnMailList;
		case 5017: return OnMapList;
		case 5022: return OnGotcha;
		case 6015: return w => RechargePurchase.Instance.SetShopList(w);
		case 6017: return w => RechargePurchase.Instance.PurchaseComplete(w);
		}
		return null;
	}
	#endregion

	#region login and session
	/// <summary>
	/// Server state before sign-in: maintenance or a login block opens the maintenance window, a
	/// newer game version the update notice; otherwise the login steps start.
	/// </summary>
	public void GetServerStateAndAd()
	{
		Send(RequestKind.ServerState, new Json_2080(), false, OnServerState);
	}

	void OnServerState(string wwwdata)
	{
		Result_ServerState re = JsonReader.Deserialize<Result_ServerState>(wwwdata);
		if (re.ret == 80 || re.ret == 81 || re.ret == 90)
		{
			OpenMaintenance().Init(re);
			return;
		}
		if (re.ret != 1)
		{
			ShowConnectionError();
			return;
		}
		GlobalData gd = GlobalData.Instance();
		gd.ServerFBStateAD = re.adStatus;
		gd.ServerVersion = re.version;
		MonoSingleton<Analytics.AdManager>.Instance.SetAdStatus(re.adStatus, re.adTime);
		NoticeMgr noticeMgr = NoticeMgr.Instance();
		if (noticeMgr != null)
		{
			noticeMgr.clearList();
			noticeMgr.setNotice(re.notice);
		}
		if (re.version > gamever)
			OpenMaintenance().OpenUpdateNotice(re.forceUpdate == 1);
		else
			gd.ServerStateStep = 1;
	}

	Maintenance OpenMaintenance()
	{
		GameObject go = AssetBundleMgr.LoadABPrefab("Assets/AB_Prefab/Popup2/", "Maintenance");
		go.transform.parent = RF2UI_Control.instance().UI_Root_prefab_Popup.transform;
		go.transform.localPosition = Vector3.zero;
		go.transform.localScale = Vector3.one;
		return go.GetComponent<Maintenance>();
	}

	/// <summary>
	/// The player closed the optional update notice: the login goes on.
	/// </summary>
	public void CancelUpdate()
	{
		GlobalData.Instance().ServerStateStep = 1;
	}

	public void Game_GetQuestList()
	{
		Send(RequestKind.QuestList, new UnityJsonDataHeader(), false, w => RF2UI_Control.instance().mainQuest_Mamanger.SetQuestData(w));
	}

	/// <summary>
	/// MainQuestMgr has taken the quest list: the player's belongings come next, then the store
	/// table.
	/// </summary>
	public void NextSetQuestData(int ret)
	{
		if (ret != 1)
		{
			ShowConnectionError();
			return;
		}
		Send(RequestKind.UserData, new UnityJsonDataHeader(), false, OnUserData);
	}

	void OnUserData(string wwwdata)
	{
		Result_2040 re = JsonReader.Deserialize<Result_2040>(wwwdata);
		if (re.ret != 1 || re.data == null)
		{
			ShowConnectionError();
			return;
		}
		Result_2040.Result_2040_Data d = re.data;
		Player player = Player.Instance();
		Inventory inven = player.Inventory;
		foreach (Result_2040.GearInfo g in d.rodList) inven.SetRodData(g.id, g.index, g.upgrade, g.duration, g.count);
		foreach (Result_2040.GearInfo g in d.lineList) inven.SetLineData(g.id, g.index, g.upgrade, g.duration, g.count);
		foreach (Result_2040.GearInfo g in d.lureList) inven.SetLureData(g.id, g.index, g.count);
		foreach (Result_2040.GearInfo g in d.itemList) inven.SetItemData(g.id, g.count);
		foreach (Result_2040.GearInfo g in d.reelList) inven.SetReelData(g.id, g.index);
		inven.SortRod();
		inven.SortLine();
		inven.SortLure();
		inven.EquipDefalult();
		// Index 0 would match the first piece not owned.
		if (d.rodIndex > 0) inven.EquipRodByLongIndex(d.rodIndex);
		if (d.lineIndex > 0) inven.EquipLineByLongIndex(d.lineIndex);
		if (d.lureIndex > 0) inven.EquipLureByLongIndex(d.lureIndex);
		if (d.reelIndex > 0) inven.EquipReelByLongIndex(d.reelIndex);

		foreach (Result_2040.FishRecord f in d.fishList)
		{
			RawFishData fish = GlobalData.Instance().GetFishLoadPathFromID(f.fishid);
			if (fish != null)
				player.SetBestFishSize(fish.index, f.size);
		}

		TutorialMgr tutorial = TutorialMgr.Instance();
		if (tutorial != null)
		{
			foreach (int help in d.helpEnd)
				tutorial.SetEndFlag(help, true);
		}

		SpotAlbumQuestMgr spot = RF2UI_Control.instance().spotAlbumQuestt_Mgr;
		spot.ClearList();
		foreach (SpotAlbumQuestData q in d.spotQuest)
			spot.AddList(q);
		m_iSpotMapCount = d.spotCount.Length;
		spot.ResetCatchCount(m_iSpotMapCount);
		for (int i = 0; i < d.spotCount.Length; i++)
			spot.SetCatchCount(i, d.spotCount[i]);

		result_Json_2040 = re;
		bEnd4008 = false;
		Send(RequestKind.StoreInfo, new UnityJsonDataHeader(), false, OnStoreInfo);
	}

	void OnStoreInfo(string wwwdata)
	{
		result_Json_4008 = JsonReader.Deserialize<Result_4008>(wwwdata);
		bEnd4008 = true;
		MonoSingleton<IAPManager>.Instance.InitIAP();	// the in-app store, for the cash items of the store table
	}

	void OnMapList(string wwwdata)
	{
		Result_State re = JsonReader.Deserialize<Result_State>(wwwdata);
		if (re.ret == 1 && re.data != null && re.data.mapOpen != null)
			Array.Copy(re.data.mapOpen, Player.Instance().IsMapOpen, Mathf.Min(re.data.mapOpen.Length, Player.Instance().IsMapOpen.Length));
		if (re.ret == 1 && re.data != null && re.data.spendEnergy != null)
			Array.Copy(re.data.spendEnergy, RF2UI_Control.instance().spendEnergy, Mathf.Min(re.data.spendEnergy.Length, RF2UI_Control.instance().spendEnergy.Length));
		if (re.ret == 1 && re.data != null && re.data.crazyRatio != null)
			RF2UI_Control.instance().crazyRatioList = re.data.crazyRatio;
	}

	/// <summary>
	/// Energy and its recharge time, and the server clock.
	/// </summary>
	public void Energy_Sync()
	{
		Send(RequestKind.EnergySync, new UnityJsonDataHeader(), false, OnState);
	}

	void OnState(string wwwdata)
	{
		Result_State re = JsonReader.Deserialize<Result_State>(wwwdata);
		if (re.ret == 1)
			ApplyState(re.data);
	}

	/// <summary>
	/// Sets the balances the reply carries; the server's values replace the local ones.
	/// </summary>
	void ApplyState(StateData d)
	{
		if (d == null)
			return;
		Player player = Player.Instance();
		if (d.SC.HasValue) player.Coins = player.GetTempCoins = d.SC.Value;
		if (d.bucks.HasValue) player.Bucks = player.GetTempBucks = d.bucks.Value;
		if (d.energy.HasValue) player.Energy = d.energy.Value;
		if (d.token.HasValue) player.GotchaPoint = d.token.Value;
		if (d.fPoint.HasValue) mFriendEvent.SetFriendship_Point(d.fPoint.Value);
		if (d.energyTime.HasValue)
		{
			player.EnergyTime = d.energyTime.Value;
			player.SetEnergyAlarm();
		}
		if (d.serverTime.HasValue)
			GotchaUI.TimeGap += d.serverTime.Value - GotchaUI.UtcNowMilliseconds;
	}

	/// <summary>
	/// Today's attendance; the lobby shows the daily bonus when the reply says a reward was sent.
	/// </summary>
	public void DailyConnectCheck()
	{
		Send(RequestKind.DailyConnect, new UnityJsonDataHeader(), false, OnDailyConnect);
	}

	void OnDailyConnect(string wwwdata)
	{
		RF2UI_Control ui = RF2UI_Control.instance();
		result_Json_4012 = JsonReader.Deserialize<Result_4012>(wwwdata);
		ui.setShowDaily(result_Json_4012.ret == 1 && result_Json_4012.newMail == 1);
		ui.CheckDailyFlow = 2;
	}

	/// <summary>
	/// Balances and the rival league state, asked for on the map and when a league season ends.
	/// </summary>
	public void CheckChangeInfo()
	{
		Send(RequestKind.ChangeInfo, new UnityJsonDataHeader(), false, OnChangeInfo);
	}

	void OnChangeInfo(string wwwdata)
	{
		Result_State re = JsonReader.Deserialize<Result_State>(wwwdata);
		if (re.ret != 1 || re.data == null)
			return;
		ApplyState(re.data);
		StateData d = re.data;
		RF2UI_Control.instance().rival_Manager.UpdateRivalGroupInfo(d.rGroup, d.rRank, d.rPoint, d.rResult, d.rTimes, d.rEndTime);
	}

	public void CheckMessageCount()
	{
		Send(RequestKind.MessageCount, new UnityJsonDataHeader(), false, OnMessageCount);
	}

	void OnMessageCount(string wwwdata)
	{
		Result_State re = JsonReader.Deserialize<Result_State>(wwwdata);
		if (re.ret == 1 && re.data != null)
			mFriendEvent.SetMessageCount(re.data.mailCount, re.data.inviteCount, re.data.fMessageCount);
	}

	public void GetDailyMissionList()
	{
		Send(RequestKind.DailyMission, new UnityJsonDataHeader(), false, OnDailyMission);
	}

	void OnDailyMission(string wwwdata)
	{
		Result_6012 re = JsonReader.Deserialize<Result_6012>(wwwdata);
		if (re.ret != 1)
			return;
		Result_6012.Result_6012_Data d = re.data;
		DailyMissionEvent mission = RF2UI_Control.instance().mDailyMissionEvent;
		// Slot 0 goes first: its sync reloads every slot's goal.
		mission.SetSyncDataToServer(0, d.mProgress1, d.getReward1);
		mission.SetSyncDataToServer(1, d.mProgress2, d.getReward2);
		mission.SetSyncDataToServer(2, d.mProgress3, d.getReward3);
		mission.SetSyncDataToServer(3, d.mProgress4, d.getReward4);
		mission.SetSyncDataToServer(4, d.mProgress5, d.getReward5);
		mission.SetSyncDataToServer(5, d.mProgress6, d.getReward6);
		mission.SetSyncDataToServer(6, d.mProgress7, d.getReward7);
		mission.SetSyncDataToServer(7, d.allChallengeProgress, d.getRewardAll);
	}

	/// <summary>
	/// The star missions of the quest now played, which MainQuestMgr asks for and shows.
	/// </summary>
	public void GetNowPlayMission()
	{
		RF2UI_Control.instance().mainQuest_Mamanger.CheckStarQuest();
	}

	public void GetChampTopRankerList()
	{
		Send(RequestKind.ChampTopRanker, new UnityJsonDataHeader(), false, OnChampTopRanker);
	}

	void OnChampTopRanker(string wwwdata)
	{
		Result_7303 re = JsonReader.Deserialize<Result_7303>(wwwdata);
		if (re.ret == 1 && re.data != null && re.data.list != null)
			RF2UI_Control.instance().champsTopRanker = re;
	}

	public void ReqHelpEnd(int helpIndex)
	{
		Send(RequestKind.HelpEnd, new Json_Req { id = helpIndex }, false, w => TutorialMgr.Instance().EndTutorial());
	}

	public void SendCheatingMsg(string msg)
	{
		Json_2093 req = new Json_2093();
		req.hack_msg = msg;
		Send(RequestKind.CheatReport, req, false, null);
	}
	#endregion

	#region fishing
	/// <summary>
	/// The cast spends the energy of the map being fished.
	/// </summary>
	public void Game_Start()
	{
		RF2UI_Control ui = RF2UI_Control.instance();
		Json_Req req = new Json_Req { mapIndex = GameData.Instance().mapIndex, type = ui.m_bIsTournament ? 1 : 0 };
		req.spendEnergy = ui.spendEnergy[ui.selectMapControl.SpendEnergyCode];
		Send(RequestKind.GameStart, req, false, OnState);
	}

	public void InitBattleLog()
	{
		m_BattleLog = new Json_2060();
		m_BattleLog.feverStPoint = 1;
		m_fBattleStart = Time.time;
		m_fPauseStart = 0f;
		m_fPauseTotal = 0f;
		m_fReeling = 0f;
	}

	public void BattleLogReeling(float turns)
	{
		m_fReeling += turns;
	}

	/// <summary>
	/// 2 tension, 3 line snapped; sent as bSuccess with the loss.
	/// </summary>
	public void BattleLogFailCause(int cause)
	{
		m_BattleLog.bSuccess = cause;
	}

	public void BattleLogUseItem408()
	{
		m_BattleLog.item408++;
	}

	public void BattleLogCrazeyResult(bool bSuccess)
	{
		if (bSuccess)
			m_BattleLog.crazySuc++;
		else
			m_BattleLog.crazyFail++;
	}

	public void BattleLogAddFeverCount()
	{
		m_BattleLog.feverCount++;
	}

	public void BattleLogGetFeverPoint(int point)
	{
		m_BattleLog.feverGetPoint += point;
	}

	public void BattleLogUseCombo()
	{
		if (m_BattleLog.comboCount < 50)
			m_BattleLog.comboCount++;
	}

	public void BattleLogUsePowerup()
	{
		m_BattleLog.powerUPFlag = 1;
	}

	public void BattleLogPause()
	{
		if (m_fPauseStart == 0f)
			m_fPauseStart = Time.time;
	}

	public void BattleLogResume()
	{
		if (m_fPauseStart > 0f)
			m_fPauseTotal += Time.time - m_fPauseStart;
		m_fPauseStart = 0f;
	}

	/// <summary>
	/// Fills the battle log with the gear, the map and the time of this battle (ms, pauses left
	/// out).
	/// </summary>
	Json_2060 FinishBattleLog()
	{
		Player player = Player.Instance();
		RodData rod = player.Inventory.GetEquipRodData();
		LineData line = player.Inventory.GetEquipLineData();
		LureData lure = player.Inventory.GetEquipLureData();
		Json_2060 log = m_BattleLog;
		if (rod != null)
		{
			log.rodIndex = rod.longIndex;
			log.rodDur = (int)rod.CurDuration;
			log.rodUpgrade = rod.UpgradeLevel;
			log.rodName = rod.RodName_lang;
		}
		if (line != null)
		{
			log.lineIndex = line.longIndex;
			log.lineDur = (int)line.CurDuration;
			log.lineUpgrade = line.UpgradeLevel;
			log.lineName = line.LineName_lang;
		}
		if (lure != null)
			log.lureIndex = lure.longIndex;
		log.mapIndex = GameData.Instance().mapIndex;
		log.tournamentFlag = RF2UI_Control.instance().m_bIsTournament ? 1 : 0;
		log.reeling = (int)m_fReeling;
		log.battleTime = (long)((Time.time - m_fBattleStart - m_fPauseTotal) * 1000f);
		return log;
	}

	/// <summary>
	/// A catch (fish or item 900+): what it earns, sent with the battle log. The reply brings the
	/// level, exp, balances, consumables, energy and rankings after the catch.
	/// </summary>
	public void Game_Fish_Catch(int getSC, int getRing, int getBucks, int fishID, float fishWe, int gExp,
		int getItem408, int getItem409, int getItem410, int fishLv, int bigFish)
	{
		Json_2060 log = FinishBattleLog();
		log.getSC = getSC;
		log.getBucks = getBucks;
		log.fishid = fishID;
		log.fishwe = string.Format("{0:f2}", fishWe);
		log.fishgrade = FishGrade(fishID, fishWe, fishLv);
		log.bigfishFlag = bigFish;
		log.gExp = gExp;
		log.getitem408 = getItem408;
		log.getitem409 = getItem409;
		log.getitem410 = getItem410;
		log.bSuccess = 1;
		GameData.Instance().BattleTime = log.battleTime / 1000;
		Send(RequestKind.FishCatch, log, false, OnFishCatch);
		InitBattleLog();
	}

	void OnFishCatch(string wwwdata)
	{
		Result_6023 re = JsonReader.Deserialize<Result_6023>(wwwdata);
		if (re.ret != 1)
			return;
		Result_6023.Result_6023_Data d = re.data;
		Player player = Player.Instance();
		player.IsLevelUp = player.Rank < d.myLv - 1;
		player.rankMan.SetCurRank(d.myLv - 1, 0, 0);
		player.CurExp = d.uExp;
		player.NextExp = d.nExp;
		player.TotalExp = d.tExp;
		player.Coins = player.GetTempCoins = d.SC;
		player.Bucks = player.GetTempBucks = d.bucks;
		player.GotchaPoint = d.myRing;
		player.Inventory.SetItemData(408, d.item408);
		player.Inventory.SetItemData(409, d.item409);
		player.Inventory.SetItemData(410, d.item410);
		player.Energy = d.myEnergy;
		if (d.myEnergyTime != null)
		{
			player.EnergyTime = Convert.ToInt64(d.myEnergyTime);
			player.SetEnergyAlarm();
		}
		player.BeforeWorldRanking = player.WorldRanking;
		player.WorldRanking = d.worldRank;
		RF2UI_Control.instance().rival_Manager.UpdatePoint(d.rivalRank, d.rivalPoint, d.curRivalPoint);
	}

	/// <summary>
	/// The lure is gone: lost with the fish (the battle log goes with it) or used up by the catch.
	/// The reply gives the lures left of that kind.
	/// </summary>
	public void Game_Lure_Destory(long lureIndex, long lIndex, bool bFailed)
	{
		Json_2060 log = bFailed ? FinishBattleLog() : new Json_2060();
		log.lureIndex = lureIndex;
		Send(RequestKind.LureDestroy, log, false, w => OnLureDestroy(w, lureIndex));
		if (bFailed)
			InitBattleLog();
	}

	void OnLureDestroy(string wwwdata, long lureIndex)
	{
		Result_State re = JsonReader.Deserialize<Result_State>(wwwdata);
		if (re.ret == 1 && re.data != null)
			Player.Instance().Inventory.SetLureCountByLongIndex(lureIndex, re.data.count);
	}

	/// <summary>
	/// A rival or time attack catch; it goes with the next battle log of that match.
	/// </summary>
	public void RivalBattle_Fish_Catch(int getSC, int getBucks, int fishID, float fishWe, int gExp,
		int getItem408, int getItem409, int getItem410, int fishLv, int bigFish)
	{
		m_bRivalCatch = true;
		m_iRivalFishID = fishID;
		m_fRivalFishWe = fishWe;
		m_iRivalFishGrade = FishGrade(fishID, fishWe, fishLv);
	}

	static int FishGrade(int fishID, float fishWe, int fishLv)
	{
		RawFishData fish = fishID < 900 ? GlobalData.Instance().GetFishLoadPathFromID(fishID) : null;
		return fish != null ? GlobalData.Instance().GetGrade(fishWe, fish.baseSize, fishLv) : 0;
	}

	Json_7406 GetRivalLogPacket()
	{
		RivalManager rival = RF2UI_Control.instance().rival_Manager;
		Json_7406 log = new Json_7406();
		log.battleIndex = rival.GetRivalBattleIndex();
		log.battleTime = rival.currentBattleLogTime;
		log.reeling = rival.currentBattle_Round;
		log.powerUPFlag = m_BattleLog.powerUPFlag;
		log.comboCount = m_BattleLog.comboCount;
		log.bSuccess = m_bRivalCatch ? 1 : 0;
		if (m_bRivalCatch)
		{
			log.fishid = m_iRivalFishID;
			log.fishgrade = m_iRivalFishGrade;
			log.fishwe = string.Format("{0:f2}", m_fRivalFishWe);
		}
		m_bRivalCatch = false;
		return log;
	}

	Json_9011 GetTimeAttackLogPacket()
	{
		TimeAttackManager timeAttack = RF2UI_Control.instance().timeAttack_Manager;
		Json_9011 log = new Json_9011();
		log.challengeIDX = timeAttack.GetTimeAttackBattleIndex();
		log.battleTime = timeAttack.currentBattleLogTime;
		log.reeling = timeAttack.currentBattle_Round;
		log.bSuccess = m_bRivalCatch ? 1 : 0;
		if (m_bRivalCatch)
		{
			log.fishid = m_iRivalFishID;
			log.fishgrade = m_iRivalFishGrade;
			log.fishwe = string.Format("{0:f2}", m_fRivalFishWe);
		}
		m_bRivalCatch = false;
		return log;
	}

	/// <summary>
	/// Size ranking of one fish: for the battle result (friends and rival league tabs) or for the
	/// album.
	/// </summary>
	public void Game_GetFishRankInfo(int fishID, float fishWe, bool isBattleResult, object obj)
	{
		Json_Req req = new Json_Req { fishid = fishID, fishwe = string.Format("{0:f2}", fishWe), type = isBattleResult ? 1 : 0 };
		Send(RequestKind.FishRank, req, false, w => OnFishRank(w, isBattleResult));
	}

	void OnFishRank(string wwwdata, bool isBattleResult)
	{
		Result_FishRank re = JsonReader.Deserialize<Result_FishRank>(wwwdata);
		if (re.ret != 1)
			return;
		RF2UI_Control ui = RF2UI_Control.instance();
		List<Result_6006.Result_6006_Data> friends = new List<Result_6006.Result_6006_Data>(re.GetData ?? new Result_6006.Result_6006_Data[0]);
		if (isBattleResult)
		{
			ui.result_RankList_friend = friends;
			ui.result_RankList_rival = new List<Result_6006.Result_6006_Data>(re.RivalData ?? new Result_6006.Result_6006_Data[0]);
			ui.ShowResultRank(true);
			return;
		}
		ui.AlbumRankingList = new List<AlbumRankingData>();
		foreach (Result_6006.Result_6006_Data r in friends)
		{
			long userid;
			float record;
			long.TryParse(r.userid, out userid);
			float.TryParse(r.fishrecord, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out record);
			ui.AlbumRankingList.Add(new AlbumRankingData(userid, r.firstname, record, r.so_userid, r.soType, r.profileURL));
		}
		ui.SetFishAlbumRank();
	}

	/// <summary>
	/// Fills the battle result's ranking rows: name and record, rows past the list hidden.
	/// </summary>
	public void SetFishRankInfo(GameObject[] rows, List<Result_6006.Result_6006_Data> list)
	{
		for (int i = 0; i < rows.Length; i++)
		{
			bool bShow = list != null && i < list.Count;
			rows[i].SetActive(bShow);
			if (!bShow)
				continue;
			UILabel[] labels = rows[i].GetComponentsInChildren<UILabel>(true);
			if (labels.Length > 0) labels[0].text = list[i].firstname;
			if (labels.Length > 1) labels[1].text = list[i].fishrecord;
		}
	}
	#endregion

	#region gear and shop
	/// <summary>
	/// Reports the equipped piece (0 rod, 1 line, 2 lure, 3 reel) by its server index.
	/// </summary>
	public void Equip_change(int kind, long index)
	{
		if (kind == 3)
			Player.Instance().Inventory.EquipReelByLongIndex(index);
		Send(RequestKind.EquipChange, new Json_Req { kind = kind, index = index }, false, null);
	}

	/// <summary>
	/// Repairs a rod (gear 0) or line (gear 1) by id, or every equipped piece (gear 99).
	/// </summary>
	public void Equip_Repair(int gear, int id, int mode)
	{
		Send(RequestKind.EquipRepair, new Json_Req { kind = gear, id = id, mode = mode }, true, w => OnRepair(w, gear, id));
	}

	void OnRepair(string wwwdata, int gear, int id)
	{
		Result_State re = JsonReader.Deserialize<Result_State>(wwwdata);
		RF2UI_Popup_Control popup = RF2UI_Control.instance().popup_control;
		if (re.ret != 1)
		{
			popup.ShowGeneralPopup(re.ret == 3 ? 27 : MSG_CONNECTION_FAILED, RF2UI_Popup_Control.PopupType.PB_OK);
			return;
		}
		ApplyState(re.data);
		Inventory inven = Player.Instance().Inventory;
		RodData rod = gear == 0 ? inven.GetRodDataFromID(id) : (gear == 99 ? inven.GetEquipRodData() : null);
		LineData line = gear == 1 ? inven.GetLineDataFromID(id) : (gear == 99 ? inven.GetEquipLineData() : null);
		if (rod != null) rod.CurDuration = rod.CurMaxDuration;
		if (line != null) line.CurDuration = line.CurMaxDuration;
		if (popup.m_iPopupComplete == 3)
			popup.ShowGeneralPopup(12, RF2UI_Popup_Control.PopupType.PB_OK);
		popup.m_iPopupComplete = -1;
		if (ShopInven.Instance != null)
			ShopInven.Instance.ReflashItemInfo();
		if (gear == 99)	// the battle's equipment window, where all is repaired
			BattleUI.Instance().EquipmentWindow_grp.ChangeData();
	}

	/// <summary>
	/// Upgrades a rod (gear 0) or line (gear 1); the coins were checked before the effect played.
	/// </summary>
	public void Equip_Upgrade(int gear, int id, int mode)
	{
		Send(RequestKind.EquipUpgrade, new Json_Req { kind = gear, id = id, mode = mode }, true, w => OnUpgrade(w, gear, id));
	}

	void OnUpgrade(string wwwdata, int gear, int id)
	{
		Result_State re = JsonReader.Deserialize<Result_State>(wwwdata);
		RF2UI_Control ui = RF2UI_Control.instance();
		RF2UI_Popup_Control popup = ui.popup_control;
		if (re.ret != 1)
		{
			popup.ShowGeneralPopup(re.ret == 3 ? 27 : MSG_CONNECTION_FAILED, RF2UI_Popup_Control.PopupType.PB_OK);
			return;
		}
		ApplyState(re.data);
		Inventory inven = Player.Instance().Inventory;
		string msg = null;
		if (gear == 0)
		{
			RodData rod = inven.GetRodDataFromID(id);
			int before = rod.getPowerByLevel(rod.UpgradeLevel);
			rod.Upgrade();
			msg = string.Format(popup.mPopupManager.GetPopupMessage(113), rod.RodName_lang, before, rod.getPowerByLevel(rod.UpgradeLevel));
		}
		else if (gear == 1)
		{
			LineData line = inven.GetLineDataFromID(id);
			int before = line.getTensionByLevel(line.UpgradeLevel);
			line.Upgrade();
			msg = string.Format(popup.mPopupManager.GetPopupMessage(115), line.LineName_lang, before, line.getTensionByLevel(line.UpgradeLevel));
		}
		if (popup.m_iPopupComplete == 1 && msg != null)
			popup.ShowGeneralPopup(RF2UI_Popup_Control.PopupType.PB_OK, msg);
		popup.m_iPopupComplete = -1;
		if (ShopInven.Instance != null)
			ShopInven.Instance.ReflashItemInfo();
	}

	/// <summary>
	/// Buys with bucks or coins: kind 0 coins, 1 energy, 2 consumables (count of them), 3 gear by
	/// code (1000000+id in bucks or the id in coins, 1000400+ reels, 1000500+ tackle boxes).
	/// </summary>
	public void Equip_Buy_Coin_Enegry_Item(int kind, int code, int count)
	{
		Send(RequestKind.EquipBuy, new Json_Req { kind = kind, id = code, count = count }, true, w => OnBuy(w, kind));
	}

	void OnBuy(string wwwdata, int kind)
	{
		Result_State re = JsonReader.Deserialize<Result_State>(wwwdata);
		RF2UI_Control ui = RF2UI_Control.instance();
		RF2UI_Popup_Control popup = ui.popup_control;
		if (re.ret != 1 || re.data == null)
		{
			// 2 short of bucks, 3 short of coins.
			int msg = re.ret == 2 ? 4 : (re.ret == 3 ? 27 : MSG_CONNECTION_FAILED);
			popup.ShowGeneralPopup(msg, RF2UI_Popup_Control.PopupType.PB_OK);
			return;
		}
		ApplyState(re.data);
		StateData d = re.data;
		if (d.getID >= 100 && d.getID < 400)
		{
			GetItemUI.Instance.GetItem(d.getID, d.getIndex, d.getCount, false);
		}
		else
		{
			if (d.getID >= 800 && d.getID < 900)
				Player.Instance().Inventory.AddReelByID(d.getID, d.getIndex);
			else if (d.getID > 0)
				Player.Instance().Inventory.AddItemByID(d.getID, d.getCount);
			if (kind == 0 || kind == 1)
				popup.SetBuyGetEffectKind(kind == 0 ? 1 : 2);
			popup.ShowGeneralPopup(40, RF2UI_Popup_Control.PopupType.PB_OK);
			if (kind == 2)
				ui.SetItemSlotCount();
		}
		if (ShopInven.Instance != null)
			ShopInven.Instance.ReflashItemInfo();
	}

	/// <summary>
	/// Checks the store receipt of a bucks or membership purchase (Google Play form).
	/// </summary>
	public void SendBuyCompleteCashItem()
	{
		Send(RequestKind.BuyCashItem, new Json_8001(), true, w => RechargePurchase.Instance.PurchaseCashItemComplete(w));
	}

	/// <summary>
	/// Checks the store receipt of a special or package pack.
	/// </summary>
	public void SendBuyCompleteSpecialPackage()
	{
		Send(RequestKind.BuySpecialPackage, new Json_8001(), true, w => SpecialPackageMgr.Instance().PurchasePackageComplete(w));
	}

	void OnGotcha(string wwwdata)
	{
		GotchaUI.Instance.GotchaResult(wwwdata);
		Result_5015 re = JsonReader.Deserialize<Result_5015>(wwwdata);
		// A full point gauge earns the bonus draw, asked for once the draw's prizes have all been shown.
		if (re.ret == 1 && re.data != null && re.data.gaPoint >= GotchaUI.GotchaGaPoint)
			StartCoroutine(BonusGotchaAfterResult());
	}

	IEnumerator BonusGotchaAfterResult()
	{
		while (GotchaUI.Instance != null && GotchaUI.Instance.result.gameObject.activeSelf)
			yield return null;
		if (GotchaUI.Instance != null)
			Send(RequestKind.BonusGotcha, new UnityJsonDataHeader(), true, w => GotchaUI.Instance.BonusGotchaResult(w));
	}
	#endregion

	#region friends and mail
	/// <summary>
	/// The game friend list: for the friends' marks on the road map and/or the friend window.
	/// </summary>
	public void RequestFriendList(bool bRoadQuest, bool bFriendPanel)
	{
		Send(RequestKind.FriendList, new UnityJsonDataHeader(), bFriendPanel, w => OnFriendList(w, bRoadQuest, bFriendPanel));
	}

	void OnFriendList(string wwwdata, bool bRoadQuest, bool bFriendPanel)
	{
		Result_3002 re = JsonReader.Deserialize<Result_3002>(wwwdata);
		if (re.ret != 1)
			return;
		if (re.GetData == null)
			re.GetData = new List<Result_3002.Result_3002_Data>();
		SelectMapPanel mapPanel = SelectMapPanel.Instance();
		if (bRoadQuest && mapPanel != null)
		{
			foreach (Result_3002.Result_3002_Data f in re.GetData)
			{
				if (f.questID > 1000 && f.userIndex != GlobalData.Instance().UserIndexID)
					mapPanel.AddFriendsQuest(f.so_userid, f.soType, f.profileURL, f.questID);
			}
			mapPanel.SetFriendQuest();
		}
		if (bFriendPanel && Friend_Panel.Instance != null)
		{
			Friend_Panel.Instance.friendListPacket = re;
			Friend_Panel.Instance.SetFriendList(3002);
		}
	}

	/// <summary>
	/// Messenger friends who play (3001), recommendations (3007) and friend requests (3011).
	/// </summary>
	void OnFriendSuggest(string wwwdata, int protocol)
	{
		Result_3002 re = JsonReader.Deserialize<Result_3002>(wwwdata);
		Friend_Panel panel = Friend_Panel.Instance;
		if (panel == null)
			return;
		if (re.GetData == null)
			re.GetData = new List<Result_3002.Result_3002_Data>();
		if (protocol == 3001)
			panel.kakaokFriendList = re;
		else if (protocol == 3007)
			panel.recommandListPacket = re;
		else
			panel.requestListPacket = re.GetData.Count > 0 ? re : null;
		panel.SetFriendList(protocol);
	}

	/// <summary>
	/// Friendship points (heart) to a friend; the reply gives the energy after it.
	/// </summary>
	public void Friend_Invite(string friendID, bool bloding)
	{
		Json_3000 req = new Json_3000();
		req.userid = GlobalData.Instance().FACEBOOKID;
		req.friendID = friendID;
		req.today = nowDateToInt();
		Send(RequestKind.FriendInvite, req, bloding, OnFriendInvite);
	}

	void OnFriendInvite(string wwwdata)
	{
		Result_3000 re = JsonReader.Deserialize<Result_3000>(wwwdata);
		if (re.ret == 1 && re.data != null)
			Player.Instance().Energy = re.data.energy;
	}

	public void Friend_MyGift_List()
	{
		Json_3005 req = new Json_3005();
		req.userid = GlobalData.Instance().UserIndexID;
		req.today = nowDateToInt();
		Send(RequestKind.GiftList, req, true, OnGiftList);
	}

	void OnGiftList(string wwwdata)
	{
		result_Json_3005 = JsonReader.Deserialize<Result_3005>(wwwdata);
		mFriendEvent.SetInbox();
	}

	public void Friend_GetGift(long pIndex)
	{
		Json_3006 req = new Json_3006();
		req.userid = GlobalData.Instance().UserIndexID;
		req.pIndex = pIndex;
		req.today = nowDateToInt();
		Send(RequestKind.GetGift, req, true, OnGetGift);
	}

	public void Friend_GetGiftAll()
	{
		Json_3005 req = new Json_3005();
		req.userid = GlobalData.Instance().UserIndexID;
		req.today = nowDateToInt();
		Send(RequestKind.GetGiftAll, req, true, OnGetGift);
	}

	void OnGetGift(string wwwdata)
	{
		Result_State re = JsonReader.Deserialize<Result_State>(wwwdata);
		if (re.ret == 1)
			ApplyState(re.data);
		else
			ShowFailPopup();
		Friend_MyGift_List();
	}

	public void GetMailList()
	{
		Send(RequestKind.MailList, new UnityJsonDataHeader(), true, OnMailList);
	}

	void OnMailList(string wwwdata)
	{
		result_Json_4010 = JsonReader.Deserialize<Result_4010>(wwwdata);
		if (result_Json_4010.mailList == null)
			result_Json_4010.mailList = new List<Result_4010.Result_4010_Data>();
		mFriendEvent.SetInbox_Mail_List(result_Json_4010.ret == 1 ? result_Json_4010.mailList.Count : 0);
	}

	/// <summary>
	/// Takes one mail's reward: gear shows in the item window, a draw opens its result, other
	/// rewards show the reward popup; the mail list is read again.
	/// </summary>
	public void GetInboxMail(long mailIndex, int rewardType, int rewardAmount)
	{
		Json_Req req = new Json_Req { index = mailIndex, rewardType = rewardType, rewardAmount = rewardAmount };
		Send(RequestKind.GetMail, req, true, w => OnGetMail(w, rewardType, rewardAmount));
	}

	void OnGetMail(string wwwdata, int rewardType, int rewardAmount)
	{
		Result_State re = JsonReader.Deserialize<Result_State>(wwwdata);
		RF2UI_Popup_Control popup = RF2UI_Control.instance().popup_control;
		if (re.ret != 1 || re.data == null)
		{
			popup.ShowGeneralPopup(MSG_CONNECTION_FAILED, RF2UI_Popup_Control.PopupType.PB_OK);
			GetMailList();
			return;
		}
		ApplyState(re.data);
		StateData d = re.data;
		if (d.gotcha != null)
		{
			GotchaUI.GotchaByMail(rewardType, d.gotcha);
		}
		else if (d.getID >= 100 && d.getID < 400)
		{
			GetItemUI.Instance.GetItem(d.getID, d.getIndex, d.getCount, false);
		}
		else
		{
			if (d.getID > 0)
				Player.Instance().Inventory.AddItemByID(d.getID, d.getCount);
			popup.SetRewardPopupIcon(rewardType);
			popup.SetRewardPopup_Value(rewardAmount.ToString());
			popup.ShowRewardPopup();
		}
		GetMailList();
	}
	#endregion

	#region album, spot album, tournament
	public void ReqAlbumQuest()
	{
		Send(RequestKind.AlbumQuest, new UnityJsonDataHeader(), true, w => OnAlbumQuest(w, true));
	}

	/// <summary>
	/// Only refreshes the album missions for the album button's dot.
	/// </summary>
	public void CheckAlbumQuest()
	{
		Send(RequestKind.AlbumQuest, new UnityJsonDataHeader(), false, w => OnAlbumQuest(w, false));
	}

	void OnAlbumQuest(string wwwdata, bool bOpenAlbum)
	{
		Result_State re = JsonReader.Deserialize<Result_State>(wwwdata);
		if (re.ret != 1 || re.data == null)
			return;
		AlbumQuest album = Player.Instance().AlbumQuestInfo;
		album.ClearList();
		bool bComplete = false;
		foreach (AlbumQuestData q in re.data.albumList)
		{
			album.AddList(q);
			bComplete |= q.fGoal > 0 && q.f_count >= q.fGoal;
		}
		album.SortList();
		mFriendEvent.SetAlbumQuestDot(bComplete);
		if (bOpenAlbum)
			RF2UI_Control.instance().ShowFishAlbum(0);
	}

	/// <summary>
	/// Takes an album mission's reward; RewardAlbumQuest pays it and shows it.
	/// </summary>
	public void SendDoneAlbumQuest(int fishID, int listIndex)
	{
		Send(RequestKind.AlbumQuestDone, new Json_Req { id = fishID, count = listIndex }, true, w => OnAlbumQuestDone(w, fishID, listIndex));
	}

	void OnAlbumQuestDone(string wwwdata, int fishID, int listIndex)
	{
		Result_State re = JsonReader.Deserialize<Result_State>(wwwdata);
		if (re.ret == 1 && re.data != null)
			RF2UI_Control.instance().RewardAlbumQuest(fishID, re.data.get_count, listIndex);
		else
			ShowFailPopup();
	}

	/// <summary>
	/// The fish caught on a map, then its spot album window.
	/// </summary>
	public void ReqSpotAlbumCatchFish(int mapIndex)
	{
		m_iSpotMapIndex = mapIndex;
		Send(RequestKind.SpotAlbum, new Json_Req { mapIndex = mapIndex }, true, w => OnSpotAlbum(w, mapIndex));
	}

	void OnSpotAlbum(string wwwdata, int mapIndex)
	{
		RF2UI_Control ui = RF2UI_Control.instance();
		ui.blockPanel.SetActive(false);
		Result_State re = JsonReader.Deserialize<Result_State>(wwwdata);
		if (re.ret != 1 || re.data == null)
		{
			ShowFailPopup();
			return;
		}
		SpotAlbumQuestMgr spot = ui.spotAlbumQuestt_Mgr;
		spot.ClearCatchFishList();
		foreach (int fishID in re.data.catchList)
			spot.AddCatchFish(fishID);
		if (mapIndex - 101 < m_iSpotMapCount)
			spot.SetCatchCount(mapIndex - 101, spot.GetCatchFishCount());

		GameObject go = AssetBundleMgr.LoadABPrefab("Assets/AB_Prefab/Popup2/", "MapFishInfo");
		go.transform.parent = ui.UI_Root_prefab_Popup.transform;
		go.transform.localPosition = Vector3.zero;
		go.transform.localScale = Vector3.one;
		go.GetComponent<MapFishInfo>().InitItem(mapIndex);
	}

	/// <summary>
	/// Takes the reward of the open map's spot album quest; the map gets its next quest.
	/// </summary>
	public void SendSpotAlbumDone(int questIndex)
	{
		Send(RequestKind.SpotAlbumDone, new Json_Req { id = questIndex, mapIndex = m_iSpotMapIndex }, true, OnSpotAlbumDone);
	}

	void OnSpotAlbumDone(string wwwdata)
	{
		Result_State re = JsonReader.Deserialize<Result_State>(wwwdata);
		RF2UI_Control ui = RF2UI_Control.instance();
		if (re.ret != 1 || re.data == null || re.data.quest == null)
		{
			ShowFailPopup();
			return;
		}
		SpotAlbumQuestMgr spot = ui.spotAlbumQuestt_Mgr;
		int rewardType = spot.GetCurrentRewardType();
		int rewardValue = spot.GetCurrentRewardValue();
		ApplyState(re.data);
		spot.ChangeCurrentQuest(re.data.quest);
		MapFishInfo info = FindObjectOfType<MapFishInfo>();
		if (info != null)
			info.SetMissionInfo();
		ui.popup_control.SetRewardPopupIcon(rewardType);
		ui.popup_control.SetRewardPopup_Value(rewardValue.ToString());
		ui.popup_control.ShowRewardPopup();
	}

	public void ReqEnterTournament(int mapIndex)
	{
		Send(RequestKind.TournamentEnter, new Json_Req { mapIndex = mapIndex }, true, OnEnterTournament);
	}

	void OnEnterTournament(string wwwdata)
	{
		Result_State re = JsonReader.Deserialize<Result_State>(wwwdata);
		if (re.ret != 1 || re.data == null)
		{
			ShowFailPopup();
			return;
		}
		ApplyState(re.data);
		RF2UI_Control.instance().EnterTournament(re.data.succ, re.data.getEnergy, (int)Player.Instance().Energy);
	}

	/// <summary>
	/// Ranking of a tournament (type 0 the running one, 1 a finished one), shown in its popup.
	/// </summary>
	public void ReqTournamentRaking(int mapIndex, int type)
	{
		Send(RequestKind.TournamentRanking, new Json_Req { mapIndex = mapIndex, type = type }, true, OnTournamentRanking);
	}

	void OnTournamentRanking(string wwwdata)
	{
		Result_State re = JsonReader.Deserialize<Result_State>(wwwdata);
		RF2UI_Control ui = RF2UI_Control.instance();
		if (re.ret != 1 || re.data == null)
		{
			ShowFailPopup();
			return;
		}
		ui.TournamentRanking = new TournamentRankData();
		ui.TournamentRanking.rankList = re.data.rankList;
		ui.TournamentRanking.myRanking = re.data.myRanking;
		ui.TournamentRanking.myScore = re.data.myScore;
		GameObject root = ui.popup_control.Popup_TournementRanking_Panel.Root;
		root.SetActive(true);
		TournamentRankingPopup popup = root.GetComponent<TournamentRankingPopup>();
		if (popup == null)
			popup = root.AddComponent<TournamentRankingPopup>();
		popup.ShowPopup();
	}

	public void ReqTournamentPrize(int mapIndex)
	{
		Send(RequestKind.TournamentPrize, new Json_Req { mapIndex = mapIndex }, true, OnTournamentPrize);
	}

	void OnTournamentPrize(string wwwdata)
	{
		Result_State re = JsonReader.Deserialize<Result_State>(wwwdata);
		RF2UI_Control ui = RF2UI_Control.instance();
		if (re.ret != 1 || re.data == null)
		{
			ShowFailPopup();
			return;
		}
		ui.TournamentPrizeList = re.data.prizeList;
		ui.popup_control.Popup_TournementReward_Panel.Root.SetActive(true);
	}
	#endregion
}
