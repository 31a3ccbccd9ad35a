/*
 * Runs the map-selection screen, found through the cached Instance(), switching among lobby,
 * map-select and road views. ChangeView sets showKind at once and starts tweens; callbacks such as
 * OnFinishMoveLobby, OnFinishMoveMapSelect and OnFinishFade then read showKind to finish the
 * switch, with FadeOut and FadeIn toggling m_bIsFadeOut so OnFinishFade knows which half of a road
 * transition ended. Menu locks compare the last cleared quest ID with thresholds above 1000.
 * Update redraws the time-attack, contest and hot-time countdowns every frame, and road points
 * live in 410-entry arrays indexed from quest IDs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using AnimationOrTween;

/// <summary>
/// View states held in showKind; GetCheckViewKindForHelp reports MOVING while m_bisMovingView is
/// true.
/// </summary>
public enum MapSelectKind
{
	LOBBY,
	SELECTMAP,
	ROAD,
	MOVING,
	TIMEATTACK,
}

public enum CONTEST_EVENT_TYPE
{
	NONE,
	START,
	ONGOING,
	END,
	INFINITY_TIME,	
}	
	
/// <summary>
/// NoRival has the same value as NotYet, so SetRivalGrp treats the two identically.
/// </summary>
public enum RivalState
{
	NotYet,
	NoRival = NotYet,
	WaitResult,
	Rival,
}

public class SelectMapPanel : MonoBehaviour
{
	/// <summary>
	/// Upper bound for road stage indices; ChangeView and SetRoadCurrentStage clamp to MAX_STAGE-1,
	/// e.g. lastQuestID 1500 gives 500, clamped to 409.
	/// </summary>
	public const int MAX_STAGE = 410;
	
	/// <summary>
	/// Filled by the first Instance() call that finds a panel; stays null until then.
	/// </summary>
	private static SelectMapPanel inst = null;
	
	private float minSwipeDistX = 200;
	
	Vector2 dragAmount = new Vector2 (0, 0);

	/// <summary>
	/// Set false by SetContestMenu while the contest is locked and true once it is unlocked and not
	/// Ready; Update redraws the contest countdown only while it is true.
	/// </summary>
	private bool m_bContestTimer = false;
	
	/// <summary>
	/// End time and rank cached by SetTimeAttack so Update and ChageLangTimeAttack can redraw the
	/// labels later; the timer flag starts false in Awake and turns on only once time attack is
	/// unlocked.
	/// </summary>
	private long 			m_lTimeAttackEndtime = 0;
	private bool 			m_bTimeAttackTimer = false;
	private int 			m_iTimeAttackMyRanking = 0;
	
	
	/// <summary>
	/// Holds the target view as soon as ChangeView runs, before any tween ends, so completion
	/// callbacks compare against where the panel is going, not the view being left.
	/// </summary>
	MapSelectKind showKind = MapSelectKind.LOBBY;

	public FreeFishingGrp 	freeFisningGrp;
	public RoadGrp 			roadGrp;
	public RivalGrp 		rivalGrp;
	public TimeAttackGrp 	timeAttackGrp;
	public ContestGrp		contestGrp;
	
	public GameObject goLobby;
	public GameObject goMapInfo;
	public BlurSetter blurSetter;
	
	public Transform trGoRoad;
	public Transform trGoDayBtn;
	public Transform trSpotAlbum;
	
	public ParticleSystem MapChange_Particle;
	

	public TweenPosition lobbyTweenPosition;
	public TweenAlpha bgTweenAlpha;
	
	public GameObject goMapBG;

	Vector2 startPos;
	public GameObject FocusInfo;
	
	private string m_strMapBestUserNick = string.Empty; 

	public GameObject[] mapBG;
	public GameObject mapBgRival;
	
	public GameObject mapBgTimeAttack;
	
	/// <summary>
	/// Map ID on screen; it equals a zero-based spot-album map index plus 101, as SetEndSpotQuest
	/// relies on.
	/// </summary>
	private int			m_iCurrnetMapIndex = 0;
	
	public SelectMapItem mapItem;
	
	public CameraFadeControl bgCameraZoomControl;
	
	public GameObject GoHotTime;
	public UILabel labHotTimeRemain;
	
	public Transform 	trMapBG;
	public GameObject 	goMapBg;
	
	private bool		m_bisMovingView = false;

	/// <summary>
	/// True from FadeOut until FadeIn; OnFinishFade uses it to tell a finished fade-out, which
	/// swaps content, from a finished fade-in.
	/// </summary>
	private bool m_bIsFadeOut = false;
	
	/// <summary>
	/// Stage the road view starts from, set in ChangeView; SetRoadStartPosition sets it to -1
	/// afterwards.
	/// </summary>
	public int mStartRoadIndex = 0;

	/// <summary>
	/// Scroll view position right after ResetPosition, captured in SetRoadStartPosition;
	/// ScrollToItem offsets from it, so that method must have run first.
	/// </summary>
	private Vector3 mInitPosition;

	/// <summary>
	/// NonSerialized keeps Unity from storing these arrays, so the 410-entry initializers always
	/// apply; mPointPosition holds each stage point's y for ScrollToItem.
	/// </summary>
	[System.NonSerialized]
	public float[] mPointPosition = new float[410];
	
	/// <summary>
	/// Filled one slot at a time by SetRoadPoint; the loops further down dereference every one of
	/// the 410 slots, so all must hold a point before they run.
	/// </summary>
	[System.NonSerialized]
	public RoadPoint[] mRoadPoint = new RoadPoint[410];

	/// <summary>
	/// Looks the panel up with FindObjectOfType on first use and returns the cached reference after
	/// that; it returns null while no panel exists.
	/// </summary>
	public static SelectMapPanel Instance ()
	{
		if (inst == null)
			inst = FindObjectOfType (typeof(SelectMapPanel)) as SelectMapPanel;
		return inst;
	}

	/// <summary>
	/// Every visit starts in the lobby with map info hidden, and the first child of the bottom
	/// select-map menu is put back at the origin.
	/// </summary>
	void Awake ()
	{
		m_bTimeAttackTimer = false;
		
		goMapInfo.SetActive(false);
		goLobby.SetActive(true);
		
		showKind = MapSelectKind.LOBBY;
		
		RF2UI_Control.instance().Root_Menu_Bottom_SelectMap.transform.GetChild(0).transform.localPosition = Vector3.zero;
	}

	/// <summary>
	/// Shows the map last chosen in selectMapControl without the change effect, hides the side
	/// menu, then applies quest locks and contest state.
	/// </summary>
	void Start ()
	{
		int nMapIndex = RF2UI_Control.instance().selectMapControl.MapIndex;
		SetSelectMapPage(nMapIndex, false);
		RF2UI_Control.instance().SetSideMneu(false);
		
		CheckMenuLock();
		SetContestMenu();
	}
	
	/// <summary>
	/// Re-parents under Root_grp[7] and copies PlayerInfoPoint's local scale; local position
	/// becomes (1,1,1) and rotation is reset.
	/// </summary>
	public void SetParent()
	{
		transform.parent = RF2UI_Control.instance().Root_grp[7].transform;
		transform.localPosition = Vector3.one;
		transform.localRotation = Quaternion.identity;
		transform.localScale = RF2UI_Control.instance().PlayerInfoPoint.transform.localScale;
	}
	
	/// <summary>
	/// Regular map IDs start at 101, so only mapBG[index-101] stays active, e.g. 103 leaves
	/// mapBG[2] on. ID 200 shows the rival background and 201 the time-attack one; any other ID
	/// hides both.
	/// </summary>
	private void SetMapBg(int index)
	{
		int nId = index - 101;
		for( int i = 0; i < mapBG.Length; i++ )
		{
			mapBG[i].SetActive( nId == i );
		}
		
		if( index == 200 )
		{
			mapBgRival.SetActive(true);
			mapBgTimeAttack.SetActive(false);
		}
		else if( index == 201 )
		{
			mapBgRival.SetActive(false);
			mapBgTimeAttack.SetActive(true);
		}
		else
		{
			mapBgRival.SetActive(false);
			mapBgTimeAttack.SetActive(false);
		}
	}

	public void SetSelectMapPage(int index, bool isEffect)
	{
		// An index at or past selectMapControl.MAX_STAGE wraps to 101 and is written back through
		// SetStage so the controller and this panel agree.
		if (index >= RF2UI_Control.instance().selectMapControl.MAX_STAGE )
		{
			index = 101;
			RF2UI_Control.instance().selectMapControl.SetStage(index);
		}
		
		m_iCurrnetMapIndex = index;
		
		mapItem.SetMapInfo(m_iCurrnetMapIndex, isEffect);
		
		RF2UI_Control.instance().spotAlbumQuestt_Mgr.CheckEndQuest();
		
		SetMapBg(m_iCurrnetMapIndex);
		
		if( isEffect )
		{
			// The off-then-on toggle lets repeated page changes trigger the effect again even
			// while its object is already active.
			MapChange_Particle.gameObject.SetActive(false);
			MapChange_Particle.gameObject.SetActive(true);
		}
	}
	
	
	
	/// <summary>
	/// Counts the map's fish list minus a trailing run of IDs in 700..799; the backward scan stops
	/// at the first ID outside that range. E.g. [12, 705, 30, 710, 799] gives 5 - 2 = 3, since 705
	/// sits before 30 and still counts.
	/// </summary>
	private int GetTotalSpotFishCount(int mapID)
	{
		int[] 		arrFid 			= null;
		int 		TotalCatchFish 	= 0;
		
		ArrayList	alNeedfish 		= GlobalData.Instance().GetMapFishList(mapID);
		arrFid 						= new int[alNeedfish.Count];
		
        // CopyTo into an int[] needs every ArrayList element to be a boxed int, otherwise it
        // throws.
        alNeedfish.CopyTo(arrFid);
		
		TotalCatchFish = arrFid.Length;
		
		for (int i = arrFid.Length - 1; i >= 0 ; i--)
        {
			if ( arrFid[i] >= 700 && arrFid[i] < 800 )
			{
				TotalCatchFish -= 1;
			}
			else 
				break;
		}
		return TotalCatchFish;
	}

	/// <summary>
	/// Ignores reports for maps other than the one on screen (zero-based mapIndex plus 101). The
	/// gauge rate is the caught share in whole percent, truncated: 7 of 9 gives (int)77.8 = 77.
	/// </summary>
	public void SetEndSpotQuest(int mapIndex, bool isEnd)
	{
		int nCurrentIndex = mapIndex + 101;
		if( nCurrentIndex != m_iCurrnetMapIndex )
			return;
		
		int nCatcCount = RF2UI_Control.instance().spotAlbumQuestt_Mgr.GetCatchFishCount(mapIndex);
		int nTotalCount = GetTotalSpotFishCount(nCurrentIndex);
		int nGaugeRate = (int)((nCatcCount * 100.0f) / nTotalCount);
		
		mapItem.SetSpotInfo(isEnd, nGaugeRate);
	}
	public void OnClickNextPage()
	{
		RF2UI_Control.instance().ChangeSelectMapPage(true);
	}
	
	public void OnClickPrePage()
	{
		RF2UI_Control.instance().ChangeSelectMapPage(false);
	}
	

	
	/// <summary>
	/// Routes by the clicked object's name, so renaming those button objects breaks the match;
	/// other names do nothing.
	/// </summary>
	public void OnClickGameCenter( GameObject go )
	{
		switch (go.name)
		{
			case "22_achievement_btn":
				MonoSingleton<SocialMgr>.Instance.ShowAchivement();


				break;
			case "22_leaderboard_btn":
				MonoSingleton<SocialMgr>.Instance.ShowLeaderboard();
				
				
				break;
		}
	}
	
	/// <summary>
	/// Starts at 0; the sign-in button acts only while it is 0 and then sets it to 1.
	/// </summary>
	int gpgsProgress;
	
	void LoadingGPGS( int progress ){
		gpgsProgress = progress;
	}
	
	public void OnClickBTN_Google( GameObject go )
	{
		switch (go.name)
		{
			case "Google_SignInBTN":
				if( gpgsProgress == 0 )
				{
					LoadingGPGS( 1 );
				}

				break;
			case "Google_GameCenter_btn":
				// The flag on RF2UI_Control keeps repeated clicks from opening the popup a second
				// time.
				if(!RF2UI_Control.instance().isLoadGooglePopup){
					RF2UI_Control.instance().popup_control.ShowGooglePlayPopUp();
					RF2UI_Control.instance().isLoadGooglePopup =true;
				}
				break;
		}
	}
	
	public void OnclickQuestGo()
	{
	}
	
	/// <summary>
	/// blockPanel is raised first, so input stays blocked while catch data for the selected map is
	/// requested.
	/// </summary>
	public void OnclickMapInfo()
	{
		RF2UI_Control.instance().blockPanel.SetActive(true);
		RF2UI_Control.instance().facebook_json.ReqSpotAlbumCatchFish( RF2UI_Control.instance().selectMapControl.MapIndex );
	}
	
	
	public void ShowFocusInfo(bool isShow)
	{
		FocusInfo.SetActive( isShow );
	}
	
	public void OnclicBestUserInfo()
	{
	}

	/// <summary>
	/// The quest is started and the stage set before the flags are written and OnClickGoFishing is
	/// called; the road menu and stage group are hidden only after that.
	/// </summary>
	public void GoQuestMap(int questID, int mapIndex)
	{
		// 1. 퀘스트 시작
		RF2UI_Control.instance().mainQuest_Mamanger.StartQuest(questID);
		
		// 2. 낚시를 가는 맵을 설정한다.
		RF2UI_Control.instance().selectMapControl.SetStage(mapIndex);

		RF2UI_Control.instance().m_bIsTournament	= false;
		RF2UI_Control.instance().m_bIsBattleQuest	= true;
	
		RF2UI_Control.instance().m_bBlockCheck		= true;

		RF2UI_Control.instance().OnClickGoFishing();
		RF2UI_Control.instance().HideRoadMenu();
		roadGrp.goStageGrp.SetActive(false);
		
		// Adbirx Retention 이벤트 카운트
		MonoSingleton<Analytics.Adbrix>.Instance.AdbrixRetention("Click_Enter", "Quest_Btn");
	}

	/// <summary>
	/// Sets the stage and clears both the tournament and battle-quest flags before going fishing.
	/// </summary>
	public void GoDay(int index)
	{
		RF2UI_Control.instance().selectMapControl.SetStage(index);
		RF2UI_Control.instance().m_bIsTournament	= false;
		RF2UI_Control.instance().m_bIsBattleQuest	= false;
		RF2UI_Control.instance().OnClickGoFishing();
	}

	/// <summary>
	/// Like GoDay but leaves m_bIsBattleQuest unchanged.
	/// </summary>
	public void GoNight(int index)
	{
		RF2UI_Control.instance().selectMapControl.SetStage(index);
		RF2UI_Control.instance().m_bIsTournament	= false;
		RF2UI_Control.instance().OnClickGoFishing();
	}


	public void StartBgCameraZoomIn()
	{
		bgCameraZoomControl.StartZoom(40f, 20f, 0.5f);
	}

	public void SetRivalBg()
	{
		SetMapBg(200);
	}
	public void SetTimeAttackBg()
	{
		SetMapBg(201);
	}
	/// <summary>
	/// Until quest 1020 is cleared, all rival groups hide and the lock label shows 20 in place of
	/// the '#' in local string 0. After that, exactly one of the NotYet, WaitResult or Rival groups
	/// is shown, each with the remaining-time label visible.
	/// </summary>
	public void SetRivalGrp( RivalState rivalState, int rivalRank, int myLeagueGrade)
	{
		if( RF2UI_Control.instance().mainQuest_Mamanger.lastQuestID < 1020)
		{
			rivalGrp.goRivalInfo.SetActive(false);
			rivalGrp.goRivalWait.SetActive(false);
			rivalGrp.goRivalNotYet.SetActive(false);
			rivalGrp.labRemainTime.gameObject.SetActive(false);
			
			rivalGrp.goLock.SetActive(true);
			string lockLvInfo = RF2UI_Control.instance().m_UI_SystemFont.GetLocalString(0);
			lockLvInfo = lockLvInfo.Replace("#",20.ToString() );
			rivalGrp.labLock.text = lockLvInfo;
		}
		else
		{
			rivalGrp.goLock.SetActive(false);
			
			if( rivalState == RivalState.NotYet )
			{
				rivalGrp.goRivalInfo.SetActive(false);
				rivalGrp.goRivalWait.SetActive(false);
				rivalGrp.goRivalNotYet.SetActive(true);
				rivalGrp.labRemainTime.gameObject.SetActive(true);
				
				rivalGrp.labPossEnterTxt.text = RF2UI_Control.instance().m_UI_SystemFont.GetRival(11);
			}
			else if( rivalState == RivalState.WaitResult )
			{
				rivalGrp.goRivalInfo.SetActive(false);
				rivalGrp.goRivalWait.SetActive(true);
				rivalGrp.goRivalNotYet.SetActive(false);
				rivalGrp.labRemainTime.gameObject.SetActive(true);
				rivalGrp.labWaitResultTxt.text = RF2UI_Control.instance().m_UI_SystemFont.GetRival(12);
			}
			else if( rivalState == RivalState.Rival )
			{
				// The '@' in rival string 2 becomes the rank, and the icon name is built from the
				// grade, e.g. grade 3 gives ico_rival_g3; MakePixelPerfect then sizes the sprite
				// to it.
				rivalGrp.labMyRank.text = RF2UI_Control.instance().m_UI_SystemFont.GetRival(2).Replace("@", rivalRank.ToString()); 
				rivalGrp.sprLeagueIcon.spriteName = "ico_rival_g"+myLeagueGrade.ToString();
				rivalGrp.sprLeagueIcon.MakePixelPerfect();
				rivalGrp.goRivalInfo.SetActive(true);
				rivalGrp.goRivalWait.SetActive(false);
				rivalGrp.goRivalNotYet.SetActive(false);
				rivalGrp.labRemainTime.gameObject.SetActive(true);
			}
		}
	}
	
	public void SetRivalRank( int rivalRank )
	{
		rivalGrp.labMyRank.text = RF2UI_Control.instance().m_UI_SystemFont.GetRival(2).Replace("@", rivalRank.ToString()); 
	}
	
	public void SetRivalEndTime( long endTime )
	{
		rivalGrp.labRemainTime.text = GlobalData.Instance().getReminTimeHHMMSS(endTime);
	}
	
	/// <summary>
	/// Routes lobby buttons by object name; both contest buttons go to ClickTournamentMenu, and
	/// view changes go through ChangeView so its same-view guard applies.
	/// </summary>
	public void OnClickLobby( GameObject go )
	{
		switch (go.name)
		{
			case "7_Btn_Rival":
				RF2UI_Control.instance().rival_Manager.OnClickRival();
				break;
			case "7_Btn_GoFishing":
				ChangeView(MapSelectKind.SELECTMAP);
				break;
			case "5_btn_back":
				ChangeView(MapSelectKind.LOBBY);
				break;
			case "7_Btn_Road":
				ChangeView(MapSelectKind.ROAD);
				break;
			case "7_Btn_TimeAttack":
				RF2UI_Control.instance().popup_control.OpenTimeAttackPopup();
				break;
			case "7_Btn_Contest_NotOpen":	
			case "7_Btn_Contest_Open":	
			RF2UI_Control.instance().mTournamentDataMgr.ClickTournamentMenu();
				
				break;
		}
	}
	
	/// <summary>
	/// Back from map select or road returns to the lobby; from any other view it opens the exit
	/// popup.
	/// </summary>
	public void CheckBackKey()
	{
		if( showKind == MapSelectKind.SELECTMAP || showKind == MapSelectKind.ROAD)
		{
			ChangeView(MapSelectKind.LOBBY);
		}
		else
		{
			RF2UI_Control.instance().popup_control.ShowExitPopup();	
		}
	}
	
	/// <summary>
	/// Each lock compares the last cleared quest ID with 1000 plus the required number, and the
	/// label shows that number: lastQuestID 1015 unlocks free fishing (1003) but keeps rival (1020)
	/// and time attack (1040) locked. Unlocking rival only hides its lock; SetRivalGrp decides
	/// which rival group appears.
	/// </summary>
	public void CheckMenuLock()
	{
		string lockLvInfo = RF2UI_Control.instance().m_UI_SystemFont.GetLocalString(0);
		int nLastQuestID = RF2UI_Control.instance().mainQuest_Mamanger.lastQuestID;
		// 자유낚시
		if( nLastQuestID < (1000+3) )
		{
			freeFisningGrp.goLock.SetActive(true);
			freeFisningGrp.labLock.text = lockLvInfo.Replace("#", 3.ToString() );
		}
		else
		{
			freeFisningGrp.goLock.SetActive(false);
		}

		// 라이벌
		if( nLastQuestID < (1000+20) )
		{
			rivalGrp.goRivalInfo.SetActive(false);
			rivalGrp.goRivalWait.SetActive(false);
			rivalGrp.goRivalNotYet.SetActive(false);
			rivalGrp.labRemainTime.gameObject.SetActive(false);
			
			rivalGrp.goLock.SetActive(true);
			
			rivalGrp.labLock.text = lockLvInfo.Replace("#",20.ToString() );
		}
		else
		{
			rivalGrp.goLock.SetActive(false);
		}
		
		// 타임어택
		if( nLastQuestID < (1000+40) )
		{
			timeAttackGrp.goLock.SetActive(true);
			timeAttackGrp.labLock.text = lockLvInfo.Replace("#",40.ToString() );

		}
		else
		{
			timeAttackGrp.goLock.SetActive(false);
		}
	}
	
	/// <summary>
	/// Returns early for the current view. Only showKind changes at once; the rest of each switch
	/// waits on tween and fade callbacks. The lobby slides to x -800 for map select and to +800 for
	/// road.
	/// </summary>
	public void ChangeView(MapSelectKind nextKind)
	{
		if(showKind == nextKind)
			return;
		
		MapSelectKind prevKind = showKind;
		showKind = nextKind;
		if (showKind == MapSelectKind.SELECTMAP)
		{
			lobbyTweenPosition.to = new Vector3(-800, -50, 0);
			goLobby.GetComponent<UIPlayTween>().Play(true);
			
			RF2UI_Control.instance().Root_Menu_Bottom_SelectMap.GetComponent<UIPlayTween>().Play(true);
			
			blurSetter.PlayForward();
		}
		else if (showKind == MapSelectKind.LOBBY)
		{
			CheckMenuLock();
			SetContestMenu();
			// Which animation reverses depends on the view being left; leaving ROAD fades the
			// background out first and OnFinishFade completes the swap.
			if(prevKind == MapSelectKind.SELECTMAP)
			{
				goMapInfo.GetComponent<UIPlayTween>().Play(false);
				
				blurSetter.PlayReverse();
			}
			else if( prevKind == MapSelectKind.ROAD )
			{
				StartCoroutine(FadeOut());
				RF2UI_Control.instance().RoadMenuGrp.root.GetComponent<UIPlayTween>().Play(false);
			}
		}
		else if (showKind == MapSelectKind.ROAD)
		{
			RF2UI_Control.instance().mainQuest_Mamanger.CheckStarQuest();
			
			lobbyTweenPosition.to = new Vector3(800, -50, 0);
			goLobby.GetComponent<UIPlayTween>().Play(true);
			RF2UI_Control.instance().Root_Menu_Bottom_SelectMap.GetComponent<UIPlayTween>().Play(true);
			
			
			// During the road-scroll tutorial the road starts at stage 0; otherwise at the last
			// cleared quest minus 1000, e.g. 1057 gives 57, then clamped to at most 409.
			if ( TutorialMgr.Instance().IsPlayingTutorial( (int)TUTORIAL_PLAYINFO.ROAD_SCROLL ) )
			{
				mStartRoadIndex = 0;
			}
			else
			{
				mStartRoadIndex = RF2UI_Control.instance().mainQuest_Mamanger.lastQuestID - 1000;
			}

			if(mStartRoadIndex >= MAX_STAGE-1)
				mStartRoadIndex = MAX_STAGE-1;
			
			roadGrp.bgWidget.alpha = 0f;
			roadGrp.root.SetActive(true);
			roadGrp.playTween.Play(true);
			StartCoroutine(FadeOut());
			
		}
	}


	/// <summary>
	/// Adds the last stage's y, its grandparent's y and a fixed 618, e.g. parent 100 and child 2000
	/// give 2718.
	/// </summary>
	float scrollMaxLength()
	{
		float parentY = roadGrp.lastStage.transform.parent.parent.localPosition.y;
		float childY  = roadGrp.lastStage.transform.localPosition.y;
		
		float retY = parentY + childY + 618f;
		return retY;
	}

	/// <summary>
	/// Shifts the item y by the same 618, divides by scrollMaxLength and clamps to 0..1: y 741 with
	/// length 2718 gives 1359/2718 = 0.5, and any y at or below -618 gives 0.
	/// </summary>
	float GetScrollRatio( float itemY )
	{
		float maxLength = scrollMaxLength();
		float copyItemY = itemY + 618f;
		float ratio = 0;
		if(copyItemY > 0)
		{	
			ratio = copyItemY / maxLength;
		}
		
		if(ratio > 1f)
			ratio = 1f;
			
		return ratio;
	}
	
	/// <summary>
	/// Resets the scroll view, records that spot as mInitPosition, then sets the vertical drag
	/// amount to 1 - ratio, so ratio 0 lands at drag amount 1.
	/// </summary>
	public void SetRoadStartPosition(float itemY)
	{
		roadGrp.scrollView.ResetPosition();
		mInitPosition = roadGrp.scrollView.transform.localPosition;
		float ratio = GetScrollRatio(itemY);
		roadGrp.scrollView.SetDragAmount(0, 1f-ratio, false);
		Instance().mStartRoadIndex = -1;
	}
	
	/// <summary>
	/// Springs the scroll view down from mInitPosition by length times the item's ratio at strength
	/// 10, e.g. length 2718 and ratio 0.5 move y by -1359. mPointPosition[index] must hold that
	/// item's y.
	/// </summary>
	public void ScrollToItem(int index)
	{
		Vector3 itemSize = roadGrp.scrollView.bounds.size;
		
		float height = scrollMaxLength();
		float ratio = GetScrollRatio(mPointPosition[index]);
		float y = mInitPosition.y - height * ratio;
		
		SpringPanel.Begin(roadGrp.scrollView.gameObject, new Vector3(mInitPosition.x,y,mInitPosition.z), 10f);
	}
	
	/// <summary>
	/// Scrolls to the last cleared quest's stage index, capped at MAX_STAGE-1 so it stays inside
	/// mPointPosition.
	/// </summary>
	public void SetRoadCurrentStage()
	{
		int nSetStage = RF2UI_Control.instance().mainQuest_Mamanger.lastQuestID - 1000;

		
		if( nSetStage >= MAX_STAGE )
		{
			nSetStage = MAX_STAGE-1;
		}
		ScrollToItem(nSetStage);
	}
	
	/// <summary>
	/// After a fade-out into ROAD it shows the side and road menus, swaps the map background for
	/// the road one, fades back in and refreshes friend markers by clearing them and requesting the
	/// friend list. After a fade-out into LOBBY it reverses those swaps, and after a fade-in back
	/// in the lobby the road root is deactivated.
	/// </summary>
	public void OnFinishFade()
	{
		if(m_bIsFadeOut)
		{
			if(showKind == MapSelectKind.ROAD)
			{
				RF2UI_Control.instance().SetSideMneu(true);
				int nSetStage = RF2UI_Control.instance().mainQuest_Mamanger.lastQuestID + 1 - 1000;
				if( nSetStage >= MAX_STAGE )
				{
					nSetStage = MAX_STAGE;
				}
				
				RF2UI_Control.instance().RoadMenuGrp.root.SetActive(true);
				RF2UI_Control.instance().RoadMenuGrp.root.GetComponent<UIPlayTween>().Play(true);
				goMapBG.SetActive(false);
				roadGrp.mapBg.SetActive(true);
				StartCoroutine(FadeIn());
				
				ClearFriendsQuest();
				RF2UI_Control.instance().facebook_json.RequestFriendList(true,false);
			}
			else if(showKind == MapSelectKind.LOBBY)
			{
				RF2UI_Control.instance().SetSideMneu(false);
				goLobby.GetComponent<UIPlayTween>().Play(true);
				
				RF2UI_Control.instance().Root_Menu_Bottom_SelectMap.GetComponent<UIPlayTween>().Play(false);
				
				roadGrp.playTween.Play(false);

				goMapBG.SetActive(true);
				roadGrp.mapBg.SetActive(false);
				StartCoroutine(FadeIn());
			}
		}
		else
		{
			if(showKind == MapSelectKind.LOBBY)
			{
				roadGrp.root.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Sets m_bIsFadeOut at once, then after the frame ends raises the panel background from 0.01
	/// to 1 alpha; when returning to the lobby the road background runs the other way, from 1 to
	/// 0.01.
	/// </summary>
	private IEnumerator FadeOut()
	{
		m_bIsFadeOut = true;
		yield return new WaitForEndOfFrame();
		
		bgTweenAlpha.from = 0.01f;
		bgTweenAlpha.to = 1f;
		bgTweenAlpha.ResetToBeginning();
		bgTweenAlpha.PlayForward();
		bgTweenAlpha.enabled = true;
		
		
		if(showKind == MapSelectKind.LOBBY)
		{
			roadGrp.bgTweenAlpha.from = 1f;
			roadGrp.bgTweenAlpha.to = 0.01f;
			roadGrp.bgTweenAlpha.ResetToBeginning();
			roadGrp.bgTweenAlpha.PlayForward();
			roadGrp.bgTweenAlpha.enabled = true;
		}
	}

	/// <summary>
	/// Clears m_bIsFadeOut and fades the panel background from 1 to 0. In ROAD the road background
	/// rises to 1 and blur plays forward, and during either road tutorial step the tutorial
	/// advances after one second; in other views blur reverses.
	/// </summary>
	private IEnumerator FadeIn()
	{
		m_bIsFadeOut = false;
		yield return new WaitForEndOfFrame();
		
		bgTweenAlpha.from = 1f;
		bgTweenAlpha.to = 0f;
		bgTweenAlpha.ResetToBeginning();
		bgTweenAlpha.PlayForward();
		bgTweenAlpha.enabled = true;
		
		if(showKind == MapSelectKind.ROAD)
		{
			roadGrp.bgTweenAlpha.from = 0f;
			roadGrp.bgTweenAlpha.to = 1f;
			roadGrp.bgTweenAlpha.ResetToBeginning();
			roadGrp.bgTweenAlpha.PlayForward();
			roadGrp.bgTweenAlpha.enabled = true;
			blurSetter.PlayForward();
			
			if ( TutorialMgr.Instance().IsPlayingTutorial( (int)TUTORIAL_PLAYINFO.ROAD_SCROLL )
				|| TutorialMgr.Instance().IsPlayingTutorial( (int)TUTORIAL_PLAYINFO.ROADMARK_INFO ) )
			{
				yield return new WaitForSeconds(1f);
				
				TutorialMgr.Instance().NextStep();
			}
		}
		else
		{
			blurSetter.PlayReverse();
		}
	}
	

	/// <summary>
	/// The lobby slide has ended; map info appears only if the view is still SELECTMAP, so a view
	/// change in between skips it.
	/// </summary>
	public void OnFinishMoveLobby()
	{
		if(showKind == MapSelectKind.SELECTMAP)
		{
			goMapInfo.SetActive(true);
			goMapInfo.GetComponent<UIPlayTween>().Play(true);
		}
	}

	/// <summary>
	/// Map info has finished hiding; back in the lobby, the lobby and bottom menu tweens play in
	/// reverse to slide them in again.
	/// </summary>
	public void OnFinishMoveMapSelect()
	{
		if(showKind == MapSelectKind.LOBBY)
		{
			goMapInfo.SetActive(false);
			goLobby.GetComponent<UIPlayTween>().Play(false);
			
			RF2UI_Control.instance().Root_Menu_Bottom_SelectMap.GetComponent<UIPlayTween>().Play(false);
		}
	}
	
	
	
	
	/// <summary>
	/// Locked below quest 1040 with the label showing 40. Otherwise it stores rank and end time,
	/// starts the per-frame countdown and draws it once now; rank 0 shows the no-ranking text
	/// instead of the rank string.
	/// </summary>
	public void SetTimeAttack( int myRank, long endTime)
	{
		if( RF2UI_Control.instance().mainQuest_Mamanger.lastQuestID < 1040 )
		{
			string lockLvInfo = RF2UI_Control.instance().m_UI_SystemFont.GetLocalString(0);
			lockLvInfo = lockLvInfo.Replace("#",40.ToString() );
			timeAttackGrp.goLock.SetActive(true);
			timeAttackGrp.labLock.text = lockLvInfo;
		}
		else
		{
			timeAttackGrp.goLock.SetActive(false);
			m_iTimeAttackMyRanking = myRank;
			if( m_iTimeAttackMyRanking == 0 )
			{
				// 순위 없음
				timeAttackGrp.labMyRanking.text = RF2UI_Control.instance().m_UI_SystemFont.GetLang_Tournament(14);
			}
			else
			{
				timeAttackGrp.labMyRanking.text = RF2UI_Control.instance().m_UI_SystemFont.GetRival(2).Replace("@", m_iTimeAttackMyRanking.ToString()); 
			}
			m_lTimeAttackEndtime = endTime;
			
			m_bTimeAttackTimer = true;
			SetTimeAttackRemainTime( m_lTimeAttackEndtime );
		}
	}	
	/// <summary>
	/// Redraws the ranking label from the cached rank, with the same zero-rank rule as
	/// SetTimeAttack, but only when Player.Rank is at least 15.
	/// </summary>
	public void ChageLangTimeAttack()
	{
		if( Player.Instance().Rank >= 15 )
		{
			if( m_iTimeAttackMyRanking == 0 )
			{
				// 순위 없음
				timeAttackGrp.labMyRanking.text = RF2UI_Control.instance().m_UI_SystemFont.GetLang_Tournament(14);
			}
			else
			{
				timeAttackGrp.labMyRanking.text = RF2UI_Control.instance().m_UI_SystemFont.GetRival(2).Replace("@", m_iTimeAttackMyRanking.ToString()); 
			}
		}
	}
	
	/// <summary>
	/// Below quest 1010 the contest is locked and its timer stops. Otherwise Ready status shows the
	/// ready text and leaves m_bContestTimer as it was; any other status shows the go-contest text
	/// during tournament time, or the not-yet group outside it, and starts the countdown.
	/// </summary>
	public void SetContestMenu()
	{
		string lockLvInfo = RF2UI_Control.instance().m_UI_SystemFont.GetLocalString(0);
		int nLastQuestID = RF2UI_Control.instance().mainQuest_Mamanger.lastQuestID;

		// 콘테스트
		if( nLastQuestID < (1000+10) )
		{
			contestGrp.goContest_MenuLock.SetActive(true);
			contestGrp.goContest_MenuOpen.SetActive(false);
			
			lockLvInfo = lockLvInfo.Replace("#",10.ToString() );
			contestGrp.labLock.text = lockLvInfo;
			
			m_bContestTimer = false;
		}
		else
		{
			contestGrp.goContest_MenuLock.SetActive(false);
			contestGrp.goContest_MenuOpen.SetActive(true);
			
			if( RF2UI_Control.instance().mTournamentDataMgr.GetTournamentStatus() == TOURNAMENT_STATUS.Ready )
			{
				contestGrp.goContestReady.SetActive(true);
				contestGrp.goContestYet.SetActive(false);
				contestGrp.goContestTime.SetActive(false);
				contestGrp.labReady.text = RF2UI_Control.instance().m_UI_SystemFont.GetLocalString(9);
			}
			else
			{
				contestGrp.goContestReady.SetActive(false); 
				if( RF2UI_Control.instance().mTournamentDataMgr.IsTournamentTime() )
				{
					contestGrp.goContestYet.SetActive(false);
					contestGrp.goContestTime.SetActive(true);
					contestGrp.labGoContestTxt.text = RF2UI_Control.instance().m_UI_SystemFont.GetLocalString(1);
				}
				else
				{
					contestGrp.goContestYet.SetActive(true);
					contestGrp.goContestTime.SetActive(false);
				}
				m_bContestTimer = true;
			}
		}
	}
	
	public void SetTimeAttackRemainTime( long endTime )
	{
		timeAttackGrp.labRemainTime.text = GlobalData.Instance().getReminTimeHHMMSS(endTime);
	}

	/// <summary>
	/// Each frame, redraws the countdowns whose flags are set; both contest labels get the same
	/// string. The hot-time label shows only while HotTimeEndTime is positive.
	/// </summary>
	void Update()
	{
		if( m_bTimeAttackTimer )
			SetTimeAttackRemainTime( m_lTimeAttackEndtime );
		
		if( m_bContestTimer )
		{
			contestGrp.labRemainNextTime.text = RF2UI_Control.instance().mTournamentDataMgr.GetRemainTimeString();
			contestGrp.labRemainTime.text = RF2UI_Control.instance().mTournamentDataMgr.GetRemainTimeString();
		}
		Player P = Player.Instance();
		if( P.HotTimeEndTime > 0 )
		{
			GoHotTime.SetActive(true);
			labHotTimeRemain.text = GlobalData.Instance().getReminTimeMMSSWithTxt(P.HotTimeEndTime);
		}
		else
		{
			GoHotTime.SetActive(false);
		}
	}
	
	public MapSelectKind GetCheckViewKindForHelp()
	{	
		if( m_bisMovingView == true )
			return MapSelectKind.MOVING;
		
		return showKind;

	}
	
	public void CloseRoadUI()
	{
		if(showKind == MapSelectKind.ROAD)
		{
			ChangeView(MapSelectKind.LOBBY);
		}
	}
	
	/// <summary>
	/// Stores the point for one stage; index must be within 0..409.
	/// </summary>
	public void SetRoadPoint(int index, RoadPoint rPoint)
	{
		if(mRoadPoint[index] != null)
		{
			mRoadPoint[index] = null;
		}
		mRoadPoint[index] = rPoint;
	}
	
	/// <summary>
	/// Refreshes each active road point; all 410 slots must already hold a point.
	/// </summary>
	public void UpdateRoadPoint()
	{
		for(int i = 0; i < mRoadPoint.Length; i++)
		{
			if(mRoadPoint[i].gameObject.activeSelf)
			{
				mRoadPoint[i].SetStatus();
			}
		}
	}
	
	public void ClearFriendsQuest()
	{
		for(int i = 0; i < mRoadPoint.Length; i++)
		{
			if(mRoadPoint[i].gameObject.activeSelf)
			{
				mRoadPoint[i].ClearFriendList();
			}
		}
	}
	
	/// <summary>
	/// Quest IDs map to slots by subtracting 1001, e.g. quest 1005 goes to slot 4, one below the
	/// lastQuestID - 1000 index used for scrolling; IDs past the array end are dropped.
	/// </summary>
	public void AddFriendsQuest(string so_userid, int soType, string profileURL, int questID)
	{
		int idx = questID - 1001;
		if(idx < mRoadPoint.Length)
		{
			mRoadPoint[idx].AddFriends(so_userid, soType, profileURL);
		}
	}
	
	/// <summary>
	/// Applies the friend profiles gathered by AddFriendsQuest to each active road point.
	/// </summary>
	public void SetFriendQuest()
	{
		for(int i = 0; i < mRoadPoint.Length; i++)
		{
			if(mRoadPoint[i].gameObject.activeSelf)
			{
				mRoadPoint[i].SetFriendsProfile();
			}
		}
	}
}
