/*
 * Central MonoBehaviour that runs the map-select and fishing-battle interface. Other scripts reach
 * it through the static instance() accessor. It shows and hides the Root_grp panel groups and
 * routes NGUI button clicks, dispatched by GameObject name, to shops, popups, quests and scene
 * changes. It drives the tension and set-the-hook gauges and builds the battle result screen from
 * flags computed when the gauge appears. Each frame Update polls an in-app-purchase state machine
 * (mKindPopup, miSelectBuyIndex, bPayCkech) and walks a long ordered chain of back-key handlers in
 * which the first handler that consumes the key wins. Flags such as m_bIsTournament,
 * m_bIsBattleQuest, bGoFishing and m_iBattle_Result_index are shared across these paths.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CodeStage.AntiCheat.ObscuredTypes;
using CodeStage.AntiCheat;
using LitJson;

/// <summary>
/// Scene-wide UI hub. instance() finds it lazily, and OnDestroy clears the cached reference. Many
/// public methods are entry points for button messages or for network replies handled by
/// facebook_json.
/// </summary>
public class RF2UI_Control : MonoBehaviour
{
	/// <summary>
	/// Awake replaces any inspector value with a fresh array of 30 zeros, so serialized contents
	/// never survive into play.
	/// </summary>
	public int[] spendEnergy;		//에너지 소모 코드 : 유저신고 발생시 DB상에서 필터링 하기 위한 코드

	public GameObject UI_Root_Prefab;//인터넷 불가시 나타나는 팝업 표시 위해 변수선언
	public RF2UI_Popup_Control popup_control;
	public RivalManager rival_Manager;
	public TimeAttackManager timeAttack_Manager;
	public FriendEvent firend_Manager;
	public RF2Facebook_Json facebook_json;
	public MainQuestMgr mainQuest_Mamanger;
	public SpotAlbumQuestMgr	spotAlbumQuestt_Mgr;

	public SourceTextData m_SourceTextData;
	public UI_SystemFont m_UI_SystemFont;
	public Class_RoadGrp RoadMenuGrp;
	/// <summary>
	/// IsPossQeustCompletePop and IsEnableEzguiTouchEvent treat any active direct child of this
	/// root as a blocking popup.
	/// </summary>
	public GameObject UI_Root_prefab_Popup;//각종 전격식 팝업까지 전체적으로 포함 Root : 삭제되지 않고, 한번만 Awake 됨
	public GameObject UI_Root_prefab_RankUp;//퀘스트 보상획득시 랭크업 팝업창 견제식 팝업 끝날때 까지 딜레이 시키기 위한용도
	public VFX_Spend spend_Energy;
	public VFX_GetReward VFX_GetReward_Bucks;
	public VFX_GetReward VFX_GetReward_Coin;
	public VFX_GetReward VFX_GetReward_Energy;
	public VFX_GetReward VFX_GetReward_Exp;
	public VFX_ScreenFade ScreenFade;
	public GameObject VFX_FadeOutLine;
	public GameObject VFX_Lift_BackLight;

	public DailyMissionEvent mDailyMissionEvent;
	public DailyBonusEvent mDailyBonusEvent;

	//맵이동 화살표 전역적으로 사용 되기 때문에 Static으로 설정
	public static bool GuideArrow_L_Quest;
	public static bool GuideArrow_R_Quest;

	//최 상위 UI Control
	public GameObject[] Root_grp;
	public GameObject[] Root_Btn_grp;	//지도,낚시 상단 버튼 Actvie 설정위한 그룹핑

	//Root_grp[0]
	public GameObject Root_Menu_Sub_SelectMap;	//열린 도감 Active 설정
	public GameObject Root_Menu_Bottom_SelectMap;//하단버튼 열린 도감 Active 설정
	public GameObject Root_Menu_Sub_Battle;		//열린도감
	public GameObject Root_Menu_Bottom_Battle;	//전투화면 열린도감

	public GameObject Sub_Menu_No_Side_BG;
	public GameObject Sub_Menu_With_Side_BG;
	public GameObject Root_Side_Menu;
	public GameObject Root_Battle_Daily_Album_Btn;

	public UISprite		Root_Menu_Sub_Battle_BG;
	
	public GameObject Root_Top_Menu_Shadow;
	public GameObject Root_Battle_Pause_Btn;
	public GameObject Root_RivalBattle_Pause_Btn;
	public GameObject SubMenuFreeBucksBtn;
	public GameObject BattleRankBtn;
	public GameObject Back_Btn_battle;
	
	/// <summary>
	/// SetMissionButton switches every entry on or off together, depending on whether a daily
	/// mission is complete.
	/// </summary>
	public GameObject[] RedDot_DailyMission;
	/// <summary>
	/// SetBuffIcon relies on slot 0 showing item 409, slot 1 item 410 and slot 2 item 408.
	/// </summary>
	public ItemBuffIcon[] BuffIconView_Grp;
	public GameObject BuffIconIdleBg;
	
	public BuyItemWindow	buyItemWindow;


	public GameObject[] Buff_Middle_grp;

	//-Root_grp[5] 게이지 하단 아웃라인 Ani( VFX) -----------------
	public GameObject FishPrf;
	public GameObject CatchItem;
	public SelectMapControl selectMapControl_old;
	public SelectMapControl_New selectMapControl;
	public TournamentDataMgr mTournamentDataMgr;

	private bool bShowDailyPopUp = false;

	public GameObject[] Energy_grp;
	public UILabel Energy_Label;
	[System.NonSerialized] public bool bCheck_Energy = false;
	/// <summary>
	/// An active blockPanel makes CheckAndroidBackKey ignore Escape. The tournament button turns it
	/// on before requesting the tournament list.
	/// </summary>
	public GameObject blockPanel;
	/// <summary>
	/// BlockCollider toggles this panel. Asset loads, sharing and the aquarium hand-off enable it
	/// and later clear it.
	/// </summary>
	public GameObject blockPanel_NoReel;
	
	public GameObject mReelData;
	
	public Class_TensionGauge_grp		TensionGague_grp;
	public Class_SelectMap_grp			SelectMap_grp;
	public Class_Prepare_grp			Prepare_grp;
	public Class_BattleResult_grp		BattleResult_grp;
	public MemberShipMgr				MemberShipGrp;

	//------도감 관련 변수--------------
	int m_iFishAlbum_index = 0;
	/// <summary>
	/// Holds the one model cloned for the result screen. BattleResult_Init and
	/// SetFishPoint_ItemAndFish destroy it before another clone is made, so at most one exists.
	/// </summary>
	Transform trf_FishAlbum;
	int m_iFishTank_index = 0;

	RodData rodData_onClick;
	LineData lineData_onClick;

	/// <summary>
	/// Lock against pressing an enter-battle button twice. The go buttons set it. ShowPrepare, the
	/// Standby_ChangeBattleMap coroutine and a failed RivalBattleEnterDone clear it.
	/// </summary>
	bool bGoFishing = false;
	/// <summary>
	/// ShowBattleGauge fills these flags when the gauge appears. ShowBattleResult reads them again,
	/// so the result screen reflects what was computed at the start of the fight.
	/// </summary>
	bool[] m_bIndicateFish = new bool[7];	//챔스, 퀘스트, 레어, 대물, 도감, 이벤트, 빙고
	/// <summary>
	/// Appended to "con_q" to form the quest icon sprite name. ShowBattleGauge sets it to 0.
	/// </summary>
	public int m_iIndeicateQKind = 0;	//퀘스트 종류
	/// <summary>
	/// 0 selects the "con_new" sprite, for a fish with no recorded best size. 1 selects "con_big",
	/// for a catch that beats an existing record.
	/// </summary>
	public int m_iIndicateKindNew = 0;		//새로운 종류는 NEW
	/// <summary>
	/// One-shot latch so the phone vibrates once each time tension climbs to 0.95. It resets when
	/// tension drops back below that level.
	/// </summary>
	bool m_bWarningVib = false;

	[HideInInspector]public bool isLoadGooglePopup = false;
	public TournamentMgr        tournamentMgr;
	public TournamentRankData   TournamentRanking;
	/// <summary>
	/// Set when the player enters through the championship path. It changes energy codes, gauge
	/// indicators, result ranking and the go-button route. BattleResultTournament clears it if the
	/// tournament has closed.
	/// </summary>
	[HideInInspector]public bool m_bIsTournament = false;
	public int                  m_iGetEnergyTournament;
	public int                  m_iMyEnergyTournament;	//이번에 챔스 입장시 지불한 에너지

	public List<TournamentPrizeData> TournamentPrizeList = new List<TournamentPrizeData>();	//랭킹순위 보상 리스트
	public List<AlbumRankingData> AlbumRankingList = new List<AlbumRankingData>();	//도감 랭킹 리스트

	string m_strThumbnailPath;
	string m_strLogUserName;
	string m_strLoginKind;

	[HideInInspector]public bool m_bBlockCheck = false;	//입장메뉴가 로딩중 인상태 체크

	/// <summary>
	/// Cached singleton. OnDestroy sets it back to null so the next instance() call searches the
	/// scene again.
	/// </summary>
	private static RF2UI_Control inst = null;

	public Class_Satus_grp statusGrp;
	public Result_7303 champsTopRanker;

	public bool makeFishInstance = false;
	public List<Result_6006.Result_6006_Data> result_RankList_friend = null;
	public List<Result_6006.Result_6006_Data> result_RankList_rival = null;

	public int rareCrazy2Ratio = 1;
	public List<CrazyRatio> crazyRatioList = null;

	/// <summary>
	/// ChangeSelectMapToBattleMap_030 sets this to true for rival and time-attack battles and to
	/// false otherwise. SetBuffIcon and CloseShopInven read it to suppress normal battle UI.
	/// </summary>
	public bool NoUIBattle;
	[HideInInspector]public bool m_bIsBattleQuest = false;
	/// <summary>
	/// Coin value computed by ShowBattleResult. GetSellFishResultPacket sends it as getSC when the
	/// fish is sold.
	/// </summary>
	int m_iResultFishPrice;
	/// <summary>
	/// DestoryDailyBonusEvent sets this to 100 after the bonus panel is torn down.
	/// </summary>
	public int CheckDailyFlow;

	/// <summary>
	/// Raised once a result sequence has finished: after the sell reply, or after the exp delay for
	/// kinds 1 and 2. BattleResult_Init lowers it.
	/// </summary>
	[System.NonSerialized] public bool bResultEnd;
	[System.NonSerialized] public bool m_bIdleZoomOut;
	/// <summary>
	/// Result-screen step chosen by input. The Catch button sets 1, Release 2, the item button 3
	/// and SuccToAqua 4. The back key can also set 1 or 3, and BattleResult_Init resets it to 0.
	/// </summary>
	public int m_iBattle_Result_index;
	/// <summary>
	/// Guards ShowResultGetExp so the exp effect and its delayed follow-up run once per result
	/// screen.
	/// </summary>
	bool bResultExpEvent;
	/// <summary>
	/// Language that dicItemInfo was loaded for. Start sets it to -1 so the first item result
	/// always loads the text file.
	/// </summary>
	int nowItemInfoTextLan;
	Dictionary<string, object> dicItemInfo;

	string[] get_bucks_cost;
	public GameObject[] reel_pref_org;
	int publishType;
	string pubStr;

	public GameObject FishAlbumPoint;
	public Camera FishAlbumFishCamera;
	GameObject FishAlbum_frefab;
	public GameObject PlayerInfoPoint;
	GameObject TempPlayerInfo_frefab;
	GameObject PlayerInfo_frefab;
	GameObject TempPlayerInfo_frefab2;

	/// <summary>
	/// -1 means no tackle box is selected. init and ShowBattleLure reset it.
	/// </summary>
	int m_iStore_TackleBox_Select_Index = -1;

	int m_iRecharge_Select_Index = -1;
	/// <summary>
	/// The six slots of the bucks, coin and energy tables line up by index. SetRecharge_Bucks
	/// overwrites them with server values, and each bonus array holds a percentage.
	/// </summary>
	int[] bucks_value = new int[] {100, 200, 480, 750, 1330, 3200};
	int[] bucks_bonus = new int[] { 0,  0,  20,  25,  33,   60};	//%

	/// <summary>
	/// Bucks price of each coin pack. The coin branch of OnClickBTN_Recharge deducts this and, once
	/// confirmed, grants coins_value at the same index.
	/// </summary>
	int[] bucks_cost = new int[] {100, 200, 400, 600, 1000, 2000};

	int[] coins_value = new int[] { 5000, 10000,  24000, 37500,  66500, 160000};
	int[] coins_bonus = new int[] {    0,     0,     20,    25,     33,     60};	//%

	int[] energy_cost = new int[] { 20, 40, 100, 160, 350, 500 };
	int[] energy_bonus = new int[] { 0, 0, 20, 25, 30, 60 };

	// 소모품 Bucks 가격, 물고기 사업량
	int[] Consumables_bucks = new int[] { 10, 10, 10, 100, 100, 100, 2, 2, 2, 2, 2, 2, 20, 20, 20, 20, 20, 20 };
	int[] Consumables_saw = new int[] { 0, 0, 0, 0, 0, 0, 0, 0, 0, 16, 16, 16, 16, 16, 16, 16, 16, 16 };
	/// <summary>
	/// Maps display order to array slot. Get_Consumables_Index(1) looks for the value 2, finds it
	/// at slot 3, and so yields item 408 priced at 100 bucks.
	/// </summary>
	int[] Consumables_orderIndex = new int[] { 1, 3, 5, 2, 4, 6, 7, 9, 11, 13, 15, 17, 8, 10, 12, 14, 16, 18 };
	int[] Consumalbes_id = new int[] {408,409,410,408,409,410,411,412,413,414,415,416,417,418,419,420,421,422 };

	/// <summary>
	/// -99, or any negative value, means no prepare item is selected. Purchase_Prepare returns at
	/// once in that case.
	/// </summary>
	int m_iPrepare_Select_index = -99;

	public int GetSelectTackleBoxIndex() { return m_iStore_TackleBox_Select_Index; }

	/// <summary>
	/// Clears the fade flag and allocates spendEnergy. It registers Facebook_notImage under the key
	/// "f_-1" as a fallback picture and caches the TournamentDataMgr on the same GameObject.
	/// </summary>
	void Awake()
	{
		bLoadingFadeOn = false;

		spendEnergy = new int[30];

		FriendID.AddFriendPics("f_-1", Facebook_notImage as Texture2D);

		mTournamentDataMgr = GetComponent<TournamentDataMgr>();
	}

	public bool bShowSpecialDailyPopup { get; set; }

	/// <summary>
	/// kind picks the table: 0 bucks, 1 coins, 2 consumables, 3 energy. mBucks goes into the value
	/// or cost slot and mBonus into the bonus or second slot. An unknown kind changes nothing, and
	/// idx must be within the chosen array or an IndexOutOfRangeException is thrown.
	/// </summary>
	public void SetRecharge_Bucks( int kind, int idx, int mBonus, int mBucks)
	{
		switch(kind)
		{
			case 0:
				bucks_value[idx] = mBucks;
				bucks_bonus[idx] = mBonus;
				break;
			case 1:
				coins_value[idx] = mBucks;
				coins_bonus[idx] = mBonus;
				break;
			case 2:
				Consumables_bucks[idx] = mBucks;
				Consumables_saw[idx] = mBonus;
				break;
			case 3:
				energy_cost[idx] = mBucks;
				energy_bonus[idx] = mBonus;
				break;
		}
	}

	/// <summary>
	/// Rewrites one display position. Get_Consumables_Index, and everything that resolves
	/// consumables through it, follows the new order.
	/// </summary>
	public void SetRecharge_Item_OrderIndex(int idx, int orderIndex)
	{
		Consumables_orderIndex[idx] = orderIndex;
	}

	void OnDestroy()
	{
		inst = null;
	}

	/// <summary>
	/// Returns the cached controller, or searches with FindObjectOfType when the cache is empty. It
	/// returns null if no RF2UI_Control exists in the scene.
	/// </summary>
	public static RF2UI_Control instance()
	{
		if (inst == null)
		{
			inst = (RF2UI_Control)FindObjectOfType(typeof(RF2UI_Control));
		}
		return inst;
	}
	
	bool bSetting;
	public bool IsSetting
	{
		get
		{
			return bSetting;
		}
		set
		{
			bSetting = value;
		}
	}

	bool bShowHowTo = false;
	public bool ShowHowTo
	{
		get { return bShowHowTo; }
		set { bShowHowTo = value; }
	}

	string Facebook_User_FirstName = "";
	public string GetUserFirstName
	{
		get { return Facebook_User_FirstName; }
		set { Facebook_User_FirstName = value; }
	}

	long l_Facebook_userId = -1;
	public long GetFaceBookUserID_Long
	{
		get { return l_Facebook_userId; }
		set { l_Facebook_userId = value; }
	}

	public void SetUserFirstName(string userFirstName)
	{
		Facebook_User_FirstName = userFirstName;
	}

	//앱이 처음 시작되고 나타나 있는 ID
	public void SetFaceBookUserID_Long(string userId)
	{
		// long.Parse throws on null or non-numeric text, so callers must pass a decimal id.
		l_Facebook_userId = long.Parse(userId);
	}

	long[] l_aFacebook_FriendsId;
	/// <summary>
	/// Expects "count|id,id,...". For example "2|11,22" yields [11, 22]. A null argument clears the
	/// array. A count of 0 leaves any earlier array in place, and a count larger than the number of
	/// ids throws while indexing splitid.
	/// </summary>
	public void SetFaceBookFriendsID_Long(string friendsId)
	{
		if (friendsId == null)
		{
			l_aFacebook_FriendsId = null;
			return;
		}

		string[] idregi = friendsId.Split('|');

		string[] splitid = ((string)idregi[1]).ToString().Split(',');
		
		int reg_id_length = int.Parse(((string)idregi[0]).ToString());

		if (reg_id_length > 0)
		{
			l_aFacebook_FriendsId = new long[reg_id_length];
		
			for (int i = 0; i < l_aFacebook_FriendsId.Length; i++)
			{
				l_aFacebook_FriendsId[i] = long.Parse(((string)splitid[i]).ToString());
			}
		}
	}

	public Texture Facebook_notImage;
	public Texture[] Facebook_Texture;

	//--------자기자신의 텍스쳐 가져오기---------
	public void GetFaceBookFriendsTextureMy()
	{
		if (GlobalData.Instance().login_SocialType == 2)
		{
			StartCoroutine(GetTexture_GoogleMy(GlobalData.Instance().login_SocialID));
		}
		else
		{
			if (l_Facebook_userId > 0)
			{
				StartCoroutine(GetTexture_FacebookMy(l_Facebook_userId));
			}
		}
	}

	/// <summary>
	/// Downloads the Graph picture for the id. The texture is cached under "f_" plus the id only
	/// when the request succeeded and the image is at least 50 pixels wide.
	/// </summary>
	IEnumerator GetTexture_FacebookMy(long longId)
	{
		string socialID = "f_" + longId.ToString();
		
		WWW www = new WWW("https://graph.facebook.com/" + longId + "/picture");

		yield return www;

		if (www.error == null)
		{
			if (www.texture != null && www.texture.width >= 50)
				FriendID.AddFriendPics( socialID, www.texture );
		}
		
		www.Dispose();
		www = null;
	}

	/// <summary>
	/// Skips everything when a picture is already cached under "g_" plus the id. Otherwise it makes
	/// two requests: the profile JSON to read image.url, then that URL for the texture. Either
	/// request failing leaves the cache untouched.
	/// </summary>
	IEnumerator GetTexture_GoogleMy(string googleID)
	{
		string socialID = "g_" + googleID;
		
		Texture2D tex = FriendID.GetFriendPics(socialID);
		if (tex == null)
		{
			#region 사진가져오기
			string uri = "https://www.googleapis.com/plus/v1/people/" + googleID + "?fields=image" + "&key=" + "GOOGLE_API_KEY_PLACEHOLDER";

			// 사진임을 가리키는 "image" 부분을 활용한다.
			string pUrl = null;
			using( WWW www = new WWW(uri) )
			{
				yield return www;
						
				if ( string.IsNullOrEmpty(www.error) )
				{
					var obj = JsonFx.Json.JsonReader.Deserialize<Result_GoogleProfile>(www.text);

					// 사진의 사이즈에 대한 url 정보는 "sz" 에 들어있다.
					pUrl = obj.image.url;
				}
			}

			// 사진 url 이 세팅되었고  www 안쓰고 Texture2D.CreateExternalTexture 으로도 할수 있지만...
			// 아래 처럼 하면 static으로 관리되는 Dictionary<string, Texture2D> s_PicPool; 에 들어간다.
			if( pUrl != null)
			{
				using( WWW www = new WWW(pUrl) )
				{
					yield return www;
					if (string.IsNullOrEmpty(www.error))
					{
						FriendID.AddFriendPics( socialID, www.texture );
					}
				}
			}
			#endregion //사진가져오기
		}
	}

	//google_plus_test 친구에게 하트 선물하기
	public void GetFriendShipPoint(string friendID)
	{
		try
		{
			//하트 선물하기 (5002)
			facebook_json.Friend_Invite(friendID, false);
		}
		catch
		{
		}
	}

	/// <summary>
	/// States of mKindPopup, the purchase state machine that Update polls through CheckPurchase
	/// while bPayCkech is set.
	/// </summary>
	const int PURCHASE_NONE = 0;
	const int PURCHASE_REQUEST = 1;
	const int PURCHASE_BUY = 2;
	const int PURCHASE_END = 3;
	const int PURCHASE_FAILE = 4;
	const int PURCHASE_CANCLE = 5;
	int mKindPopup = 0;

	/// <summary>
	/// Index of the product being bought. CheckPurchase casts it to IAPManager.PID_KIND. Values
	/// below 7 complete as cash items; 7 and above complete as special packages (7 special, 8 mega,
	/// 9 and 10 item packs).
	/// </summary>
	private int miSelectBuyIndex = 0;

	/// <summary>
	/// While true, Update calls CheckPurchase every frame, and OnApplicationPause skips the energy
	/// sync on resume. Reaching PURCHASE_END clears it.
	/// </summary>
	private bool bPayCkech = false;

	/// <summary>
	/// Only PURCHASE_REQUEST does work. It calls BuyItem once and moves to PURCHASE_BUY, so later
	/// frames wait instead of buying again. PurchaseSucc or PurchaseFail then set PURCHASE_END, and
	/// the next poll stops polling.
	/// </summary>
	void CheckPurchase()
	{
		int mResult = 0;


		switch(mKindPopup)
		{
			case PURCHASE_NONE:
				break;

			case PURCHASE_REQUEST:
				MonoSingleton<IAPManager>.Instance.BuyItem((IAPManager.PID_KIND)miSelectBuyIndex);
				mKindPopup = PURCHASE_BUY;
				break;

			case PURCHASE_BUY:
				break;

			case PURCHASE_END:
				bPayCkech = false;
				break;

			case PURCHASE_FAILE:
				break;

			case PURCHASE_CANCLE:
				break;
		}
	}

	/// <summary>
	/// Coroutine that yields each frame until the app is not paused and the state is PURCHASE_END.
	/// It then sends the completion request matching miSelectBuyIndex.
	/// </summary>
	public IEnumerator SendPurchaseEnd()
	{
		while (mApplicationPause || mKindPopup != PURCHASE_END)
			yield return null;

		if (miSelectBuyIndex < 7)
			facebook_json.SendBuyCompleteCashItem();
		else
			facebook_json.SendBuyCompleteSpecialPackage();
	}

	// OR-[6_Bucks_Package] 구매 성공 시, 호출하여 구매 검증 요청
	public void PurchaseSucc(string chargeCode, string receiptData, string signData, string priceLocal, string currencyCode, string product_id)
	{
		RechargePurchase.Instance.msBuyChargeCode = chargeCode;
		RechargePurchase.Instance.msBuyReceiptdata	= receiptData;
		RechargePurchase.Instance.msBuyPriceLocal = priceLocal;
		RechargePurchase.Instance.msBuyCurrencyCode = currencyCode;

		RechargePurchase.Instance.msBuyProductID = product_id;

		RechargePurchase.Instance.Signdata = signData;

		if (miSelectBuyIndex < 7)
			facebook_json.SendBuyCompleteCashItem();
		else
			facebook_json.SendBuyCompleteSpecialPackage();

		//BackKey 방지
		mKindPopup = PURCHASE_END;
	}

	// OR-[꽝!!!][6_Bucks_Package]구매 실패 시, 실패 팝업을 띄우는 등의 폴백 로직
	public void PurchaseFail(string errMsg)
	{
		// A trimmed message of exactly "UserCancelled" shows popup 54; anything else, including
		// null, shows popup 41. Whichever special-package or package-shop flow is active is then
		// told the purchase ended.
		if ( (errMsg != null) && (errMsg.Trim().Equals("UserCancelled")) )
		{
			popup_control.ShowGeneralPopup(54, RF2UI_Popup_Control.PopupType.PB_OK);
		}
		else
		{
			popup_control.ShowGeneralPopup(41, RF2UI_Popup_Control.PopupType.PB_OK);
		}

		//BackKey 방지
		mKindPopup = PURCHASE_END;

		if (SpecialPackageMgr.Instance().IsActive())			SpecialPackageMgr.Instance().EndBuy();
		else if (PackageShopMgr.Instance.IsActive()) PackageShopMgr.Instance.EndBuy(false);
	}

	GameMain mGameMain;
	/// <summary>
	/// Lazily caches GameMain.Instance(), which Update and many handlers call every frame.
	/// </summary>
	GameMain GetGameMain()
	{
		if( mGameMain == null )
		{
			mGameMain = GameMain.Instance();
		}
		return mGameMain;
	}

	//캐시템 계산 용.
	public Player mPlayer;
	/// <summary>
	/// Lazily caches Player.Instance(). mPlayer is public, so an inspector assignment wins, and
	/// ShowPrepare uses the field directly without this getter.
	/// </summary>
	Player GetPlayer()
	{
		if( mPlayer == null )
		{
			mPlayer = Player.Instance();
		}
		return mPlayer;
	}

	/// <summary>
	/// Cheat-detection callbacks forward a fixed tag to the server through facebook_json.
	/// </summary>
	void OnCheaterDetected()
	{
		facebook_json.SendCheatingMsg("DetectObscuredCheating");
	}

	void OnSpeedHackDetected()
	{
		facebook_json.SendCheatingMsg("DetectSpeedHack");
	}

	// Use this for initialization
	void Start()
	{
		init();

		MonoSingleton<Analytics.Adbrix>.Instance.ADSetCallbackHandler("NGUI_UI");

		popup_control.SetLocalizeChange(GlobalData.AppLanguage);
		m_UI_SystemFont.ChangeLangeUIFontText();
		TutorialMgr.Instance().ChangeLang();
		
		nowItemInfoTextLan = -1;
		
		#region 알람설정
		//해당 알람 전부 삭제...	
		Support.cancelAlarm(-1);
		#endregion 
	}

	/// <summary>
	/// Stores the language, then refreshes every text owner: popups, fonts, tutorial, map page,
	/// time attack, membership and package names. Resetting storeVer to 0 and clearing the package
	/// pictures makes the shop reload content in the new language, and the choice is saved to
	/// encrypted prefs.
	/// </summary>
	public void ChangeLanuage(int lang)
	{
		GlobalData.AppLanguage = lang;
		popup_control.SetLocalizeChange(GlobalData.AppLanguage);
		m_UI_SystemFont.ChangeLangeUIFontText();
		TutorialMgr.Instance().ChangeLang();
		
		RefreshSelectMap();
		SelectMapPanel.Instance().ChageLangTimeAttack();
		MemberShipGrp.ChangeLang();
		
		PackageShopMgr.Instance.SetSpecialStoreName();
		PackageShopMgr.ClearPackagePics();
		
		ShopInvenMgr.Instance.storeVer = 0;
		
		EncryptedPlayerPrefs.SetInt("APPLanguage", GlobalData.AppLanguage);
	}

	// Update is called once per frame
	void Update()
	{
		if( bPayCkech )
		{
			CheckPurchase();
		}
		if ((int)GetGameMain().CurrentScene == (int)GameMain.SceneNum.Null)
		{
			return;
		}
		CheckAndroidBackKey();
		if (GetGameMain().CurrentScene == GameMain.SceneNum.Title)
		{
			return;
		}
		
		CheckNetworkReachable();
	}

	/// <summary>
	/// Latch so popup 32 appears once per connection loss instead of every frame.
	/// </summary>
	bool isNetError = false;
	/// <summary>
	/// On loss it shows a popup with no buttons and pauses a battle that is in the lure or fight
	/// state. Fishing can continue underneath. When the connection returns it hides the general
	/// popup root.
	/// </summary>
	void CheckNetworkReachable()
	{
		//인터넷 끊겼는지 Check 낚시는 계속 할 수 있도록 한다.
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			if (isNetError == false)
			{
				popup_control.ShowGeneralPopup(32, RF2UI_Popup_Control.PopupType.PB_NONE);
				isNetError = true;
				if (GetGameMain().CurrentScene == GameMain.SceneNum.Battle && StateManager.Instance() != null)
				{
					if (StateManager.Instance().gameState == eState.state_Lure || StateManager.Instance().gameState == eState.state_Battle)
					{
						BattleUI.Instance().BattleUI_PauseBTN();
						Root_Battle_Pause_Btn.SetActive(false);
					}
				}
			}			
		}
		else
		{
			if (isNetError == true)
			{
				isNetError = false;
				popup_control.Popup_General_Panel.Root.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Returns true whenever the reward popup is open, even if its button was already used.
	/// Disabling the button's collider makes the effect one-shot. num 0 plays coin, 1 bucks, 2 exp
	/// and 3 energy, each starting at the button group's position with z set to 0.
	/// </summary>
	public bool ShowEffectPopup(int num)
	{
		if (popup_control.Popup_Reward.gameObject.activeSelf)
		{
			//보상팝업에서 올라가는 이펙트
			Transform btnObj = popup_control.Popup_Reward.transform.Find("Win_ani").Find("Btn_grp");
			bool bEnableBtn = btnObj.Find("620_positive_btn").gameObject.GetComponent<BoxCollider>().enabled;
			if (bEnableBtn)
			{
				btnObj.Find("620_positive_btn").gameObject.GetComponent<BoxCollider>().enabled = false;
				switch (num)
				{
					case 0:
						VFX_GetReward_Coin.ShowEffect(new Vector3(btnObj.position.x, btnObj.position.y, 0));
						break;
					case 1:
						VFX_GetReward_Bucks.ShowEffect(new Vector3(btnObj.position.x, btnObj.position.y, 0));
						break;
					case 2:
						VFX_GetReward_Exp.ShowEffect(new Vector3(btnObj.position.x, btnObj.position.y, 0));
						break;
					case 3:
						VFX_GetReward_Energy.ShowEffect(new Vector3(btnObj.position.x, btnObj.position.y, 0));
						break;
				}
				StartCoroutine(popup_control.Close_PopupReward());
			}
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Order matters. The first checks return immediately. Open-map, gotcha-point, coming-soon and
	/// exit popups may all close on one press, because each only sets is_HidePopup. After that,
	/// every check is gated on is_HidePopup being false, so at most one later popup handles the
	/// key.
	/// </summary>
	bool SetPopupKeyEvent()
	{
		bool is_HidePopup = false;

		//퀘스트 기록실
		if (popup_control.stageInfoPopup.CheckBackKey())
		{
			return true;
		}
		if (popup_control.questPopup.CheckBackKey())
		{
			return true;
		}
		if (popup_control.friendEquipPopup.checkBackKey())
		{
			return true;
		}
		if (popup_control.popup_openMap_Panel.gameObject.activeSelf)
		{
			popup_control.CloseOpenMapPopup();
			is_HidePopup = true;
		}
		if (popup_control.Popup_GotchaPoint_Panel.Root.activeSelf)
		{
			popup_control.CloseGotchPointPopup();
			is_HidePopup = true;
		}
		if (popup_control.popup_sellAquaFish != null)
		{
			popup_control.CloseSellAuqaFishPopup();
			return true;
		}

		if (EventManager.instance().CheckBackKey())
		{
			return true;
		}

		if (TimeAttackPopup.Instance != null && TimeAttackPopup.Instance.CheckBackKey())
		{
			return true;
		}

		if (popup_control.ComingSoonPopup.activeSelf)
		{
			popup_control.CloseComingSoonPopup();
			is_HidePopup = true;
		}
		if (popup_control.Popup_Exit_Panel.Root.activeSelf)
		{
			popup_control.CloseExitPopup();
			is_HidePopup = true;
		}

		// The Yes button is pressed if it is shown and enabled; otherwise No is pressed if
		// enabled. The key counts as consumed even when the collider is disabled, so it cannot
		// fall through to a lower screen.
		if(is_HidePopup == false)
		if (popup_control.Popup_General_Panel.Root.activeSelf)
		{
			GameObject btn = popup_control.Popup_General_Panel.btn_grp[2];//Yes
			if (btn.activeSelf)
			{
				if (btn.GetComponent<BoxCollider>().enabled)
				{
					popup_control.SetPopup_KeyPressEvent("3_positive_btn_ok");
				}
			}
			else
			{
				if (popup_control.Popup_General_Panel.btn_grp[0].GetComponent<BoxCollider>().enabled)//NO
				{
					popup_control.SetPopup_KeyPressEvent("2_negative_btn");
				}
			}
			is_HidePopup = true;
		}
		if(is_HidePopup == false)
		if (popup_control.Popup_Account.activeSelf)
		{
			is_HidePopup = popup_control.Popup_Account.GetComponent<AccountMgr>().CheckBackKey();
		}
		if(is_HidePopup == false)
		if (popup_control.Popup_Reward.gameObject.activeSelf)
		{
			// Same reward-button lookup as ShowEffectPopup. It triggers OnClickReward_030 only
			// while the button is still enabled.
			Transform btnObj = popup_control.Popup_Reward.transform.Find("Win_ani").Find("Btn_grp");
			bool bEnableBtn = btnObj.Find("620_positive_btn").gameObject.GetComponent<BoxCollider>().enabled;
			if (bEnableBtn)
			{
				popup_control.OnClickReward_030(btnObj.Find("620_positive_btn").gameObject);
			}
			is_HidePopup = true;
		}
		if(is_HidePopup == false)
		if (popup_control.TempRankUp_frefab != null)
		{
			GameObject btnObj = popup_control.TempRankUp_frefab.transform.Find("Tween_panel").Find("Anchor_Center").Find("Btn_grp").gameObject;
			if (btnObj.activeSelf)
			{
				GameObject btn = btnObj.transform.Find("2_positive_btn").gameObject;
				if (btn.GetComponent<BoxCollider>().enabled)
				{
					popup_control.OnClickQuestRankUp(btn);
				}
			}
			is_HidePopup = true;
		}
		if(is_HidePopup == false)
		if (popup_control.Popup_TournementReward_Panel.Root.activeSelf)
		{
			popup_control.Popup_TournementReward_Panel.Root.SetActive(false);
			is_HidePopup = true;
		}
		if(is_HidePopup == false)
		if (popup_control.Popup_TournementRanking_Panel.Root.activeSelf)
		{
			popup_control.Popup_TournementRanking_Panel.Root.SetActive(false);
			is_HidePopup = true;
		}
		if(is_HidePopup == false)
		if (popup_control.CheckSpotAlbumBackKey())
		{
			is_HidePopup = true;
		}
		if (is_HidePopup == false)
		if (popup_control.popup_Membership.gameObject.activeSelf)
		{
			popup_control.popup_Membership.ClosePopup();
			is_HidePopup = true;
		}
		if (is_HidePopup == false)
		{
			is_HidePopup = popup_control.checkRepairBackKey();
		}
		if(is_HidePopup == false)
		{
			is_HidePopup = popup_control.CheckGooglePopupBackKey();
		}
		if (is_HidePopup == false)
		{
			is_HidePopup = popup_control.popup_ItemPurchase.CheckBackKey();
		}
		return is_HidePopup;
	}

	/// <summary>
	/// Acts on Escape key-up. Loading, the block panel and tutorials swallow it, and the rival
	/// manager gets first refusal. After that each scene has its own ordered chain: the first
	/// handler that returns true or that returns explicitly consumes the press, so moving an entry
	/// changes which popup a single press closes.
	/// </summary>
	void CheckAndroidBackKey()
	{
		if (Input.GetKeyUp(KeyCode.Escape))
		{
			//로딩 완료되기전엔 백키 입력 방지
			if (GetGameMain().LoadingEnd == false)
				return;

			//튜토리얼 중일때는 백키활성화 안되도록 수정 추가
			if (blockPanel.activeSelf)
			{
				return;
			}
			//튜토리얼 중일때는 백키활성화 안되도록 수정 추가
			if (TutorialMgr.Instance().IsPlayingTutorial())
			{
				return;
			}

			if (rival_Manager.CheckBackKey()) return;

			//--낚시터쪽에 입장방식이 나오는 패널들은 항상 검색한다.!
			//--크로스 검색으로인해 로직 검색 에 상당부분 걸릴 수 있기에 로직순서 변경화
			if (GetGameMain().CurrentScene == GameMain.SceneNum.MapSelect)
			{
				// In map select, the shared popup checks run first, then the overlay managers from
				// notices through the aquarium. Any SpecialDaily instance always consumes the key.
				if (SetPopupKeyEvent()) return;
				if (facebook_json.mFriendEvent.CheckBackKeyFriendshipPoints_Popup()) return;
				if (NoticeMgr.Instance().CheckBackKey()) return;
				if (PackageShopMgr.Instance.CheckBackKey()) return;
				if (SpecialPackageMgr.Instance().CheckBackKey()) return;
				if (ChampionShipPopup.Instance != null && ChampionShipPopup.Instance.CheckBackKey()) return;
				if (RivalPopup.Instance != null && RivalPopup.Instance.checkBackKey()) return;
				if (buyItemWindow.CheckBackKey()) return;
				if (popup_control.CheckSettingBackKey()) return;
				if (ShowHowTo) return;
				if (AquariumUI.Instance != null && AquariumUI.Instance.CheckBackKey()) return;

				if(SpecialDaily.Instance != null)
				{
					SpecialDaily.Instance.OnBackKey();
					return;
				}

				if (DailyAlbum.Instance.CheckBackKey()) return;
				
				if(TempPlayerInfo_frefab2 != null)
				{
					TempPlayerInfo_frefab2.GetComponent<PlyaerInfo_Panel2>().checkBackKey();
					return;
				}

				if (CheckBackKeyDailyMission()) return;
				if (CheckBackKeyDailyBonus()) return;

				// With the player info panel up, the key first closes the Google popup layered
				// above it, and only on a later press closes the panel itself.
				if (TempPlayerInfo_frefab != null)
				{
					if (popup_control.Popup_General_Panel.Root.transform.parent.Find("Google_Popup").gameObject.activeSelf)
					{
						popup_control.Popup_Back.SetActive(false);
						popup_control.Popup_General_Panel.Root.transform.parent.Find("Google_Popup").gameObject.SetActive(false);
					}
					else
					{
						Root_grp[9].SetActive(false);
						DestoryPlayerInfo();
					}
					
					return;
				}
				if (GetItemUI.Instance != null && GetItemUI.Instance.CheckBackKey())
				{
					return;
				}
				if (RechargePurchase.Instance.IsActive)
				{
					RechargeClose(1);
					return;
				}
				if( GotchaUI.Instance != null && GotchaUI.Instance.CheckBackKey())
				{
					return;
				}
				if( ShopInvenMgr.Instance.IsActive )
				{
					ShopInvenMgr.Instance.CloseAll();
					return;
				}


				/* [2] 전격식 퀘스트 v030 팝업*/
				if (popup_control.CheckBackKeyQuest_030()) return;
				if (Root_grp[13].activeSelf)//챔피언십 매장
				{
					tournamentMgr.QuitTournamentMgr();
					return;
				}
				if (Root_grp[10].activeSelf)//도감 퀘스트 WITH REWARD
				{
					CheckBackKeyFishAlbum();
					return;
				}
				if (Root_grp[8].activeSelf)//PREPAREWINDOW
				{
					ShowOFF_Prepare();
					m_bBlockCheck = false;
					return;
				}

				// These checks short-circuit, so at most one friend-event or sell-fish panel
				// closes per press.
				if( facebook_json.mFriendEvent.CheckBackKeyInBox() || 
					facebook_json.mFriendEvent.CheckBackKeyFriendshipPoints_Popup() ||
					facebook_json.mFriendEvent.CheckBackKeyFriendPanel() || 
					popup_control.CheckBackKeySellFish_SelectMap()
					)
				{
					return;
				}
				// Last resort in map select: the map panel handles the key, or the exit popup
				// opens when no panel exists.
				if (SelectMapPanel.Instance() != null)
				{
					SelectMapPanel.Instance().CheckBackKey();
				}
				else
				{
					popup_control.ShowExitPopup();//처음입장시 백키입력오류 수정
				}
			}
			else
			{
			//----------------BATTLE PHASE MENU (ACT START CHECK PART) ---------------
				if (spend_Energy.enabled || VFX_GetReward_Bucks.gameObject.activeSelf || VFX_GetReward_Coin.gameObject.activeSelf
					 || VFX_GetReward_Energy.gameObject.activeSelf || VFX_GetReward_Exp.gameObject.activeSelf)
				{
					return;
				}
				//----------------BATTLE PHASE MENU ---------------
				if (SetPopupKeyEvent()) return;

				if (PackageShopMgr.Instance.CheckBackKey()) return;
				if (SpecialPackageMgr.Instance().CheckBackKey()) return;
				if (facebook_json.mFriendEvent.CheckBackKeyFriendshipPoints_Popup()) return;
				if (ChampionShipPopup.Instance != null && ChampionShipPopup.Instance.CheckBackKey()) return;
				if (RivalPopup.Instance != null && RivalPopup.Instance.checkBackKey()) return;
				if (buyItemWindow.CheckBackKey()) return;
				if (CheckBackKeyDailyMission()) return;
				if (CheckBackKeyDailyBonus()) return;
				if (popup_control.CheckSettingBackKey()) return;

				//플레이어 정보창
				if (TempPlayerInfo_frefab != null)
				{
					if (popup_control.Popup_General_Panel.Root.transform.parent.Find("Google_Popup").gameObject.activeSelf)
					{
						popup_control.Popup_Back.SetActive(false);
						popup_control.Popup_General_Panel.Root.transform.parent.Find("Google_Popup").gameObject.SetActive(false);
					}
					else
					{
						Root_grp[9].SetActive(false);
						DestoryPlayerInfo();
					}
					return;
				}

				/* [4] 낚시터 숍 v030 팝업*/
				if (popup_control.CheckBackKeyUpgradeFishTank()) return;
				if (RechargePurchase.Instance.IsActive)
				{
					RechargeClose(1);
					return;
				}
				if (GetItemUI.Instance != null && GetItemUI.Instance.CheckBackKey())
				{
					return;
				}
				if (ShopInvenMgr.Instance.IsActive)
				{
					ShopInvenMgr.Instance.CloseAll();
					return;
				}

				if( TempPlayerInfo_frefab2 != null)
				{
					TempPlayerInfo_frefab2.GetComponent<PlyaerInfo_Panel2>().checkBackKey();
					return;
				}


				/* [5] 전격식 퀘스트 v030 팝업*/
				if (popup_control.CheckBackKeyQuest_030())	return;
				if (popup_control.CheckBackKeySellFish()) return;

				if( GotchaUI.Instance != null && GotchaUI.Instance.CheckBackKey() ) return;
				if( AquariumUI.Instance != null && AquariumUI.Instance.CheckBackKey() ) return;

				
				
				if (DailyAlbum.Instance.CheckBackKey()) return;
				
				if (CheckBackKeyFishAlbum()) return;
				
				if (popup_control.CheckBackKeySellFish_BattleMapAniPlay()) return;
				if (StateManager.Instance() != null)
				{

					if (BattleUI.Instance().rivalBattleUI.CheckBackKey())
					{
						return;
					}
					if (BattleUI.Instance().timeAttackBattleUI.CheckBackKey())
					{
						return;
					}


					// The battle state decides the action: idle (Null) behaves like the back
					// button, lure or fight pauses, and result advances the result screen.
					if (StateManager.Instance().gameState == eState.state_Null)
					{
						BattleUI.Instance().BattleUI_BackBTN();
						return;
					}
					else if (StateManager.Instance().gameState == eState.state_Lure || StateManager.Instance().gameState == eState.state_Battle)
					{
						BattleUI.Instance().BattleUI_PauseBTN();
						Root_Battle_Pause_Btn.SetActive(false);
						return;
					}
					else if (StateManager.Instance().gameState == eState.state_Result)
					{
						if (BattleResult_grp.BlockCollider.activeSelf)
						{
							return;
						}
						if (goGoToAqua != null)
						{
							NGUITools.Destroy(goGoToAqua);
							goGoToAqua = null;
							return;
						}
						// Step 0 of the result screen. For a fish below 900, once the button group
						// has no running iTween, the key closes the new-fish popup or else acts
						// like Catch (index 1). For ids of 900 and above it acts like the item
						// button (index 3).
						if (m_iBattle_Result_index == 0)
						{
							int mFishIndex = FishManager.Instance().fishId;
							if (mFishIndex < 900)
							{
								//튜토리얼 부분 조정 : 주석처리 해지
								 if (BattleResult_grp.Result_Panel_grp[0].transform.Find("Anchor_Bottom").Find("Btn_grp").gameObject.GetComponent<iTween>() == null)
								{
									if(BattleResult_grp.GoNewFishPopup.gameObject.activeSelf)
									{
										BattleResult_grp.GoNewFishPopup.OnClickClose();
									}
									else
									{
										m_iBattle_Result_index = 1;
									}
								}
							}
							else
							{
								m_iBattle_Result_index = 3;
							}
							return;
						}
					}
				}
				if (popup_control.CheckBackKeyPause())
					return;
			}
		}
	}

	//퀘스트 보상창이 나와도 ok 되는 팝업 상태인지 체크
	public bool IsPossQeustCompletePop()
	{
		bool is_focus = true;

		try
		{
			for( int i = 0; i < UI_Root_prefab_Popup.transform.childCount; i ++ )
			{
				if( UI_Root_prefab_Popup.transform.GetChild(i).gameObject.activeSelf )
				{
					is_focus = false;
				}
			}
		}
		catch
		{
		}

		if(RechargePurchase.Instance.IsActive ||
		   Root_grp[8].activeSelf ||//prepare
		   Root_grp[9].activeSelf ||//playerinfo
		   Root_grp[10].activeSelf ||//domgam
		   Root_grp[11].activeSelf ||//inventory
		   Root_grp[12].activeSelf //battle result
			)
		{
			is_focus = false;
		}
		
		if(GotchaUI.Instance != null && GotchaUI.Instance.IsActive())
		{
			is_focus = false;
		}

		if(popup_control.Popup_030_Queset_Panel.Root.activeSelf)
		{
			is_focus = false;
		}
		if( mDailyMissionEvent.DailyMission_Panel.activeSelf)
		{
			is_focus = false;
		}
		if (firend_Manager.Friend_Panel_Popup[0].activeSelf)
		{
			is_focus = false;
		}

		return is_focus;
	}

	//각종 이미터 Click Event 가능 여부 판별
	public bool IsEnableEzguiTouchEvent()
	{
		bool is_focus = true;

		try
		{
			for( int i = 0; i < UI_Root_prefab_Popup.transform.childCount; i ++ )
			{
				if( UI_Root_prefab_Popup.transform.GetChild(i).gameObject.activeSelf )
				{
					is_focus = false;
				}
			}
		}
		catch
		{
		}

		if( ShopInvenMgr.Instance.IsActive ||
			RechargePurchase.Instance.IsActive ||
		   Root_grp[8].activeSelf ||//prepare
		   Root_grp[9].activeSelf ||//playerinfo
		   Root_grp[10].activeSelf ||//domgam
		   Root_grp[11].activeSelf ||//inventory
		   Root_grp[12].activeSelf //battle result
			)
		{
			is_focus = false;
		}

		if(popup_control.Popup_030_Queset_Panel.Root.activeSelf)
		{
			is_focus = false;
		}
		if( mDailyMissionEvent.DailyMission_Panel.activeSelf)
		{
			is_focus = false;
		}
		if (firend_Manager.Friend_Panel_Popup[0].activeSelf)
		{
			is_focus = false;
		}
		if(GotchaUI.Instance != null)
		{
			is_focus = false;
		}
		if (AquariumUI.Instance.IsActive())
		{
			is_focus = false;
		}
		if (DailyAlbum.Instance.IsActive())
		{
			is_focus = false;
		}
		if (buyItemWindow.gameObject.activeSelf)
		{
			is_focus = false;
		}
		if (PackageShopMgr.Instance.IsActive())
		{
			is_focus = false;
		}
		return is_focus;
	}

	//container 판별기
	public void init()
	{
		for (int i = 0; i < Root_grp.Length; i++)
		{
			if (Root_grp[i] != null) Root_grp[i].SetActive(false);
		}

		Root_grp[5].SetActive(true);
		Root_grp[6].SetActive(true);

		m_iStore_TackleBox_Select_Index = -1;
	}

	public void SetMissionButton()
	{
		bool bExist = mDailyMissionEvent.CheckExistDailyMissionComplete();
		for(int i=0; i<RedDot_DailyMission.Length; i++)
			RedDot_DailyMission[i].SetActive(bExist);
	}

	//상시 메뉴 버튼 활성화 제어
	public void SetButtonView(int kind)
	{
		if (kind == 0)	//Off
		{
			Root_Menu_Bottom_SelectMap.SetActive(false);
			Root_Menu_Sub_SelectMap.SetActive(false);

			Root_Menu_Bottom_Battle.SetActive(false);
			Root_Menu_Sub_Battle.SetActive(false);
			
			Root_RivalBattle_Pause_Btn.SetActive(false);
		}
		else if (kind == 1)	//열린지도에서 배틀로
		{
			Root_Menu_Bottom_SelectMap.SetActive(true);
			Root_Menu_Sub_SelectMap.SetActive(true);

			Root_Menu_Bottom_Battle.SetActive(false);
			Root_Menu_Sub_Battle.SetActive(false);
			
			Root_RivalBattle_Pause_Btn.SetActive(false);

		}
		else if (kind == 2)	//로즈&미끼or게이지&미
		{
			Root_Menu_Bottom_SelectMap.SetActive(false);
			Root_Menu_Sub_SelectMap.SetActive(false);
			if (!IsNormalBattle())
			{
				Root_Menu_Bottom_Battle.SetActive(false);
				Root_Menu_Sub_Battle.SetActive(false);
				
				Root_RivalBattle_Pause_Btn.SetActive(true);
			}
			else
			{
				Root_RivalBattle_Pause_Btn.SetActive(false);
				Root_Menu_Bottom_Battle.SetActive(true);
				Root_Menu_Sub_Battle.SetActive(true);
				
				// The daily album button needs a non-quest battle and lastQuestID of at least
				// 1025. The sub-menu background's top anchor grows to 300 when the button is shown
				// and 210 when it is not.
				Root_Battle_Daily_Album_Btn.SetActive(!m_bIsBattleQuest && mainQuest_Mamanger.lastQuestID >= 1025);
				if (Root_Battle_Daily_Album_Btn.activeSelf)
					Root_Menu_Sub_Battle_BG.topAnchor.Set(1f, 300f);
				else
					Root_Menu_Sub_Battle_BG.topAnchor.Set(1f, 210f);
				
				SubMenuFreeBucksBtn.SetActive(false);
			}
		}
		
		ReddotManager.Instance.SetInvenRedDot();
	}

	/// <summary>
	/// Opens the top menu and map groups and picks the button layout by scene. Buff icons are
	/// hidden on the map and refreshed in battle. On the map it also re-finds the old
	/// SelectMapControl and asks the popup controller to check quests.
	/// </summary>
	public void ShowSelectMap()
	{
		Root_grp[0].SetActive(true);
		Root_grp[4].SetActive(true);
		
		if (GetGameMain().CurrentScene == GameMain.SceneNum.MapSelect)
		{
			SetButtonView(1);
			SetBuffIcon(-1, false);
			MemberShipGrp.ShowMembership(true);
		}
		else if (GetGameMain().CurrentScene == GameMain.SceneNum.Battle)
		{
			SetButtonView(2);
			SetBuffIcon(-1, true);
			MemberShipGrp.ShowMembership(false);
		}

		SetMissionButton();

		if (GetGameMain().CurrentScene == GameMain.SceneNum.MapSelect)
		{
			Root_grp[7].SetActive(true);
			selectMapControl_old = (SelectMapControl)FindObjectOfType(typeof(SelectMapControl));
			popup_control.IsCheckQuest = true;
		}
	}

	public void RefreshSelectMap()
	{
		SelectMapPanel.Instance().SetSelectMapPage(selectMapControl.MapIndex, false);
	}

	/// <summary>
	/// kind 1 passes true to the page setter; every other kind passes false.
	/// </summary>
	public void SetSelectMapMode(int kind)
	{
		SelectMapPanel.Instance().SetSelectMapPage(selectMapControl.MapIndex, kind==1?true:false);
	}

	/// <summary>
	/// Builds the shared menus through ShowSelectMap, then hides the battle gauge. The top menu is
	/// hidden unless the recharge store is open.
	/// </summary>
	public void ShowBattleBase()
	{
		ShowSelectMap();
		Root_grp[2].SetActive(false);
		//낚시 로딩중 입장아이콘 숨김페
		if (!RechargePurchase.Instance.IsActive)
		{
			ShowUpUI(false);
		}
	}

	public void ShowBattleCast()
	{
		Root_grp[0].SetActive(false);
		SetButtonView(0);
	}

	//###BATTLE PHASE LURING ###
	public void ShowBattleLure()
	{
		SetButtonView(0);
		if (!instance().NoUIBattle && !TutorialMgr.Instance().IsPlayingTutorial())
		{
			Root_Battle_Pause_Btn.SetActive(true);
		}
		RechargePurchase.Instance.CloseRecharge();	//맵에서 배틀로 오자마자 Crazy Time으로 이동될때, v020적용
		Root_grp[7].SetActive(false);
		Root_grp[8].SetActive(false);
		Root_grp[9].SetActive(false);
		Root_grp[11].SetActive(false);
		Root_grp[12].SetActive(false);
		m_iStore_TackleBox_Select_Index = -1;
	}

	//배틀 게이지 및 대상어 표시 아이콘
	public void ShowBattleGauge()
	{
		Root_grp[2].SetActive(true);
		ShowSetTheHookGague();

		GameData gameData = GameData.Instance();
		int mapIndex = gameData.mapIndex;
		int fishID = (int)gameData.fishData.id;
		float bestSize = 0f;

		for (int i = 0; i < m_bIndicateFish.Length; i++)
		{
			m_bIndicateFish[i] = false;
		}

		// Only normal battles with fish ids below 900 get indicators; ids of 900 and above are
		// items.
		if (IsNormalBattle() && fishID < 900)
		{
			bool isBigFish = false;
			// Ids below 800 compare against the stored best size. A best of 0 means the fish was
			// never caught, giving "new"; any smaller positive best gives "big".
			if (fishID < 800)
			{
				bestSize = GetPlayer().GetBestFishSize((int)gameData.fishData.index);
				if (bestSize < gameData.fishData.Size)
				{
					if (bestSize == 0)
					{
						m_iIndicateKindNew = 0;
					}
					else
					{
						m_iIndicateKindNew = 1;
					}
					isBigFish = true;
				}
			}

			// Tournament types 1 and 3 mark only the target fish. Other types mark any fish caught
			// on the tournament map.
			if (m_bIsTournament && mTournamentDataMgr.CurrentTournament.tIsOpen && mapIndex == mTournamentDataMgr.CurrentTournament.tMap)
			{
				if (mTournamentDataMgr.CurrentTournament.tType == 1 || mTournamentDataMgr.CurrentTournament.tType == 3)
				{
					if (fishID == mTournamentDataMgr.CurrentTournament.tFish)
					{
						m_bIndicateFish[0] = true;
					}
				}
				else
				{
					m_bIndicateFish[0] = true;
				}
			}

			m_bIndicateFish[2] = instance().IsRareFish(fishID);
			m_bIndicateFish[3] = isBigFish;
			m_bIndicateFish[6] = EventManager.instance().mBingoEvent.MakeBingoEventFish((int)gameData.fishData.level);

			// Fish 801 and 802 set only the event flag. Otherwise the daily-album check runs
			// outside quest battles, and the quest check only inside them.
			if (fishID == 801 || fishID == 802)
			{
				m_bIndicateFish[5] = true;
			}
			else if (!m_bIsBattleQuest)
			{
				m_bIndicateFish[4] = DailyAlbum.Instance.isDailyFish(fishID, (int)gameData.fishData.level);
			}
			else if (mainQuest_Mamanger.IsQuestFish(mapIndex, (int)gameData.fishData.level, fishID))
			{
				m_bIndicateFish[1] = true;
				m_iIndeicateQKind = 0;
			}
		}

		Vector3 iconPos = TensionGague_grp.SprIndicateFish[0].transform.localPosition;
		float startX = iconPos.x;
		int lineCount = 0;
		for (int i = 0; i < m_bIndicateFish.Length; i++)
		{
			if (m_bIndicateFish[i])
			{
				if (i == 1)
				{
					TensionGague_grp.SprIndicateFish[i].spriteName = "con_q" + m_iIndeicateQKind;
				}
				else if (i == 2)
				{
					// Rare sprite by id band: below 700 rare, 700 to 799 boss, otherwise epic.
					if (fishID < 700)
						TensionGague_grp.SprIndicateFish[i].spriteName = "con_rare";
					else if (fishID < 800)
						TensionGague_grp.SprIndicateFish[i].spriteName = "con_boss";
					else
						TensionGague_grp.SprIndicateFish[i].spriteName = "con_epic";
				}
				else if (i == 3)
				{
					if (m_iIndicateKindNew == 0)
						TensionGague_grp.SprIndicateFish[i].spriteName = "con_new";
					else
						TensionGague_grp.SprIndicateFish[i].spriteName = "con_big";
				}
				else if (i == 5)
				{
					if (fishID == 801)
						TensionGague_grp.SprIndicateFish[5].spriteName = "con_goldfish0";
					else if (fishID == 802)
						TensionGague_grp.SprIndicateFish[5].spriteName = "con_goldfish1";
				}

				TensionGague_grp.SprIndicateFish[i].gameObject.SetActive(true);
				TensionGague_grp.SprIndicateFish[i].transform.localPosition = iconPos;
				TweenScale tween = TensionGague_grp.SprIndicateFish[i].GetComponent<TweenScale>();
				tween.ResetToBeginning();
				tween.PlayForward();

				lineCount++;
				if (lineCount > 4)
				{
					iconPos.x = startX;
					iconPos.y -= 70f;
					lineCount = 0;
				}
				else
				{
					iconPos.x += 68f;
				}
			}
			else
			{
				TensionGague_grp.SprIndicateFish[i].gameObject.SetActive(false);
			}
		}
	}

	public void ShowMeterFt(bool bShow)
	{
		TensionGague_grp.Meter_grp.SetActive(bShow);
		SetLineFeet(0);
	}

	/// <summary>
	/// "{0:d3}" zero-pads to three digits after unit conversion, so 42 prints as "042" followed by
	/// the unit text. Values of 1000 or more print in full.
	/// </summary>
	public void SetLineFeetMeter(int feet)
	{
		TensionGague_grp.Label_Meter_Ft.text = string.Format("{0:d3}", instance().GetDistanceValue(feet)) + m_SourceTextData.GetFt();
	}

	//줄 길이 및 한계 거리 표시
	public void SetLineFeet(int feet)
	{
		if (feet == 0)
		{
			TensionGague_grp.Limit_TweenColor.enabled = false;
			TensionGague_grp.Lable_Ft.color = Color.white;
		}

		TensionGague_grp.Lable_Ft.text = string.Format("{0:d3}", instance().GetDistanceValue(feet)) + m_SourceTextData.GetFt();

		try
		{
			int snapDistance = (int)GetPlayer().Inventory.GetEquipLineData().SnapDistance;
			int plusLimit = GetPlayer().PlusLimit;
			if (plusLimit > 0)
			{
				TensionGague_grp.Lable_Limit_Ft.text = string.Format(m_UI_SystemFont.GetBattle_Pause(4) + " {0:d3}({1:d3})",
					instance().GetDistanceValue(snapDistance), instance().GetDistanceValue(plusLimit)) + m_SourceTextData.GetFt();
			}
			else
			{
				TensionGague_grp.Lable_Limit_Ft.text = string.Format(m_UI_SystemFont.GetBattle_Pause(4) + " {0:d3}",
					instance().GetDistanceValue(snapDistance)) + m_SourceTextData.GetFt();
			}

			float curFeet = feet;
			float limitFeet = snapDistance;
			if (curFeet / limitFeet >= 0.9f)
			{
				if (!TensionGague_grp.Limit_TweenColor.enabled)
				{
					TensionGague_grp.Limit_TweenColor.enabled = true;
				}
			}
			else if (TensionGague_grp.Limit_TweenColor.enabled)
			{
				TensionGague_grp.Limit_TweenColor.enabled = false;
				TensionGague_grp.Lable_Ft.color = Color.white;
			}
		}
		catch
		{
			TensionGague_grp.Lable_Limit_Ft.text = string.Format(m_UI_SystemFont.GetBattle_Pause(4) + " {0:d3}",
				instance().GetDistanceValue(0f)) + m_SourceTextData.GetFt();
		}
	}

	/// <summary>
	/// State 0 hides the crazy indicator and its blocker; state 1 starts it. Other values do
	/// nothing.
	/// </summary>
	public void SetTensionBarGuard(int state)
	{
		if (state == 0)
		{
			TensionGague_grp.crazyIndicator.HideCrazy();
			BattleUI.Instance().BlockCrazy_indicator.SetActive(false);
		}
		else if (state == 1)
		{
			TensionGague_grp.crazyIndicator.StartCrazy();
		}
	}

	/// <summary>
	/// v is the fill amount, 0 to 1. It shakes the bar according to the change from the previous
	/// fill, shows the warning at 0.8 and above, and vibrates once on reaching 0.95 when vibration
	/// is set to 1.
	/// </summary>
	public void SetTensionValue(float v, bool isMakeSetTheHook)
	{
		float beforeV = TensionGague_grp.Tension_gauge.fillAmount;
		TensionGague_grp.Tension_gauge.fillAmount = v;
		ShakeTensionBar(v, beforeV, isMakeSetTheHook);

		if (v >= 0.8f)
		{
			if (!TensionGague_grp.Tension_warning.activeSelf)
			{
				TensionGague_grp.Tension_warning.SetActive(true);
			}
		}
		else if (TensionGague_grp.Tension_warning.activeSelf)
		{
			TensionGague_grp.Tension_warning.SetActive(false);
		}

		if (v >= 0.95)
		{
			if (!m_bWarningVib && SettingData.Instance().vibration == 1)
			{
				Handheld.Vibrate();
				m_bWarningVib = true;
			}
		}
		else if (m_bWarningVib)
		{
			m_bWarningVib = false;
		}
	}

	public void SetFishStateBlueRed(int num)
	{
	}

	/// <summary>
	/// Activates only the grade object at index lv. A level outside the array hides every grade.
	/// </summary>
	public void SetTensionFishGrade(int lv)
	{
		for (int i = 0; i < TensionGague_grp.FishGarde_grp.Length; i++)
		{
			if (i == lv)
			{
				TensionGague_grp.FishGarde_grp[i].SetActive(true);
			}
			else
			{
				TensionGague_grp.FishGarde_grp[i].SetActive(false);
			}
		}
	}

	/// <summary>
	/// Hides every fish preview child and the four catchable item models before the next catch is
	/// shown.
	/// </summary>
	public void ShowOffGaugeFish()
	{
		for (int i = 0; i < FishPrf.transform.childCount; i++)
		{
			FishPrf.transform.GetChild(i).gameObject.SetActive(false);
		}
		CatchItem.transform.Find("Bottle").gameObject.SetActive(false);
		CatchItem.transform.Find("Can").gameObject.SetActive(false);
		CatchItem.transform.Find("Pearl").gameObject.SetActive(false);
		CatchItem.transform.Find("TreasureBox").gameObject.SetActive(false);
	}

	void MoveToLayer(Transform root, int layer)
	{
		root.gameObject.layer = layer;
		foreach (Transform child in root)
		{
			MoveToLayer(child, layer);
		}
	}

	/// <summary>
	/// kind 0 reveals an existing item child by name. kind 1 loads the fish prefab only once per
	/// makeFishInstance cycle, parents it under FishPrf, disables gravity and moves it to layer 14.
	/// SetFishPoint_ItemAndFish later looks for a child named "FS_" plus the three-digit id, so the
	/// name given here must match that.
	/// </summary>
	public void ShowOnGaugeFish(int kind, string name, int fishID)
	{
		switch (kind)
		{
			case 0:
				CatchItem.transform.Find(name).gameObject.SetActive(true);
				break;

			case 1:
				if (!makeFishInstance)
				{
					RawFishData fishLoadData = GlobalData.Instance().GetFishLoadPathFromID(fishID);
					GameObject fishObj = AssetBundleMgr.LoadABPrefab("Assets/AB_Prefab/Fish_prefab/", fishLoadData.prefabPath);
					fishObj.transform.parent = FishPrf.transform;
					fishObj.transform.localPosition = Vector3.zero;
					fishObj.transform.localRotation = Quaternion.Euler(fishLoadData.preViewRotation);
					fishObj.transform.localScale = fishLoadData.preViewScale;
					fishObj.name = name;
					fishObj.transform.GetChild(0).GetComponent<Rigidbody>().useGravity = false;
					fishObj.transform.GetComponent<FishMaterial>().matType = 1;
					MoveToLayer(fishObj.transform, 14);
					makeFishInstance = true;
				}
				break;
		}
	}

	/// <summary>
	/// The price comes from GetPrepareItemBucks. If Change_Bucks accepts the deduction, the
	/// confirmation popup opens with the item code from GetPrepareItemNindex; otherwise popup 4
	/// opens with Yes and No.
	/// </summary>
	void Purchase_Prepare()
	{
		if (m_iPrepare_Select_index < 0)
		{
			return;
		}

		int bucks = GetPrepareItemBucks(m_iPrepare_Select_index);

		if (GetPlayer().Change_Bucks(-bucks))
		{
			popup_control.ShowItemPurchasePopup(m_iPrepare_Select_index, GetPrepareItemNindex(m_iPrepare_Select_index), bucks);
		}
		else
		{
			popup_control.ShowGeneralPopup(4, RF2UI_Popup_Control.PopupType.PB_YESNO);
		}
	}

	public void Purchase_PrepareItem(int index)
	{
		m_iPrepare_Select_index = index;
		Purchase_Prepare();
	}

	/// <summary>
	/// Looks up item 408 plus index. It returns false when the item is missing or its quantity is
	/// 0.
	/// </summary>
	bool checkCountItem(int index)
	{
		int mItemCount = 0;
		ItemData mItemData = Player.Instance().Inventory.GetItemDataFromID(408 + index);
		if (mItemData != null)
		{
			mItemCount = mItemData.Quantity;
		}
		
		if (mItemCount == 0)
		{
			return false;
		}

		return true;
	}

	/// <summary>
	/// Refreshes whichever window made the purchase: the prepare window if group 8 is open,
	/// otherwise the buy-item window.
	/// </summary>
	public void SetItemSlotCount()
	{
		if (Root_grp[8].activeSelf) Prepare_grp.m_PrepareWindow.UpdateItemCount();	// bought in the prepare window
		else buyItemWindow.UpdateItemCount();
	}

	/// <summary>
	/// 200 marks a rival battle and continues to open the prepare window. 300 saves the item state
	/// and enters time attack immediately. Any other kind restores item use and either requests
	/// tournament entry or enters battle directly, so only kind 200 reaches the window setup. The
	/// go buttons and their colliders are re-enabled in case a tutorial left them off.
	/// </summary>
	public void ShowPrepare(int kind)	//200->리벌 300-> 타임어택
	{
		if (kind == 200)
		{
			rival_Manager.IsRivalBattle = true;
			timeAttack_Manager.IsTimeAttackBattle = false;
			m_bIsTournament = false;
		}
		else if (kind == 300)
		{
			timeAttack_Manager.IsTimeAttackBattle = true;
			rival_Manager.IsRivalBattle = false;
			m_bIsTournament = false;
			
			mPlayer.SaveUseItem();
			ChangeSelectMapToBattleMap_030();
			return;
		}
		else
		{
			rival_Manager.IsRivalBattle = false;
			timeAttack_Manager.IsTimeAttackBattle = false;
			mPlayer.RestoreUseItem();
			if (m_bIsTournament)
			{
				facebook_json.ReqEnterTournament(instance().mTournamentDataMgr.CurrentTournament.tMap);
				return;
			}
			else
			{
				ChangeSelectMapToBattleMap_030();
				return;
			}
		}

		if (kind == -1) kind = 0;

		bGoFishing = false;
		Root_grp[8].SetActive(true);		//Prepare창 Active

		Prepare_grp.go_btn_gofishing.SetActive(true);
		//입장버튼 활성화로 처리(튜토리얼의 중지상황에서 강제입장으로 인해)
		if (Prepare_grp.go_btn_gofishing.GetComponent<BoxCollider>().enabled != true)
			Prepare_grp.go_btn_gofishing.GetComponent<BoxCollider>().enabled = true;

		Prepare_grp.go_btn_gofishing_rival.SetActive(true);
		//입장버튼 활성화로 처리(튜토리얼의 중지상황에서 강제입장으로 인해)
		if (Prepare_grp.go_btn_gofishing_rival.GetComponent<BoxCollider>().enabled != true)
			Prepare_grp.go_btn_gofishing_rival.GetComponent<BoxCollider>().enabled = true;

		Prepare_grp.m_PrepareWindow.ShowPrepareWindow();
	}
	
	public void OnClickCloseTournament()
	{
		ShowOFF_Prepare();
	}

	/// <summary>
	/// Restores the map buttons, closes the prepare window and saves settings. A rival flow returns
	/// to the friend panel or the rival popup; otherwise the map tutorial check runs. The rival
	/// flag is always cleared afterwards.
	/// </summary>
	public void ShowOFF_Prepare()
	{
		Root_grp[7].SetActive(true);//투바이 버튼 활성화를 위해
		Root_grp[8].SetActive(false);//Off_Prepare 창
		SettingData.Instance().SaveData();

		if (rival_Manager.IsRivalBattle)
		{
			if (rival_Manager.IsFriendBattle)
			{
				Friend_Panel.Instance.mainWindow.SetActive(true);
			}
			else
			{
				if(RivalPopup.Instance != null)
					RivalPopup.Instance.popupRoot.SetActive(true);
			}
		}
		else
		{
			TutorialMgr.Instance().CheckSelectMapTutorial();
		}
		rival_Manager.IsRivalBattle = false;
	}
	
	/// <summary>
	/// Depth-first walk that sets the same layer on obj and every descendant; a null obj does
	/// nothing.
	/// </summary>
	public void SetLayerRecursively(GameObject obj, int newLayer)
	{
		if (null == obj)
		{
			return;
		}

		obj.layer = newLayer;

		foreach (Transform child in obj.transform)
		{
			if (null == child)
			{
				continue;
			}
			SetLayerRecursively(child.gameObject, newLayer);
		}
	}

	/// <summary>
	/// Destroys the iTween component on obj and on every descendant. Destroy is deferred, so the
	/// components disappear at the end of the frame.
	/// </summary>
	public void RemoveITWeen(GameObject obj)
	{
		if (null == obj)
		{
			return;
		}
		if (obj.GetComponent<iTween>() != null)
		{
			Destroy(obj.GetComponent<iTween>());
		}
		foreach (Transform child in obj.transform)
		{
			if (null == child)
			{
				continue;
			}
			RemoveITWeen(child.gameObject);
		}
	}

	/// <summary>
	/// The reel skin type picks the child of mReelData to read. idx 0 to 5 return power, tension,
	/// flick action, flick time, performance and exp bonuses; any other idx returns 0.
	/// </summary>
	public float GetReelPlus(int idx)
	{
		float value = 0.0f;
		int type = SettingData.Instance().reelSkinType;
		ReelData rd = mReelData.transform.GetChild(type).GetComponent<ReelData>();
		switch (idx)
		{
			case 0:
				value = rd.powerPlus;
				break;

			case 1:
				value = rd.tensionPlus;
				break;

			case 2:
				value = rd.flickActionPlus;
				break;

			case 3:
				value = rd.flickTimePlus;
				break;

			case 4:
				value = rd.reelPerfPlus;
				break;

			case 5:
				value = rd.expGetPlus;
				break;
		}

		return value;
	}

	//보조버튼 Off
	public void SetOffBackground()
	{
		SetButtonView(0);

		if (GetGameMain().CurrentScene == GameMain.SceneNum.MapSelect)
		{
			Root_grp[7].SetActive(false);
			
			if (SelectMapPanel.Instance() != null)
				SelectMapPanel.Instance().MapChange_Particle.gameObject.SetActive(false);
		}
		else if (GetGameMain().CurrentScene == GameMain.SceneNum.Battle)
		{
			BattleUI.Instance().setOffBattleScene();
		}
	}
	
	//상점 In Game
	public void ShowStore(int kind)
	{
		ShopInvenMgr.Instance.selectShopRodID = GetPlayer().Inventory.m_iEquipRodID;
		ShopInvenMgr.Instance.selectShopLineID = GetPlayer().Inventory.m_iEquipLineID;
		ShopInvenMgr.Instance.selectShopLureID = GetPlayer().Inventory.m_iEquipLureID;
		ShopInvenMgr.Instance.ShowShop(kind);
	}
	/// <summary>
	/// Like ShowStore(kind), but kind 0, 1 or 2 overrides the preselected rod, line or lure with
	/// openID. Other kinds keep the equipped items.
	/// </summary>
	public void ShowStore(int kind, int openID)
	{
		ShopInvenMgr.Instance.selectShopRodID = GetPlayer().Inventory.m_iEquipRodID;
		ShopInvenMgr.Instance.selectShopLineID = GetPlayer().Inventory.m_iEquipLineID;
		ShopInvenMgr.Instance.selectShopLureID = GetPlayer().Inventory.m_iEquipLureID;
		if(kind == 0)
		{
			ShopInvenMgr.Instance.selectShopRodID = openID;
		}
		else if(kind == 1)
		{
			ShopInvenMgr.Instance.selectShopLineID = openID;
		}
		else if(kind == 2)
		{
			ShopInvenMgr.Instance.selectShopLureID = openID;
		}
		ShopInvenMgr.Instance.ShowShop(kind);
	}
	
	//상점 상정 함수 :[필드메뉴]
	void ShowRecharge(int idx)
	{
		if (Root_grp[12].activeSelf)
			BattleResult_grp.FrontPanel.SetActive(false);

		RechargePurchase.Instance.OpenRecharge(idx);
		ShowUpUI(true);	//숨김페 인터페이스 (튜토리얼 끝나고 Step Change시
	}
	
	IEnumerator sendFishAlbum(int fishID, float fishLbs)
	{
		yield return new WaitForSeconds(1f);
		facebook_json.Game_GetFishRankInfo(fishID, fishLbs, false, null);
	}

	/// <summary>
	/// StopAllCoroutines cancels every coroutine on this component, including a pending rank
	/// request, the exp delay and the purchase-end wait. Only the latest request is then sent, one
	/// second later.
	/// </summary>
	public void SendFishAlbumRank(int fID, float fishSize)
	{
		StopAllCoroutines();
		facebook_json.reqFishID = fID;
		StartCoroutine(sendFishAlbum(fID, fishSize));
	}
	
	//1010:도감
	public void ShowFishAlbum(int idx)
	{
		RechargePurchase.Instance.CloseRecharge();
		//낚시도감창 SetON
		for (int i = 7; i < Root_grp.Length; i++)
		{
			Root_grp[i].SetActive(false);
		}

		if (GetGameMain().CurrentScene == GameMain.SceneNum.Battle)		//Battle에서 Map으로 설정될때 Battle내 UpUI가 Map으로 잘못 표시되는 버그 수정
			BattleUI.Instance().setOffBattleScene();

		Root_grp[10].SetActive(true);
		CreateFishAlbum();
	}

	public int GetFishTankIndex()
	{
		return m_iFishTank_index;
	}
    [HideInInspector]public GameObject goGoToAqua = null;
    /// <summary>
    /// Loads the aquarium transfer panel under the result group. While it exists, the back key
    /// destroys it before any other result handling.
    /// </summary>
    public void OpenToAqua()
    {
		goGoToAqua = AssetBundleMgr.LoadABPrefab("Assets/AB_Prefab/NrUI/", "FishTank_ToAqua");
		goGoToAqua.transform.parent = Root_grp[12].transform;
		goGoToAqua.transform.localPosition = Vector3.zero;
		goGoToAqua.transform.localScale = Vector3.one;
		goGoToAqua.GetComponent<FishTankToAquaPanel>().SetInfo();
    }
    public void CloseFishTankToAqua()
    {
        if (goGoToAqua != null)
        {
			NGUITools.Destroy(goGoToAqua);
        }
        goGoToAqua = null;
    }
    /// <summary>
    /// Returns null when the transfer panel is not open, so callers must check before sending.
    /// </summary>
    public Json_9002 GetAddAquaPacket()
    {
        if (goGoToAqua != null)
        {
            return goGoToAqua.GetComponent<FishTankToAquaPanel>().GetToAquaPacket();
        }
        return null;
    }
    /// <summary>
    /// After a successful transfer the result step becomes 4 and input stays blocked; the daily
    /// mission for sending a fish to the aquarium is credited.
    /// </summary>
    public void SuccToAqua()
    {
        CloseFishTankToAqua();
        m_iBattle_Result_index = 4;
        BlockCollider(true);
		mDailyMissionEvent.CheckDailyMission((int)DailyMissionEvent.MissionKind.TO_AQUA);

    }

	/// <summary>
	/// Resets the per-result flags and destroys the previous result model, so a new result screen
	/// starts clean.
	/// </summary>
	void BattleResult_Init()
	{
		BattleResult_grp.GoNewFishPopup.gameObject.SetActive(false);
		bResultEnd = false;
		m_iBattle_Result_index = 0;
		bResultExpEvent = false;
		
		if (trf_FishAlbum != null)
		{
			try
			{
				Destroy(trf_FishAlbum.gameObject);
				trf_FishAlbum = null;
			}
			catch { }
		}
	}

	//배틀 마무리 상점 나가기
	public void ShowBattleResult_End()
	{
		Root_grp[12].transform.Find("-2_BackgroundWindow").gameObject.SetActive(false);
		
		BattleResult_Init();
		
		//배틀결과창 Off
		Root_grp[12].SetActive(false);
		BattleResult_grp.Result_Panel_grp[0].SetActive(false);
		BlockCollider(false);

		if (TempItemResult_frefab != null)
		{
			BattleResult_grp.Result_Panel_grp[1].SetActive(false);
		}

		DestroyItemResultPanel();
		
		//낚시결과 전용 카메라와 Object 비활성화 해주는 부분
		CameraManager.Instance().battleResultCamera.SetActive(false);
	}

	//배틀
	public void ShowResultGetExp(int kind)
	{
		Root_grp[12].transform.Find("-2_BackgroundWindow").gameObject.SetActive(true);
		BlockCollider(true);

		if (bResultExpEvent == false)
		{
			bResultExpEvent = true;
			VFX_GetReward_Exp.ShowEffectExp(new Vector3(BattleResult_grp.Exp_sprite.position.x, BattleResult_grp.Exp_sprite.position.y, 0));
		
			StartCoroutine(ShowResultGetExpDelay(kind));
		}
	}
	
	/// <summary>
	/// After 1.5 seconds, kind 0 sends the sell request with OnSellReturn as callback, and kinds 1
	/// and 2 finish at once. Any other kind never raises bResultEnd.
	/// </summary>
	IEnumerator ShowResultGetExpDelay(int kind)///<---//낚시 전용 코인, 경험치 증가 함수(일회성)
	{
		yield return new WaitForSeconds(1.5f);

		if (kind == 0)
		{
			instance().facebook_json.SetJsonData(6005, true, OnSellReturn);

		}
		else if (kind == 1)
		{
			bResultEnd = true;	///<-----모두 실행 후 fin
		}
		else if (kind == 2)
		{
			bResultEnd = true;
		}
	}
	
	/// <summary>
	/// On ret 1 the coin total is replaced by the server's SC value rather than added to. Any other
	/// ret shows popup 32. The result is marked finished either way.
	/// </summary>
	public void OnSellReturn(string wwwdata)
	{
		Result_6005 data = JsonFx.Json.JsonReader.Deserialize<Result_6005>(wwwdata);

		if(data.ret == 1)
		{
			GetPlayer().Coins = data.data.SC;
		}
		else
		{
			instance().popup_control.ShowGeneralPopup(32, RF2UI_Popup_Control.PopupType.PB_OK);
		}
		bResultEnd = true;
	}

	/// <summary>
	/// The weight uses two decimals, so a size of 3.14159 is sent as "3.14".
	/// </summary>
	public Json_6005 GetSellFishResultPacket()
	{
		Json_6005 json = new Json_6005();
		json.getSC = m_iResultFishPrice;
		json.fishid = GameData.Instance().fishData.id.ToString();
		json.fishwe = string.Format("{0:f2}", GameData.Instance().fishData.Size);
		return json;
	}

	public void CheckNextExp_Item(int m_fishId)
	{
	}

	/// <summary>
	/// Exp is the map rate (maps 101 to 116) times the level rate (levels 0 to 6). Rare fish double
	/// it, and lure plus reel bonuses scale it. The booster consumes item 415 and adds 0.5.
	/// Example: map 103, level 2 gives 18 × 1.2 = 21.6; with bonuses totalling 0.5 that becomes
	/// 32.4 and rounds to 32.
	/// </summary>
	public void CheckNextExp_Fish()
	{
		float[] mapCoinGetRate = new float[] { 10, 13, 18, 25, 38, 54, 72, 91, 112, 133, 152, 180, 210, 245, 260, 270};
		float[] rateFishLevel = new float[] { 1.0f, 1.1f, 1.2f, 1.3f, 1.4f, 1.5f, 1.7f };
		GameData gameData = GameData.Instance();

		// mapIndex outside 101 to 116 or a level above 6 throws an IndexOutOfRangeException.
		ObscuredFloat ef = (ObscuredFloat)(mapCoinGetRate[gameData.mapIndex - 101] * rateFishLevel[(int)gameData.fishData.level]);

		if (instance().IsRareFish((int)gameData.fishData.id))
		{
			ef = ef * 2.0f;
		}
		
		float plusRate = 0;
		plusRate += (float)Player.Instance().Inventory.GetEquipLureData().expGetPlus + GetReelPlus(5);

		if (GetPlayer().UseEXPBooster)
		{
			ItemData itemData = GetPlayer().Inventory.GetItemDataFromID(415);

			if(itemData != null)
				if (itemData.Quantity > 0)
				{
					GetPlayer().RemoveItemFromID(415, 1);
					plusRate += 0.5f;
				}
		}
		ef *= 1.0f + plusRate;
		ef = Mathf.RoundToInt((float)ef);	//New(1018, 부덕포인트)

		gameData.ExpPoint = (int)((float)ef);

		float record = GetPlayer().GetBestFishSize((int)gameData.fishData.index);
		int isNotHaveFishInFishTank = 0;
		int isNewFish = 0; //도감 첫획득...?
		int isRecordFish = 0; //기록 경신...?

		// Ids of 800 and above never count. A stored best of 0 flags a new album fish; a smaller
		// positive best flags a record worth GetNewRecordRing.
		if (record < gameData.FishSize && (int)gameData.fishData.id < 800)
		{
			if (record == 0)
			{
				isNewFish = 1;
			}
			else
			{
				isRecordFish = instance().GetNewRecordRing();
			}
		}

		int fishLv = (int)gameData.fishData.level;
		// Unlike the record check, this compares the catch against the species' base size.
		int isNewRecord = (gameData.fishData.baseSize < gameData.fishData.Size) ? 1 : 0;	//일정이상 대어급에 대한것

		BattleResult_grp.HighScore_Root.SetActive(true);

		facebook_json.Game_GetFishRankInfo((int)(gameData.fishData.id), gameData.FishSize, true, null);

		facebook_json.Game_Fish_Catch(isNotHaveFishInFishTank, isRecordFish, isNewFish,
			(int)(gameData.fishData.id), gameData.FishSize, (int)((float)ef),
			0, 0, 0,
			fishLv, isNewRecord);

		BattleResult_grp.Exp_Value.text = "+ " + (int)((float)ef);
		BattleResult_grp.Time_Value.text = gameData.BattleTime + m_UI_SystemFont.GetBattle_Pause(5);
	}

	GameObject TempItemResult_frefab = null;
	GameObject TempDailyBonus_frefab = null;

	/// <summary>
	/// Loads the item result prefab once and reuses it. Its button is wired to send
	/// OnClickBTN_BattleResult to this object. Its labels are cached into BattleResult_grp, and it
	/// is registered as result panel 1 so ShowBattleResult can fill it.
	/// </summary>
	public void CreateItemResultPanel()
	{
		if (TempItemResult_frefab == null)
		{
			TempItemResult_frefab = AssetBundleMgr.LoadABPrefab("Assets/AB_Prefab/UI/", "itemResult_Panel");
			TempItemResult_frefab.transform.parent = Root_grp[12].transform.Find("ItemResult_Panel_Point");
			TempItemResult_frefab.transform.localPosition = Vector3.zero;
			TempItemResult_frefab.transform.localRotation = Quaternion.identity;
			TempItemResult_frefab.transform.localScale = Vector3.one;

			TempItemResult_frefab.transform.Find("Anchor_Bottom").Find("2_CATCH_Item_btn").gameObject.GetComponent<UIButtonMessage>().target = this.gameObject;
			TempItemResult_frefab.transform.Find("Anchor_Bottom").Find("2_CATCH_Item_btn").gameObject.GetComponent<UIButtonMessage>().functionName = "OnClickBTN_BattleResult";

			BattleResult_grp.CatchItem_Label = TempItemResult_frefab.transform.Find("Anchor_TopLeft").Find("2_CatchItem_Mark").Find("3_CatchItem_Label").gameObject.GetComponent<UILabel>();
			BattleResult_grp.CatchItem_Info_Label = TempItemResult_frefab.transform.Find("Anchor_Bottom").Find("Result_win_grp").Find("3_CatchItemInfo_Value").gameObject.GetComponent<UILabel>();
			
			BattleResult_grp.GO_Get_Sprite = TempItemResult_frefab.transform.Find("Anchor_Center").Find("2_GET_Sprite").gameObject;
			BattleResult_grp.Get_Buck_value = TempItemResult_frefab.transform.Find("Anchor_Center").Find("2_GET_Sprite").Find("4_buck_Value").gameObject.GetComponent<UILabel>();
			
			BattleResult_grp.CatchItem_FishPoint = TempItemResult_frefab.transform.Find("Anchor_Center").Find("FishPoint").gameObject;
			
			BattleResult_grp.CleanSea_Sprite = TempItemResult_frefab.transform.Find("Anchor_Center").Find("2_CleanSea_Sprite").gameObject;
			BattleResult_grp.CleanSea_Coin_Value = TempItemResult_frefab.transform.Find("Anchor_Center").Find("2_CleanSea_Sprite").Find("4_Coin_Value").gameObject.GetComponent<UILabel>();
			
			BattleResult_grp.iTween_Result_item = TempItemResult_frefab.GetComponent<iTween_Result>();

			BattleResult_grp.Result_Panel_grp[1] = TempItemResult_frefab;
			
			BattleResult_grp.iTween_Result_item.FirstAwake(selectMapControl.MapIndex);
		}
	}
	/// <summary>
	/// Destroys the item result prefab. Clearing the reference lets CreateItemResultPanel build a
	/// fresh one next time.
	/// </summary>
	public void DestroyItemResultPanel()
	{
		if (TempItemResult_frefab != null)
		{
			Destroy(TempItemResult_frefab);
		}
		TempItemResult_frefab = null;
	}

	/// <summary>
	/// 챔피언십 게임 결과
	/// </summary>
	public void BattleResultTournament()
	{
		if( m_bIsTournament == true )
		{
			if (mTournamentDataMgr.CurrentTournament.tIsOpen == false)
			{
				instance().popup_control.ShowGeneralPopup(97, RF2UI_Popup_Control.PopupType.PB_OK);
				m_bIsTournament = false;
			}
			else
			{
				BattleResult_grp.Tournament_Rank.GetComponent<TournamentMyRecord>().showInfo();
			}
			BattleResult_grp.GoRivalRank.SetActive(false);
			BattleResult_grp.GoWorldRank.SetActive(false);
		}
		else
		{
			BattleResult_grp.Tournament_Rank.SetActive(false);
			BattleResult_grp.GoRivalRank.SetActive(false);

			Player myInfo = Player.Instance();
			string tstr = instance().m_UI_SystemFont.GetRival(2);
			tstr = tstr.Replace("@", myInfo.WorldRanking.ToString());
			BattleResult_grp.World_Rank.text = tstr;

			if (myInfo.BeforeWorldRanking == 0 || myInfo.BeforeWorldRanking == myInfo.WorldRanking)
			{
				BattleResult_grp.World_Rank_up.SetActive(false);
				BattleResult_grp.World_Rank_down.SetActive(false);
			}
			else if (myInfo.WorldRanking > myInfo.BeforeWorldRanking)
			{
				BattleResult_grp.World_Rank_down.SetActive(true);
				BattleResult_grp.World_Rank_up.SetActive(false);
			}
			else
			{
				BattleResult_grp.World_Rank_up.SetActive(true);
				BattleResult_grp.World_Rank_down.SetActive(false);
			}
			BattleResult_grp.GoWorldRank.SetActive(true);
		}
		
		if( BattleResult_grp.NewFish_icon.activeSelf )
		{
			BattleResult_grp.GoNewFishPopup.gameObject.SetActive(true);
			BattleResult_grp.GoNewFishPopup.ShowPopup(true, 1);
			if(TutorialMgr.Instance().IsPlayingTutorial())
				TutorialMgr.Instance().PauseTutorial();
		}
		else if( BattleResult_grp.NewRecord_icon.activeSelf )
		{
			int recordRing = GetNewRecordRing();
			BattleResult_grp.GoNewFishPopup.gameObject.SetActive(true);
			BattleResult_grp.GoNewFishPopup.ShowPopup(false, recordRing);
			if(TutorialMgr.Instance().IsPlayingTutorial())
				TutorialMgr.Instance().PauseTutorial();
		}
		else
		{
			BattleResult_grp.GoNewFishPopup.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Rival results skip the normal result screen: per-result state is reset and the result is
	/// marked finished at once.
	/// </summary>
	public void ShowRivalBattleResult()
	{
		//배틀화면의 백그라운드 조명을 껐다가 결과 화면나올때 다시 키자.
		VFX_Lift_BackLight.SetActive(false);
		BattleResult_Init();
		bResultEnd = true;
	}

	/// <summary>
	/// Swaps which tab looks active and fills the high-score list from the rival or friend ranking
	/// list received earlier.
	/// </summary>
	public void ShowResultRank(bool isRivalTap)
	{
		if ( isRivalTap )
		{
			BattleResult_grp.TapRivalRankActive.SetActive(true);
			BattleResult_grp.TapRivalRankDeActive.SetActive(false);
			BattleResult_grp.TapFriendRankActive.SetActive(false);
			BattleResult_grp.TapFriendRankDeActive.SetActive(true);
			facebook_json.SetFishRankInfo(BattleResult_grp.HighScore_grp, result_RankList_rival);
		}
		else
		{
			BattleResult_grp.TapRivalRankActive.SetActive(false);
			BattleResult_grp.TapRivalRankDeActive.SetActive(true);
			BattleResult_grp.TapFriendRankActive.SetActive(true);
			BattleResult_grp.TapFriendRankDeActive.SetActive(false);
			facebook_json.SetFishRankInfo(BattleResult_grp.HighScore_grp, result_RankList_friend);
		}
	}

	/// <summary>
	/// 배틀 결과 창
	/// </summary>
	public void ShowBattleResult()
	{
		//배틀화면의 백그라운드 조명을 껐다가 결과 화면나올때 다시 키자.
		VFX_Lift_BackLight.SetActive(false);
		BattleResult_Init();
		
		Root_grp[12].SetActive(true);
		BattleResult_grp.Tournament_Rank.SetActive(false);
		BattleResult_grp.GoWorldRank.SetActive(false);
		BattleResult_grp.GoRivalRank.SetActive(false);

		BattleResult_grp.Aqua_btn.SetActive(true);

		Root_grp[12].transform.Find("-2_BackgroundWindow").gameObject.SetActive(false);

		GameData GD = GameData.Instance();
		int m_fishId = FishManager.Instance().fishId;

		if (m_fishId < 900)
		{
			m_bResultBtunMoveDone = false;
			mainQuest_Mamanger.IsCheckDone = false;
			BattleResult_grp.BlockCollider.SetActive(true);
		}
			
		//배틀전용 카메라와 Object들 임시 비활성화 해주는 부분
		CameraManager.Instance().Pause();
		RodManager.Instance().Pause();
		try
		{
			CameraManager.Instance().gameObject.SetActive(false);
		}
		catch { }
		
		CameraManager.Instance().battleResultCamera.SetActive(true);

		Root_grp[2].SetActive(false);

		BattleUI.Instance().ResetVipAuto();
		
		BattleResult_grp.Replay_watch_btn.SetActive(false);
		BattleResult_grp.Aqua_btn.SetActive(false);

		if (m_fishId >= 900)
		{
			//아이템 획득했다!
			BattleResult_grp.iTween_Result_item.RF2OnEnable();
			BattleResult_grp.iTween_Result_item.SetIsNew(true);		//new표시

			if (m_fishId == 902)
			{
				BattleResult_grp.iTween_Result_item.SetIsNew(false);
			}
			BattleResult_grp.Result_Panel_grp[1].SetActive(true);
			
			BattleResult_grp.CatchItem_Label.text = GD.fishData.Fishname;

			// The item description file is reloaded only when the app language differs from the
			// one last loaded.
			if( nowItemInfoTextLan != GlobalData.AppLanguage )
			{
				dicItemInfo = FileIO.Instance().loadJsonData("Data/Battle/");
				nowItemInfoTextLan = GlobalData.AppLanguage;
			}
			// Keys are the item id minus 899 as a string, so item 900 reads entry "1" and 903
			// reads "4".
			BattleResult_grp.CatchItem_Info_Label.text = dicItemInfo[string.Empty + (m_fishId-899)].ToString();

			// Item 901 grants a fixed 2 bucks: "#" in the text is replaced with 2 and the catch is
			// reported with that amount.
			if (m_fishId == 901)
			{
				int randomBucks = 2;
				BattleResult_grp.CatchItem_Info_Label.text = BattleResult_grp.CatchItem_Info_Label.text.Replace("#", randomBucks.ToString());
				BattleResult_grp.GO_Get_Sprite.SetActive(true);
				BattleResult_grp.Get_Buck_value.text = "+" + randomBucks.ToString();

				facebook_json.Game_Fish_Catch(0, 0, randomBucks, m_fishId, 0, 0, 0, 0, 0, 0, 0);
			}
			else
			{
				BattleResult_grp.GO_Get_Sprite.SetActive(false);
			}

			SetFishPoint_ItemAndFish(m_fishId, 1, BattleResult_grp.CatchItem_FishPoint, 0);

			if (m_fishId == 900)//수정 : 헌옷
			{
				GameCenterData.trashCanCount++;
			}
			else if (m_fishId == 901) //수정 : 진주 -> 녹슨열쇠
			{
				GameCenterData.pearlCount++;
			}
			else if (m_fishId == 902)//수정 : 보물 -> 보물상자
			{
				GameCenterData.treasureBox++;
			}
		}
		else
		{
			BattleResult_grp.Aqua_btn.SetActive(true);

			//물고기 획득했다!
			BattleResult_grp.iTween_Result_fish.RF2OnEnable();

			BattleResult_grp.Result_Panel_grp[0].SetActive(true);

			BattleResult_grp.FishName_Label.text = GD.fishData.Fishname;
			BattleResult_grp.FishName_Label2.text = GD.fishData.Fishname;
			
			for (int i = 0; i < BattleResult_grp.Grade_grp.Length; i++)
			{
				if ((int)GD.fishData.level != i)
				{
					BattleResult_grp.Grade_grp[i].SetActive(false);
				}
				else
				{
					BattleResult_grp.Grade_grp[i].SetActive(true);
				}
			}

			BattleResult_grp.Weight_lbs_label.text = m_SourceTextData.GetLbs();
			BattleResult_grp.Weight_value.text = string.Format("{0:f2}", GetWeightValue(GD.FishSize));

			// The best size is read before SetBestFishSize overwrites it, so the comparison and
			// the label use the previous record.
			float record = GetPlayer().GetBestFishSize((int)GD.fishData.index);
			BattleResult_grp.BestWeight_value.text = string.Format("{0:f2} " + m_SourceTextData.GetLbs(), GetWeightValue(record));

			if (record < GD.FishSize && (int)GD.fishData.id < 800)
			{
				BattleResult_grp.iTween_Result_fish.SetIsNew(true);
				
				GetPlayer().SetBestFishSize((int)GD.fishData.index, GD.FishSize);

				BattleResult_grp.BestWeight_value.text = string.Format("{0:f2} " + m_SourceTextData.GetLbs(), GetWeightValue(GD.FishSize));

				if (record == 0)
				{
					BattleResult_grp.NewFish_icon.SetActive(true);
					BattleResult_grp.NewRecord_icon.SetActive(false);
					BattleResult_grp.NewFish_Bucks_value.text = "+" + 1;
					
					GameCenterData.fishAlbumCount++;
				}
				else
				{
					int recordCoin = GetNewRecordRing();
					BattleResult_grp.NewFish_icon.SetActive(false);
					BattleResult_grp.NewRecord_icon.SetActive(true);
					BattleResult_grp.NewRecord_Coins_value.text = "+" + recordCoin;
				}
			}
			else
			{
				BattleResult_grp.NewFish_icon.SetActive(false);
				BattleResult_grp.NewRecord_icon.SetActive(false);
			}

			if (m_bIndicateFish[0])	//챔스
			{
				BattleResult_grp.iTween_Result_fish._isTournament = true;
			}
			if (m_bIndicateFish[1])	//퀘스트
			{
				BattleResult_grp.iTween_Result_fish._isQuest = true;
			}
			if (m_bIndicateFish[2])	//레어
			{
				if (m_fishId < 700)
					BattleResult_grp.iTween_Result_fish._isRare = true;
				else if (m_fishId < 800)
					BattleResult_grp.iTween_Result_fish._isBoss = true;
				else BattleResult_grp.iTween_Result_fish._isEpic = true;

				mDailyMissionEvent.CheckDailyMission(0);

			}
			if (m_bIndicateFish[3])	//대물
			{
				BattleResult_grp.iTween_Result_fish._isBig = true;
			}
			if (m_bIndicateFish[4])	//도감 ★★★새로 획득함@!@!@!
			{
				mDailyMissionEvent.CheckDailyMission(5);

				BattleResult_grp.iTween_Result_fish._isDaily = true;
				DailyAlbum.Instance.CheckDailyAlbum(m_fishId, (int)GD.fishData.level);
			}
			else
			{
				DailyAlbum.Instance.ShowCatchFish = false;
			}
			if (m_bIndicateFish[5])	//이벤트
			{
				EventManager.instance().mGoldFishEvent.CatchGoldFish(m_fishId);
				BattleResult_grp.iTween_Result_fish._isEvent = true;
			}
			if (m_bIndicateFish[6])	//빙고 이벤트
			{
				BattleResult_grp.iTween_Result_fish._isEventBingo = true;
				BattleResult_grp.BingoTicketSprite.spriteName = "bingo_" + (EventManager.instance().mBingoEvent.GetBingoFishTicket() - 1).ToString();
				EventManager.instance().mBingoEvent.CatchBingoEventFish();
			}

			BattleResult_grp.iTween_Result_fish.SetIconPos();

			SetFishPoint_ItemAndFish(m_fishId, 0, BattleResult_grp.FishPoint, GD.FishSize);

			if (m_bIsBattleQuest)
			{
				mainQuest_Mamanger.CheckQuest(selectMapControl.MapIndex, (int)GD.fishData.id, (int)GD.fishData.level);
			}
			
			// Priced with GetFishPrice and shown on the sell button; GetSellFishResultPacket later
			// sends the same value.
			m_iResultFishPrice = instance().GetFishPrice(m_fishId, (float)GD.fishData.priceRatio, GD.fishData.Size);
			
			BattleResult_grp.Btn_Price_Label.text = "" + m_iResultFishPrice;

			BattleResult_grp.Btn_Share.SetActive(GlobalData.Instance().ShareON == 1);
		}
	}

	//아이템 결과 화면
	void SetFishPoint_ItemAndFish(int fishId, int matType, GameObject fishPoint_gameobject, float fishSize)
	{
		if (trf_FishAlbum != null)
		{
			try
			{
				Destroy(trf_FishAlbum.gameObject);
				trf_FishAlbum = null;
			}
			catch { }
		}

		if (fishId >= 900)
		{
			string aa = string.Empty;
			string bb = string.Empty;
			switch (fishId)
			{
				case 900:
					aa = "Can";
					bb = "index_0";
					BattleResult_grp.CleanSea_Coin_Value.text = "+ 25";

					facebook_json.Game_Fish_Catch(0, 0, 0, 900, 0, 0, 0, 0, 0, 0, 0);

					BattleResult_grp.CleanSea_Sprite.SetActive(true);
					break;

				case 901:
					aa = "Pearl";
					bb = "index_1";
					BattleResult_grp.CleanSea_Sprite.SetActive(false);
					break;

				case 902:
					aa = "TreasureBox";
					bb = "index_2";
					BattleResult_grp.CleanSea_Sprite.SetActive(false);
					break;

				case 903:
					aa = "Bottle";
					bb = "index_3";
					BattleResult_grp.CleanSea_Sprite.SetActive(false);
					break;
			}
			
			for (int i = 0; i < CatchItem.transform.childCount; i++)
			{
				if (CatchItem.transform.GetChild(i).name.Equals(aa))
				{
					trf_FishAlbum = (Transform)Instantiate(CatchItem.transform.GetChild(i));
				}
			}

			trf_FishAlbum.parent = fishPoint_gameobject.transform.Find(bb);
			trf_FishAlbum.localPosition = Vector3.zero;
			trf_FishAlbum.localRotation = Quaternion.identity;
			trf_FishAlbum.localScale = Vector3.one;


			trf_FishAlbum.GetChild(0).gameObject.GetComponent<Rigidbody>().useGravity = false;
			trf_FishAlbum.gameObject.SetActive(true);
		}
		else
		{
			string name = "FS_" + fishId.ToString("000");
			for (int i = 0; i < FishPrf.transform.childCount; i++ )
			{
				if(	FishPrf.transform.GetChild(i).name.Equals(name))
				{
					trf_FishAlbum = (Transform)Instantiate(FishPrf.transform.GetChild(i));
				}
			}

			trf_FishAlbum.parent = fishPoint_gameobject.transform;
			trf_FishAlbum.localPosition = Vector3.zero;
			trf_FishAlbum.localRotation = Quaternion.identity;
			float vFishScale = 0.9f;
			vFishScale += fishSize * 0.002f;
			if( vFishScale > 2.5f )
			{
				vFishScale = 2.5f;
			}
			trf_FishAlbum.localScale = new Vector3(vFishScale, vFishScale, vFishScale);
			
			trf_FishAlbum.GetChild(0).gameObject.GetComponent<Rigidbody>().useGravity = false;
			trf_FishAlbum.gameObject.SetActive(true);

			trf_FishAlbum.gameObject.GetComponent<FishMaterial>().SetMatrialType(matType);

			//결과창에 나오는 ITEM은 전부 Instantiate로 인해 db에서 Animation을 가져올때
			//부모와 같은 이름으로 Clip 이 등록 되기 때문에 애니메이션 클립 이름을 변경해줌.
			SetLayerRecursively(trf_FishAlbum.gameObject, LayerMask.NameToLayer("Item"));

			// When enabled, the clone's clip is replaced by the matching result animation from
			// Fish_Preview, looped at normal speed. A missing animation leaves the default clip.
			if (GlobalData.Instance().ResultAniOn)
			{
				AnimationClip anime = Fish_Preview.Instance().GetResultFishAni(trf_FishAlbum.GetChild(0).GetComponent<Animation>().clip.name);
				if (anime != null)
				{
					string animationName = anime.name;

					trf_FishAlbum.GetChild(0).GetComponent<Animation>().AddClip(anime, animationName);
					trf_FishAlbum.GetChild(0).GetComponent<Animation>().clip = trf_FishAlbum.GetChild(0).GetComponent<Animation>().GetClip(animationName);
					trf_FishAlbum.GetChild(0).GetComponent<Animation>().wrapMode = WrapMode.Loop;
					trf_FishAlbum.GetChild(0).GetComponent<Animation>()[animationName].speed = 1.0f;
					trf_FishAlbum.GetChild(0).GetComponent<Animation>().Play();
				}
			}
		}
	}

	/// <summary>
	/// Swaps only the rod, lure or line whose equipped id differs from the live manager. A missing
	/// lure manager is skipped, and the equipment window is refreshed afterwards.
	/// </summary>
	public void ChangeBattleScene_ItemSkin()
	{
		if (GetGameMain().CurrentScene == GameMain.SceneNum.Battle)
		{
			RodManager rodManager = RodManager.Instance();
			if (GetPlayer().Inventory.m_iEquipRodID != (int)rodManager.rodData.id)
			{
				rodManager.ChangeRod();
			}
			LureManager lureManager = LureManager.Instance();
			if (lureManager != null)
			{
				if (GetPlayer().Inventory.m_iEquipLureID != (int)lureManager.lureData.id)
				{
					lureManager.ChangeLure();
				}
			}
			FishLineManager fishLineManager = FishLineManager.Instance();
			if (GetPlayer().Inventory.m_iEquipLineID != (int)fishLineManager.lineData.id)
			{
				fishLineManager.SetLineType();
			}
			BattleUI.Instance().EquipmentWindow_grp.ChangeData();
		}
	}

	//going to battle map ( added proc load fishmanager (Php))
	IEnumerator Standby_ChangeBattleMap()
	{
		yield return new WaitForEndOfFrame();

		if (rival_Manager.IsRivalBattle)
		{
			SelectMapPanel.Instance().SetRivalBg();
			Root_grp[8].SetActive(false);
		}
		else if (timeAttack_Manager.IsTimeAttackBattle)
		{
			SelectMapPanel.Instance().SetTimeAttackBg();
		}
		GetGameMain().SelectMap = selectMapControl.MapIndex;
		GetGameMain().IsChagneBattleMap = false;

		GetGameMain().ChangeScene(GameMain.SceneNum.Battle);
		bGoFishing = false;	//ButtonRock 해제
	}

	/// <summary>
	/// Settings are saved before leaving. The energy code is 4 for rival and time attack, 3 for
	/// tournaments, and otherwise 1 for an odd map index and 2 for an even one, so map 103 gives 1
	/// and 104 gives 2. The scene change itself happens a frame later in Standby_ChangeBattleMap.
	/// </summary>
	public void ChangeSelectMapToBattleMap_030()
	{
		SettingData.Instance().SaveData();

		NoUIBattle = false;
		if (rival_Manager.IsRivalBattle)
		{
			NoUIBattle = true;
			selectMapControl.SpendEnergyCode = 4;
			MonoSingleton<Analytics.Adbrix>.Instance.AdbrixRetention("Enter_RivalBattle");

			if (RivalPopup.Instance != null)
			{
				RivalPopup.Instance.ClosePopup();
			}
		}
		else if (timeAttack_Manager.IsTimeAttackBattle)
		{
			NoUIBattle = true;
			selectMapControl.SpendEnergyCode = 4;
			MonoSingleton<Analytics.Adbrix>.Instance.AdbrixRetention("Enter_TimeAttack");
		}
		else if (m_bIsTournament == true)
		{
			selectMapControl.SpendEnergyCode = 3;
			MonoSingleton<Analytics.Adbrix>.Instance.AdbrixRetention("Enter_Tournament", "" + mTournamentDataMgr.CurrentTournament.tMap);
		}
		else
		{
			int alter_MapNumber = selectMapControl.MapIndex;
			if (selectMapControl.MapIndex % 2 == 1)
			{
				selectMapControl.SpendEnergyCode = 1;
				MonoSingleton<Analytics.Adbrix>.Instance.AdbrixRetention("Enter_Fishing", "" + alter_MapNumber);
			}
			else
			{
				selectMapControl.SpendEnergyCode = 2;
				MonoSingleton<Analytics.Adbrix>.Instance.AdbrixRetention("Enter_Fishing", "" + alter_MapNumber);
			}
		}

		StartCoroutine(Standby_ChangeBattleMap());
	}

	#region //OFF_LINE PHASE
	/// <summary>
	/// ChangeScene is requested here directly, and again by the coroutine started in
	/// ChangeSelectMapToBattleMap_030 one frame later.
	/// </summary>
	public void ChangeSelectMapToBattleMap()
	{
		GetGameMain().SelectMap = selectMapControl.MapIndex;
		GetGameMain().IsChagneBattleMap = false;
		GetGameMain().ChangeScene(GameMain.SceneNum.Battle);

		ChangeSelectMapToBattleMap_030();
	}
	#endregion

	//상점
	void StoreToRecharge(int kind)
	{
		if (ShopInvenMgr.Instance.IsActive)
		{
			switch (kind)
			{
				case 0:		ShopInvenMgr.Instance.GoRecharge();			break;
				case 1:		ShopInvenMgr.Instance.BackFromRecharge();	popup_control.bLack_Bucks = popup_control.bLack_Coins = false;break;
			}
		}

		if (Root_grp[13].activeSelf)//챔피언십 매장
		{
			switch (kind)
			{
				case 0: tournamentMgr.ViewTargetFish(false); break;
				case 1: tournamentMgr.ViewTargetFish(true); break;
			}
		}
	}
	/// <summary>
	/// These shortcuts close the prepare window on the map, tell the open store it is being left,
	/// then open the matching recharge tab.
	/// </summary>
	public void ShowRechargeCoin()						{if (GetGameMain().CurrentScene == GameMain.SceneNum.MapSelect) Root_grp[8].SetActive(false);	StoreToRecharge(0); ShowRecharge(11);}
	public void ShowRechargeBucks()						{if (GetGameMain().CurrentScene == GameMain.SceneNum.MapSelect) Root_grp[8].SetActive(false);	StoreToRecharge(0); ShowRecharge(10);}
	public void ShowRechargeEnergy()					{if (GetGameMain().CurrentScene == GameMain.SceneNum.MapSelect) Root_grp[8].SetActive(false);	StoreToRecharge(0); ShowRecharge(14);}
	public void ShowRechargeGear()						{if (GetGameMain().CurrentScene == GameMain.SceneNum.MapSelect) Root_grp[8].SetActive(false);	StoreToRecharge(0); ShowRecharge(16);}
	public void ShowRechargeFreeBucks()					{if (GetGameMain().CurrentScene == GameMain.SceneNum.MapSelect) Root_grp[8].SetActive(false);	StoreToRecharge(0); ShowRecharge(13);}
	public void ShowConsumable_AutoReleaseHook()		{ShowRecharge(12);}

	public void ShowConsumable(int index)				{ShowRecharge(12);}

	//상시 메뉴 버튼 선언
	public void showMapSelectButton()
	{
		if (mDailyMissionEvent.isShow)
			return;

		Root_grp[7].SetActive(true);
		Root_grp[0].SetActive(true);
		SetButtonView(1);
		MemberShipGrp.ShowMembership(true);
		SetMissionButton();
	}

	//상시 메뉴 버튼 선언
	public void showBattleMapButton()
	{
		if (mDailyMissionEvent.isShow)
			return;

		if(popup_control.Popup_030_Queset_Panel.Root.activeSelf)
		{
			return;
		}

		if (m_bBlockCheck)
			return;

		SetButtonView(2);

		Root_grp[0].SetActive(false);
		MemberShipGrp.ShowMembership(false);
		SetMissionButton();
		BattleUI.Instance().setOnBattleScene();
	}

	//상정 매장에서 돌아오기
	public void CloseShopInven()
	{
		ShopInvenMgr.Instance.ISCanNotCloseStore = false;

		if (GetGameMain().CurrentScene == GameMain.SceneNum.MapSelect)
		{
			showMapSelectButton();
		}
		else if (GetGameMain().CurrentScene == GameMain.SceneNum.Battle)
		{
			Root_grp[0].SetActive(false);
			showBattleMapButton();
			ChangeBattleScene_ItemSkin();
			
			if(GetGameMain().CurrentScene == GameMain.SceneNum.Battle && !instance().NoUIBattle )
				BattleUI.Instance().EquipmentWindow_grp.ChangeData();
		}

		if(NoticeMgr.Instance().bEndNotice == false)
			NoticeMgr.Instance().nextNotice();
	}

	/// <summary>
	/// 상점사칙 팝업 닫을 때
	/// </summary>
	public void RechargeClose(int kind)
	{
		if (RechargePurchase.Instance.IsActive)
		{
			RechargePurchase.Instance.CloseRecharge();
			if (GotchaUI.Instance != null || PackageShopMgr.Instance.IsActive())
				return;
			if (AquariumUI.Instance.IsActive())
				return;

			if (!ShopInvenMgr.Instance.IsActive && !Root_grp[13].activeSelf && !popup_control.Popup_030_Queset_Panel.Root.gameObject.activeSelf)
			{
				if (GetGameMain().CurrentScene == GameMain.SceneNum.MapSelect)
				{
					showMapSelectButton();
				}
				else if (GetGameMain().CurrentScene == GameMain.SceneNum.Battle)
				{
					if (StateManager.Instance() != null && StateManager.Instance().gameState == eState.state_Null)
					{
						showBattleMapButton();
					}
					else
					{
						ShowUpUI(false);
					}
				}
			}
			
			if (kind == 1)StoreToRecharge(1);

			if (NoticeMgr.Instance().bEndNotice == false)
				NoticeMgr.Instance().nextNotice();

			if (Root_grp[12].activeSelf)
			{
				BattleResult_grp.FrontPanel.SetActive(true);
			}

			if ( rival_Manager.IsRivalBattle)
			{
				if (RivalPopup.Instance != null)
				{
					GoRivalBattle();
				}
			}
		}
	}
	
	//FishAlbum 백 키시
	public bool CheckBackKeyFishAlbum()
	{
		bool retValue = false;

		if( FishAlbum_Panel.Instance == null )
			return false;

		if (FishAlbum_Panel.Instance != null && FishAlbum_Panel.Instance.rankingPopupScript != null)
		{
			FishAlbum_Panel.Instance.rankingPopupScript.OnClickOK();
			FishAlbum_Panel.Instance.rankingPopupScript = null;
			return true;
		}

		if (Root_grp[10].activeSelf)
		{
			retValue = true;
		}

		if (FishAlbum_Panel.Instance != null)
		{
			FishAlbum_Panel.Instance.CheckIsExistComplete();	//미션완료가 있는지 확인하여, 020도감 버튼에 Red Cross 표시
		}
		
		Root_grp[10].SetActive(false);
		if (GetGameMain().CurrentScene == GameMain.SceneNum.MapSelect)
		{
			Root_grp[7].SetActive(true);
		}
		else if (GetGameMain().CurrentScene == GameMain.SceneNum.Battle)
		{
			BattleUI.Instance().setOnBattleScene();
		}
		DestoryFishAlbum();

		return retValue;
	}

	/// <summary>
	/// Daily Mission 띄우기
	/// </summary>
	void ShowDailyMission()
	{
		mDailyMissionEvent.ShowDailyMission();	//UI찍었기에 탈착형 버튼 아님
	}

	//Daily Mission 백키 눌렀을때
	bool CheckBackKeyDailyMission()
	{
		if (mDailyMissionEvent.DailyMission_Panel.activeSelf)
		{
			mDailyMissionEvent.DailyMission_Panel.SetActive(false);
			mDailyMissionEvent.isShow = false;	//다이얼로그 창이 On/OFF 로 스위칭 가능한가?
			if (GetGameMain().CurrentScene == GameMain.SceneNum.Battle)
			{
				showBattleMapButton();
				ShowUpUI(false);
			}
			else if (GetGameMain().CurrentScene == GameMain.SceneNum.MapSelect)
			{
				showMapSelectButton();
			}
			return true;
		}
		return false;
	}

	/// <summary>
	/// Lazily loads the bonus panel under "DailyBouns_Panel_Point" and initialises it. Any caller,
	/// including the back-key and rival-result checks, therefore creates the panel if it is
	/// missing.
	/// </summary>
	DailyBonusEvent GetDailyBonusEvent()
	{
		if (TempDailyBonus_frefab == null)
		{
			TempDailyBonus_frefab = AssetBundleMgr.LoadABPrefab("Assets/AB_Prefab/UI/", "DailyBonus_Panel");
			TempDailyBonus_frefab.transform.parent = transform.Find("DailyBouns_Panel_Point");
			TempDailyBonus_frefab.transform.localPosition = Vector3.zero;
			TempDailyBonus_frefab.transform.localRotation = Quaternion.identity;
			TempDailyBonus_frefab.transform.localScale = Vector3.one;

			mDailyBonusEvent = TempDailyBonus_frefab.GetComponent<DailyBonusEvent>();
			mDailyBonusEvent.InitStartDailyBonusEvent();
		}
		return mDailyBonusEvent;
	}

	/// <summary>
	/// Destroys the bonus panel and clears both references, so the next GetDailyBonusEvent call
	/// loads a new one.
	/// </summary>
	void DestoryDailyBonusEvent()
	{
		if (TempDailyBonus_frefab != null)
		{
			Destroy(TempDailyBonus_frefab);
		}
		mDailyBonusEvent = null;
		TempDailyBonus_frefab = null;
		CheckDailyFlow = 100;
	}

	public void ShowDailyBonus(bool bShowEffect)
	{
		GetDailyBonusEvent().ShowDailyBonus(bShowEffect);
	}
	
	public void resetShowDailyBonus()
	{
		GetDailyBonusEvent().resetShowBonus();
	}

	public void setShowDaily(bool flag)
	{
		bShowDailyPopUp = flag;
	}

	public bool getShowDaily()
	{
		return bShowDailyPopUp;
	}

	bool CheckBackKeyDailyBonus()
	{
		if (GetDailyBonusEvent().DailyBonus_Panel.activeSelf)
		{
			GetDailyBonusEvent().DailyBonus_Panel.SetActive(false);
			DestoryDailyBonusEvent();
			return true;
		}
		return false;
	}

	//챔피언시 & Friend_Event 
	public bool getIsPossShowRivalResult()
	{
		if (GetDailyBonusEvent().DailyBonus_Panel.activeSelf == false)
		{
			if (rival_Manager.IsCheckResult())
			{
				return true;
			}
		}
		return false;
	}
	
	// 기타버튼 처리 메서드
	public void OnClickBTN(GameObject go)
	{
		if (GetGameMain().LoadingEnd == false)		//로딩 전에 버튼을 누르면 바로는 아니고, 다음 프레임에 아예 백그라운드로 나가버린다.
			return;

		#region 빠른 비교를 위해 인덱스로 switch 나누기

		switch (go.name)
		{

			#region 이벤트
			// 164_EventGoldFish_btn	이벤트_1_황금 물고기
			case "164_EventGoldFish_btn":
                EventManager.instance().ClickGoldFishEvent();
				break;
			// 164_EventGoldBar_btn	the gold bar event
			case "164_EventGoldBar_btn":
				EventManager.instance().ClickGoldBarEvent();
				break;
			// 164_BingoEvent_btn		이벤트_2_빙고
			case "164_BingoEvent_btn":
                EventManager.instance().ClickBingoEvent();
				break;
			// 164_MarbleEvent_btn			이벤트_3_캐릭터
			case "164_MarbleEvent_btn":
				EventManager.instance().ClickMarbleEvent();
				break;
			// 164_RouletteEvent_btn			이벤트_4_ 캐릭터
			case "164_RouletteEvent_btn":
				EventManager.instance().ClickRouletteEvent();
				break;
			#endregion 이벤트


			#region 카페 & RIVAL BUTTON
			// 164_cafe_btn			커뮤니티_카페
			case "164_cafe_btn":
				GoCommunity();
				break;
			#endregion 카페 & RIVAL BUTTON
                
			#region TimeAttack
			// 164_time_attack_btn				타임어텍 진입
			case "164_time_attack_btn":
				popup_control.OpenTimeAttackPopup();
				break;
			#endregion TimeAttack

			#region 미션
			// 160_Gacha_btn			미션
			case "160_Gacha_btn":
				GotchaUI.OpenGotchaUI(true);
				break;
			#endregion 미션

			#region 도감
			// 164_Mission_btn			도감
			case "164_Mission_btn":
				ShowDailyMission();
				break;
			#endregion 도감

			#region 챔스
			// 164_Chams_btn			챔피언쉽
			case "164_Chams_btn":
				ChampionShipPopup.OpenChampionShip();
				break;

			// 164_Ranking_btn			도감 순위 Popup
			case "164_Ranking_btn":
                // During tournament hours the button requests ranking for the current tournament
                // map; otherwise it opens the championship popup.
                if (mTournamentDataMgr.CheckCurrentTournamentTime())
                    //블록방지 : 이벤트챔스 표시중엔 위쪽 필요없는 호출 
                    facebook_json.ReqTournamentRaking(mTournamentDataMgr.CurrentTournament.tMap,0);                        
                else
                    ChampionShipPopup.OpenChampionShip();
				break;
			#endregion 챔스

			#region 일일도감
			// 164_DailyAlbum_btn			일일도감
			case "164_DailyAlbum_btn":
                // Locked until lastQuestID reaches 1025. The locked message replaces "#" with 25.
                if (mainQuest_Mamanger.lastQuestID < 1025)
                {
                    string mMessage = instance().m_UI_SystemFont.GetLocalString(22);
					mMessage = mMessage.Replace("#", "25");
                    instance().popup_control.ShowGeneralPopup(RF2UI_Popup_Control.PopupType.PB_OK, mMessage, 0);
                }
                else DailyAlbum.Instance.CheckDailyAlbum(-1, 0);
				break;

			// 10_xBtn_DailyMission	일일미션 닫기
			case "10_xBtn_DailyMission":
				CheckBackKeyDailyMission();
				break;

			// 197_album_btn			물고기 도감_Album
            // 210_FishBook_btn			도감
            case "197_album_btn":
            case "210_FishBook_btn":
				if (RechargePurchase.Instance.IsActive) return;
				Root_grp[10].SetActive(true);
				facebook_json.ReqAlbumQuest();
                break;

			// 2_xBtn_DailyBonus		데일리 보너스
			case "2_xBtn_DailyBonus":
				CheckBackKeyDailyBonus();
				break;
			#endregion 일일도감

			#region 상점 인벤토리
            
            // 160_Shop_btn			상점
			case "160_Shop_btn":
				ShowRechargeGear();
				break;
			// 2_FishingStore_btn		이벤트_황보상점
			// 3_Upgrade_btn_prepare	프리페어_경험치상점
			case "2_FishingStore_btn":
			case "3_Upgrade_btn_prepare":
				ShowRechargeBucks();
				break;
			// 160_Inven_btn			인벤토리_창고
            case "160_Inven_btn":
				if (RechargePurchase.Instance.IsActive) return;
				if (GetGameMain().CurrentScene == GameMain.SceneNum.MapSelect)
					Root_grp[8].SetActive(false);
				Root_grp[9].SetActive(false);
				DestoryPlayerInfo();
				ShopInvenMgr.Instance.ShowMyInven(100);	//100 = 인벤토리.
                break;
                
			#endregion 상점 인벤토리
                
			#region 수족관
			// 162_Aqua_btn			수족관
            case "162_Aqua_btn":
				if (RechargePurchase.Instance.IsActive) return;
				AquariumUI.Instance.OpenAquarium(0);
                break;
			#endregion 수족관

			#region 도감JOB--일일도감의 그 버튼 아님.
            // 2_back_btn_fishalbum	뒤로 돌아가기
            case "2_back_btn_fishalbum":
                CheckBackKeyFishAlbum();
				break;

			// 2_left_btn				방향키 좌
            case "2_left_btn":
				// Wraps backwards without going negative. With 50 fish, index 0 becomes 49, and
				// left10 from index 3 becomes 43.
				m_iFishAlbum_index = (m_iFishAlbum_index + (GlobalData.Instance().fishObjectList2.Length - 1)) % (GlobalData.Instance().fishObjectList2.Length);
				ShowFishAlbum(m_iFishAlbum_index);
                break;

			// 2_right_btn				방향키 우
            case "2_right_btn":
				m_iFishAlbum_index = (m_iFishAlbum_index + 1) % (GlobalData.Instance().fishObjectList2.Length);
				ShowFishAlbum(m_iFishAlbum_index);
                break;

			// 2_left10_btn			방향키 좌-10
            case "2_left10_btn":
				m_iFishAlbum_index = (m_iFishAlbum_index + (GlobalData.Instance().fishObjectList2.Length - 10)) % (GlobalData.Instance().fishObjectList2.Length);
				ShowFishAlbum(m_iFishAlbum_index);
				break;

			// 2_right10_btn			방향키 우+10
            case "2_right10_btn":
				m_iFishAlbum_index = (m_iFishAlbum_index + 10) % (GlobalData.Instance().fishObjectList2.Length);
				ShowFishAlbum(m_iFishAlbum_index);
				break;
			#endregion 도감JOB

			#region Top 메뉴

			// 169_Tournament_btn		챔피언쉽
			case "169_Tournament_btn":
				// blockPanel stays on during the tournament list request, which also stops the
				// back key from acting meanwhile.
				if (RechargePurchase.Instance.IsActive) return;
				blockPanel.SetActive(true);
                mTournamentDataMgr.RequestTournamentList(true);
				break;
			// 164_Back_btn			뒤로가기(홈버튼)
			case "164_Back_btn":
			case "164_Back_home_btn":
				if (GetGameMain().CurrentScene == GameMain.SceneNum.MapSelect)
				{
					SelectMapUI temp = (SelectMapUI)FindObjectOfType(typeof(SelectMapUI));
					if (temp != null)
					{
						temp.SelectMapUI_BackBTN();
					}
				}
				else if (GetGameMain().CurrentScene == GameMain.SceneNum.Battle)
				{
					BattleUI.Instance().BattleUI_BackBTN();
				}
				break;

			// 165_Pause_btn			일시정지버튼
			case "165_Pause_btn":
				if (GetGameMain().CurrentScene == GameMain.SceneNum.Battle)
				{
					//튜토리얼이 진행중일때 PauseButton활성화 안되도록 수정
					if (TutorialMgr.Instance().IsPlayingTutorial())
						return;

					SetTheHookMgr temp = SetTheHookMgr.Instance();
					if (temp != null)
					{
						temp.Pause();
					}
					BattleUI.Instance().BattleUI_PauseBTN();
					Root_Battle_Pause_Btn.SetActive(false);
				}
				break;

			// 166_Plus_btn_1			코인 충전
			case "166_Plus_btn_1":
			case "166_Plus_btn_coin":
				ShowRechargeCoin();
				break;

			// 166_Plus_btn_2			부덕 충전
			case "166_Plus_btn_2":
			case "166_Plus_btn_bucks":
				ShowRechargeBucks();
				break;

			// 166_Plus_btn_3			에너지 충전
			case "166_Plus_btn_3":
			case "166_Plus_btn_ticket":
				ShowRechargeEnergy();
				break;

			// 2_xBtn_PlayerInfo		플레이어 정보창 닫기
			case "2_xBtn_PlayerInfo":
				Root_grp[9].SetActive(false);
				DestoryPlayerInfo();	//카메라별도로 나가므로 InGame의 1048카메라 Depth는 항상 존재.
				if (GetGameMain().CurrentScene == GameMain.SceneNum.Battle)
				{
					BattleUI.Instance().View_Grp.SetActive(true);
				}
				break;

			// 167_Info_btn_3			프로필->친구목록
			case "167_Info_btn_3":
				firend_Manager.Friend_Panel_Popup[0].SetActive(true);
				if (GetGameMain().CurrentScene == GameMain.SceneNum.Battle)
				{
					BattleUI.Instance().View_Grp.SetActive(false);
				}
				break;

			#endregion Top 메뉴

			#region 상점구매

			// 181_xBtn				상점닫기
			case "181_xBtn":
				ShopInvenMgr.Instance.CloseAll();
				break;

			// 181_xBtn_Recharge		(배틀화면내)충전 닫기
			case "181_xBtn_Recharge":
			RechargeClose( 1 );
				break;
			
			// 185_0_Bucks_btn			충전하기 Bucks
			case "185_0_Bucks_deActive":
				ShowRecharge(10);
				break;

			// 185_1_Coins_btn			충전하기 Coins
			case "185_1_Coins_deActive":
				ShowRecharge(11);
				break;

			// 185_2_0_Energy_btn			충전하기 Energy
			case "185_2_0_Energy_deActive":
				ShowRecharge(14);
				break;

			// 185_2_Consumables_btn		충전하기 Consumables
			case "185_2_Consumables_deActive":
				ShowRecharge(12);
				break;

			// 185_3_FreeBucks_btn			충전하기 FreeBucks
			case "185_3_FreeBucks_deActive":
				ShowRecharge(13);
				break;

			// 166_Plus_btn_4			소비ITEM1 충전
			case "166_Plus_btn_4":
				ShowRecharge(12);
				break;

			// 166_Plus_btn_5			소비ITEM2 충전
			case "166_Plus_btn_5":
				ShowRecharge(12);
				break;

			// 166_Plus_btn_6			소비ITEM3 충전
			case "166_Plus_btn_6":
				ShowRecharge(12);
				break;
			#endregion 상점구매
                
			#region 프리벅스
			// AD_MoreGames
			case "AD_MoreGames":
				break;
			#endregion 프리벅스

			#region 프리페어 부분
			// 5_1_GO_btn				낚시시작버튼
			case "5_1_GO_btn":
				bool isPossQ = false;

				// The map id is converted to a zero-based index. The press is ignored unless the
				// quest manager or the player's open-map flags say the map is open.
				int mapIndex = selectMapControl.MapIndex - 101;	//0~11
				if (!mainQuest_Mamanger.IsMapOpen(mapIndex) && GetPlayer().IsMapOpen[mapIndex] == 0)
				{
					return;
				}

				isPossQ = true;

				if (isPossQ)
				{
					ShowPrepare(-1);
				}

				break;

			// 10_arrow_L				맵이동 좌
			case "10_arrow_L":
				selectMapControl.PrevStage();
				break;

			// 10_arrow_R				맵이동 우
			case "10_arrow_R":
				selectMapControl.NextStage();
				break;

			// 2_xBtn_Prepare			프리페어 닫기
			case "2_xBtn_Prepare":
			case "20_xBtn_Prepare":
				ShowOFF_Prepare();
				m_bBlockCheck = false;
				break;

			//5_0 부터 5_1가방으로 변경
			// 5_0_focus_box			Prepare_아이템1 확대
			case "5_0_focus_box":
				break;

			// 5_1_focus_box			Prepare_아이템2 확대
			case "5_1_focus_box":
				break;

			// 5_2_focus_box			Prepare_아이템3 확대
			case "5_2_focus_box":
				break;

			// 5_Purchase_btn_prepare	아이템 구매(Prepare_Window)
			case "5_Purchase_btn_prepare":
				Purchase_Prepare();
				break;
			#endregion 프리페어 부분

			#region 상점 부분
			// 8_GoCoins_btn			코인으로 가는 버튼2
			case "8_GoCoins_btn":
				// Locks the go buttons and disables this collider so a second tap is ignored. A
				// tournament sends an entry request that later arrives at EnterTournament; other
				// battles enter directly.
				if (bGoFishing)
					return;

				go.GetComponent<BoxCollider>().enabled = false;
				bGoFishing = true;		//ButtonRock 1/3

				if (m_bIsTournament)   
				{
					facebook_json.ReqEnterTournament(instance().mTournamentDataMgr.CurrentTournament.tMap);
					return;
				}
				
				ChangeSelectMapToBattleMap_030();
				break;

			// 8_GoCoins_btn_rival		코인으로 가는 버튼
			case "8_GoCoins_btn_rival":

				// Locks like the normal go button. The rival manager's answer comes back through
				// RivalBattleEnterDone.
				if (bGoFishing)
					return;

				go.GetComponent<BoxCollider>().enabled = false;
				bGoFishing = true;		//ButtonRock 1/3

				rival_Manager.StartRivalBattle();
				break;

			// 4_GoBucks_btn			부덕으로 가는 버튼
			case "4_GoBucks_btn":
				break;

			#endregion 상점 부분
                
			#region 배틀화면
			// 164_RivalBattle_Back_btn	리발 배틀 상단 나가기 버튼
			case "164_RivalBattle_Back_btn":
				if (GameMain.Instance().CurrentScene == GameMain.SceneNum.Battle)
				{
					if (rival_Manager.IsRivalBattle)
					{
						BattleUI.Instance().rivalBattleUI.StopBattlePopup();
					}
					else if (timeAttack_Manager.IsTimeAttackBattle)
					{
						BattleUI.Instance().timeAttackBattleUI.StopBattlePopup();
					}
				}
				break;

			// 5_Close_Road_btn			로드 닫기 버튼
			case "5_Close_Road_btn":
				if (SelectMapPanel.Instance() != null)
					SelectMapPanel.Instance().CloseRoadUI();
				break;

			// 5_Continue_Road_btn			진행하기 버튼
			case "5_Continue_Road_btn":
				if (SelectMapPanel.Instance() != null)
					SelectMapPanel.Instance().SetRoadCurrentStage();
				break;

			// 4_GiftBox			기프트
			case "4_GiftBox":
				PackageShopMgr.Instance.OpenPackageShopByRaod();
				break;
			#endregion 배틀화면
		}
		#endregion switch
	}

	/// <summary>
	/// errCode 1 means entry succeeded and the lock stays on. Other codes release the lock: 0 shows
	/// popup 32, 2 shows 10131, 3 shows 10132, and 4 shows a localized message for friend battles
	/// or the Yes/No popup 71 otherwise. The rival go button is re-enabled in every case.
	/// </summary>
	public void RivalBattleEnterDone(int errCode)
	{
		if (errCode != 1)
		{
			bGoFishing = false;		//ButtonRock 3/3
			if (errCode == 0)
			{
				instance().popup_control.ShowGeneralPopup(32, RF2UI_Popup_Control.PopupType.PB_OK);
			}
			else if (errCode == 2)
			{
				instance().popup_control.ShowGeneralPopup(10131, RF2UI_Popup_Control.PopupType.PB_OK);
			}
			else if (errCode == 3)
			{
				instance().popup_control.ShowGeneralPopup(10132, RF2UI_Popup_Control.PopupType.PB_OK);
			}
			else if (errCode == 4)
			{
				if (rival_Manager.IsFriendBattle)
				{
					string str = m_UI_SystemFont.GetLocalString(41);
					instance().popup_control.ShowGeneralPopup(RF2UI_Popup_Control.PopupType.PB_OK, str, 0);
				}
				else
				{
					instance().popup_control.ShowGeneralPopup(71, RF2UI_Popup_Control.PopupType.PB_YESNO);
				}
			}
		}

		Prepare_grp.go_btn_gofishing_rival.GetComponent<BoxCollider>().enabled = true;
	}

	public void ChangeSelectMapPage(bool isNext)
	{
		if (isNext)
		{
			selectMapControl.NextStage();
		}
		else
		{
			selectMapControl.PrevStage();
		}
	}

	/// <summary>
	/// Takes a map id starting at 101; mode is not read. It returns false only when neither the
	/// quest manager nor the player's flag marks the map open.
	/// </summary>
	public bool CheckOpenTournamentMap(int map_index, int mode)
	{
		Player myInfo = GetPlayer();
		int mapIndex = map_index - 101;	//0~11

		if (!mainQuest_Mamanger.IsMapOpen(mapIndex) && myInfo.IsMapOpen[mapIndex] == 0)
			return false;
		
		return true;
	}

	/// <summary>
	/// Takes a map id starting at 101. Unlike CheckOpenMap, which accepts any nonzero flag, this
	/// one needs the player's flag to be exactly 1.
	/// </summary>
	public bool IsMapOpened(int mapID)
	{
		int mapIndex = mapID - 101;			//0~11

		if (mainQuest_Mamanger.IsMapOpen(mapIndex) || GetPlayer().IsMapOpen[mapIndex] == 1)
			return true;

		return false;
	}

	/// <summary>
	/// Takes a zero-based index directly, not a map id.
	/// </summary>
	public bool CheckOpenMap(int map_index, int mode)
	{
		int mapIndex = map_index;			//0~11

		if (!mainQuest_Mamanger.IsMapOpen(mapIndex) && GetPlayer().IsMapOpen[mapIndex] == 0)
			return false;

		return true;
	}

	/// <summary>
	/// Scans from the highest index down and returns the id (101 + index) of the furthest open map,
	/// or 0 when none is open.
	/// </summary>
	public int lastOpenMap()
	{
		Player myInfo = GetPlayer();
		int maxLoof = myInfo.IsMapOpen.Length;
		int openNumber = 0;

		int i = maxLoof - 1;
		for (; i >= 0; i--)
		{
			if (mainQuest_Mamanger.IsMapOpen(i) || myInfo.IsMapOpen[i] == 1)
			{
				openNumber = 101 + i;
				break;
			}
		}

		return openNumber;
	}

	/// <summary>
	/// Tournaments may enter even when the current map is locked. Any other locked map is ignored.
	/// </summary>
	public void OnClickGoFishing()
	{
		bool isOpenedMap = IsMapOpened(selectMapControl.MapIndex);
		if(isOpenedMap == false && m_bIsTournament == false)
		{
			return;
		}

		rival_Manager.IsRivalBattle = false;
		timeAttack_Manager.IsTimeAttackBattle = false;
		ShowPrepare(-1);
	}

	public void GoRivalBattle()
	{
		selectMapControl.SetStage(200);
		ShowPrepare(200);
	}
	void OnClickStore_TackleBox(GameObject go)
	{

		switch (go.name)
		{
			case "220_3_1_green_btn":
				break;
		}
	}
	/// <summary>
	/// Grants coins from the pack chosen in the coin branch of OnClickBTN_Recharge, then shows
	/// popup 40.
	/// </summary>
	public void Recharge_Coin_OK()
	{
		GetPlayer().Change_Coins(coins_value[m_iRecharge_Select_Coin_index]);
		popup_control.ShowGeneralPopup(40, RF2UI_Popup_Control.PopupType.PB_OK);
	}
	int m_iRecharge_Select_Coin_index = 0;

	//Shop에서 옮김
	public void Recharge_Consumables_OK()
	{
		if( Root_grp[8].activeSelf)
		{
            popup_control.ShowGeneralPopup(40, RF2UI_Popup_Control.PopupType.PB_OK);
			return;
		}
	}

	/// <summary>
	/// Slot numbers come from the parent's name: its fourth '_' token minus one, so a parent named
	/// "a_b_c_3" gives slot 2. Coin and energy packs deduct bucks first and open confirmation codes
	/// 1000600 or 1000610 plus the slot. Bucks packs start the store purchase state machine, while
	/// the editor just grants 50 bucks.
	/// </summary>
	public void OnClickBTN_Recharge(GameObject go)
	{
		//충전 버튼 처리
		int cIndex = 0;
		switch (go.name)
		{
			// 3_MemberShip_btn			멤버쉽 구매
			case "164_MemberShip_btn":
			case "164_MemberShip_i_btn":
			case "164_MemberShip_Remain":
			case "164_MemberShip_Remain_btn":
				RechargePurchase.Instance.OpenRecharge(15);
				break;

			// 220_1_1_green_btn			부덕구매
			case "220_1_1_green_btn":
                {
					cIndex = int.Parse(((string)go.transform.parent.name).Split('_')[3]) - 1;

					//부덕구매
					if (Application.isEditor)
					{
						popup_control.BaseBucksSync(50);
						popup_control.ShowGeneralPopup(40, RF2UI_Popup_Control.PopupType.PB_OK);
					}
					else
					{
						//OR-[6_Bucks_Package]부덕구매 요청일때
						//사용할 변수같이 처리하기 : mKindPopup, miSelectBuyIndex
						miSelectBuyIndex = cIndex;
						mKindPopup = PURCHASE_REQUEST;

						bPayCkech = true;
					}
				}
				break;

			// 220_1_0_orange_btn			코인구매
			case "220_1_0_orange_btn":
                {
					cIndex = int.Parse(((string)go.transform.parent.name).Split('_')[3]) - 1;

					//코인구매
					if (Player.Instance().Change_Bucks(-bucks_cost[cIndex]))
					{
						m_iRecharge_Select_Coin_index = cIndex;
                        popup_control.SetRechargeValue_Coin(1000600 + cIndex, bucks_cost[cIndex]);

						popup_control.ShowBucksSyncPopup(1000600 + cIndex, RF2UI_Popup_Control.PopupType.PB_YESNO);
					}
					else
					{
						popup_control.ShowGeneralPopup(4, RF2UI_Popup_Control.PopupType.PB_YESNO);
					}
				}
				break;

			// 220_3_1_green_btn			소비_구매
			case "220_3_1_green_btn":	
				
				if (Player.Instance().Change_Bucks(-Consumables_bucks[Get_Consumables_Index(m_iRecharge_Select_Index)]))
				{
					// Consumable codes are 1000700 plus the slot, but from slot 6 on one is added,
					// shifting those codes up by one.
					if (Get_Consumables_Index(m_iRecharge_Select_Index) < 6)
					{

						popup_control.SetRechargeValue_Consumables(1000700 + Get_Consumables_Index(m_iRecharge_Select_Index), Consumables_bucks[Get_Consumables_Index(m_iRecharge_Select_Index)]);
						
						popup_control.ShowBucksSyncPopup(1000700 + Get_Consumables_Index(m_iRecharge_Select_Index), RF2UI_Popup_Control.PopupType.PB_YESNO);
					}
					else
					{

						popup_control.SetRechargeValue_Consumables(1000700 + Get_Consumables_Index(m_iRecharge_Select_Index)+1, Consumables_bucks[Get_Consumables_Index(m_iRecharge_Select_Index)]);
						
						popup_control.ShowBucksSyncPopup(1000700 + Get_Consumables_Index(m_iRecharge_Select_Index) + 1, RF2UI_Popup_Control.PopupType.PB_YESNO);
					}
				}
				else
				{
					popup_control.ShowGeneralPopup(4, RF2UI_Popup_Control.PopupType.PB_YESNO);
				}
				break;

			// 220_1_0_energy_orange_btn	에너지 구매
			case "220_1_0_energy_orange_btn":
                //1003250에너지 구매
				cIndex = int.Parse(((string)go.transform.parent.name).Split('_')[3]) - 1;

				if (Player.Instance().Change_Bucks(-energy_cost[cIndex]))
				{
					popup_control.SetRechargeValue_Energy(1000610 + cIndex, energy_cost[cIndex]);

					popup_control.ShowBucksSyncPopup(1000610 + cIndex, RF2UI_Popup_Control.PopupType.PB_YESNO);
				}
				else
				{
					popup_control.ShowGeneralPopup(4, RF2UI_Popup_Control.PopupType.PB_YESNO);
				}
				break;
		}
	}


	//배틀결과판

	public void OnClickBTN_BattleResult(GameObject go)
	{
		switch (go.name)
		{
			//잡았다
			case "2_CATCH_btn":
				m_iBattle_Result_index = 1;
				break;
			//나중에잡자
			case "2_RELEASE_btn":
				m_iBattle_Result_index = 2;
				break;
			//잡을수 없다.
			case "2_CATCH_Item_btn":
				m_iBattle_Result_index = 3;
				break;

			case "3_Aqua_btn":
				OpenToAqua();
				break;

			case "3_Tab_rival_deActive":
				ShowResultRank(true);
				break;

			case "3_Tab_Friend_deActive":
				ShowResultRank(false);
				break;

			case "10_Share_Btn":
				shareBattleResult();
				break;
		}
	}

	public void Achivement_btn()
	{
		MonoSingleton<SocialMgr>.Instance.ShowAchivement();
	}

	public void Leaderboard_btn()
	{
		MonoSingleton<SocialMgr>.Instance.ShowLeaderboard();
	}

	/// <summary>
	/// Replaces any existing album, turns on its dedicated fish camera and hides the top menu while
	/// the album is shown.
	/// </summary>
	void CreateFishAlbum()
	{
		if (FishAlbum_frefab != null)
		{
			Destroy((GameObject)FishAlbum_frefab.gameObject);
			FishAlbum_frefab = null;
		}

		FishAlbumFishCamera.gameObject.SetActive(true);
		FishAlbum_frefab = AssetBundleMgr.LoadABPrefab("Assets/AB_Prefab/prefabs/", "13_FishAlbum_Panel");
		FishAlbum_frefab.transform.parent = FishAlbumPoint.transform;
		FishAlbum_frefab.transform.localPosition = Vector3.zero;
		FishAlbum_frefab.transform.localRotation = Quaternion.identity;
		FishAlbum_frefab.transform.localScale = Vector3.one;

		FishAlbum_frefab.GetComponent<FishAlbum_Panel>().InitFishAlbum();

		if (Root_grp[0].activeSelf)
		{
			Root_grp[0].SetActive(false);
		}
	}
	
	/// <summary>
	/// Outside battle the top menu comes back. Only when an album existed does this also turn its
	/// camera off.
	/// </summary>
	void DestoryFishAlbum()
	{
		if (FishAlbum_frefab != null)
		{
			Destroy((GameObject)FishAlbum_frefab.gameObject);

			if (!Root_grp[0].activeSelf && GetGameMain().CurrentScene != GameMain.SceneNum.Battle)
			{
				Root_grp[0].SetActive(true);
			}

			FishAlbum_frefab = null;
			FishAlbumFishCamera.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Records the claim count and updates the open album. rewardId 0 adds coins and 1 adds bucks;
	/// other ids grant nothing here but still show the reward popup.
	/// </summary>
	public void RewardAlbumQuest(int fID, int get_count, int rewardItemIndex)
	{
		AlbumQuestData aqd = Player.Instance().AlbumQuestInfo.getQuestDataFromID(fID);
		int rewardValue = aqd.rewardValue;
		int rewardId = aqd.rewardId;
		
		Player.Instance().AlbumQuestInfo.SetRewardGetCount(fID, get_count);
		if (FishAlbum_frefab != null)
		{
			FishAlbum_frefab.GetComponent<FishAlbum_Panel>().GetReward(fID, rewardItemIndex);
		}

		if (rewardId == 0) //코인 보상
		{
			GetPlayer().Coins += rewardValue;
		}
		else if (rewardId == 1)//벅스 보상
		{
			GetPlayer().Bucks += rewardValue;
		}
		popup_control.SetRewardPopupIcon(rewardId);
		popup_control.SetRewardPopup_Value(rewardValue.ToString());
		popup_control.ShowRewardPopup(false);
	}

	public void SetFishAlbumRank(List<Result_6006.Result_6006_Data> list_rank)
	{
		if (FishAlbum_frefab != null)
		{
			FishAlbum_frefab.GetComponent<FishAlbum_Panel>().SetFishRankInfo();
		}
	}

	/// <summary>
	/// Sorts descending by fishrecord with nulls first; records 3 and 5 come out as 5, then 3.
	/// </summary>
	static int CompareRankData(AlbumRankingData x, AlbumRankingData y)
	{
		if (x == null)
		{
			if (y == null)
			{
				return 0;
			}
			else
			{
				return -1;
			}
		}
		else
		{
			if (y == null)
			{
				return 1;
			}
			if (x.fishrecord < y.fishrecord)
			{
				return 1;
			}
			else if (x.fishrecord > y.fishrecord)
			{
				return -1;
			}
			else
			{
				return 0;
			}
		}
	}

		

	/// <summary>
	/// Sorts the ranking list before the open album redraws it. Nothing happens when no album is
	/// open.
	/// </summary>
	public void SetFishAlbumRank()
	{
		if (FishAlbum_frefab != null)
		{
			if (AlbumRankingList != null)
			{
				AlbumRankingList.Sort(CompareRankData);
			}
			FishAlbum_frefab.GetComponent<FishAlbum_Panel>().SetFishRankInfo();
		}
	}

	/// <summary>
	/// 플레이어 정보
	/// </summary>
	public void ShowPlayerInfo()
	{
		CreatePlayerInfo();
		Root_grp[9].SetActive(true);
		if (ShopInvenMgr.Instance.IsActive)
		{
			ShopInvenMgr.Instance.CloseAll();

		}
		if (Root_grp[13].activeSelf) //챔피언십 상점
		{
			tournamentMgr.ViewTargetFish(false);
		}

		RechargeClose(0);//상점에 들어간후 플레이어 정보로 넘겼을때 상점 창이 그대로 떠있으면 안되니까^^;

		//status 정보.
		if (GetGameMain().CurrentScene == GameMain.SceneNum.Battle)
		{
			BattleUI.Instance().View_Grp.SetActive(false);
		}
	}

	/// <summary>
	/// Instantiates the panel only when none exists, then drops the loaded prefab reference.
	/// </summary>
	public void CreatePlayerInfo()
	{
		if (TempPlayerInfo_frefab2 == null)
		{
			PlayerInfo_frefab = AssetBundleMgr.LoadAsset<GameObject>("Assets/AB_Prefab/NrUI/", "12_playerInfo_Panel2");
			TempPlayerInfo_frefab2 = (GameObject)Instantiate(PlayerInfo_frefab);
			TempPlayerInfo_frefab2.transform.parent = PlayerInfoPoint.transform;
			TempPlayerInfo_frefab2.transform.localPosition = Vector3.zero;
			TempPlayerInfo_frefab2.transform.localRotation = Quaternion.identity;
			TempPlayerInfo_frefab2.transform.localScale = Vector3.one;
			
			PlayerInfo_frefab = null;
		}
	}

	/// <summary>
	/// Closes and destroys the panel and restores the battle view and the championship target fish.
	/// </summary>
	public void ClosePlayerInfo()
	{
		Root_grp[9].SetActive(false);
		if (TempPlayerInfo_frefab2 != null)
		{
			Destroy((GameObject)TempPlayerInfo_frefab2.gameObject);
		}
		TempPlayerInfo_frefab2 = null;
		if (GetGameMain().CurrentScene == GameMain.SceneNum.Battle)
		{
			BattleUI.Instance().View_Grp.SetActive(true);
		}

		if (Root_grp[13].activeSelf) //챔피언십 상점
		{
			tournamentMgr.ViewTargetFish(true);
		}
	}

	void DestoryPlayerInfo()
	{
		if (TempPlayerInfo_frefab2 != null)
		{
			Destroy((GameObject)TempPlayerInfo_frefab2.gameObject);
		}
		TempPlayerInfo_frefab2 = null;
	}

	public void OnClick_Trialpay(GameObject go)
	{
	}

	/// <summary>
	/// 트라이페이 보정받는곳
	/// </summary>
	public void SetMessageUnity(string msg)
	{
		int reward_bucks = int.Parse(msg);

		if (reward_bucks > 0)
		{
            popup_control.BaseBucksSync(reward_bucks);
			popup_control.ShowTrialPay_earned(reward_bucks);
		}
       
		AD_GameSoundOnOff(true);
	}

	/// <summary>
	/// Read by SendPurchaseEnd, which waits until this is false.
	/// </summary>
	bool mApplicationPause = false;
	/// <summary>
	/// On resume the energy count is synced with the server, except during a purchase or after one
	/// of the flagged external launches; the launch flags are then cleared. Going to the background
	/// pauses an active fight.
	/// </summary>
	void OnApplicationPause(bool pauseStatus)
	{
		Debug.Log("RF2UI_Control ----------------------> " + pauseStatus);

		if (pauseStatus == false)
		{
			if (bPayCkech == false && !GlobalData.Instance().bLaunchFacebook && !MonoSingleton<SocialMgr>.Instance.bLaunchGPGS && !GlobalData.Instance().bLaunchWebLink && !GlobalData.Instance().bLaunchPlayHeaven)
			{
				if (GameMain.Instance().CurrentScene != GameMain.SceneNum.Null)
					facebook_json.Energy_Sync();
			}

			GlobalData.Instance().bLaunchFacebook = false;
			MonoSingleton<SocialMgr>.Instance.bLaunchGPGS = false;
			GlobalData.Instance().bLaunchWebLink = false;
			GlobalData.Instance().bLaunchPlayHeaven = false;

		}
		else
		{
			PauseBattle();
		}
		mApplicationPause = pauseStatus;
	}

	// AD Callback Function implementation.
	public void AD_GameSoundOnOff(bool bSoundPlay)
	{
		SettingData pSettingData = SettingData.Instance();
		float fSoundVol = pSettingData.soundVolume;
		float fMusicVol = pSettingData.musicVolume;

		if (bSoundPlay == false)
		{
			tempSoundVolume = fSoundVol;

			pSettingData.soundVolume = fSoundVol = 0;
			pSettingData.musicVolume = fMusicVol = 0;
		}
		else
		{
			if (tempSoundVolume > 0.0f)
			{
				pSettingData.soundVolume = fSoundVol = tempSoundVolume;
				pSettingData.musicVolume = fMusicVol = tempSoundVolume;
			}
		}

		SoundManager.Instance().SetVolume(fSoundVol);
		NGUITools.soundVolume = fSoundVol;

		AudioSource[] audios = (AudioSource[])FindObjectsOfType(typeof(AudioSource));

		for (int i = 0, imax = audios.Length; i < imax; ++i)
		{
			if (audios[i].GetComponent<AudioSource>().clip != null)
				if (audios[i].clip.name.Contains("BGM"))
				{
					audios[i].volume = fMusicVol;

					if (audios[i].clip.name.Contains("BGM_2") == true){
						continue;
					}

					if(!audios[i].isPlaying)
						audios[i].Play();
				}
		}
	}

	float tempSoundVolume = 0.0f;

	/// <summary>
	/// Indices 0 to 2 map to 1000700 + idx and 3 to 4 map to 1003000 + (idx − 3); anything else
	/// gives 0.
	/// </summary>
	public int GetPrepareItemNindex(int idx)
	{
		int nindex = 0;
		if (idx < 3)	nindex = 1000700 + idx;
		else if (idx < 5)	nindex = 1003000 + (idx - 3);

		return nindex;
	}

	/// <summary>
	/// The first three prepare items use consumable slots 0 to 2. Indices 3 and 4 use the player's
	/// quick item prices for 417 and 418, and others cost 0.
	/// </summary>
	public int GetPrepareItemBucks(int idx)
	{
		int pindex = 0;

		if (idx < 3)	pindex = Consumables_bucks[idx];
		else if (idx == 3)	pindex = (int)Player.Instance().QuickItemPrice417;
		else if (idx == 4)	pindex = (int)Player.Instance().QuickItemPrice418;

		return pindex;
	}

	public int Get_Consumables_ID(int idx)
	{
		return Consumalbes_id[Get_Consumables_Index(idx)];
	}

	/// <summary>
	/// Finds the slot whose display position equals idx + 1. The last match wins, and no match
	/// returns slot 0.
	/// </summary>
	public int Get_Consumables_Index(int idx)
	{
		int Pre_index = 0;

		for (int i = 0; i < Consumables_orderIndex.Length; i++)
		{
			if (Consumables_orderIndex[i] == idx + 1)
			{
				Pre_index = i;
			}
		}

		return Pre_index;
	}

	public string Get_Consumables_Info(int idx)
	{
		string Pre_info = m_UI_SystemFont.GetConsumInfo(idx);

		return Pre_info;
	}

	//장비 100% 복구
	public int[] GetRodRepairCost(RodData rd)
	{
		int[] retResult = new int[2];
		int cost = 0;//bucks
		int energy = 0;

		if (rd.CurMaxDuration != rd.CurDuration)
		{
			cost = Mathf.CeilToInt((((float)rd.repairMaxPrice *
							(Mathf.CeilToInt(rd.CurMaxDuration-rd.CurDuration) / (float)rd.CurMaxDuration))));
			energy = Mathf.CeilToInt((float)cost / 100);
		}

		retResult[0] = cost;
		retResult[1] = energy;

		return retResult;
	}

	/// <summary>
	/// Same formula as GetRodRepairCost, applied to the line.
	/// </summary>
	public int[] GetLineRepairCost(LineData lid)
	{
		int[] retResult = new int[2];
		int cost = 0;//bucks
		int energy = 0;

		if (lid.CurMaxDuration != lid.CurDuration)
		{
			cost =Mathf.CeilToInt((float)lid.repairMaxPrice *
							 (Mathf.CeilToInt(lid.CurMaxDuration - lid.CurDuration) /  (float)lid.CurMaxDuration));
			energy = Mathf.CeilToInt((float)cost / 100);
		}

		retResult[0] = cost;
		retResult[1] = energy;

		return retResult;
	}

	//투혼게이지
	public void ShowSetTheHookGague()	//피버(최초) => 미끼 => 낚시대
	{
		Root_grp[1].SetActive(true);

		TensionGague_grp.FeverGauge.SetValue(GetPlayer().SetTheHookBarValue);

		if (GetPlayer().SetTheHookBarValue >= 1)
		{
			BattleUI.Instance().transform.parent.Find("UI Root_prefab_Reel").Find("SetTheHook_Slider").gameObject.SetActive(true);

			BattleUI.Instance().transform.parent.Find("UI Root_prefab_Reel").Find("SetTheHook_Slider").gameObject.GetComponent<BattleSliderEvent>().ShowSetTheHookBtn(false);

			if (TensionGague_grp.FeverGaugeFullGrp._OverLight_Sprite.gameObject.activeSelf == false)
			{
				TensionGague_grp.FeverGaugeFullGrp._OverLight_Sprite.gameObject.SetActive(true);
				TensionGague_grp.FeverGaugeFullGrp._OverLight_Sprite.ResetToBeginning();
				TensionGague_grp.FeverGaugeFullGrp._OverLight_Sprite.PlayForward();
			}
		}
	}

	public void ShowOffSetTheHookSlider()
	{
		if (BattleUI.Instance().transform.parent.Find("UI Root_prefab_Reel").Find("SetTheHook_Slider").gameObject.activeSelf)
		{
			BattleUI.Instance().transform.parent.Find("UI Root_prefab_Reel").Find("SetTheHook_Slider").gameObject.SetActive(false);
		}

		TensionGague_grp.FeverGaugeFullGrp._OverLight_Sprite.gameObject.SetActive(false);
	}

	public void FinishFeverDrag()
	{
		BattleUI.Instance().transform.parent.Find("UI Root_prefab_Reel").Find("SetTheHook_Slider").gameObject.GetComponent<BattleSliderEvent>().FinishDrag();
	}

	//플레이어 텐션턴제어
	public void ShakeTensionBar(float v, float beforeV, bool isMakeSetTheHook)
	{
		float value = v;
		float gaugeBarSize = 60f;	///<--fixed
		float deltaVal;

		Vector3 targetPos = new Vector3(0, (-1 * gaugeBarSize), 0);
		Vector3 originPos = Vector3.zero;

		Vector3 shakePos = TensionGague_grp.goMoveGauge.transform.localPosition;
		deltaVal = 0.0f;

		if (beforeV < v)
		{
			deltaVal = v - beforeV;

			TensionGague_grp.goMoveGauge.transform.localPosition = Vector3.Slerp(shakePos, targetPos, deltaVal);	///<--상승량
		}
		else
		{
			TensionGague_grp.goMoveGauge.transform.localPosition = Vector3.Slerp(shakePos, originPos, (beforeV - v));	///<--하강량
		}

		if (value > 0.7f)
		{
			TensionGague_grp.goShakeGauge.GetComponent<VFX_Shake>().SetShakeVal(value);
		}
		else
		{
			TensionGague_grp.goShakeGauge.GetComponent<VFX_Shake>().ResetShakeVal();
		}
	}

	public void ShowSwipeNew()
	{
		BattleUI.Instance().transform.parent.Find("UI Root_prefab_Reel").Find("AniText_Panel").Find("Swipe_v01").gameObject.SetActive(true);
		SoundManager.Instance().PlaySnd(SoundManager.eSoundIndex.Repair,false);
	}
	
	public void ShowSuccessNew()
	{
		BattleUI.Instance().transform.parent.Find("UI Root_prefab_Reel").Find("AniText_Panel").Find("Sucess_grp_new").gameObject.SetActive(true);
	}

	//투혼모드 진입
	public void ShowFever()
	{
		Root_grp[1].SetActive(false);
		GetPlayer().SetTheHookBarValue = 0f;
		TensionGague_grp.FeverGauge.SetValue(GetPlayer().SetTheHookBarValue);

		//이펙트 효과 숨김페
		TensionGague_grp.FeverGaugeFullGrp._OverLight_Sprite.gameObject.SetActive(false);

		BattleUI.Instance().transform.parent.Find("UI Root_prefab_Reel").Find("AniText_Panel").Find("SetTheHook_grp_new").gameObject.SetActive(true);
		BattleUI.Instance().transform.parent.Find("UI Root_prefab_Reel").Find("Reel_Panel").gameObject.GetComponent<VFX_ReelFlickAction>().SetFlickVagentte(true);

		if (GetPlayer().UseLuckyItem == true)
		{
			GetPlayer().RemoveItemFromID(410, 1);
		}

		FlickActionManager.Instance().SetFlickActionNew();

		TensionGague_grp.QuickItemSlot.StartSetTheHook();
	}

	//투혼종료시 플릭 동작
	public void ShowFlickAction()
	{
		BattleUI.Instance().transform.parent.Find("UI Root_prefab_Reel").Find("Reel_Panel").gameObject.GetComponent<VFX_ReelFlickAction>().SetFlick(true);
		Root_grp[2].transform.Find("Anchor_T").Find("Meter_pos").gameObject.GetComponent<VFX_MeterFlickAction>()._isFlick = true;

		FlickActionManager.Instance().FlickActionStart();
		FlickActionManager.Instance().bFlickAction_Before = false;
	}

	/// <summary>
	/// Ends flicking, shows the set-the-hook gauge again and resets the flick manager.
	/// </summary>
	public void ShowOFF_FlickAction()
	{
		BattleUI.Instance().transform.parent.Find("UI Root_prefab_Reel").Find("Reel_Panel").gameObject.GetComponent<VFX_ReelFlickAction>().SetFlickVagentte(false);

		BattleUI.Instance().transform.parent.Find("UI Root_prefab_Reel").Find("Reel_Panel").gameObject.GetComponent<VFX_ReelFlickAction>().SetFlick(false);
		Root_grp[2].transform.Find("Anchor_T").Find("Meter_pos").gameObject.GetComponent<VFX_MeterFlickAction>()._isFlickEnd = true;
		Root_grp[1].SetActive(true);
		FlickActionManager.Instance().FlickActionReset();
	}
	
	public void InitMeterFlickAction()
	{
		BattleUI.Instance().transform.parent.Find("UI Root_prefab_Reel").Find("Reel_Panel").gameObject.GetComponent<VFX_ReelFlickAction>().InitReelFlickAction();
		Root_grp[2].transform.Find("Anchor_T").Find("Meter_pos").gameObject.GetComponent<VFX_MeterFlickAction>().InitMeter();
	}


	public void ShowUpUI(bool isActive)
	{
		// 필드화면으로 진입시 필드화면 스킨이 다시 적용되지 않는 문제 수정
		if (Root_grp[0].activeSelf == isActive)
		{
			return;
		}
		//상단 메뉴 처리
		Root_grp[0].SetActive(isActive);
	}

	public void ShowFriendPointPopup()
	{
		firend_Manager.Friend_Panel_Popup[0].SetActive(true);
		if (GetGameMain().CurrentScene == GameMain.SceneNum.Battle)
		{
			BattleUI.Instance().View_Grp.SetActive(false);
		}
	}

	/// <summary>
	/// HHmmss divided by 100 gives HHmm, so 18:05:30 becomes 1805. The start time is inclusive and
	/// the end exclusive, so tStTime and tEndTime must use HHmm.
	/// </summary>
	public bool GetIsMyContestTime()
	{
		//현재 시간을 추출한다.
		string nowTimeStr = DateTime.Now.ToString("HHmmss");
		
		//시간기록
		int nowTimeInt = int.Parse(nowTimeStr) / 100;

		//현재시간과 비교하여 챔스가 오픈된 시간인지 확인한다.
		if (nowTimeInt >= mTournamentDataMgr.CurrentTournament.tStTime && nowTimeInt < mTournamentDataMgr.CurrentTournament.tEndTime)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// succ 1 stores the energy values from the server and enters battle; 2 shows popup 96; other
	/// codes do nothing.
	/// </summary>
	public void EnterTournament(int succ, int getEnergy, int myEnergy)
	{
		if (succ == 1)
		{
			m_iGetEnergyTournament = getEnergy;
			m_iMyEnergyTournament = myEnergy;
			ChangeSelectMapToBattleMap_030();
		}
		else if (succ == 2)
		{
			instance().popup_control.ShowGeneralPopup(96, RF2UI_Popup_Control.PopupType.PB_OK);
		}
	}

	#region #firstGuide_190 Offerwall Guide#

	public void OnClick_FreeBucks(GameObject go)
	{
		go.SetActive(false);
		MonoSingleton<Analytics.AdManager>.Instance.ShowAd(0);
	}
	#endregion #firstGuide_190 Offerwall Guide#

	/// <summary>
	/// 퀘스트 메인프레임 처리부분...
	/// </summary>
	bool m_bResultBtunMoveDone = false;
	public void EndCheckMainQuest()
	{
		if (m_bResultBtunMoveDone)
		{
			BattleResult_grp.BlockCollider.SetActive(false);
		}

		mainQuest_Mamanger.IsCheckDone = true;
		BattleResult_grp.iTween_Result_fish.SetBtnMove();
	}

	/// <summary>
	/// Outside quest battles the block lifts here immediately; in quest battles only once the quest
	/// check is done. Tutorial steps 1 and 2 advance.
	/// </summary>
	public void EndResultButtonMove()
	{
		if (m_bIsBattleQuest)
		{
			if (mainQuest_Mamanger.IsCheckDone)
			{
				BattleResult_grp.BlockCollider.SetActive(false);
			}
		}
		else
		{
			BattleResult_grp.BlockCollider.SetActive(false);
		}

		m_bResultBtunMoveDone = true;

		//튜토리얼
		if (TutorialMgr.Instance().IsPlayingTutorial(1) || TutorialMgr.Instance().IsPlayingTutorial(2))
			TutorialMgr.Instance().NextStep();
	}

	/// <summary>
	/// 리플레이 낚시
	/// </summary>
	public void OnClick_Replay()
	{
	}

	public void OnClickReplayShow() //thumbnail show
	{
	}

	public void OnClickReplayShare()
	{
	}

	public void OnClickReplayOff(GameObject go)
	{
	}
	#region 로그 남기기
	public void SendLogItemMgr(string tag, int equipID, int bucks_type)
	{
	}

	public void SendLogQuestComplete(string tag, int qID)
	{
		MonoSingleton<Analytics.Adbrix>.Instance.AdbrixRetention(tag, "" + qID);
	}
	#endregion

	public void ShowBalttleQuickItem(int kind)
	{
	}

	/// <summary>
	/// Usable with a stocked item 418 or enough bucks for its price; with no stock, the price is
	/// taken from bucks. The bar value is saved first so RestoreSetTheHook can put it back after
	/// ShowFever empties it.
	/// </summary>
	public void UseQuickSetTheHook()
	{
		Player player = GetPlayer();
		// 아이템이 없는 경우를 체크 
		int bucks = (int)player.Bucks;

		if (player.QuickItemCount418 <= 0 && bucks < player.QuickItemPrice418)
		{
			//아이템 부족
			return;
		}

		BattleUI.Instance().transform.parent.Find("UI Root_prefab_Reel").Find("SetTheHook_Slider").gameObject.SetActive(false);
		BattleUI.Instance().transform.parent.Find("UI Root_prefab_Reel").Find("SetTheHook_Slider").gameObject.GetComponent<BattleSliderEvent>().ShowOFFSetTheHook();

		GetPlayer().SavedSetTheHookBarValue = GetPlayer().SetTheHookBarValue;

		ShowFever();

		if (player.QuickItemCount418 <= 0)
		{
			player.Bucks -= player.QuickItemPrice418;
		}
		player.RemoveItemFromID(418, 1);

		facebook_json.BattleLogUseCombo();

		Player.Instance().PowerUpDistanceKeepTime = 1.0f;
		TensionGague_grp.QuickItemSlot.UseHookItem();
	}

	/// <summary>
	/// Puts back a positive saved bar value and clears the saved copy. It then redraws the gauge
	/// and ends the quick-slot fever state.
	/// </summary>
	public void RestoreSetTheHook()
	{
		float value = Player.Instance().SavedSetTheHookBarValue;

		if (value > 0)
		{
			Player.Instance().SetTheHookBarValue = Player.Instance().SavedSetTheHookBarValue;
			Player.Instance().SavedSetTheHookBarValue = 0;
		}
		ShowSetTheHookGague();
		TensionGague_grp.QuickItemSlot.EndSetTheHook();
	}

	/// <summary>
	/// Same payment rule as the hook item, using item 417. It grants temporary power of 180 and
	/// keeps the power-up distance bonus for 2.
	/// </summary>
	public void UseTempPower()
	{
		//파워업 아이템
		// As with the hook item: nothing happens when neither an item nor enough bucks is there.
		if (GetPlayer().QuickItemCount417 <= 0 && GetPlayer().Bucks < GetPlayer().QuickItemPrice417)
		{
			return;
		}
		if (GetPlayer().QuickItemCount417 <= 0)
		{
			GetPlayer().Bucks -= GetPlayer().QuickItemPrice417;
		}
		GetPlayer().RemoveItemFromID(417, 1);
		GetPlayer().TempPowerUpStr = 180;

		float SetTheHookDistance = 0.0f;

		SetTheHookDistance = 1.0f;

		facebook_json.BattleLogUsePowerup();

		Player.Instance().PowerUpDistanceKeepTime = 1 + SetTheHookDistance;
		TensionGague_grp.QuickItemSlot.UsePowerItem();
	}

	public void OnClickBattleQuickSlot(GameObject go)
	{
		switch (go.name)
		{
			case "102_Hook_btn":
				UseQuickSetTheHook();
				break;

			case "102_Power_btn":
				UseTempPower();
				break;

		}
	}

	//Buff 아이컨 배치 함수
	public void SetBuffIcon(int kind, bool isOn)
	{
		bool isBattle = false;
		if (StateManager.Instance() != null && StateManager.Instance().gameState == eState.state_Null)
		{
			isBattle = true;
		}
		float yValue = 417;
		if (isBattle)
		{
			yValue = 530;
		}
		for (int i = 0; i < BuffIconView_Grp.Length; i++)
		{
			Vector3 temp = BuffIconView_Grp[i].transform.localPosition;
			temp.y = yValue;
			BuffIconView_Grp[i].transform.localPosition = temp;
			BuffIconView_Grp[i].GetComponent<UnityEngine.Collider>().enabled = isBattle;
		}
		BuffIconIdleBg.SetActive(isBattle && !instance().NoUIBattle);


		if (isOn == true)
		{
			if (kind == -1 || kind == 0)	//코인
			{
				ItemData tempMsicData = Player.Instance().Inventory.GetItemDataFromID(409); //코인 묶음
				BuffIconView_Grp[0].SetCount(tempMsicData.Quantity);
				// When the stock has run out the persistent use flag is cleared, but the icon
				// still shows for this call.
				if (GetPlayer().UsePeromon || GetPlayer().UseOnePeromon)
				{
					if (tempMsicData.Quantity == 0)
					{
						GetPlayer().UsePeromon = false;
					}
					BuffIconView_Grp[0].Show(true, isBattle);
				}
				else
				{
					BuffIconView_Grp[0].Show(false, isBattle);
				}
			}
			if (kind == -1 || kind == 1)	//행운
			{
				ItemData mLuckyData = Player.Instance().Inventory.GetItemDataFromID(410); //행운
				BuffIconView_Grp[1].SetCount(mLuckyData.Quantity);
				if (GetPlayer().UseLuckyItem || GetPlayer().UseOneLuckyItem)
				{
					if (mLuckyData.Quantity == 0)
					{
						GetPlayer().UseLuckyItem = false;
					}
					BuffIconView_Grp[1].Show(true, isBattle);
				}
				else
				{
					BuffIconView_Grp[1].Show(false, isBattle);
				}
			}
			if (kind == -1 || kind == 2)	//릴
			{
				ItemData aniItemData = Player.Instance().Inventory.GetItemDataFromID(408); //낚시대 회전 강화 애니
                BuffIconView_Grp[2].SetCount(aniItemData.Quantity);
				if (Player.Instance().UseReelItem == true)
				{
					if (aniItemData != null)
					{
						if (aniItemData.Quantity > 0)
						{
							BuffIconView_Grp[2].Show(true, isBattle);
						}
						else
						{
							BuffIconView_Grp[2].Show(false, isBattle);
						}
					}
				}
				else
				{
					BuffIconView_Grp[2].Show(false, isBattle);
				}
			}
		}
		else if (kind == -1)
		{
			BuffIconView_Grp[0].Show(false, isBattle);
			BuffIconView_Grp[1].Show(false, isBattle);
			BuffIconView_Grp[2].Show(false, isBattle);
		}
		else
		{	
			BuffIconView_Grp[kind].Show(false, isBattle);
		}
	}

	// 장비 구매 완료되었을 경우 처리(코인 또는 부덕)
	// Inven.cs 에서 호출됨
	#region 장비구입
	public void BuyRod(RodData rd, int rodIndex)
	{
		bool bBuyRodBucks = ShopInvenMgr.Instance.IsBucksBuyRod((int)rd.id);

		if (bBuyRodBucks == true)//true : 부덕, false : Coin
		{
			if (Player.Instance().Change_Bucks(-(int)rd.bucks))
			{
				popup_control.SetRodPurchaseValue(rd, (int)rd.bucks, rodIndex);
				popup_control.ClickEquipmentButton((1000000 + (int)rd.id));
			}
			else
			{
				popup_control.ShowGeneralPopup(4, RF2UI_Popup_Control.PopupType.PB_YESNO);
			}
		}
		else
		{
			if (Player.Instance().Change_Coins_Check(-(int)rd.coins))
			{
				popup_control.SetRodPurchaseValue_Coin(rd, (int)rd.coins, rodIndex);
				popup_control.ClickEquipmentButton((int)rd.id);
			}
			else
			{
				popup_control.ShowGeneralPopup(27, RF2UI_Popup_Control.PopupType.PB_YESNO);
			}
		}
	}

	/// <summary>
	/// Same rules as BuyRod, applied to lines.
	/// </summary>
	public void BuyLine(LineData lineData, int lineIndex)
	{
		bool bBuyLineBucks = ShopInvenMgr.Instance.IsBucksBuyLine((int)lineData.id);

		if (bBuyLineBucks == true)
		{
			if (Player.Instance().Change_Bucks(-(int)lineData.bucks))
			{
				popup_control.SetLinePurchaseValue(lineData, (int)lineData.bucks, lineIndex);
				
				popup_control.ClickEquipmentButton((1000000 + (int)lineData.id));
			}
			else
			{
				popup_control.ShowGeneralPopup(4, RF2UI_Popup_Control.PopupType.PB_YESNO);
			}
		}
		else
		{
			if (Player.Instance().Change_Coins_Check(-(int)lineData.coins))
			{
				popup_control.SetLinePurchaseValue_Coin(lineData, (int)lineData.coins, lineIndex);
				
				popup_control.ClickEquipmentButton((int)lineData.id);
			}
			else
			{
				popup_control.ShowGeneralPopup(27, RF2UI_Popup_Control.PopupType.PB_YESNO);
			}
		}
	}

	/// <summary>
	/// Same rules as BuyRod, applied to lures.
	/// </summary>
	public void BuyLure(LureData lureData, int lureIndex)
	{
		bool bBuyLureBucks = ShopInvenMgr.Instance.IsBucksBuyLure((int)lureData.id);

		if (bBuyLureBucks == true)
		{
			if (Player.Instance().Change_Bucks(-(int)lureData.bucks))
			{
				popup_control.SetLurePurchaseValue(lureData, (int)lureData.bucks, lureIndex);
				
				popup_control.ClickEquipmentButton((1000000 + (int)lureData.id));
			}
			else
			{
				popup_control.ShowGeneralPopup(4, RF2UI_Popup_Control.PopupType.PB_YESNO);
			}
		}
		else
		{
			if (Player.Instance().Change_Coins_Check(-(int)lureData.coins))
			{
				popup_control.SetLurePurchaseValue_Coin(lureData, (int)lureData.coins, lureIndex);
				
				popup_control.ClickEquipmentButton((int)lureData.id);
			}
			else
			{
				popup_control.ShowGeneralPopup(27, RF2UI_Popup_Control.PopupType.PB_YESNO);
			}
		}
	}

	/// <summary>
	/// Reels cost bucks only and confirm with code 1000400 plus the reel index.
	/// </summary>
	public void BuyReel(ReelData rld, int reelIndex)
	{
		if (Player.Instance().Change_Bucks(-((int)rld.bucks)))
		{
			popup_control.SetReelPurchaseValue((int)rld.bucks, reelIndex);
			popup_control.ClickEquipmentButton((1000400 + reelIndex));
		}
		else
		{
			popup_control.ShowGeneralPopup(4, RF2UI_Popup_Control.PopupType.PB_YESNO);
		}
	}

	// 항상 부덕으로만 구매
	public void BuyPackage(int packageIndex)
	{
		int bucks = ShopInvenMgr.Instance.packageList[packageIndex].bucks;
		if (Player.Instance().Change_Bucks(-(int)bucks))
		{
			popup_control.SetTackleBoxPurchaseValue((1000500 + packageIndex), (int)bucks);
			popup_control.ClickEquipmentButton(1000500 + packageIndex);
		}
		else
		{
			popup_control.ShowGeneralPopup(4, RF2UI_Popup_Control.PopupType.PB_YESNO);
		}
	}

	/// <summary>
	/// Stores the product on RechargePurchase. The editor fills fixed test receipt fields and sends
	/// completion straight away. A device sets the index to productID − 1 (product 3 becomes index
	/// 2) and arms the request state for CheckPurchase.
	/// </summary>
	public void BuyBucks(int productID, int tabID, int price, string pName)
	{
		RechargePurchase.Instance.miBuyProductID = productID;
		RechargePurchase.Instance.miBuyTabID = tabID;
		RechargePurchase.Instance.miBuyPrice = price;
		RechargePurchase.Instance.msBuyName = pName;

		if (Application.isEditor)
		{
			RechargePurchase.Instance.msBuyChargeCode = "n9n9_100bucks";
			RechargePurchase.Instance.msBuyReceiptdata = "{\"orderId\":\"GPA.0000-0000-0000-00000\",\"packageName\":\"kr.co.galnora.StoryOfSea\",\"productId\":\"n9n9_100bucks\",\"purchaseTime\":1443061706308,\"purchaseState\":0,\"purchaseToken\":\"PURCHASE_TOKEN_PLACEHOLDER\"}";
			RechargePurchase.Instance.Signdata = "7Bp30Q6AfcbB0HH8wu0IBM1pSEFtTRlkKWA44Kc2EdH0MJdTODirenrLbrjYV7WSMBWzpEv/9yvrjFruQquqfucjuKQvfivhcKu35gR7kG83G3uYaVXP7N2kNBl69lKCbXpkkrWFTE9XbAVLG1yRMEt/E106OGxEMAaMps7z9urDvE+9dUmGPo2uWd0fiCMJ9Rt07XiRHrPi+e1i0Yl2yGGmT6fqbQBdD76Vhn52O9HmEGt1b9DdU4ZzQTjS+RR+Iczw2lbSWwhb6Fzy9uaMcg543l+sH/DBp80IXWPQLclwZVHB8yCiSeyoiWChIMGqCe8s2Hc/GxnMl5jiuVl8iw==";

			facebook_json.SendBuyCompleteCashItem();
		}
		else
		{
			miSelectBuyIndex = productID - 1;
			mKindPopup = PURCHASE_REQUEST;
			bPayCkech = true;
		}
	}

	/// <summary>
	/// A missing membership entry returns quietly. Otherwise it uses the same editor and device
	/// split as BuyBucks.
	/// </summary>
	public void BuyMembership(int kind)
	{
		BucksShopData bd = RechargePurchase.Instance.GetMembershipData(kind);
		if (bd == null) return;

		RechargePurchase.Instance.miBuyProductID = bd.productID;
		RechargePurchase.Instance.miBuyTabID = bd.tabID;
		RechargePurchase.Instance.miBuyPrice = bd.payAmount;
		RechargePurchase.Instance.msBuyName = bd.productName;

		if (Application.isEditor)
		{
			RechargePurchase.Instance.msBuyChargeCode = "n9n9_100bucks";
			RechargePurchase.Instance.msBuyReceiptdata = "{\"orderId\":\"GPA.0000-0000-0000-00000\",\"packageName\":\"kr.co.galnora.StoryOfSea\",\"productId\":\"n9n9_100bucks\",\"purchaseTime\":1443061706308,\"purchaseState\":0,\"purchaseToken\":\"PURCHASE_TOKEN_PLACEHOLDER\"}";
			RechargePurchase.Instance.Signdata = "7Bp30Q6AfcbB0HH8wu0IBM1pSEFtTRlkKWA44Kc2EdH0MJdTODirenrLbrjYV7WSMBWzpEv/9yvrjFruQquqfucjuKQvfivhcKu35gR7kG83G3uYaVXP7N2kNBl69lKCbXpkkrWFTE9XbAVLG1yRMEt/E106OGxEMAaMps7z9urDvE+9dUmGPo2uWd0fiCMJ9Rt07XiRHrPi+e1i0Yl2yGGmT6fqbQBdD76Vhn52O9HmEGt1b9DdU4ZzQTjS+RR+Iczw2lbSWwhb6Fzy9uaMcg543l+sH/DBp80IXWPQLclwZVHB8yCiSeyoiWChIMGqCe8s2Hc/GxnMl5jiuVl8iw==";

			facebook_json.SendBuyCompleteCashItem();
		}
		else
		{
			miSelectBuyIndex = RechargePurchase.Instance.miBuyProductID - 1;
			mKindPopup = PURCHASE_REQUEST;
			bPayCkech = true;
		}
	}

	#endregion 장비구입

	/// <summary>
	/// 도전장 받았을때 알림뜨게 하기
	/// </summary>
	public void SetTournamentAlram()
	{
		int _isAlram = PlayerPrefs.GetInt("ARSTATE", 1);

		if (_isAlram == 0 || instance().mainQuest_Mamanger.lastQuestID < 1010)
		{
			//알람이 꺼져있으면 리턴 캔슬하고
			CancelTournamentAlram();
			return;
		}

		//현재 시간을 추출한다.
		string nowTimeStr = DateTime.Now.ToString("HHmmss");
		int nowTimeInt = int.Parse(nowTimeStr);

		int hour = nowTimeInt / 10000;
		int min = (nowTimeInt % 10000) / 100;
		int sec = (nowTimeInt % 100);

		TimeSpan timeSpan = new TimeSpan(hour, min, sec);
		int stTimeInt = 0;
		if (hour >= 20)
		{
			stTimeInt = 0;
		}
		else if (hour >= 18)
		{
			stTimeInt = 20;
		}
		else if (hour >= 12)
		{
			stTimeInt = 18;
		}
		else if (hour >= 0)
		{
			stTimeInt = 12;
		}

		TimeSpan timeSpan2 = new TimeSpan(stTimeInt, 0, 0);

		TimeSpan timeSpan3 = timeSpan2 - timeSpan;
		long timeInSecond = (long)timeSpan3.TotalSeconds;

		//값이 음수면 하루를 더한다
		if (timeInSecond < 0)
		{
			timeInSecond = timeInSecond + (24 * 60 * 60);
		}

		//챔스시간이 없으면 알람 캔슬함
		if (stTimeInt == 0)
		{
			Support.cancelAlarm(2);
			return;
		}

		Support.setAlarm(2, (int)timeInSecond, m_SourceTextData.GetTournamentAlarmMsg());
	}

	public void CancelTournamentAlram()
	{
		Support.cancelAlarm(2);
	}

	/// <summary>
	/// 뽑기 상자 알림세팅(세팅 필요)
	/// </summary>
	public void SetGotchaAlram()
	{
		//알람이 꺼져있으면 리턴 캔슬하고
		CancelGotchaAlram();
	}

	public void CancelGotchaAlram()
	{
		Support.cancelAlarm(1);
	}
    
    /// <summary>
    /// Closes the album and picks the map as a non-quest battle, blocking the button checks. In
    /// battle the battle scene reloads with the new map; otherwise the normal go-fishing path runs.
    /// </summary>
    public void goDailyAlbumMap(int mapID)
    {
		DailyAlbum.Instance.ClosePanel();
		selectMapControl.SetStage(mapID);
		m_bIsTournament = false;						//퀘스트 일때만 true
		m_bIsBattleQuest = false;						//퀘스트 일때만 true
		m_bBlockCheck = true;								//quest pause!

		if (GameMain.Instance().CurrentScene == GameMain.SceneNum.Battle)
		{
			GameMain.Instance().IsChagneBattleMap = true;
			GameMain.Instance().ChangeScene(GameMain.SceneNum.Battle);
		}
		else
		{
			OnClickGoFishing();
		}
    }

	/// <summary>
	/// Mega packs use index 8 and special packs 7. In the editor both therefore send the
	/// special-package completion.
	/// </summary>
	public void BuySpecialPackage(int pIndex, int price, bool bMegaPack)
	{
		RechargePurchase.Instance.miBuyProductID = pIndex;
		RechargePurchase.Instance.miBuyPrice = price;
		if (bMegaPack)
		{
			RechargePurchase.Instance.msBuyName = "mega_package";
			RechargePurchase.Instance.mBuyPackageType = PACKAGE_TYPE.PACK_GEAR_110000;
		}
		else
		{
			RechargePurchase.Instance.mBuyPackageType = PACKAGE_TYPE.PACK_GEAR_33000;
			RechargePurchase.Instance.msBuyName = "special_package";
		}
		
		if (Application.isEditor)
		{
			if (bMegaPack) miSelectBuyIndex = 8;
			else miSelectBuyIndex = 7;

			RechargePurchase.Instance.msBuyChargeCode = "n9n9_specialpack";
			RechargePurchase.Instance.msBuyReceiptdata = "ewoJInNpZ25hdHVyZSIgPSAiQWtkNS9iWkUrcmRSRlh2UzUvNjJWa2hXQytXZ2ZEdWJRSWhJTjl4UW93TWlnNlRLcS9VeXZMM1hDYTE4czJ6RXFrRE8rckJ4Z0tjMlk5Zis5R0RLWDJyajZhVVg3b0ZGcE5SVGxRcTI3dTZsY05TeVNSRVVxa2dkVndXYnJYYWJJSDRxd24xWEswaVg2Vys0cWxHbmwraUU4ejF2bVZVM2R5WEkyQ3F5YXRrc0FBQURWekNDQTFNd2dnSTdvQU1DQVFJQ0NCdXA0K1BBaG0vTE1BMEdDU3FHU0liM0RRRUJCUVVBTUg4eEN6QUpCZ05WQkFZVEFsVlRNUk13RVFZRFZRUUtEQXBCY0hCc1pTQkpibU11TVNZd0pBWURWUVFMREIxQmNIQnNaU0JEWlhKMGFXWnBZMkYwYVc5dUlFRjFkR2h2Y21sMGVURXpNREVHQTFVRUF3d3FRWEJ3YkdVZ2FWUjFibVZ6SUZOMGIzSmxJRU5sY25ScFptbGpZWFJwYjI0Z1FYVjBhRzl5YVhSNU1CNFhEVEUwTURZd056QXdNREl5TVZvWERURTJNRFV4T0RFNE16RXpNRm93WkRFak1DRUdBMVVFQXd3YVVIVnlZMmhoYzJWU1pXTmxhWEIwUTJWeWRHbG1hV05oZEdVeEd6QVpCZ05WQkFzTUVrRndjR3hsSUdsVWRXNWxjeUJUZEc5eVpURVRNQkVHQTFVRUNnd0tRWEJ3YkdVZ1NXNWpMakVMTUFrR0ExVUVCaE1DVlZNd2daOHdEUVlKS29aSWh2Y05BUUVCQlFBRGdZMEFNSUdKQW9HQkFNbVRFdUxnamltTHdSSnh5MW9FZjBlc1VORFZFSWU2d0Rzbm5hbDE0aE5CdDF2MTk1WDZuOTNZTzdnaTNvclBTdXg5RDU1NFNrTXArU2F5Zzg0bFRjMzYyVXRtWUxwV25iMzRucXlHeDlLQlZUeTVPR1Y0bGpFMU93QytvVG5STStRTFJDbWVOeE1iUFpoUzQ3VCtlWnRERWhWQjl1c2szK0pNMkNvZ2Z3bzdBZ01CQUFHamNqQndNQjBHQTFVZERnUVdCQlNKYUVlTnVxOURmNlpmTjY4RmUrSTJ1MjJzc0RBTUJnTlZIUk1CQWY4RUFqQUFNQjhHQTFVZEl3UVlNQmFBRkRZZDZPS2RndElCR0xVeWF3N1hRd3VSV0VNNk1BNEdBMVVkRHdFQi93UUVBd0lIZ0RBUUJnb3Foa2lHOTJOa0JnVUJCQUlGQURBTkJna3Foa2lHOXcwQkFRVUZBQU9DQVFFQWVhSlYyVTUxcnhmY3FBQWU1QzIvZkVXOEtVbDRpTzRsTXV0YTdONlh6UDFwWkl6MU5ra0N0SUl3ZXlOajVVUllISytIalJLU1U5UkxndU5sMG5rZnhxT2JpTWNrd1J1ZEtTcTY5Tkluclp5Q0Q2NlI0Szc3bmI5bE1UQUJTU1lsc0t0OG9OdGxoZ1IvMWtqU1NSUWNIa3RzRGNTaVFHS01ka1NscDRBeVhmN3ZuSFBCZTR5Q3dZVjJQcFNOMDRrYm9pSjNwQmx4c0d3Vi9abEwyNk0ydWVZSEtZQ3VYaGRxRnd4VmdtNTJoM29lSk9PdC92WTRFY1FxN2VxSG02bTAzWjliN1BSellNMktHWEhEbU9Nazd2RHBlTVZsTERQU0dZejErVTNzRHhKemViU3BiYUptVDdpbXpVS2ZnZ0VZN3h4ZjRjemZIMHlqNXdOelNHVE92UT09IjsKCSJwdXJjaGFzZS1pbmZvIiA9ICJld29KSW05eWFXZHBibUZzTFhCMWNtTm9ZWE5sTFdSaGRHVXRjSE4wSWlBOUlDSXlNREUxTFRFeExURXhJREU1T2pBek9qTTFJRUZ0WlhKcFkyRXZURzl6WDBGdVoyVnNaWE1pT3dvSkluVnVhWEYxWlMxcFpHVnVkR2xtYVdWeUlpQTlJQ0k0TWpsa1pEazRPRGd4TURWaE5EazFNRFJtWmprd05qZGlNREprTURZd01HUTVZelkzT0daaUlqc0tDU0p2Y21sbmFXNWhiQzEwY21GdWMyRmpkR2x2YmkxcFpDSWdQU0FpTVRBd01EQXdNREUzT1RneE16TTVNQ0k3Q2draVluWnljeUlnUFNBaU1TNHdMakFpT3dvSkluUnlZVzV6WVdOMGFXOXVMV2xrSWlBOUlDSXhNREF3TURBd01UYzVPREV6TXprd0lqc0tDU0p4ZFdGdWRHbDBlU0lnUFNBaU1TSTdDZ2tpYjNKcFoybHVZV3d0Y0hWeVkyaGhjMlV0WkdGMFpTMXRjeUlnUFNBaU1UUTBOekk1TnpReE5UTTVPU0k3Q2draWRXNXBjWFZsTFhabGJtUnZjaTFwWkdWdWRHbG1hV1Z5SWlBOUlDSkRRVGsyUVVGQk1DMHpOMFl4TFRRNVFrVXRRVVJEUlMxRU5UUXpOMFZDTkVFd01qUWlPd29KSW5CeWIyUjFZM1F0YVdRaUlEMGdJbTQ1YmpsZmJXVnRZbVZ5YzJocGNEY2lPd29KSW1sMFpXMHRhV1FpSUQwZ0lqRXdOVFE1TVRJeU1EWWlPd29KSW1KcFpDSWdQU0FpYTNJdVkyOHVjMjltZEcxaGVDNVRkRzl5ZVU5bVUyVmhJanNLQ1NKd2RYSmphR0Z6WlMxa1lYUmxMVzF6SWlBOUlDSXhORFEzTWprM05ERTFNems1SWpzS0NTSndkWEpqYUdGelpTMWtZWFJsSWlBOUlDSXlNREUxTFRFeExURXlJREF6T2pBek9qTTFJRVYwWXk5SFRWUWlPd29KSW5CMWNtTm9ZWE5sTFdSaGRHVXRjSE4wSWlBOUlDSXlNREUxTFRFeExURXhJREU1T2pBek9qTTFJRUZ0WlhKcFkyRXZURzl6WDBGdVoyVnNaWE1pT3dvSkltOXlhV2RwYm1Gc0xYQjFjbU5vWVhObExXUmhkR1VpSUQwZ0lqSXdNVFV0TVRFdE1USWdNRE02TURNNk16VWdSWFJqTDBkTlZDSTdDbjA9IjsKCSJlbnZpcm9ubWVudCIgPSAiU2FuZGJveCI7CgkicG9kIiA9ICIxMDAiOwoJInNpZ25pbmctc3RhdHVzIiA9ICIwIjsKfQ==";
			RechargePurchase.Instance.Signdata = "TEST";

			if (miSelectBuyIndex < 6)
				facebook_json.SendBuyCompleteCashItem();
			else
				facebook_json.SendBuyCompleteSpecialPackage();
		}
		else
		{
			if (bMegaPack) miSelectBuyIndex = 8;
			else miSelectBuyIndex = 7;

			mKindPopup = PURCHASE_REQUEST;
			bPayCkech = true;
		}
	}

	/// <summary>
	/// Each known package type sets its name and index (7 to 10). An unlisted type keeps the
	/// previous miSelectBuyIndex.
	/// </summary>
	public void BuyPackageShop(int pIndex, int price, PACKAGE_TYPE packType)
	{
		RechargePurchase.Instance.miBuyProductID = pIndex;
		RechargePurchase.Instance.miBuyPrice = price;
		RechargePurchase.Instance.mBuyPackageType = packType;

		if (packType == PACKAGE_TYPE.PACK_GEAR_110000)
		{
			RechargePurchase.Instance.msBuyName = "mega_package"; miSelectBuyIndex = 8;
		}
		else if (packType == PACKAGE_TYPE.PACK_GEAR_33000)
		{
			RechargePurchase.Instance.msBuyName = "special_package"; miSelectBuyIndex = 7;
		}
		else if (packType == PACKAGE_TYPE.PACK_ITEM_11000)
		{
			RechargePurchase.Instance.msBuyName = "itemp_package_11000"; miSelectBuyIndex = 9;
		}
		else if (packType == PACKAGE_TYPE.PACK_ITEM_33000)
		{
			RechargePurchase.Instance.msBuyName = "itemp_package_33000"; miSelectBuyIndex = 10;
		}
		

		if (Application.isEditor)
		{
			RechargePurchase.Instance.msBuyChargeCode = "n9n9_specialpack";
			RechargePurchase.Instance.msBuyReceiptdata = "ewoJInNpZ25hdHVyZSIgPSAiQWtkNS9iWkUrcmRSRlh2UzUvNjJWa2hXQytXZ2ZEdWJRSWhJTjl4UW93TWlnNlRLcS9VeXZMM1hDYTE4czJ6RXFrRE8rckJ4Z0tjMlk5Zis5R0RLWDJyajZhVVg3b0ZGcE5SVGxRcTI3dTZsY05TeVNSRVVxa2dkVndXYnJYYWJJSDRxd24xWEswaVg2Vys0cWxHbmwraUU4ejF2bVZVM2R5WEkyQ3F5YXRrc0FBQURWekNDQTFNd2dnSTdvQU1DQVFJQ0NCdXA0K1BBaG0vTE1BMEdDU3FHU0liM0RRRUJCUVVBTUg4eEN6QUpCZ05WQkFZVEFsVlRNUk13RVFZRFZRUUtEQXBCY0hCc1pTQkpibU11TVNZd0pBWURWUVFMREIxQmNIQnNaU0JEWlhKMGFXWnBZMkYwYVc5dUlFRjFkR2h2Y21sMGVURXpNREVHQTFVRUF3d3FRWEJ3YkdVZ2FWUjFibVZ6SUZOMGIzSmxJRU5sY25ScFptbGpZWFJwYjI0Z1FYVjBhRzl5YVhSNU1CNFhEVEUwTURZd056QXdNREl5TVZvWERURTJNRFV4T0RFNE16RXpNRm93WkRFak1DRUdBMVVFQXd3YVVIVnlZMmhoYzJWU1pXTmxhWEIwUTJWeWRHbG1hV05oZEdVeEd6QVpCZ05WQkFzTUVrRndjR3hsSUdsVWRXNWxjeUJUZEc5eVpURVRNQkVHQTFVRUNnd0tRWEJ3YkdVZ1NXNWpMakVMTUFrR0ExVUVCaE1DVlZNd2daOHdEUVlKS29aSWh2Y05BUUVCQlFBRGdZMEFNSUdKQW9HQkFNbVRFdUxnamltTHdSSnh5MW9FZjBlc1VORFZFSWU2d0Rzbm5hbDE0aE5CdDF2MTk1WDZuOTNZTzdnaTNvclBTdXg5RDU1NFNrTXArU2F5Zzg0bFRjMzYyVXRtWUxwV25iMzRucXlHeDlLQlZUeTVPR1Y0bGpFMU93QytvVG5STStRTFJDbWVOeE1iUFpoUzQ3VCtlWnRERWhWQjl1c2szK0pNMkNvZ2Z3bzdBZ01CQUFHamNqQndNQjBHQTFVZERnUVdCQlNKYUVlTnVxOURmNlpmTjY4RmUrSTJ1MjJzc0RBTUJnTlZIUk1CQWY4RUFqQUFNQjhHQTFVZEl3UVlNQmFBRkRZZDZPS2RndElCR0xVeWF3N1hRd3VSV0VNNk1BNEdBMVVkRHdFQi93UUVBd0lIZ0RBUUJnb3Foa2lHOTJOa0JnVUJCQUlGQURBTkJna3Foa2lHOXcwQkFRVUZBQU9DQVFFQWVhSlYyVTUxcnhmY3FBQWU1QzIvZkVXOEtVbDRpTzRsTXV0YTdONlh6UDFwWkl6MU5ra0N0SUl3ZXlOajVVUllISytIalJLU1U5UkxndU5sMG5rZnhxT2JpTWNrd1J1ZEtTcTY5Tkluclp5Q0Q2NlI0Szc3bmI5bE1UQUJTU1lsc0t0OG9OdGxoZ1IvMWtqU1NSUWNIa3RzRGNTaVFHS01ka1NscDRBeVhmN3ZuSFBCZTR5Q3dZVjJQcFNOMDRrYm9pSjNwQmx4c0d3Vi9abEwyNk0ydWVZSEtZQ3VYaGRxRnd4VmdtNTJoM29lSk9PdC92WTRFY1FxN2VxSG02bTAzWjliN1BSellNMktHWEhEbU9Nazd2RHBlTVZsTERQU0dZejErVTNzRHhKemViU3BiYUptVDdpbXpVS2ZnZ0VZN3h4ZjRjemZIMHlqNXdOelNHVE92UT09IjsKCSJwdXJjaGFzZS1pbmZvIiA9ICJld29KSW05eWFXZHBibUZzTFhCMWNtTm9ZWE5sTFdSaGRHVXRjSE4wSWlBOUlDSXlNREUxTFRFeExURXhJREU1T2pBek9qTTFJRUZ0WlhKcFkyRXZURzl6WDBGdVoyVnNaWE1pT3dvSkluVnVhWEYxWlMxcFpHVnVkR2xtYVdWeUlpQTlJQ0k0TWpsa1pEazRPRGd4TURWaE5EazFNRFJtWmprd05qZGlNREprTURZd01HUTVZelkzT0daaUlqc0tDU0p2Y21sbmFXNWhiQzEwY21GdWMyRmpkR2x2YmkxcFpDSWdQU0FpTVRBd01EQXdNREUzT1RneE16TTVNQ0k3Q2draVluWnljeUlnUFNBaU1TNHdMakFpT3dvSkluUnlZVzV6WVdOMGFXOXVMV2xrSWlBOUlDSXhNREF3TURBd01UYzVPREV6TXprd0lqc0tDU0p4ZFdGdWRHbDBlU0lnUFNBaU1TSTdDZ2tpYjNKcFoybHVZV3d0Y0hWeVkyaGhjMlV0WkdGMFpTMXRjeUlnUFNBaU1UUTBOekk1TnpReE5UTTVPU0k3Q2draWRXNXBjWFZsTFhabGJtUnZjaTFwWkdWdWRHbG1hV1Z5SWlBOUlDSkRRVGsyUVVGQk1DMHpOMFl4TFRRNVFrVXRRVVJEUlMxRU5UUXpOMFZDTkVFd01qUWlPd29KSW5CeWIyUjFZM1F0YVdRaUlEMGdJbTQ1YmpsZmJXVnRZbVZ5YzJocGNEY2lPd29KSW1sMFpXMHRhV1FpSUQwZ0lqRXdOVFE1TVRJeU1EWWlPd29KSW1KcFpDSWdQU0FpYTNJdVkyOHVjMjltZEcxaGVDNVRkRzl5ZVU5bVUyVmhJanNLQ1NKd2RYSmphR0Z6WlMxa1lYUmxMVzF6SWlBOUlDSXhORFEzTWprM05ERTFNems1SWpzS0NTSndkWEpqYUdGelpTMWtZWFJsSWlBOUlDSXlNREUxTFRFeExURXlJREF6T2pBek9qTTFJRVYwWXk5SFRWUWlPd29KSW5CMWNtTm9ZWE5sTFdSaGRHVXRjSE4wSWlBOUlDSXlNREUxTFRFeExURXhJREU1T2pBek9qTTFJRUZ0WlhKcFkyRXZURzl6WDBGdVoyVnNaWE1pT3dvSkltOXlhV2RwYm1Gc0xYQjFjbU5vWVhObExXUmhkR1VpSUQwZ0lqSXdNVFV0TVRFdE1USWdNRE02TURNNk16VWdSWFJqTDBkTlZDSTdDbjA9IjsKCSJlbnZpcm9ubWVudCIgPSAiU2FuZGJveCI7CgkicG9kIiA9ICIxMDAiOwoJInNpZ25pbmctc3RhdHVzIiA9ICIwIjsKfQ==";
			RechargePurchase.Instance.Signdata = "TEST";

			if (miSelectBuyIndex < 6)
				facebook_json.SendBuyCompleteCashItem();
			else
				facebook_json.SendBuyCompleteSpecialPackage();
		}
		else
		{
			mKindPopup = PURCHASE_REQUEST;
			bPayCkech = true;
		}
	}

	/// <summary>
	/// Input is blocked during the async load. The gotcha root is parented under this object at
	/// unit scale.
	/// </summary>
	public void LoadGotcha()
	{
		BlockCollider(true);
		StartCoroutine(LoadingGotchaUI());
	}

	public IEnumerator LoadingGotchaUI()
	{
		ResourceRequest request = AssetBundleMgr.LoadResourceAsync("Assets/AB_Prefab/UI/", "UI Root_prefab_Gotcha_new");
		yield return request;
		GameObject gotcha = Instantiate(request.asset) as GameObject;
		gotcha.transform.parent = this.gameObject.transform;
		gotcha.transform.localScale = Vector3.one;
		gotcha.transform.localPosition = Vector3.zero;

		BlockCollider(false);
	}

	//메일 뽑기 결과
	public void LoadGotchaByMail(int gotchaNumber, GotchaResultInner pack)
	{
		StartCoroutine(LoadingGotchaByMail(gotchaNumber, pack));
	}

	public IEnumerator LoadingGotchaByMail(int gotchaNumber, GotchaResultInner pack)
	{
		instance().BlockCollider(true);

		ResourceRequest request = AssetBundleMgr.LoadResourceAsync("Assets/AB_Prefab/UI/", "UI Root_prefab_Gotcha_new");
		yield return request;
		GameObject gotcha = Instantiate(request.asset) as GameObject;
		gotcha.transform.parent = this.gameObject.transform;
		gotcha.transform.localScale = Vector3.one;
		gotcha.transform.localPosition = Vector3.zero;

		instance().BlockCollider(false);

		GotchaUI.Instance.OpenResultByMail(gotchaNumber, pack);
	}

	public void BlockCollider(bool isEnable)
	{
		blockPanel_NoReel.SetActive(isEnable);
	}

	/// <summary>
	/// Awake resets this flag to false.
	/// </summary>
	public bool bLoadingFadeOn = false;

	//확률로 special 패키지 on / off 체크
	public void ShowSpecialPack(bool bForceOpen, string fromWhere)
	{
		int iCheckRatio = (bForceOpen) ? 100 : 10;
		if ((int)WellRandom.Well512.Next(0, 100) < iCheckRatio)
		{
			SpecialPackageMgr.Instance().InitCheck();
			if (!SpecialPackageMgr.Instance().bIsCheck)
			{
				SpecialPackageMgr.Instance().CheckSpecialPackageList(fromWhere);
			}
		}
	}
	#region OFF_LINE

	/// <summary>
	/// Tutorials are never paused. Only the lure and fight states pause, and rival or time-attack
	/// UIs get the first chance to handle it.
	/// </summary>
	public void PauseBattle()
	{
		if (TutorialMgr.Instance().IsPlayingTutorial())
		{
			return;
		}
		
		if (GetGameMain().CurrentScene == GameMain.SceneNum.Battle && StateManager.Instance() != null)
		{
			if (TutorialMgr.Instance().IsPlayingTutorial())
			{
				return;
			}
			
			if (StateManager.Instance().gameState == eState.state_Lure || StateManager.Instance().gameState == eState.state_Battle)
			{
				if (BattleUI.Instance().rivalBattleUI.CheckBackKey())
				{
					return;
				}

				if (BattleUI.Instance().timeAttackBattleUI.CheckBackKey())
				{
					return;
				}

				BattleUI.Instance().BattleUI_PauseBTN();
				Root_Battle_Pause_Btn.SetActive(false);
			}
		}
	}
	#endregion
	/// <summary>
	/// Restores the scene's buttons after gotcha or aquarium. In battle it hides the top menu and
	/// lets BattleUI close its gotcha view.
	/// </summary>
	public void BackFromGotchaAqua()
	{
		if (GetGameMain().CurrentScene == GameMain.SceneNum.MapSelect)
			showMapSelectButton();
		else if (GetGameMain().CurrentScene == GameMain.SceneNum.Battle)
		{
			Root_grp[0].SetActive(false);
			showBattleMapButton();
			if (BattleUI.Instance() != null) BattleUI.Instance().CloseGotcha();
		}
	}

	#region 부정조작 신고
	/// <summary>
	/// 클라이언트상의 Cheat 감지
	/// </summary>
	public void DetectObscuredCheating()
	{
		facebook_json.SendCheatingMsg("DetectObscuredCheating");
	}

	public void DetectInjection()
	{
		facebook_json.SendCheatingMsg("DetectInjection");
	}

	public void DetectSpeedHack()
	{
		facebook_json.SendCheatingMsg("DetectSpeedHack");
	}

	public void DetectWallHack()
	{
		facebook_json.SendCheatingMsg("DetectWallHack");
	}
	#endregion

	public void GoCommunity()
	{
	}

	/// <summary>
	/// The share button is hidden before capture, so the screenshot taken at the end of the frame
	/// does not include it. Input stays blocked until sharing starts.
	/// </summary>
	public void shareBattleResult()
	{
		BlockCollider(true);
		BattleResult_grp.Btn_Share.gameObject.SetActive(false);
		MonoSingleton<Analytics.Adbrix>.Instance.AdbrixRetention("Click_Share");

		StartCoroutine(shareScreenShot());
	}

	/// <summary>
	/// Reads the whole screen as RGB24 and writes it to ShareImage.png in persistent data,
	/// replacing any earlier file. It frees the texture and hands the path to the native share
	/// call.
	/// </summary>
	IEnumerator shareScreenShot()
	{
		yield return new WaitForEndOfFrame();

		// Create a texture the size of the screen, RGB24 format
		string filePath = Application.persistentDataPath + "/ShareImage.png";
		Texture2D texture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
		texture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
		yield return 0;

		// Encode texture into PNG
		byte[] bytes = texture.EncodeToPNG();
		System.IO.File.WriteAllBytes(filePath, bytes);
		DestroyObject(texture);

		ShareAndroidImage(filePath);
		BlockCollider(false);
		BattleResult_grp.Btn_Share.gameObject.SetActive(GlobalData.Instance().ShareON == 1);
	}

	void ShareAndroidImage(string path)
	{
		BlockCollider(false);
		BattleResult_grp.Btn_Share.gameObject.SetActive(GlobalData.Instance().ShareON == 1);
		Support.SharePhoto(path);
	}

	public void OnClickBuyItem()
	{
		if (!buyItemWindow.gameObject.activeSelf)
		{
			buyItemWindow.ShowBuyItemWindow();
		}
	}

	public void GoGotchaFromStore()
	{
		RechargeClose(1);
		GotchaUI.OpenGotchaUI(true);
	}

	/// <summary>
	/// Hides the map-select buttons and menus during a fade.
	/// </summary>
	public void HideUIAtFade()
	{
		Root_grp[7].SetActive(false);
		Root_Menu_Bottom_SelectMap.SetActive(false);
		Root_Menu_Sub_SelectMap.SetActive(false);
	}

	//타임어텍 진입
	public void GoTimeAttack()
	{
		timeAttack_Manager.InitBattle();
		selectMapControl.SetStage(201);		
		ShowPrepare(300);
	}

	/// <summary>
	/// True only outside rival and time-attack battles; IsCheckBattleEquip and IsNormalBattle apply
	/// the same test.
	/// </summary>
	public bool IsDecreaseDur()
	{
		if (rival_Manager.IsRivalBattle == false && timeAttack_Manager.IsTimeAttackBattle == false)
		{
			return true;
		}
		return false;
	}

	public bool IsCheckBattleEquip()
	{
		if (rival_Manager.IsRivalBattle == false && timeAttack_Manager.IsTimeAttackBattle == false)
		{
			return true;
		}
		return false;
	}

	public bool IsNormalBattle()
	{
		if (rival_Manager.IsRivalBattle == false && timeAttack_Manager.IsTimeAttackBattle == false)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Stricter than IsNormalBattle: quest and tournament battles also count as not free.
	/// </summary>
	public bool IsFreeFishing()
	{
		if (m_bIsBattleQuest || rival_Manager.IsRivalBattle || timeAttack_Manager.IsTimeAttackBattle || m_bIsTournament)
		{
			return false;
		}
		return true;
	}

	public void ShakeTensionOnce()
	{
		TweenPosition tp = TensionGague_grp.goShakeGauge.GetComponent<TweenPosition>();
		tp.ResetToBeginning();
		tp.enabled = true;
		tp.PlayForward();
	}

	/// <summary>
	/// Kilogram-to-pound factor applied only in LBS mode, so 10 becomes 22.04623.
	/// </summary>
	public float GetWeightValue(float size)
	{
		float temp = size;
		if (SettingData.Instance().unitWeight == SettingData.Weight_UNIT.LBS)
		{
			temp = temp * 2.204623f;
		}
		return temp;
	}

	/// <summary>
	/// Metres to feet in FT mode, then floored, so 30 becomes 98.
	/// </summary>
	public int GetDistanceValue(float dis)
	{
		float temp = dis;
		if (SettingData.Instance().unitDistance == SettingData.Distance_UNIT.FT)
		{
			temp = temp * 3.28084f;
		}
		return Mathf.FloorToInt(temp);
	}

	public void ChangeUnit()
	{
		SettingData.Instance().ChangeUnit();

		RefreshSelectMap();
	}

	/// <summary>
	/// 무료벅스 오퍼월로 인식이 되는 버튼(RF2 강제 체크상태)
	/// </summary>
	public void ShowOfferwall()
	{
		int freeKind = PackageShopMgr.Instance.FreeStatus;

		string lastOffName = EncryptedPlayerPrefs.GetString("Last_Offerwall", "None");
		int offIndex = 0;

		if (freeKind == 1)
		{
			switch (lastOffName)
			{
				case "AdPopcorn":
					offIndex = 2;
					break;
				case "TapJoy":
					offIndex = 1;
					break;
				default:
					if (GlobalData.AppLanguage == (int)QuestionMgr.eLanguage.KR)
					{
						offIndex = 1;
					}
					else
					{
						offIndex = 2;
					}
					break;
			}
		}
		else if (freeKind == 2)
		{
			offIndex = 1;
		}
		else if (freeKind == 3)
		{
			offIndex = 2;
		}
		else if (freeKind == 4)
		{
			offIndex = 3;

		}

		if (offIndex == 1)
		{
			EncryptedPlayerPrefs.SetString("Last_Offerwall", "AdPopcorn");
			MonoSingleton<Analytics.Adbrix>.Instance.ShowOfferwall();
		}
		else if (offIndex == 2)
		{
			EncryptedPlayerPrefs.SetString("Last_Offerwall", "TapJoy");
		}
	}

	/// <summary>
	/// Road mode shows the plain sub-menu background and hides the side menu. Otherwise the road
	/// menu is closed and the side menu returns.
	/// </summary>
	public void SetSideMneu(bool bRoad)
	{
		if (bRoad)
		{
			Sub_Menu_No_Side_BG.SetActive(true);
			Sub_Menu_With_Side_BG.SetActive(false);
			Root_Side_Menu.SetActive(false);
		}
		else
		{
			RoadMenuGrp.root.SetActive(false);
			
			Sub_Menu_No_Side_BG.SetActive(false);
			Sub_Menu_With_Side_BG.SetActive(true);
			Root_Side_Menu.SetActive(true);
		}
	}
	public void HideRoadMenu()
	{
		RoadMenuGrp.root.SetActive(false);
		Sub_Menu_No_Side_BG.SetActive(false);
	}
	/// <summary>
	/// Does nothing unless the quest manager reports the map open. It starts the quest and sets
	/// quest-battle flags, then either reloads the battle scene or routes through the map panel.
	/// </summary>
	public void GoStageMap(int questID, int mapID)
	{
		int mapIndex = mapID - 101;			//0~11

		if( mainQuest_Mamanger.IsMapOpen(mapIndex) )
		{
			instance().mainQuest_Mamanger.StartQuest(questID);
			instance().selectMapControl.SetStage(mapID);
			instance().m_bIsTournament = false;						//퀘스트 일때만 true
			instance().m_bIsBattleQuest = true;						//퀘스트 일때만 true
			instance().m_bBlockCheck = true;								//quest pause!
			
			if (GameMain.Instance().CurrentScene == GameMain.SceneNum.Battle)
			{
				GameMain.Instance().IsChagneBattleMap = true;
				GameMain.Instance().ChangeScene(GameMain.SceneNum.Battle);
			}
			else
			{
				SelectMapPanel.Instance().GoQuestMap(questID, mapID);
			}
			MonoSingleton<Analytics.Adbrix>.Instance.AdbrixRetention("Click_Enter","Quest_Btn");
		}
	}
	

	/// <summary>
	/// bYes is not read; in battle this triggers the back button.
	/// </summary>
	public void OnClickTournamentPopup(bool bYes)
	{
		if (GetGameMain().CurrentScene == GameMain.SceneNum.Battle)
		{
			BattleUI.Instance().BattleUI_BackBTN();
		}
	}

	public void EndTournamentPopup()
	{
		string mMessage = m_UI_SystemFont.GetLocalString(14);
		instance().popup_control.ShowPopupWithReturn(
			RF2UI_Popup_Control.PopupType.PB_OK, 
			mMessage,
			new RF2UI_Popup_Control.OnPopupReturn(OnClickTournamentPopup));
	}
	
	/// <summary>
	/// Empties the set-the-hook bar, marks the fever gauge not full and hides the slider.
	/// </summary>
	public void ResetFerverValue()
	{
		Player.Instance().SetTheHookBarValue = 0;
		TensionGague_grp.FeverGaugeFullGrp._isFull = false;
		ShowOffSetTheHookSlider();
	}

	/// <summary>
	/// Event fish 801 and 802 have fixed prices of 100 and 200. Others are round(ratio × size ×
	/// TStoreRatio), so 1.5 × 10 × 2 gives 30.
	/// </summary>
	public int GetFishPrice(int fishID, float priceRatio, float fish_size)
	{
		int coin = 0;

		if (fishID == 801)
		{
			coin = 100;
		}
		else if (fishID == 802)
		{
			coin = 200;
		}
		else
		{
			coin = Mathf.RoundToInt(priceRatio * fish_size * GlobalData.Instance().TStoreRatio);
		}
		return coin;
	}

	/// <summary>
	/// Level 0 to 6 selects the reward, so level 3 gives 250; any other level throws.
	/// </summary>
	public int GetNewRecordCoin(int fishLevel)
	{
		int[] coinRatio = { 50, 100, 150, 250, 400, 1000, 3000 };
		int coin = coinRatio[fishLevel];
		return coin;
	}

	public int GetNewRecordRing()
	{
		return 10;
	}

	/// <summary>
	/// Only ids below 800 can set a record, and only when the size beats the stored best.
	/// </summary>
	public bool IsBestSizeFish(int fishID, int fishIndex, float fish_size)
	{
		if (fishID < 800)
		{
			float fishbestSize = GetPlayer().GetBestFishSize(fishIndex);
			if (fishbestSize < fish_size)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Ids 500 to 799 count as rare; this range includes the 700s, which the gauge shows as boss.
	/// </summary>
	public bool IsRareFish(int fishID)
	{
		if (fishID >= 500 && fishID < 800)
		{
			return true;
		}
		return false;
	}
}
