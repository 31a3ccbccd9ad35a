/*
 * Loads localized UI text from JSON data files and serves it to the rest of the game through typed
 * getters. ChangeLangeUIFontText is the entry point. It reloads the root system-font table and
 * caches one section dictionary per screen through getJsonObject. It then tells the referenced
 * panels and singletons to refresh, and reloads item names, tips and quest descriptions. Most
 * getters index those cached dictionaries with the number turned into a string key, so they depend
 * on ChangeLangeUIFontText having run first, because the fields are null until then. Other lookups
 * read a hard-coded string table, a language list loaded once, an ISO country-code map and a gacha
 * ratio table.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using LitJson;

public class UI_SystemFont : MonoBehaviour
{
	/// <summary>
	/// Exclusive upper bound for the random normal-tip index in GetNormalTip's non-beginner branch,
	/// so the Normal tip list must hold at least this many entries. It is public, static and not
	/// readonly, so other code can change it.
	/// </summary>
	static public int		MAX_NORMALTIP_INDEX = 64;

	/// <summary>
	/// Panel references are serialized fields assigned in the scene. ChangeLangeUIFontText calls
	/// each one without a null check, so every one of them must be set.
	/// </summary>
	public ResultFPandPT		mResultFPandPT;
	public Friend_Panel			mFriend_Panel;
	public Popup_Message		mPopup_Message;
	public Ready_Prepare		mReayd_Prepare;
	public RechargePurchase		mRechargePurchase;

	/// <summary>
	/// A second Popup_Message instance, refreshed with the same ChangeLang_PopupMessage call as
	/// mPopup_Message.
	/// </summary>
	public Popup_Message		mPopup_Exit;

	public TournamentMgr		mTournamentMgr;

	/// <summary>
	/// Set to false at the start of ChangeItemName and to true once every item, tip and quest table
	/// has been reloaded.
	/// </summary>
	public bool bLoadEnd = false;

	/// <summary>
	/// Parsed root of Data/UI_SystemFont. getJsonObject and the single-key getters read it
	/// directly, so it must be loaded before any ChangeLang_ method runs.
	/// </summary>
	private Dictionary<string, object> txtSystemFontRoot;

	/// <summary>
	/// Per-screen sections of the root table, each filled by its ChangeLang_ method. Their entries
	/// are keyed by decimal strings such as "0", "1", "2".
	/// </summary>
	private Dictionary<string, object> dicPopupMsg;
	private Dictionary<string, object> dicPopupSetting;
	private Dictionary<string, object> dicSellFish;
	private Dictionary<string, object> dicSelectMap;
	private Dictionary<string, object> dicBattle;
	private Dictionary<string, object> dicResult;
	private Dictionary<string, object> dicQuest;
	private Dictionary<string, object> dicPlayerInfo;
	private Dictionary<string, object> dicPrepare;
	private Dictionary<string, object> dicStore;
	private Dictionary<string, object> dicFishTank;
	private Dictionary<string, object> dicDaily;
	private Dictionary<string, object> dicMembership;
	private Dictionary<string, object> dicFriendInvite;
	private Dictionary<string, object> dicFriendFacebook;
	private Dictionary<string, object> dicFriendFishing;
	private Dictionary<string, object> dicFriendAdd;
	private Dictionary<string, object> dicFriendFriendshipPoint;
	private Dictionary<string, object> dicTournament;
	private Dictionary<string, object> dicSpotAlbumQuest;
	private Dictionary<string, object> dicInbox;

	/// <summary>
	/// Item name tables, loaded from their own data folders by ChangeItemName rather than from the
	/// root table.
	/// </summary>
	private Dictionary<string, object> dicTxtFish;
	private Dictionary<string, object> dicTxtReel;
	private Dictionary<string, object> dicTxtLine;
	private Dictionary<string, object> dicTxtLure;
	private Dictionary<string, object> dicTxtRod;
	private Dictionary<string, object> dicTxtTackle;
	private Dictionary<string, object> dicTxtConsume;
	private Dictionary<string, object> dicTxtConsumeName;

	/// <summary>
	/// Tip arrays taken from the Normal, Name, Text and QuestTip entries of Data/Tip. Name and Text
	/// are read with the same index.
	/// </summary>
	private List<object> strNormalTip;
	private List<object> strItemTipName;
	private List<object> strItemTipText;
	private List<object> strQuestTip;

	/// <summary>
	/// Quest description tables. Normal and Ex hold a nested dictionary per map.
	/// </summary>
	private Dictionary<string, object> dicMainQuestDesc;
	private Dictionary<string, object> dicRankQuestDesc;
	private Dictionary<string, object> dicDailyQuestDesc;
	private Dictionary<string, object> dicNormalQuestDesc;
	private Dictionary<string, object> dicExQuestDesc;

	private Dictionary<string, object> dicPopupSpecialDaily;
	private Dictionary<string, object> dicPopupLogin;
	private Dictionary<string, object> dicChampionShip;
	private Dictionary<string, object> dicDailyAlbum;
	private Dictionary<string, object> dicAqua;
	private Dictionary<string, object> dicRival;
	private Dictionary<string, object> dicRainvowPoint;
	private Dictionary<string, object> dicGoldBarEvent;
	private Dictionary<string, object> dicTimeAttack;
	private Dictionary<string, object> dicRivalMarble;
	private Dictionary<string, object> dicRivalRoulette;
	private Dictionary<string, object> dicSpecialStore;
	private Dictionary<string, object> dicImpossibleUpgrade;
	private Dictionary<string, object> dicBingo;
	private Dictionary<string, object> dicGoldBarXmas;

	/// <summary>
	/// ISO 3166 alpha-3 to alpha-2 country code map. It is loaded only the first time
	/// ChangeLangeUIFontText runs and is kept across language changes.
	/// </summary>
	private Dictionary<string, object> dicISO3ToISO2;
	
	/// <summary>
	/// Fixed strings that are not reloaded on language change and are read only by GetLocalString.
	/// The trailing comments give each index, and any index outside 0 to 41 throws
	/// IndexOutOfRangeException.
	/// </summary>
	string[] mStrLocal = new string[] {	  "'도시어부의 길' #이상"							// 0
										, "지금 대회가 진행중입니다. 빨리 참가하세요!"		// 1
										, "초급대회"										// 2
										, "중급대회"										// 3
										, "고급대회"										// 4
										, "특급대회"										// 5
										, "'도시어부의 길' #이하"							// 6
										, "'도시어부의 길' #1 ~ #2"							// 7
										, "'도시어부의 길' #이상"							// 8
										, "새 대회를 준비중입니다."							// 9
										, "링"												// 10
										, "고급 레인보우 박스"								// 11
										, "일반 레인보우 박스"								// 12
										, "링 획득!"										// 13
										, "대회가 종료되었습니다.\n메인 메뉴로 돌아갑니다."   // 14
										, "해당 지역에서 물고기 많이 잡기"					// 15
										, "해당 지역에서 가장 큰 물고기 잡기"				// 16
										, "모든 물고기"										// 17
										, "을 모아 보상을 획득하세요."                      // 18
										, "보상 받기"                                       // 19
										, "도시어부의 길에서 [FFEB49]★[-]을 모아서\n특별한 보상을 획득하세요."      // 20
										, "- 출현 낚시터 -\n##\n$$\n\n입장 가능한 낚시터가 없습니다."              // 21
										, "[ 일일도감 물고기 ] \n\n '도시어부의 길' #이상시\n이용가능합니다."		// 22
										, "[ 자유낚시 ]가 이용가능합니다."					// 23
										, "[ 대회 ]가 이용가능합니다."						// 24
										, "[ 라이벌리그 ]가 이용가능합니다."					// 25
										, "[ 타임어택 ]이 이용가능합니다."					// 26
										, "[ 일일도감 물고기 ]가 이용가능합니다."				// 27
										, "컨텐츠 잠금해제!!"								  // 28
										, "착용한 \"루어 등급\"이 낮아요."					// 29
										, "착용한 \"루어 등급\"이 높아요."					// 30
										, "대회"											// 31
										, "레벨 ##달성"										// 32
										, "게스트 로그인 시 게임 삭제 및\n디바이스 변경을 하면 게임 데이터가\n삭제될 수 있습니다.\n\n계속하시겠습니까?" // 33
										, "게임회원번호:"									// 34
										, "메시지 수신을 차단한 유저입니다."				// 35
										, "[FF0000]탈퇴에 동의하면 모든 데이터가 삭제되며, 이후 계정 복구가 불가능하니 신중히 결정해주세요.[-]\n\n정말 탈퇴하시겠습니까?"
										, "게임회원번호가 복사되었습니다."                  // 37
										, "지원하지 않는 OS를 사용하는 유저입니다."		// 38
										, "진행중인 이벤트가 아닙니다."						// 39
										, "친구와의 대전 결과에 따라 보상을 획득합니다.\n\n승리 보상 :            \n참가 보상 :            \n"	  // 40
										, "친구대전은 하루에 50회 까지만\n가능합니다."										  // 41
											};

	/// <summary>
	/// Returns a named section of the root table. A missing name throws KeyNotFoundException, and a
	/// value that is not a JSON object comes back as null because of the as cast.
	/// </summary>
	public Dictionary<string, object> getJsonObject(string name)
	{
		return txtSystemFontRoot[name] as Dictionary<string, object>;
	}

	/// <summary>
	/// Reloads the item names, tips and quest descriptions for the current language. Each
	/// loadJsonData path names a folder, as opposed to the single files read with loadJsonDataTxt.
	/// The four tip lists all come from one Data/Tip load.
	/// </summary>
	void ChangeItemName()
	{
		bLoadEnd = false;

		dicTxtFish		= FileIO.Instance().loadJsonData("Data/FishName/");
		dicTxtReel		= FileIO.Instance().loadJsonData("Data/ReelName/");
		dicTxtLine		= FileIO.Instance().loadJsonData("Data/LineName/");
		dicTxtLure		= FileIO.Instance().loadJsonData("Data/LureName/");
		dicTxtRod		= FileIO.Instance().loadJsonData("Data/RodName/");

		dicTxtTackle	= FileIO.Instance().loadJsonData("Data/ItemBoxName/");

		dicTxtConsume	= FileIO.Instance().loadJsonData("Data/ConsumableInfo/");
		dicTxtConsumeName = FileIO.Instance().loadJsonData("Data/ConsumableName/");

		Dictionary<string, object> dicTxtTips = FileIO.Instance().loadJsonData("Data/Tip/");
		strNormalTip	= dicTxtTips["Normal"] as List<object>;
		strItemTipName	= dicTxtTips["Name"] as List<object>;
		strItemTipText	= dicTxtTips["Text"] as List<object>;
		strQuestTip		= dicTxtTips["QuestTip"] as List<object>;

		dicMainQuestDesc	= FileIO.Instance().loadJsonData("Data/MainQuest/Desc/");
		dicRankQuestDesc	= FileIO.Instance().loadJsonData("Data/RankQuest/Desc/");
		dicDailyQuestDesc	= FileIO.Instance().loadJsonData("Data/DailyQuest/Desc/");
		dicNormalQuestDesc	= FileIO.Instance().loadJsonData("Data/MapQuest_N/Desc/");
		dicExQuestDesc		= FileIO.Instance().loadJsonData("Data/MapQuest_E/Desc/");

		bLoadEnd = true;
	}

	// system font 바꾸기
	public void ChangeLangeUIFontText()
	{
		// Loaded first because every ChangeLang_ call below indexes this root through
		// getJsonObject.
		txtSystemFontRoot = FileIO.Instance().loadJsonData("Data/UI_SystemFont/");

		RF2UI_Control.instance().m_SourceTextData.changeSourceTextData();


		// The section caches are refreshed before the panel and singleton calls below, so those
		// calls run with this class's section tables already on the new language.
		ChangeLang_Message();

		ChangeLang_Store_Equip();
		ChangeLang_Membership();
		ChangeLang_Setting();
		ChangeLang_SellFish();
		ChangeLang_SelectMap();
		ChangeLang_Pause();
		ChangeLang_Result();
		ChangeLang_Quest();
		ChangeLang_PlayerInfo();
		ChangeLang_Prepare();
		ChangeLang_FishTank();
		ChangeLang_InBox();
		ChangeLang_Invite();
		ChangeLang_FacebookFriends();
		ChangeLang_FishingFriends();
		ChangeLang_AddFriends();
		ChangeLang_FriendshipPoint();
		ChangeLang_Tournament();
		ChangeLang_SpotAlbumQuest();
		ChangeLang_SpecialDaily();
		ChangeLang_Login();
		ChangeLang_Championship();
		ChangeLang_DailyAlbum();
		ChangeLang_Aquarium();
		ChangeLang_Rival();
		ChangeLang_RainbowPoint();
		ChangeLang_GoldBarEvent();
		ChangeLang_TimeAttack();
		ChangeLang_RivalMarble();
		ChangeLang_RivalRoulette();
		ChangeLang_SpecialStore();
		ChangeLang_ImpossibleUpgrade();
		ChangeLang_Bingo();

		// Result_FP_And_PT 스타 폰트 바꾸기
		mResultFPandPT.ChangeLangeResultFPandPT();

		// Friend 스타 폰트 바꾸기
		mFriend_Panel.ChangeLange_Friend_Panel();

		// Popup_Message 스타 폰트 바꾸기
		mPopup_Message.ChangeLang_PopupMessage();
		// DailyAlbum, AquariumUI and ShopInven may not exist yet, so they are null-checked, unlike
		// the serialized panel references above.
		mPopup_Exit.ChangeLang_PopupMessage();

		// Ready_Prepare 스타 폰트 바꾸기
		mReayd_Prepare.ChangeLang_Ready_Prepare();

		// final cash 구매부분 스타 폰트 바꾸기
		mRechargePurchase.ChangeLang_RechargePurchase();

		// Tournament 스타 폰트 바꾸기
		mTournamentMgr.ChangeLang_Tournament();

		// Daily Album 스타 폰트 바꾸기
		if (null != DailyAlbum.Instance)
			DailyAlbum.Instance.ChangeLang();

		// Aquarium 스타 폰트 바꾸기
		if (null != AquariumUI.Instance)
			AquariumUI.Instance.ChangeLang();

		// shop 스타 폰트 바꾸기
		if( ShopInven.Instance != null )
			ShopInven.Instance.ChangeLang_Inven();

		// item들 이름이랑 tip 다른데서 사용하기 위해서
		ChangeItemName();

		// Runs after ChangeItemName, so the item and tip tables are already reloaded when the
		// daily mission refresh runs.
		RF2UI_Control.instance().mDailyMissionEvent.ChangeLangDailyMission();

		SetLangTxt();

		// The country map does not depend on the language, so it is read only once.
		if (null == dicISO3ToISO2)
			dicISO3ToISO2 = FileIO.Instance().loadJsonDataTxt("Data/CountryCodeA3ToA2");

		// The return value is discarded here. The lookup itself is what GetAlpha2Code does for
		// other callers.
		GetAlpha2Code(GlobalData.AppContryCode);

		// The rival group is set last, after every text table has been reloaded.
		RF2UI_Control.instance().rival_Manager.SetRivalGrp();
	}

	/// <summary>
	/// Maps an alpha-3 code to its alpha-2 form, for example a map entry "KOR" to "KR" returns
	/// "KR". It returns "NONE" when the key is absent or when any exception is thrown, such as a
	/// null key or a map that has not been loaded.
	/// </summary>
	public string GetAlpha2Code(string key)
	{
		string n = "NONE";

		try {
			if (dicISO3ToISO2.ContainsKey(key))
				n = dicISO3ToISO2[key].ToString();
		} catch {
			n = "NONE";
		}

		return n;
	}

	/// <summary>
	/// Guards SetLangTxt so the language list is read once and reused on later language changes.
	/// </summary>
	bool m_bIsLoadLangTxt = false;
	List<object>	listLanguageTxt;
	List<object>	listLanguageName;

	/// <summary>
	/// The flag is set before the file is read, so this block runs at most once per component.
	/// </summary>
	private void SetLangTxt()
	{
		if( m_bIsLoadLangTxt == false )
		{
			m_bIsLoadLangTxt = true;

			Dictionary<string, object> dicLanuage = FileIO.Instance().loadJsonDataTxt("Data/Lang");
			// The JSON arrays are copied into List<object> so that GetLangTxt and GetLangName can
			// index them by position.
			listLanguageTxt = ((IEnumerable)dicLanuage["LanguageTxt"]).Cast<object>().ToList();
			listLanguageName = ((IEnumerable)dicLanuage["LanguageName"]).Cast<object>().ToList();
		}
	}

	// 언어 텍스트 가져오는 함수
	// gpm sync가 되어있어서 팝업에 달라고함
	public string GetLangTxt(int id)
	{
		// Needs SetLangTxt to have run through ChangeLangeUIFontText, because the list is null
		// until then. An id outside the list throws ArgumentOutOfRangeException.
		return listLanguageTxt[id].ToString();
	}
	
	public string GetLangName(int id)
	{
		return listLanguageName[id].ToString();
	}

	// 물고기 이름 가져오는 함수
	public string getFishName(int fishNum)
	{
		// Numeric ids become string keys, so fish 12 is looked up under "12". An unknown id throws
		// KeyNotFoundException.
		return dicTxtFish[string.Empty + fishNum].ToString();
	}

	public string getReelName(int reelNum)
	{
		return dicTxtReel[string.Empty + reelNum].ToString();
	}
	
	public string GetRodName(int rodNum)
	{
		// Each rod entry is an array read by position: [0] is the name, [1] the grade and [2] the
		// grade star. The same layout holds for lines and lures. Each call rebuilds the list from
		// the JSON array.
		List<object> myList = ((IEnumerable)dicTxtRod[string.Empty + rodNum]).Cast<object>().ToList();
		return myList[0].ToString();
	}
	
	public string GetRodGrade(int rodNum)
	{
		List<object> myList = ((IEnumerable)dicTxtRod[string.Empty + rodNum]).Cast<object>().ToList();
		return myList[1].ToString();		
	}

	public string GetRodGradeStar(int rodNum)
	{
		List<object> myList = ((IEnumerable)dicTxtRod[string.Empty + rodNum]).Cast<object>().ToList();
		return myList[2].ToString();		
	}
	
	public string GetLineName(int lineNum)
	{
		List<object> myList = ((IEnumerable)dicTxtLine[string.Empty + lineNum]).Cast<object>().ToList();
		return myList[0].ToString();			
	}
	
	public string GetLineGrade(int lineNum)
	{
		List<object> myList = ((IEnumerable)dicTxtLine[string.Empty + lineNum]).Cast<object>().ToList();
		return myList[1].ToString();				
	}
	
	public string GetLineGradeStar(int lineNum)
	{
		List<object> myList = ((IEnumerable)dicTxtLine[string.Empty + lineNum]).Cast<object>().ToList();
		return myList[2].ToString();				
	}

	public string GetLureName(int lureeNum)
	{
		List<object> myList = ((IEnumerable)dicTxtLure[string.Empty + lureeNum]).Cast<object>().ToList();
		return myList[0].ToString();							
	}

	public string GetLureGrade(int lureeNum)
	{
		List<object> myList = ((IEnumerable)dicTxtLure[string.Empty + lureeNum]).Cast<object>().ToList();
		return myList[1].ToString();								
	}
	
	public string GetLureGradeStar(int lureeNum)
	{
		List<object> myList = ((IEnumerable)dicTxtLure[string.Empty + lureeNum]).Cast<object>().ToList();
		return myList[2].ToString();							
	}	
	
	public string getTackleBoxName(int boxNum)
	{
		return dicTxtTackle[string.Empty + boxNum].ToString();
	}
	
	private void ChangeLang_Message()
	{
		dicPopupMsg = getJsonObject( "Message" );
	}

	/// <summary>
	/// Reads the section cached by ChangeLang_Message.
	/// </summary>
	public string GetPopup_Message(int kind)
	{
		return dicPopupMsg[string.Empty + kind].ToString();
	}

	private void ChangeLang_Setting()
	{
		dicPopupSetting = getJsonObject( "Setting" );
	}

	public string GetPopup_Setting(int kind)
	{
		return dicPopupSetting[string.Empty + kind].ToString();
	}

	/// <summary>
	/// Reads straight from the root table, so it always reflects the most recent load.
	/// </summary>
	public string GetPopup_Setting_Language()
	{
		return txtSystemFontRoot["Setting_Lang"].ToString();
	}

	public string GetPopup_Tip()
	{
		return txtSystemFontRoot["Tip"].ToString();
	}

	private void ChangeLang_SpecialDaily()
	{
		dicPopupSpecialDaily = getJsonObject( "SpecialDaily7" );
	}
	
	/// <summary>
	/// kind.ToString() yields the same key as string.Empty + kind, for example 3 gives "3".
	/// </summary>
	public string GetSpecialDaily(int kind)
	{
		return dicPopupSpecialDaily[kind.ToString()].ToString();
	}
	
	private void ChangeLang_Login()
	{
		dicPopupLogin = getJsonObject( "Login" );
	}
	
	public string GetLogin(int kind)
	{
		return dicPopupLogin[kind.ToString()].ToString();
	}

	private void ChangeLang_Championship()
	{
		dicChampionShip = getJsonObject( "Champ" );
	}
	
	public string GetChamp(int kind)
	{
		return dicChampionShip[kind.ToString()].ToString();
	}

	private void ChangeLang_DailyAlbum()
	{
		dicDailyAlbum = getJsonObject( "DailyAlbum" );
	}
	
	public string GetDailyAlbum(int kind)
	{
		return dicDailyAlbum[kind.ToString()].ToString();
	}

	private void ChangeLang_Aquarium()
	{
		dicAqua = getJsonObject( "Aquarium" );
	}
	
	public string GetAqua(int kind)
	{
		return dicAqua[kind.ToString()].ToString();
	}

	private void ChangeLang_Rival()
	{
		dicRival = getJsonObject( "RivalLeague" );
	}

	public string GetRival(int kind)
	{
		return dicRival[kind.ToString()].ToString();
	}

	private void ChangeLang_RainbowPoint()
	{
		dicRainvowPoint = getJsonObject( "RainbowPoint" );
	}

	public string GetRainbowPoint(int kind)
	{
		return dicRainvowPoint[kind.ToString()].ToString();
	}

	private void ChangeLang_GoldBarEvent()
	{
		dicGoldBarEvent = getJsonObject( "EventGoldBar" );
		dicGoldBarXmas = getJsonObject( "GoldBarXmas" );
	}

	/// <summary>
	/// Both gold bar sections are cached together. The Xmas table is used only when the event type
	/// is 1, and every other type falls back to EventGoldBar.
	/// </summary>
	public string GetGoldBarEvent(int kind)
	{
		if ( EventManager.instance().GetGoldBarEventType() == 1 )
			return dicGoldBarXmas[kind.ToString()].ToString();
		else
			return dicGoldBarEvent[kind.ToString()].ToString();
	}

	private void ChangeLang_TimeAttack()
	{
		dicTimeAttack = getJsonObject( "TimeAttack" );
	}

	public string GetTimeAttack(int kind)
	{
		return dicTimeAttack[kind.ToString()].ToString();
	}

	// RivalMarble
	private void ChangeLang_RivalMarble()
	{
		dicRivalMarble = getJsonObject("RivalMarble");
	}

	public string GetRivalMarble(int kind)
	{
		return dicRivalMarble[kind.ToString()].ToString();
	}

	// RivalRoulette
	private void ChangeLang_RivalRoulette()
	{
		dicRivalRoulette = getJsonObject("RivalRoulette");
	}

	public string GetRivalRoulette(int kind)
	{
		return dicRivalRoulette[kind.ToString()].ToString();
	}
	
	// Bingo
	private void ChangeLang_Bingo()
	{
		dicBingo = getJsonObject("Bingo");
	}
	
	public string GetBingo(int kind)
	{
		return dicBingo[kind.ToString()].ToString();
	}

	// Special store
	private void ChangeLang_SpecialStore()
	{
		dicSpecialStore = getJsonObject( "SpecialStore" );
	}

	public string GetSpecialStore(int kind)
	{
		return dicSpecialStore[kind.ToString()].ToString();
	}

	// limit upgrade
	private void ChangeLang_ImpossibleUpgrade()
	{
		dicImpossibleUpgrade = getJsonObject( "ImpossibleUpgrade" );
	}

	public string GetImpossibleUpgrade(int kind)
	{
		return dicImpossibleUpgrade[kind.ToString()].ToString();
	}

	private void ChangeLang_SellFish()
	{
		dicSellFish = getJsonObject( "SellFish" );
	}

	public string GetPopup_SellFish(int kind)
	{
		return dicSellFish[string.Empty + kind].ToString();
	}

	/// <summary>
	/// Not cached: the Reward section is fetched from the root on every call.
	/// </summary>
	public string GetPopup_Reward(int kind)
	{
		Dictionary<string, object> dicPopupTNFRwardAll = getJsonObject( "Reward" );
		return dicPopupTNFRwardAll[string.Empty + kind].ToString();
	}

	public string GetPopup_RankUp(int kind)
	{
		Dictionary<string, object> dicPopupRankup = getJsonObject( "RankUp" );
		return dicPopupRankup[string.Empty + kind].ToString();
	}

	private void ChangeLang_SelectMap()
	{
		dicSelectMap = getJsonObject( "SelectMap" );
	}

	public string GetSelectMap(int kind)
	{
		return dicSelectMap[string.Empty + kind].ToString();
	}

	private void ChangeLang_Pause()
	{
		dicBattle = getJsonObject( "Battle" );
	}

	public string GetBattle_Pause(int kind)
	{
		return dicBattle[string.Empty + kind].ToString();
	}
	
	private void ChangeLang_Result()
	{
		dicResult = getJsonObject( "Result" );
	}

	public string GetResult(int kind)
	{
		return dicResult[string.Empty + kind].ToString();
	}
	
	private void ChangeLang_Quest()
	{
		dicQuest = getJsonObject( "Quest" );
	}

	public string GetQuest(int kind)
	{
		return dicQuest[string.Empty + kind].ToString();
	}
	
	private void ChangeLang_PlayerInfo()
	{
		dicPlayerInfo = getJsonObject( "PlayerInfo" );
	}

	public string GetPlayerInfo(int kind)
	{
		return dicPlayerInfo[string.Empty + kind].ToString();
	}

	private void ChangeLang_Prepare()
	{
		dicPrepare = getJsonObject( "Prepare" );
	}

	public string GetReady_Prepare(int kind)
	{
		return dicPrepare[string.Empty + kind].ToString();
	}

	private void ChangeLang_Store_Equip()
	{
		dicStore = getJsonObject( "Store" );
	}

	public string GetStore_Equip(int kind)
	{
		return dicStore[string.Empty + kind].ToString();
	}

	private void ChangeLang_Membership()
	{
		dicMembership = getJsonObject( "Membership" );
	}

	public string GetMembership(int kind)
	{
		return dicMembership[string.Empty + kind].ToString();
	}

	private void ChangeLang_FishTank()
	{
		dicFishTank = getJsonObject( "FishTank" );
	}

	public string GetFishTank(int kind)
	{
		return dicFishTank[string.Empty + kind].ToString();
	}

	private void ChangeLang_InBox()
	{
		dicInbox = getJsonObject( "Inbox" );
	}

	/// <summary>
	/// For kind 2 only, the literal substring " Отправитель: #" is removed from the text when
	/// present. Every other kind returns the entry unchanged.
	/// </summary>
	public string GetInBox(int kind)
	{
		string buffer = dicInbox[string.Empty + kind].ToString();

		if( kind == 2 )
		{
			string matchReplaceTxt = buffer;
			matchReplaceTxt = matchReplaceTxt.Replace(" Отправитель: #", string.Empty);
			
			return matchReplaceTxt;
		}

		return buffer;
	}

	public string GetInBox_Gift()
	{
		return txtSystemFontRoot["Inbox_Gift"].ToString();
	}

	public string GetInBox_Mail()
	{
		return txtSystemFontRoot["Inbox_Mail"].ToString();
	}

	public string GetInBox_Mailwillbe()
	{
		return txtSystemFontRoot["Inbox_Mailwillbe"].ToString();
	}

	public string GetInBox_Youcurrently()
	{
		return txtSystemFontRoot["Inbox_MailYoucurrently"].ToString();
	}

	private void ChangeLang_Invite()
	{
		dicFriendInvite = getJsonObject( "invite" );
	}

	public string GetFriend_Invite(int kind)
	{
		return dicFriendInvite[string.Empty + kind].ToString();
	}

	private void ChangeLang_FacebookFriends()
	{
		dicFriendFacebook = getJsonObject( "FacebookFriends" );
	}
	
	public string GetFriend_FacebookFriends(int kind)
	{
		return dicFriendFacebook[string.Empty + kind].ToString();
	}

	private void ChangeLang_FishingFriends()
	{
		dicFriendFishing = getJsonObject( "FishingFriends" );
	}
	
	/// <summary>
	/// Entry 0 stores its line breaks as ';', which are turned into '\n' here.
	/// </summary>
	public string GetFriend_FishingFriends(int kind)
	{
		string buffer = dicFriendFishing[string.Empty + kind].ToString();
		if( kind == 0 )
		{
			
			buffer = buffer.Replace( ';', '\n' );
		}

		return buffer;
	}

	private void ChangeLang_AddFriends()
	{
		dicFriendAdd = getJsonObject( "AddFriends" );
	}
	
	public string GetFriend_AddFriends(int kind)
	{
		return dicFriendAdd[string.Empty + kind].ToString();
	}
	
	private void ChangeLang_FriendshipPoint()
	{
		dicFriendFriendshipPoint = getJsonObject( "FriendshipPoint" );
	}
	
	private void ChangeLang_Tournament()
	{
		dicTournament = getJsonObject( "Tournament" );
	}	
	
	private void ChangeLang_SpotAlbumQuest()
	{
		dicSpotAlbumQuest = getJsonObject( "SpotAlbumQuest" );
	}

	public string GetFriend_FriendshipPoint(int kind)
	{
		return dicFriendFriendshipPoint[string.Empty + kind].ToString();
	}

	public string GetLang_Tournament(int kind)
	{
		return dicTournament[string.Empty + kind].ToString();
	}
	
	public string GetLang_SpotAlbumQuest(int kind)
	{
		return dicSpotAlbumQuest[string.Empty + kind].ToString();
	}

	public string GetFaceBook_Text(int kind)
	{
		// The root keys are numbered from 1, so kind 0 reads "Facebook_1" and kind 2 reads
		// "Twitter_3".
		return txtSystemFontRoot["Facebook_" + (kind + 1)].ToString();
	}

	public string GetTwitter_Text(int kind)
	{
		return txtSystemFontRoot["Twitter_" + (kind + 1)].ToString();
	}

	public string GetRepair()
	{
		return txtSystemFontRoot["Repair"].ToString();
	}

	/// <summary>
	/// Builds an array from the Daily section on each call. It assumes the keys run "0" to Count-1
	/// with no gaps, so 3 entries are read as "0", "1" and "2", and a missing key throws.
	/// </summary>
	public string [] GetDailyText()
	{
		Dictionary<string, object> list = getJsonObject("Daily");

		string [] inputText = new string [list.Count];

		for( int i = 0; i < list.Count; ++i )
		{
			inputText[i] = list[string.Empty + i].ToString();
		}

		return inputText;
	}
	
	/// <summary>
	/// Uses PlayerInfo entry 11. "^n" becomes a newline and every "#" becomes the number, so sales
	/// 30 turns each "#" into "30".
	/// </summary>
	public string GetOFF(int sales)
	{
		string buffer =  GetPlayerInfo(11).Replace("^n", "\n");
		buffer = buffer.Replace("#", sales.ToString());
		return buffer;			
	}
	
	/// <summary>
	/// Shares PlayerInfo entry 12 with GetStoreReelBunus. Here the "#" is filled with the bonus
	/// value.
	/// </summary>
	public string GetBonus(int bonusNum)
	{
		string buffer = GetPlayerInfo(12).Replace("^n", "\n");
		buffer = buffer.Replace("#", bonusNum.ToString());
		return buffer;					
	}

	/// <summary>
	/// Same entry as GetBonus, but the " #%" placeholder is removed instead of filled, which leaves
	/// the label without a number.
	/// </summary>
	public string GetStoreReelBunus()
	{
		string buffer = GetPlayerInfo(12).Replace("^n", "\n");
		buffer = buffer.Replace(" #%", string.Empty);
		return buffer;
	}
	
	public string GetBucks()
	{
		return GetPlayerInfo(13).Replace("^n", "\n");
	}
	
	public string GetCoins()
	{
		return GetPlayerInfo(14).Replace("^n", "\n");
	}
	
	public string GetEnergy()
	{
		return GetPlayerInfo(15).Replace("^n", "\n");
	}
	
	public string GetItem()
	{
		return GetPlayerInfo(16).Replace("^n", "\n");		
	}
	
	public string GetFreeBucks()
	{
		return GetPlayerInfo(17).Replace("^n", "\n");				
	}

	public string GetDailyMissionTitle()
	{
		return txtSystemFontRoot["DailyMissionTitle"].ToString();
	}

	public string GetDailyMissionText()
	{
		return txtSystemFontRoot["DailyMissionText"].ToString();
	}

	/// <summary>
	/// A player with Rank below 5 (Rank + 1 &lt; 6) gets a random tip from the fixed
	/// under6NormalTipIndex list. A missing player, or a higher rank, picks from 0 to
	/// MAX_NORMALTIP_INDEX - 1, because the int overload of Random.Range excludes its upper bound.
	/// </summary>
	public string GetNormalTip()
	{
		if (null != Player.Instance() && Player.Instance().Rank + 1 < 6) {	//트로피 600 미만
			int randIndex	= UnityEngine.Random.Range(0, under6NormalTipIndex.Length);
			return strNormalTip[under6NormalTipIndex[randIndex]].ToString();
		} else {
			int tipNum = UnityEngine.Random.Range(0, MAX_NORMALTIP_INDEX);
			if (tipNum >= MAX_NORMALTIP_INDEX) tipNum = MAX_NORMALTIP_INDEX - 1;
			return strNormalTip[tipNum].ToString();
		}
	}
	/// <summary>
	/// Tip indices shown to low-rank players. The Normal tip list must contain index 34 at least.
	/// </summary>
	int[] under6NormalTipIndex = {0, 1, 2, 3, 4, 7, 21, 22, 24, 29, 32, 34};
	
	public string GetItemTipName(int number)
	{
		return strItemTipName[number].ToString();
	}

	public string GetItemTipText(int number)
	{
		return strItemTipText[number].ToString();
	}

	public string GetQuestTip(int number)
	{
		return strQuestTip[number].ToString();
	}

	int[] under6ItemTipIndex = {3, 4, 10, 11};
	/// <summary>
	/// Returns an index for GetItemTipName and GetItemTipText. Beginners get one of 3, 4, 10 or 11.
	/// Everyone else, including when Player.Instance() is null, gets any index from 0 to Count-1 of
	/// the Name list.
	/// </summary>
	public int GetItemTipRand()
	{
		if (null != Player.Instance() && Player.Instance().IsBeginner) {
			int randIndex = UnityEngine.Random.Range(0, under6ItemTipIndex.Length);
			return under6ItemTipIndex[randIndex];
		} else {
			return UnityEngine.Random.Range(0, strItemTipName.Count);
		}
	}

	public string GetMainQuestDesc(int questNum )
	{
		return dicMainQuestDesc[string.Empty + questNum].ToString();
	}
	
	public string GetRankQuestDesc(int questNum)
	{
		return dicRankQuestDesc[string.Empty + questNum].ToString();
	}

	public string GetConsumInfo(int index)
	{
		return dicTxtConsume[string.Empty+index].ToString();
	}

	/// <summary>
	/// Ids below 100 are shifted by 408 before lookup, so id 5 reads key "413". Ids of 100 and
	/// above are used unchanged.
	/// </summary>
	public string GetConsumName(int comsumeItemID)
	{
		// 컨텐츠에 맞게 아이디 수정
		if ( comsumeItemID < 100 )
			comsumeItemID += 408;

		return dicTxtConsumeName[string.Empty+comsumeItemID].ToString();
	}

	public string GetDailyQuestDesc(int questNum)
	{
		return dicDailyQuestDesc[string.Empty + questNum].ToString();
	}

	/// <summary>
	/// Two-level lookup: the map number selects a nested table, and questStr selects the text
	/// within it. A missing map key throws KeyNotFoundException.
	/// </summary>
	public string GetNormalQuestDesc(int mapNum, string questStr)
	{
		Dictionary<string, object> dicNormalQuestDescKind = dicNormalQuestDesc[string.Empty + mapNum] as Dictionary<string, object> ;
		
		return dicNormalQuestDescKind[questStr].ToString();
	}

	public string GetExQuestDesc(int mapNum, string questStr)
	{
		// Ex quest tables are keyed by map number plus 100, so map 3 reads "103".
		Dictionary<string, object> dicExQuestDescKind = dicExQuestDesc[string.Empty + (mapNum+100)] as Dictionary<string, object> ;
		
		return dicExQuestDescKind[questStr].ToString();
	}

	// for string Key
	public string GetStringByKey(string key)
	{
		return txtSystemFontRoot[key].ToString();
	}

	public string GetLocalString(int num)
	{
		return mStrLocal[num];
	}

	private Dictionary<string, object> txtGotchaRatioRoot;
	private Dictionary<string, object> dicGotchaRatio;

	/// <summary>
	/// Reads the whole gacha ratio table. SetGotckaRatioKind calls it lazily if the table is still
	/// null.
	/// </summary>
	public void SetGotchaRatio()
	{
		txtGotchaRatioRoot = FileIO.Instance().loadJsonDataTxt("Data/gotcha_ratio");
	}

	// 겟챠 종류에 따른 설정 값 구분자.
	// Normal, Special, Event1, Event2, Rainbow
	public void SetGotckaRatioKind( int gotckaKind )
	{
		// Kind 0 selects Normal, 1 and 2 both select Special, 3 selects Rainbow_Normal and 4
		// selects Rainbow_Special. Any other kind leaves dicGotchaRatio null.
		if( txtGotchaRatioRoot == null )
			SetGotchaRatio();

		if( dicGotchaRatio != null ) 
		{
			dicGotchaRatio = null;
		}

		if( gotckaKind == 0 )
			dicGotchaRatio = txtGotchaRatioRoot["Normal"] as Dictionary<string, object>;
		else if( gotckaKind == 1 || gotckaKind == 2 )
			dicGotchaRatio = txtGotchaRatioRoot["Special"] as Dictionary<string, object>;
		else if( gotckaKind == 3 )
			dicGotchaRatio = txtGotchaRatioRoot["Rainbow_Normal"] as Dictionary<string, object>;
		else if( gotckaKind == 4 )
			dicGotchaRatio = txtGotchaRatioRoot["Rainbow_Special"] as Dictionary<string, object>;
	}


	// 현재 확률표 정보를 가져오지 못하게 막아놓아 항상 null을 반환함, 다른데 쓰지말거.
	public string GetGotchaRatio(int id)
	{
		return null;
	}
}
