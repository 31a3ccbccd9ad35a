/*
 * Runs a daily three-fish collection quest. DailyAlbum draws three fish ids in a window around
 * CatchMaxFishID and sends them with request 6021, then reads quest state back through request
 * 6022. Both replies fill the shared DailyAlbumData in dailyAlbumQuest, whose three DailyAlbumFish
 * slots line up with fid1..fid3, f_id1..f_id3 and f_catch1..f_catch3. Json_6021 and Json_6022 read
 * their fields from the DailyAlbum singleton when constructed, so those fields are set before each
 * request. ShowPanel spawns one grid item per fish and RenewQuest refreshes them in place, while
 * Update polls checkResetTime each frame until the reset time passes or the panel closes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic; // 리스트 사용
using System.Linq;

public class DailyAlbumFish
{
    public int fishID = 0;
    public int fishLevel = 0;
    public bool isCatch = false;
    public bool isCatchBefore = false;

    /// <summary>
    /// A caught fish also counts as caught before, so either source sets isCatchBefore. Example:
    /// f_count 2 with bCatchBefore 0 gives true and true; f_count 0 with bCatchBefore 1 gives false
    /// and true.
    /// </summary>
    public void SetFish(int id, int grade, int f_count, int bCatchBefore)
    {
        fishID = id;
        fishLevel = grade;
        isCatch = (f_count > 0) ? (true) : (false);
        isCatchBefore = ((bCatchBefore > 0) || isCatch) ? (true) : (false);
    }
}

/// <summary>
/// Holds the quest state shared by the panel, both request builders and both reply handlers;
/// DailyAlbum creates it lazily when dailyAlbumQuest is null.
/// </summary>
public class DailyAlbumData
{
 public bool isComplete;  // 일일 어류도감이 완료되었으면 보상을 받을 수 있다..

 public bool isCreated;  // 데이터 생성됨 체크

 /// <summary>
 /// Always three slots, matching the three ids and catch flags in both request and reply types;
 /// OnCheckReturn's loop is hard-coded to 3.
 /// </summary>
 public DailyAlbumFish[] dailyFish = new DailyAlbumFish[3];  // 각 물고기별 정보

 /// <summary>
 /// Reset moment in epoch milliseconds, set from either reply and compared by checkResetTime.
 /// </summary>
 public long resetTime;
 public int endDay;      // 하루가 넘어가서 시한이 만료되었는지 알 수 있다..

 /// <summary>
 /// Remaining completions from the server; 0 makes SetMissionInfo show the all-clear view instead
 /// of the complete button.
 /// </summary>
 public int endCount;
 public int sendComplete;    // 서버로 보낼 완료 항목
 public int sendRewardValue;   // 보낼 리워드
 /// <summary>
 /// Number of slots with isCatch set, counted in OnCheckReturn and zeroed when a new set is drawn.
 /// </summary>
 public int catchFishCount;
 public int totalCoinValue;
 public int totalTokenValue;

    /// <summary>
    /// Filling every slot up front means SetFish and the direct field writes never meet a null
    /// element.
    /// </summary>
    public DailyAlbumData()
    {
        for(int i=0; i<dailyFish.Length ;i++)
        {
            dailyFish[i] = new DailyAlbumFish();
        }
        isComplete = false;
        isCreated = false;
        resetTime = 0;
        endDay = 0;
        endCount = 0;
        catchFishCount = 0;
    }
}

//********    JsonData_6021  ********
public class Json_6021 : UnityJsonDataHeader
{
    public int  today;
    public int fid1;
    public int fid2;
    public int fid3;
    public int RewardValue;
    public int complete;
    
    /// <summary>
    /// Copies the three drawn fish ids, sendRewardValue and sendComplete from the singleton at
    /// construction. MakeDailyAlbumQuest therefore assigns them before issuing request 6021, and
    /// dailyAlbumQuest must already exist here.
    /// </summary>
    public Json_6021()
    {
        fid1 = (int)DailyAlbum.Instance.dailyAlbumQuest.dailyFish[0].fishID;
        fid2 = (int)DailyAlbum.Instance.dailyAlbumQuest.dailyFish[1].fishID;
        fid3 = (int)DailyAlbum.Instance.dailyAlbumQuest.dailyFish[2].fishID;
        RewardValue = DailyAlbum.Instance.dailyAlbumQuest.sendRewardValue;
        complete = DailyAlbum.Instance.dailyAlbumQuest.sendComplete;
    }
}

/// <summary>
/// OnMakeDailyReturn reads data only when ret is 1.
/// </summary>
public class Result_6021 : Result_JsonBase
{
    public Result_6021_Data data;

    /// <summary>
    /// token goes to Player.GotchaPoint, SC to GetTempCoins and, on a plain renew with the panel
    /// open, to Coins. remainComCount goes to endCount, and a nonzero f_catchN marks slot N as
    /// caught before.
    /// </summary>
    public class Result_6021_Data
    {
        public int token;
        public int SC;
        public long resetTime;
        public int remainComCount;
        public int f_catch1;
        public int f_catch2;
        public int f_catch3;
    }
}
//**************************************
//********    JsonData_6022  ********
public class Json_6022 : UnityJsonDataHeader
{
    public int fid;
    public int today;
    public int f_grade;

    /// <summary>
    /// Takes the id and grade that CheckDailyAlbum stores just before sending.
    /// </summary>
    public Json_6022()
    {
      fid = DailyAlbum.Instance.dailyAlbumCheckID;
      f_grade = DailyAlbum.Instance.dailyAlbumCheckGrade;
    }
}

/// <summary>
/// One album row of the 6022 reply; OnCheckReturn reads only album_list[0], feeding slot N from
/// f_idN, f_gradeN and f_countN.
/// </summary>
public class DailyAlbumGetData
{
    public int f_id1;
    public int f_count1;
    public int f_grade1;
    public int f_id2;
    public int f_count2;
    public int f_grade2;
    public int f_id3;
    public int f_count3;
    public int f_grade3;

    public long resetTimer;
    public int endDay;
    public int endCount;
}

public class Result_6022 : Result_JsonBase
{
 public Result_6022_Data data;

 public class Result_6022_Data
 {
  public List<DailyAlbumGetData> album_list;
 }
}
//**************************************


public class DailyAlbum : MonoBehaviour
{
    /// <summary>
    /// Found lazily on the first Instance read and cached; while no DailyAlbum is in the scene,
    /// each read searches again and returns null.
    /// </summary>
    static DailyAlbum sInstance = null;
    public static DailyAlbum Instance {
        get {
            if (sInstance == null) {
                sInstance = FindObjectOfType(typeof(DailyAlbum)) as DailyAlbum;
            }
            return sInstance;
        }
    }

    public UILabel labTitle;
    public UILabel labInfo;
    public UILabel labTimer;
    public UILabel labMissionTxt;
    public UILabel labMissionCount;
    public UILabel labCompletCount;
    public UILabel labFreeRenew;
    public UILabel labBucksRenew;
    public UILabel labPrice;
    public UILabel labRewardCount;
    public UISlider TimeSlider;
    public UISprite sprMissionIcon;
    public GameObject btnFreeRenew;
    public GameObject btnBucksRenew;
    public GameObject btnComplete;

    public GameObject AllClear;
    public GameObject doneTxtKr;
    public GameObject doneTxtElse;
    public GameObject[] goRewardIcon;

    /// <summary>
    /// Arguments of the last CheckDailyAlbum call. An id of -2 means information only, any other
    /// negative id opens the panel on reply, and zero or more is a caught fish's id.
    /// </summary>
    public int dailyAlbumCheckID;
    public int dailyAlbumCheckGrade;

    public GameObject backGround;
    public GameObject DailyAlbumPanel;
    public GameObject RedDot_lobby;
    public GameObject RedDot_battle;

    public UIScrollView mScrollView;
    public UIGrid mGrid;

    public DailyAlbumData dailyAlbumQuest;
    public bool isCheckDailyAlbum = false; // 메인퀘스트 30 ( 1025 )이상 완료했는지 체크하여 각 기능 킬지 판단
    /// <summary>
    /// Set by ShowPanel and RenewQuest; cleared by ClosePanel, or by checkResetTime once the reset
    /// time has passed.
    /// </summary>
    public bool m_bIsCheckTime = false;

    int m_iRewardCoinValue = 0;
    int rValueToken = 0;
    /// <summary>
    /// Set when CheckDailyAlbum reports a caught fish. CheckShowAlbum acts on it by calling
    /// CheckDailyAlbum(-1, 0), which clears it and opens the panel on reply.
    /// </summary>
    public bool ShowCatchFish = false;

    int m_iCatchFishMaxID = 0;
    int m_iNormalMaxFishID = 0;

    /// <summary>
    /// True for an information-only check: the background is not shown, and the reply never opens
    /// the panel.
    /// </summary>
    bool m_bJustCheck = false;

    /// <summary>
    /// True from a 6022 request until OnCheckReturn finishes; meanwhile CheckBackKey and IsActive
    /// report the album as busy.
    /// </summary>
    [HideInInspector]
    public bool waitPacket = false;



    public int CatchMaxFishID
    {
        get
        {
         return m_iCatchFishMaxID;
        }

        set
        {
         m_iCatchFishMaxID = value;
        }
    }

    public int NormalMaxFishID
    {
        get
        {
         return m_iNormalMaxFishID;
        }

        set
        {
         m_iNormalMaxFishID = value;
        }
    }

    void Update()
    {
        if ( m_bIsCheckTime )
        {
            checkResetTime();
        }
    }

 public void ChangeLang()
 {
  labTitle.text = RF2UI_Control.instance().m_UI_SystemFont.GetDailyAlbum(0);
  labInfo.text = RF2UI_Control.instance().m_UI_SystemFont.GetDailyAlbum(1);
  labMissionTxt.text = RF2UI_Control.instance().m_UI_SystemFont.GetDailyAlbum(4);
  labFreeRenew.text = RF2UI_Control.instance().m_UI_SystemFont.GetDailyAlbum(2);
  labBucksRenew.text = RF2UI_Control.instance().m_UI_SystemFont.GetDailyAlbum(3);
 }

    /// <summary>
    /// Clearing the grid matters because ShowPanel spawns a fresh set of items each time, and
    /// RenewQuest pairs child index with fish slot.
    /// </summary>
    public void ClosePanel()
    {
     DailyAlbumPanel.SetActive(false);
     backGround.SetActive(false);

     GotchaResultUI.ClearChild ( mGrid.transform );

     m_bIsCheckTime = false;
    }

    /// <summary>
    /// Dispatches on the clicked object's name.
    /// </summary>
    public void OnClickButton( GameObject go )
 {
  switch(go.name)
  {
   case "2_xBtn_popup": ClosePanel(); break;
   case "10_FreeRenew_btn":
    // The collider stays off until OnMakeDailyReturn re-enables it, so repeat taps cannot send a
    // second 6021 request.
    btnFreeRenew.GetComponent<Collider>().enabled = false;

    MakeDailyAlbumQuest(0);
    break;
   case "10_BucksRenew_btn":
    if ( (int)Player.Instance().Bucks > 5 )
    {
     RF2UI_Control.instance().popup_control.SetPopupComplete(0);
     RF2UI_Control.instance().popup_control.ShowGeneralPopup ( 10122, RF2UI_Popup_Control.PopupType.PB_YESNO );
    }
    else
     RF2UI_Control.instance().popup_control.ShowGeneralPopup(4, RF2UI_Popup_Control.PopupType.PB_YESNO);
    break;
   case "14_btn_complete":
    // Records an analytics retention event, then sends with getReward 1 so the current catches are
    // priced before the fish are redrawn.
    MonoSingleton<Analytics.Adbrix>.Instance.AdbrixRetention( "DailyFish_Complete" );

    btnComplete.GetComponent<Collider>().enabled = false;

    MakeDailyAlbumQuest(1);
    break;
  }
 }

    // The paid renew draws three new fish like the free one; the 5 bucks leave the top bar (the reply carries none).
    public void RenewBucks()
    {
        Player.Instance().Bucks -= 5;
        MakeDailyAlbumQuest(0);
    }

    /// <summary>
    /// Updates the existing grid items in place, pairing child i with dailyFish[i], so ShowPanel
    /// must already have spawned one item per slot.
    /// </summary>
    public void RenewQuest()
    {
     // 퀘스트 새로 스폰하기
     int ChildCount = mGrid.transform.childCount;
     for ( int i = 0; i < ChildCount; ++i )
     {
      GameObject go = mGrid.transform.GetChild ( i ).gameObject;
      go.GetComponent<DailyAlbumItem> ().ChangeInfo ( dailyAlbumQuest.dailyFish[i].fishID,
                                                            dailyAlbumQuest.dailyFish[i].fishLevel,
                                                            dailyAlbumQuest.dailyFish[i].isCatch,
                                                            dailyAlbumQuest.dailyFish[i].isCatchBefore );
     }      

     SetMissionInfo();

     m_bIsCheckTime = true;
        checkResetTime();
    }

    public void ShowPanel()
    {
     ShowCatchFish = false;

     DailyAlbumPanel.SetActive(true);

     // 퀘스트 새로 스폰하기
     for ( int i = 0; i < dailyAlbumQuest.dailyFish.Length; ++i )
     {
      // Each slot gets its own prefab instance, parented to the grid; the grid and scroll view are
      // repositioned after the loop so the new children are laid out.
      GameObject go = AssetBundleMgr.LoadABPrefab("Assets/AB_Prefab/prefabs/Map_Fish/", "DailyAlbum_Item" );
      go.transform.parent = mGrid.transform;
            // Reparenting keeps world scale, so local scale is reset to 1 under the grid.
            go.transform.localScale = new Vector3(1, 1, 1);

      go.GetComponent<DailyAlbumItem> ().SetInfo ( (int)dailyAlbumQuest.dailyFish[i].fishID,
        (int)dailyAlbumQuest.dailyFish[i].fishLevel,
        dailyAlbumQuest.dailyFish[i].isCatch,
        dailyAlbumQuest.dailyFish[i].isCatchBefore );
     }

     mGrid.Reposition();
     mScrollView.ResetPosition();

     SetMissionInfo();

     m_bIsCheckTime = true;
        checkResetTime();
    }

    // 잡은 물고기 중 가장 낮은 등급에 따라 보상값 결정
    public int GetRewardValue()
    {
     // rGrade starts at 100 as the value for nothing caught, and the loop keeps the lowest grade
     // among caught slots only. Example: caught grades 3 and 5 with an uncaught grade 1 give
     // rGrade 3 and reward 28. Nothing caught leaves 100 and gives 10, the same as grade 0, and
     // any grade above 5 gives 60.
     int rGrade = 100;
     int rValue = 10;
     for ( int i = 0; i < dailyAlbumQuest.dailyFish.Length; ++i )
     {
      if ( dailyAlbumQuest.dailyFish[i].isCatch && dailyAlbumQuest.dailyFish[i].fishLevel < rGrade )
      {
       rGrade = dailyAlbumQuest.dailyFish[i].fishLevel;
      }
     }

     if ( rGrade == 0 || rGrade == 100 ) rValue = 10;
     else if ( rGrade == 1 ) rValue = 15;
     else if ( rGrade == 2 ) rValue = 21;
     else if ( rGrade == 3 ) rValue = 28;
     else if ( rGrade == 4 ) rValue = 35;
     else if ( rGrade == 5 ) rValue = 45;
     else rValue = 60;

     return rValue;
    }

    /// <summary>
    /// Redraws mission state from dailyAlbumQuest: icon by isComplete, reward from GetRewardValue,
    /// catch progress, and either the all-clear view or the complete button.
    /// </summary>
    public void SetMissionInfo()
    {
     if ( dailyAlbumQuest.isComplete )
     {
      sprMissionIcon.spriteName = "mission_ico_com";
     }
     else
     {
      sprMissionIcon.spriteName = "mission_ico_not";
     }

     dailyAlbumQuest.totalCoinValue = 0;
     dailyAlbumQuest.totalTokenValue = 0;

     dailyAlbumQuest.totalCoinValue = GetRewardValue();

     goRewardIcon[0].SetActive(true);
     labRewardCount.text = dailyAlbumQuest.totalCoinValue.ToString();

     // Example: two caught of three shows (2/3).
     labMissionCount.text = "(" + dailyAlbumQuest.catchFishCount.ToString() + "/" + dailyAlbumQuest.dailyFish.Length.ToString() + ")";
     if ( dailyAlbumQuest.endCount == 0 )
     {
      btnComplete.SetActive(false);
      AllClear.SetActive(true);
      
      // GlobalData.AppLanguage 0 picks doneTxtKr; any other value picks doneTxtElse.
      bool isKR = ( GlobalData.AppLanguage == 0 ) ? true : false;
      doneTxtKr.gameObject.SetActive(isKR);
      doneTxtElse.gameObject.SetActive(!isKR);
     }
     else
     {
      // Example: endCount 3 shows (1/3) and endCount 1 shows (3/3).
      labCompletCount.text = "(" + ( 4 - dailyAlbumQuest.endCount ).ToString() + "/3)";
      btnComplete.SetActive(true);
      AllClear.SetActive(false);

      // Tinting UIButtonColor.defaultColor as well as the sprite keeps hover and press states from
      // restoring white on a button that cannot be clicked.
      if ( dailyAlbumQuest.isComplete )
      {
       btnComplete.GetComponent<Collider>().enabled = true;
       btnComplete.GetComponent<UISprite>().color = Color.white;
       btnComplete.GetComponent<UIButtonColor>().defaultColor = Color.white;
      }
      else
      {
       btnComplete.GetComponent<Collider>().enabled = false;
       btnComplete.GetComponent<UISprite>().color = Color.gray;
       btnComplete.GetComponent<UIButtonColor>().defaultColor = Color.gray;
      }
     }
    }

    /// <summary>
    /// Once the reset time is reached, hides the timer, empties the slider, offers only the free
    /// renew and stops polling. Before then, free renew is offered with under 3,000,000 ms (50
    /// minutes) left, otherwise the bucks renew, and the slider shows what remains as a fraction of
    /// one hour. Example: 1,800,000 ms left shows 30:00, slider 0.5, and the free button.
    /// </summary>
    public void checkResetTime()
    {
        long checktime = dailyAlbumQuest.resetTime;
        long epoch = GotchaUI.UtcNowMilliseconds;	// the server's clock, as resetTime is
        long leftM = checktime - epoch;
        if (leftM <= 0)  // 리타임이 됨...
        {  
            labTimer.gameObject.SetActive(false);
            TimeSlider.value = 0.0f;
            btnFreeRenew.SetActive(true);
            btnBucksRenew.SetActive(false);
            m_bIsCheckTime = false;
        }
        else
        {
            string Temp_Text = string.Empty;

            int Temp_Minute = 0;
            int Temp_Second = 0;

            if (leftM >= 0)
            {
                System.TimeSpan time = System.TimeSpan.FromMilliseconds(leftM);

                Temp_Minute = time.Minutes;
                Temp_Second = time.Seconds;

            }

            Temp_Text = string.Format("{0:D2}:{1:D2}", Temp_Minute, Temp_Second);

            if (leftM < 3000000)
            {
                //무료가능
                btnFreeRenew.SetActive(true);
                btnBucksRenew.SetActive(false);
            }
            else
            {
                //무료불가능.
                btnFreeRenew.SetActive(false);
                btnBucksRenew.SetActive(true);
            }
            labTimer.text = Temp_Text;
            TimeSlider.value = (float)leftM / (60f * 60f * 1000f);
            labTimer.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Asks the server for quest state with request 6022; the reply is handled by OnCheckReturn.
    /// </summary>
    public void CheckDailyAlbum( int fid, int fGrade )
    {
     int lastMainQuestid = RF2UI_Control.instance().mainQuest_Mamanger.lastQuestID;

     // Below quest 1025 nothing is sent, but isCheckDailyAlbum is still set, so later replies take
     // their already-checked branches.
     if ( lastMainQuestid < 1025 )
     {
      isCheckDailyAlbum = true;
      return;
     }

     m_bJustCheck = false;

     if ( fid == -2 ) // 정보만 요청
     {
      m_bJustCheck = true;
     }
     else if ( fid >= 0 )
      ShowCatchFish = true;
     else
      ShowCatchFish = false;

     // Only catch reports get the background hidden again by OnCheckReturn; a panel-opening check
     // leaves it for ClosePanel.
     if ( !m_bJustCheck )
      backGround.SetActive(true);

     // Stored before sending because Json_6022 reads these fields when built.
     dailyAlbumCheckID = fid;
     dailyAlbumCheckGrade = fGrade;
            
     waitPacket = true;
     RF2UI_Control.instance().facebook_json.SetJsonData(6022, false, OnCheckReturn );
    }
    //스타트 서버에서 초기값 받는 함수
    public void MakeDailyAlbumQuest( int getReward )
    {  
     // getReward 1 claims the completion reward and 0 is a plain renew; either way three new fish
     // are drawn locally and sent with request 6021.
     if ( dailyAlbumQuest == null )
      dailyAlbumQuest = new DailyAlbumData();

     // Priced before the redraw below, because GetRewardValue reads the current slots' catch flags
     // and grades.
     if ( getReward == 1 )
         dailyAlbumQuest.sendRewardValue = GetRewardValue();
     else
      dailyAlbumQuest.sendRewardValue = 0;
   
     // The draw window runs from CatchMaxFishID - 15 to CatchMaxFishID + 5, clamped to 1 and
     // NormalMaxFishID. Example: 10 and 12 give ids 1 to 12, a pool of twelve; 40 and 100 give 25
     // to 45, a pool of twenty-one.
     int maxid = CatchMaxFishID - 15;
     int maxid2 = CatchMaxFishID + 5;     

     if (maxid < 1)
     {
         maxid = 1;
     }

     if(maxid2 > NormalMaxFishID)
     {
         maxid2 = NormalMaxFishID;
     }

     int rangenum = maxid2 - maxid;
    
     ArrayList idbox = new ArrayList();
     for (int i = 0; i <= rangenum; ++i )
     {
      idbox.Add( maxid + i ); 
     }

     rangenum = 0;
     int fishid = 0;
     int rand = 0;

     // 메인퀘스트 내 마지막 잡은 어종의 -15~+5, 단 Max(1)~Max(NormalMaxFishID)
     for ( ; rangenum < 3; ++rangenum )
     {     
      // Each pick is removed from the pool, so the three ids differ; the pool must hold at least
      // three ids.
      rand = Random.Range ( 0, idbox.Count );     
      fishid = (int) idbox[rand];
      FishData fishdt = GlobalData.Instance().GetFishDataOriginal ( fishid );
   
      // SetFish clears both catch flags, and the grade comes from the fish's original data.
      // isCatchBefore is replaced later from the reply's f_catch flags.
      dailyAlbumQuest.dailyFish[rangenum].SetFish( fishid, 0, 0, 0 );
      dailyAlbumQuest.dailyFish[rangenum].fishLevel = (int)fishdt.level;

      idbox.RemoveAt ( rand );
     }

     dailyAlbumQuest.catchFishCount = 0;

     dailyAlbumQuest.isComplete = false;

     SetRedDot();

     // Set just before the request because Json_6021 reads sendComplete and sendRewardValue from
     // here when built.
     dailyAlbumQuest.sendComplete = getReward;
     RF2UI_Control.instance().facebook_json.SetJsonData(6021, true, OnMakeDailyReturn );
    }

    /// <summary>
    /// Handles the 6021 reply. ret 1 syncs currency, reset time, remaining completions and the
    /// caught-before flags; ret 2 or 3 changes nothing. Any other code shows an error popup, picked
    /// by whether the first check has already run.
    /// </summary>
    public void OnMakeDailyReturn(string wwwdata)
    {
     Result_6021 result = JsonFx.Json.JsonReader.Deserialize<Result_6021>(wwwdata);

     if (result.ret == 1)
     {
      Player plAcc = Player.Instance();

      plAcc.GotchaPoint       = result.data.token;
      plAcc.GetTempCoins          = result.data.SC;

      dailyAlbumQuest.resetTime = result.data.resetTime;
      dailyAlbumQuest.endCount = result.data.remainComCount;

      if(result.data.f_catch1 == 0)
       dailyAlbumQuest.dailyFish[0].isCatchBefore = false;
      else
       dailyAlbumQuest.dailyFish[0].isCatchBefore = true;

      if(result.data.f_catch2 == 0)
       dailyAlbumQuest.dailyFish[1].isCatchBefore = false;
      else
       dailyAlbumQuest.dailyFish[1].isCatchBefore = true;

      if(result.data.f_catch3 == 0)
       dailyAlbumQuest.dailyFish[2].isCatchBefore = false;
      else
       dailyAlbumQuest.dailyFish[2].isCatchBefore = true;

      // The first reply only marks the album as checked; later replies refresh the panel if it is
      // open.
      if ( !isCheckDailyAlbum )
      {
       isCheckDailyAlbum = true;
      }
      else if ( DailyAlbumPanel.activeSelf )
      {
       if(dailyAlbumQuest.sendComplete == 1)
       {
        // totalCoinValue still holds what SetMissionInfo computed from the old fish, since
        // RenewQuest runs only after this.
        RF2UI_Control.instance().popup_control.SetRewardPopupIcon(11);
        RF2UI_Control.instance().popup_control.SetRewardPopup_Value(dailyAlbumQuest.totalCoinValue.ToString());
        RF2UI_Control.instance().popup_control.ShowRewardPopup(true);
       }
       else
        plAcc.Coins = result.data.SC;

       RenewQuest();
      }
     }
     else if ( result.ret == 2 || result.ret == 3 )
     {
      // 이미 처리 했음.. 중복 요청
     }
     else
     {
      if ( !isCheckDailyAlbum )
       PopupManager.Instance().ShowPopup(PopupWindowUI.WindowType.PW_SHORT, PopupWindowUI.ButtonType.PB_OK, 31);
      else
       RF2UI_Control.instance().popup_control.ShowGeneralPopup(32, RF2UI_Popup_Control.PopupType.PB_OK);
     }

     // Runs for every ret code, so the free renew button disabled on click is usable again even
     // after an error.
     btnFreeRenew.GetComponent<Collider>().enabled = true;
     btnBucksRenew.GetComponent<Collider>().enabled = true;
    }


    /// <summary>
    /// Handles the 6022 reply: ret 0 shows an error popup, ret 1 loads quest state from
    /// album_list[0], and ret 2 draws and sends a fresh quest.
    /// </summary>
    public void OnCheckReturn(string wwwdata)
    {
        Result_6022 result = JsonFx.Json.JsonReader.Deserialize<Result_6022>(wwwdata);
        if (result.ret == 0)
        {
            if (!isCheckDailyAlbum)
            {
                PopupManager.Instance().ShowPopup(PopupWindowUI.WindowType.PW_SHORT, PopupWindowUI.ButtonType.PB_OK, 31);
            }
            else
            {
                RF2UI_Control.instance().popup_control.ShowGeneralPopup(32, RF2UI_Popup_Control.PopupType.PB_OK);
            }
        }
        else if (result.ret == 1)
        {
            if (dailyAlbumQuest == null)
                dailyAlbumQuest = new DailyAlbumData();

            // 가져오는 정보에서 f_id1에 0이 자주 들어온다.....00000
            if (result.data.album_list[0].f_id1 == 0)
                result.data.album_list[0].f_id1 = 1;

            // The caught-before argument comes from the same count, so here isCatchBefore always
            // equals isCatch. Example: f_count1 2 marks slot 0 caught, while 0 leaves it uncaught.
            dailyAlbumQuest.dailyFish[0].SetFish(result.data.album_list[0].f_id1, (int)result.data.album_list[0].f_grade1, (int)result.data.album_list[0].f_count1, (result.data.album_list[0].f_count1 > 0) ? 1 : 0);
            dailyAlbumQuest.dailyFish[1].SetFish(result.data.album_list[0].f_id2, (int)result.data.album_list[0].f_grade2, (int)result.data.album_list[0].f_count2, (result.data.album_list[0].f_count2 > 0) ? 1 : 0);
            dailyAlbumQuest.dailyFish[2].SetFish(result.data.album_list[0].f_id3, (int)result.data.album_list[0].f_grade3, (int)result.data.album_list[0].f_count3, (result.data.album_list[0].f_count3 > 0) ? 1 : 0);


            dailyAlbumQuest.resetTime = result.data.album_list[0].resetTimer;
            dailyAlbumQuest.endDay = result.data.album_list[0].endDay;
            dailyAlbumQuest.endCount = result.data.album_list[0].endCount;

            // The quest is complete only when all three slots are caught.
            bool completeAlbumQuest = true;

            dailyAlbumQuest.catchFishCount = 0;
            for (int i = 0; i < 3; ++i)
            {
                if (!dailyAlbumQuest.dailyFish[i].isCatch)
                {
                    completeAlbumQuest = false;
                }
                else
                {
                    dailyAlbumQuest.catchFishCount += 1;
                }
            }

            dailyAlbumQuest.isComplete = completeAlbumQuest;

            SetRedDot();

            if (!isCheckDailyAlbum)
            {
                isCheckDailyAlbum = true;
            }
            else
            {
                // Only a negative id other than -2 opens the panel; catch reports and
                // information-only checks just update data and red dots.
                if (dailyAlbumCheckID < 0 && !m_bJustCheck)
                {
                    ShowPanel();
                }
            }
        }
        else if (result.ret == 2)
        {
            //일일어류도감 주차가 넘어감. 아무 상태가 없으면 --> 퀘스트 생성하고 돌아옴
            MakeDailyAlbumQuest(0);
        }
        if (ShowCatchFish)
            backGround.SetActive(false);

        // Once cleared, CheckBackKey and IsActive stop reporting the album as busy.
        waitPacket = false;
    }

    /// <summary>
    /// Matches by id only against the three slots, and returns false below quest 1025 without
    /// reading dailyAlbumQuest.
    /// </summary>
    public bool isDailyFish(int fishID, int fishLevel)  //이전 함수는 새로운 어종인지 체크하는 곳에서 불렀으니
    {
        if (RF2UI_Control.instance().mainQuest_Mamanger.lastQuestID < 1025)
            return false;

     for ( int i = 0; i < dailyAlbumQuest.dailyFish.Length; ++i )
      if ( dailyAlbumQuest.dailyFish[i].fishID == fishID )
       return true;
     return false;
    }

    public void SetRedDot()
    {
     RedDot_lobby.SetActive(dailyAlbumQuest.isComplete);
     RedDot_battle.SetActive(dailyAlbumQuest.isComplete);
    }

    /// <summary>
    /// Returns true when the back key is consumed: it is swallowed while a 6022 request is pending,
    /// and otherwise it closes an open panel.
    /// </summary>
    public bool CheckBackKey()
    {
     if ( waitPacket == true )
     {
      return true;
     }

     if(DailyAlbumPanel.activeSelf )
     {
      ClosePanel();
      return true;
     }
  
     return false;
    }

 /// <summary>
 /// Uses the same conditions as CheckBackKey but closes nothing.
 /// </summary>
 public bool IsActive()
 {
  if ( waitPacket == true ) return true;
  if ( DailyAlbumPanel.activeSelf ) return true;
  return false;
 }

 public bool CheckShowAlbum()
 {
  // 출력 물고기 정보가 있고, 배틀 씬의 Ready 상태이며 퀘스트 완료 팝업이 가능하면 팝업창 출력
  if ( ShowCatchFish )
   if ( GameMain.Instance().CurrentScene == GameMain.SceneNum.Battle )
    if ( StateManager.Instance() != null )
     if ( StateManager.Instance().gameState == StateManager.GameState.State_Ready )
      if ( RF2UI_Control.instance().IsPossQeustCompletePop() == true )
      {
       // CheckDailyAlbum(-1, 0) clears ShowCatchFish, so this fires once per reported catch, and
       // the reply opens the panel.
       CheckDailyAlbum ( -1, 0 );
       return true;
      }
  return false;
 }
}
