/*
 * Drives the time-attack lobby popup. Awake requests ranking data with packet 9013, and the reply
 * chooses between a cooldown view and an active view that shows the player's rank, the top three
 * rankers, and the entry and reset buttons. Update refreshes the countdown each frame, and once
 * endTime passes it waits 20 seconds and refetches through ReLoadData, repeating while the time is
 * still past. Buttons open a scrolling ranking window with current and last tabs and a
 * reward-bracket list, start a run with packet 9010, or buy a challenge reset with packet 9014
 * after a confirmation popup that calls back AfterReallyPopup. m_bWaitNet blocks button input
 * while a request is pending.
 */
using UnityEngine;
using JsonFx.Json;

public class TimeAttackPopup : MonoBehaviour {

	/// <summary>
	/// Set in Awake; Json_9013's constructor reads rankingType through it, so every 9013 request
	/// needs a live popup.
	/// </summary>
	public static TimeAttackPopup Instance { get; private set; }

	/// <summary>
	/// Chooses which tab the ranking window shows; separate from rankingType, which decides what
	/// the next 9013 request asks for.
	/// </summary>
	enum TimeAttackRank_Type { Current, Last }
	
	public Texture2D defaltPic;
	
	public GameObject goCoolTime;	//타임어택 쿨타임
	public GameObject goInTime;		//타임어택 활동시간

	public UILabel labCoolTimeTxt;
	public UILabel labCoolTimeValue;
	
	public UILabel labRemainTime;
	
	public UILabel[] labRule;
	public UILabel labRewardTxt;
	public UILabel labRankingTxt;

	public UILabel labMyRankingTxt;
	public UILabel labMyRankingValue;
	public GameObject goExistRanking;
	public GameObject goEmptyRanking;
	public UILabel labNoRanking;

	public RankerInfo[] rankerInfo;
	
	public GameObject goGoMask;
	public GameObject goGoBtn;
	public GameObject goGoEffect;
	public UILabel labEnergyCount;
	public UILabel labEnterTxt;
	public UILabel labEnterCount;
	public GameObject goResetBtn;
	public UILabel labResetCount;
	public UILabel labResetPrice;
	public GameObject goLimitBtn;
	public UILabel labLimit;

	/// <summary>
	/// Current-period reply; the lobby, the rewards and the ranker info all read from it.
	/// </summary>
	public Result_9013 timeAttackRankingData = null;
	/// <summary>
	/// Last-period reply, read only by the Last tab of the ranking window.
	/// </summary>
	public Result_9013 timeAttackLastRankingData = null;
	public int rankingType = 0;		// 0: 현재 랭킹, 1: 지난 랭킹

	//창
	public GameObject goBaseWindow;
	public GameObject goRankingPopup;

	public RewardInfoGrp rewardInfoGrp;
	public RankingGrp rankingGrp;
	
	/// <summary>
	/// Lets Update refresh the countdown; cleared once endTime passes so the expiry handling runs
	/// once per reply.
	/// </summary>
	bool m_bTimerON = false;
	/// <summary>
	/// Starts true so input is ignored until the first ranking reply arrives.
	/// </summary>
	bool m_bWaitNet = true;
	private TimeAttackRank_Type viewRankingType;
	
	TimeAttack_State mState = TimeAttack_State.BasicInfo;

	/// <summary>
	/// Set when the ranking reply's ret is 2; it selects the cooldown view over the active one.
	/// </summary>
	bool m_bIsCooltime = false;

	/// <summary>
	/// Seconds counted after endTime passes; at 20 ReLoadData refetches.
	/// </summary>
	bool m_bReLoadTimerOn = false;
	float m_fReLoadTime = 0f;

	private bool m_bPopup = false;	//리셋 팝업 띄웠는지 확인

	void Awake()
	{
		m_bTimerON = false;
		m_bReLoadTimerOn = false;
		m_bPopup = false;

		//최초 생성시 로딩
		Instance = this;
		// The ranking list's row template must be in place before SetRankingTab calls Init.
		rankingGrp.mDraggablePanel.TemplatePrefab = AssetBundleMgr.LoadAsset<GameObject>("Assets/AB_Prefab/prefabs/","RivalRankItem");
		// Kept hidden until OpenRanking succeeds, so labels without data never show.
		goBaseWindow.SetActive(false);
		m_bWaitNet = true;

		// Must be 0 before SetJsonData below, because the 9013 request copies it on construction.
		rankingType = 0;
		mState = TimeAttack_State.BasicInfo;

		RF2UI_Control.instance().facebook_json.SetJsonData(9013, true, OnReceiveRanking);
	}

	//언어 설정
	public void ChangeLang()
	{
		//bottom
		labRule[0].text = RF2UI_Control.instance().m_UI_SystemFont.GetTimeAttack(1);
		labRule[1].text = RF2UI_Control.instance().m_UI_SystemFont.GetTimeAttack(2);
		labRule[2].text = RF2UI_Control.instance().m_UI_SystemFont.GetTimeAttack(3);
		labRewardTxt.text = RF2UI_Control.instance().m_UI_SystemFont.GetTimeAttack(4);
		labRankingTxt.text = RF2UI_Control.instance().m_UI_SystemFont.GetTimeAttack(5);
		labNoRanking.text = RF2UI_Control.instance().m_UI_SystemFont.GetLang_Tournament(14);

		//center
		labMyRankingTxt.text = RF2UI_Control.instance().m_UI_SystemFont.GetLang_Tournament(7);
		labEnterTxt.text = RF2UI_Control.instance().m_UI_SystemFont.GetTimeAttack(6);
		labCoolTimeTxt.text = RF2UI_Control.instance().m_UI_SystemFont.GetTimeAttack(7);
		labLimit.text = RF2UI_Control.instance().m_UI_SystemFont.GetTimeAttack(8);

		//popup
		rankingGrp.localLabel[0].text = RF2UI_Control.instance().m_UI_SystemFont.GetTimeAttack(9);
		rankingGrp.localLabel[1].text = RF2UI_Control.instance().m_UI_SystemFont.GetChamp(7);
		rankingGrp.localLabel[2].text = RF2UI_Control.instance().m_UI_SystemFont.GetLang_Tournament(7);
		rankingGrp.localLabel[3].text = RF2UI_Control.instance().m_UI_SystemFont.GetLang_Tournament(14);

		rankingGrp.labEmptyRanking.text = RF2UI_Control.instance().m_UI_SystemFont.GetTimeAttack(10);
	}

	//타임어택 정보
	void OnReceiveRanking(string wwwdata)
	{
		// Any reply stops the reload countdown; SetRemainTime restarts it if endTime has already
		// passed.
		m_bReLoadTimerOn = false;
		m_fReLoadTime = 0f;

		if( timeAttackRankingData != null )
		{
			timeAttackRankingData = null;
		}
		
		timeAttackRankingData = JsonReader.Deserialize<Result_9013>(wwwdata);
		// ret 1 opens the active view, ret 2 the cooldown view, and ret 0 destroys the popup; any
		// other value leaves the window closed, though input is still released below.
		if(timeAttackRankingData.ret == 1)
		{
			m_bIsCooltime = false;
			OpenRanking();
		}
		else if(timeAttackRankingData.ret == 0)//실패
		{
			CloseForce();
			RF2UI_Control.instance().popup_control.ShowGeneralPopup(32, RF2UI_Popup_Control.PopupType.PB_OK);
		}
		else if(timeAttackRankingData.ret == 2)//쿨타임
		{
			m_bIsCooltime = true;
			OpenRanking();
		}
		m_bWaitNet = false;
	}
	
	//타임어택 팝업 열기
	public void OpenRanking()
	{
		ChangeLang();
		StopAllCoroutines();
		// During cooldown the rank, rankers and buttons are not refreshed; only the cooldown
		// countdown is shown.
		if(m_bIsCooltime == true)
		{
			labCoolTimeValue.gameObject.SetActive(true);
			goCoolTime.SetActive(true);
			goInTime.SetActive(false);
		}
		else
		{
			goCoolTime.SetActive(false);
			goInTime.SetActive(true);

			SetMyRank();
			// Always fills three slots, so rankerInfo needs at least three entries; slots without
			// a ranker get placeholders.
			for(int i=0; i<3; i++)
			{
				SetRanker(i);
			}
			SetResetBtn();
		}
		
		// Run once here so the label is right before the first Update, and so an endTime that has
		// already passed is handled at once.
		SetRemainTime();
		m_bTimerON = true;

		goBaseWindow.SetActive(true);
	}

	//나의 랭킹
	void SetMyRank()
	{
		if(timeAttackRankingData.data.myRound == -1)
		{
			goExistRanking.SetActive(false);
			goEmptyRanking.SetActive(true);
		}
		else
		{
			goExistRanking.SetActive(true);
			goEmptyRanking.SetActive(false);
			labMyRankingValue.text = timeAttackRankingData.data.myRank.ToString();
		}
	}


	/// <summary>
	/// 탑 3 랭킹 기록 설정
	/// </summary>
	void SetRanker(int ranking)
	{
		int nCount = timeAttackRankingData.data.rank_list.Count;

		// Reset to the default picture first so a refilled slot does not keep an earlier ranker's
		// photo.
		rankerInfo[ranking].texProfile.mainTexture = defaltPic;
		
		//없다면
		if(ranking > nCount - 1)
		{
			rankerInfo[ranking].labLv.text = "LV1";
			rankerInfo[ranking].labNickName.text = "---";
			rankerInfo[ranking].labRoundCount.text = "1";
			rankerInfo[ranking].labTime.text = "0.00";
			rankerInfo[ranking].infoBtn.SetActive(false);
		}
		else
		{

			rankerInfo[ranking].labLv.text = "LV" + timeAttackRankingData.data.rank_list[ranking].userLv.ToString();
			rankerInfo[ranking].labNickName.text = timeAttackRankingData.data.rank_list[ranking].nickName;
			rankerInfo[ranking].labRoundCount.text = timeAttackRankingData.data.rank_list[ranking].round.ToString();
			// time is in milliseconds: 83456 shows as 83.46.
			rankerInfo[ranking].labTime.text = string.Format("{0:f2}", (float)timeAttackRankingData.data.rank_list[ranking].time/1000.0f);
			rankerInfo[ranking].infoBtn.SetActive(true);
			
			//프로필 사진
			rankerInfo[ranking].texProfile.GetComponent<ProfileImageLoader>().SetProfileWithUrl(timeAttackRankingData.data.rank_list[ranking].so_userid,timeAttackRankingData.data.rank_list[ranking].profileURL);
		}
	}

	//리셋 버튼
	void SetResetBtn()
	{
		goGoBtn.SetActive(true);
		
		//최대 도전 횟수 이상이면
		if(timeAttackRankingData.data.challengeCount >= timeAttackRankingData.data.maxChallenge)
		{
			goGoBtn.GetComponent<Collider>().enabled = false;
			goGoEffect.SetActive(false);
			goLimitBtn.SetActive(false);
			goGoMask.SetActive(true);
			goResetBtn.SetActive(true);
			
			labResetCount.text = "+" +timeAttackRankingData.data.maxChallenge.ToString();
			labResetPrice.text = timeAttackRankingData.data.resetBucks.ToString();
			labEnterCount.text = timeAttackRankingData.data.maxChallenge + "/" + timeAttackRankingData.data.maxChallenge;
			labEnergyCount.text = timeAttackRankingData.data.useEnergy.ToString();
		}
		else
		{
			goGoBtn.GetComponent<Collider>().enabled = true;
			goGoEffect.SetActive(true);
			goGoMask.SetActive(false);
			goResetBtn.SetActive(false);
			goLimitBtn.SetActive(false);
			// Shows the attempt about to be made: challengeCount 2 with maxChallenge 5 reads 3/5.
			labEnterCount.text = (timeAttackRankingData.data.challengeCount + 1) + "/" + timeAttackRankingData.data.maxChallenge;
			labEnergyCount.text = timeAttackRankingData.data.useEnergy.ToString();
		}

		//스테이지 창에 관련 정보 전달
		if(SelectMapPanel.Instance() != null)
		{
			SelectMapPanel.Instance().SetTimeAttack(timeAttackRankingData.data.myRank, timeAttackRankingData.data.endTime);
		}
	}

	void SetRemainTime()
	{
		// endTime is the end of the cooldown or of the active period, depending on m_bIsCooltime,
		// and each view formats it differently.
		if(m_bIsCooltime == true)
		{
			labCoolTimeValue.text = GlobalData.Instance().getReminTimeHHMMSS(timeAttackRankingData.data.endTime);
		}
		//진행시간이면
		else
		{
			labRemainTime.text = GlobalData.Instance().GetRemainTime(timeAttackRankingData.data.endTime);

			//랭킹 창이 떠있다면 랭킹 창에도 시간 전달
			if(rankingGrp.root.activeSelf == true)
			{
				rankingGrp.labRemainTime.text = GlobalData.Instance().GetRemainTime(timeAttackRankingData.data.endTime);
			}
		}

		//시간이 지났다면
		if( GotchaUI.UtcNowMilliseconds > timeAttackRankingData.data.endTime)
		{
			//쿨타임이면
			if(m_bIsCooltime == true)
			{
				labCoolTimeValue.gameObject.SetActive(false);
			}
			//진행시간인데
			else
			{
				// Entry is disabled because the period has ended, even if tries remain.
				goGoBtn.GetComponent<Collider>().enabled = false;
				goGoEffect.SetActive(false);
				goGoMask.SetActive(true);
			}

			//재접속
			m_bTimerON = false;
			m_bReLoadTimerOn = true;
			m_fReLoadTime = 0f;
		}
	}

	//켜져 있는 창을 닫음(X 버튼)
	public void ClosePopup()
	{
		//열린 창이 없거나
		//데이터를 받아 오는 중이면
		if(goBaseWindow.activeSelf == false ||
		   m_bWaitNet == true)
		{
			return;
		}

		//보상 보여주는 창이 열려 있다면
		if(rewardInfoGrp.root.activeSelf == true)
		{
			rewardInfoGrp.root.SetActive(false);
			return;
		}

		//랭킹창이 열려 있다면
		if(rankingGrp.root.activeSelf == true)
		{
			rankingGrp.root.SetActive(false);
			return;
		}

		//메인창이 열려 있다면 닫기
		if(gameObject.activeSelf == true)
		{
			CloseForce();
		}
	}


	//backkey
	public bool CheckBackKey()
	{
		// Returns whether the back key was consumed; while the reset confirmation is up, the key
		// is left to that popup.
		if(gameObject.activeSelf == false)
			return false;

		if(m_bPopup == true)
			return false;

		ClosePopup();
		return true;
	}

	//각종 버튼 처리
	public void OnClickButton(GameObject go)
	{
		// Ignoring every button while a request is pending also prevents a double entry or a
		// double reset.
		if(m_bWaitNet == true)
			return;

		switch(go.name)
		{
		//메인창 닫기
		case "3_xBtn_popup":
		case "10_xBtn_popup":
			ClosePopup();
			break;

		//보상 보여주기
		case "11_btn_reward":
			ShowReward();
			break;
			
		//현재랭킹 -> 지난랭킹으로 이동
		case "11_btn_rank":
			m_bWaitNet = true;
			
			// Set before sending so this 9013 request asks for the last period; ReLoadData sets it
			// back to 0.
			rankingType = 1;
			// The reply opens the ranking window through OnReceiveLastRanking.
			RF2UI_Control.instance().facebook_json.SetJsonData(9013, true, OnReceiveLastRanking);
			break;

		//입장
		case "11_bt_go":
			GoTimeAttack();
			break;
			
		//리셋 버튼 : 도전 횟수 구매
		case "11_bt_reset":
			ResetCount();
			break;
		
		//랭커 정보 보기
		case "14_Info_btn1":
			RankerEquipInfo(0);
			break;
		case "14_Info_btn2":
			RankerEquipInfo(1);
			break;
		case "14_Info_btn3":
			RankerEquipInfo(2);
			break;

		//보상 창에서 확인
		case "2_ok_btn_reward":
			ClosePopup();
			break;

		//CURRENT 클릭시 갱신
		case "3_Current_Deactive":
			// Tab clicks rebuild the list only when switching to the other tab.
			if( viewRankingType != TimeAttackRank_Type.Current )
			{
				SetRankingTab(TimeAttackRank_Type.Current);
			}
			break;
		
		//LAST 클릭시 갱신
		case "3_Last_Deactive":
			if( viewRankingType != TimeAttackRank_Type.Last )
			{
				SetRankingTab(TimeAttackRank_Type.Last);
			}
			break;
		}
	}
	
	//랭커 장착 정보 보기
	void RankerEquipInfo(int index)
	{
		//해당 순위의 유저가 없는 경우 무시
		if(index > timeAttackRankingData.data.rank_list.Count-1)
		{
			return;
		}

		// Always reads the current-period list, since these buttons sit on the lobby's top three.
		string rivalNickName = timeAttackRankingData.data.rank_list[index].nickName;
		int rivalIndex = timeAttackRankingData.data.rank_list[index].uIndex;

		RF2UI_Control.instance().popup_control.ShowFriendEquip(rivalNickName, rivalIndex);
	}

	//타임어택 리셋 : 도전 횟수 초기화
	void ResetCount()
	{
		// With too few bucks, popup 4 opens instead of the confirmation.
		if(Player.Instance().Bucks < timeAttackRankingData.data.resetBucks)
		{
			PopupManager.Instance().ShowPopup(PopupWindowUI.WindowType.PW_SHORT, PopupWindowUI.ButtonType.PB_YESNO, 4);
		}
		else
		{
			// Keeps CheckBackKey from closing this popup while the confirmation is open.
			m_bPopup = true;
			RF2UI_Control.instance().popup_control.OpenReallyPopup(1, timeAttackRankingData.data.resetBucks,0);
		}
	}

	/// <summary>
	/// Called back by the confirmation popup; m_bPopup is cleared on either answer.
	/// </summary>
	public void AfterReallyPopup(bool bYes)
	{
		//확인일 경우 네트워크 동작
		if(bYes == true)
		{
			m_bWaitNet = true;
			
			// The reset collider stays disabled until OnReceiveReset enables it again.
			goResetBtn.GetComponent<Collider>().enabled = false;
			RF2UI_Control.instance().facebook_json.SetJsonData(9014, true, OnReceiveReset);
		}	
		m_bPopup = false;
	}

	//도전 횟수 초기화 결과 도착
	void OnReceiveReset(string wwwdata)
	{
		// Input and the reset button are released before parsing, whatever ret arrives.
		m_bWaitNet = false;
		goResetBtn.GetComponent<Collider>().enabled = true;
		
		Result_9014 resetReturn = JsonReader.Deserialize<Result_9014>(wwwdata);
		
		// ret 1 applies the new counts and bucks and redraws the buttons; ret 2 reloads
		// everything; ret 3 shows the same popup as too few bucks in ResetCount.
		if(resetReturn.ret == 1)
		{
			timeAttackRankingData.data.challengeCount = resetReturn.data.challengeCount;
			timeAttackRankingData.data.maxChallenge = resetReturn.data.maxChallenge;
			Player.Instance().Bucks = (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)resetReturn.data.myBucks;
			
			SetResetBtn();
		}
		else if(resetReturn.ret == 0)
		{
			RF2UI_Control.instance().popup_control.ShowGeneralPopup(32, RF2UI_Popup_Control.PopupType.PB_OK);
		}
		else if(resetReturn.ret == 2)
		{
			ReLoadData();
		}
		else if(resetReturn.ret == 3)
		{
			PopupManager.Instance().ShowPopup(PopupWindowUI.WindowType.PW_SHORT, PopupWindowUI.ButtonType.PB_YESNO, 4);
		}
	}
	
	//지난 타임어택 정보
	void OnReceiveLastRanking(string wwwdata)
	{
		if( timeAttackLastRankingData != null )
		{
			timeAttackLastRankingData = null;
		}
		
		timeAttackLastRankingData = JsonReader.Deserialize<Result_9013>(wwwdata);
		
		// Only ret 1 opens the window; ret 2 also refetches the current-period data.
		if(timeAttackLastRankingData.ret == 1)
		{
			ShowRanking();
		}
		else if(timeAttackLastRankingData.ret == 0)//실패
		{
			RF2UI_Control.instance().popup_control.ShowGeneralPopup(32, RF2UI_Popup_Control.PopupType.PB_OK);
		}
		else if(timeAttackLastRankingData.ret == 2)//쿨타임
		{
			RF2UI_Control.instance().popup_control.ShowGeneralPopup(32, RF2UI_Popup_Control.PopupType.PB_OK);
			ReLoadData();
		}
		m_bWaitNet = false;
	}

	//랭킹 보기
	public void ShowRanking()
	{
		mState = TimeAttack_State.Ranking;

		rankingGrp.root.SetActive(true);
		// Opens on the Current tab, even though this follows a fetch of last-period data.
		SetRankingTab(TimeAttackRank_Type.Current);
	}

	private void SetRankingTab(TimeAttackRank_Type rType)
	{
		viewRankingType = rType;

		// Clears the previous rows and scroll position before filling the chosen tab.
		rankingGrp.mDraggablePanel.RemoveAll();
		rankingGrp.mDraggablePanel.ResetPosition();
		if( viewRankingType == TimeAttackRank_Type.Current)
		{
			rankingGrp.currentTabActive.SetActive(true);
			rankingGrp.lastTabActive.SetActive(false);

			if(timeAttackRankingData.data.myRound == -1)
			{
				rankingGrp.goMyRankingEmpty.SetActive(true);
				rankingGrp.goMyRankingExist.SetActive(false);	
			}
			else
			{
				rankingGrp.goMyRankingEmpty.SetActive(false);
				rankingGrp.goMyRankingExist.SetActive(true);
				
				rankingGrp.labMyRankingValue.text = timeAttackRankingData.data.myRank.ToString();
				rankingGrp.labRecordRound.text = timeAttackRankingData.data.myRound.ToString();
				rankingGrp.labRecordTime.text = string.Format("{0:f2}", (float)timeAttackRankingData.data.myTime/1000.0f);
			}
			
			int nCount = timeAttackRankingData.data.rank_list.Count;
			if(nCount == 0)
			{
				rankingGrp.labEmptyRanking.gameObject.SetActive(true);
			}
			else
			{
				rankingGrp.labEmptyRanking.gameObject.SetActive(false);
				
				//랭킹 설정
				for(int i=0; i<nCount; i++)
				{
					// ranking is overwritten with the list position, so rows show 1 to n in the
					// reply's order.
					timeAttackRankingData.data.rank_list[i].ranking = i + 1;
				}
				
				// Builds nCount rows and passes RankItemChanged as the row callback.
				rankingGrp.mDraggablePanel.Init(nCount, RankItemChanged);
			}
		}
		else
		{
			rankingGrp.currentTabActive.SetActive(false);
			rankingGrp.lastTabActive.SetActive(true);
			// Needs timeAttackLastRankingData, which exists only after the Last request has
			// succeeded.
			if(timeAttackLastRankingData.data.myRound == -1)
			{
				rankingGrp.goMyRankingEmpty.SetActive(true);
				rankingGrp.goMyRankingExist.SetActive(false);	
			}
			else
			{
				rankingGrp.goMyRankingEmpty.SetActive(false);
				rankingGrp.goMyRankingExist.SetActive(true);
				
				rankingGrp.labMyRankingValue.text = timeAttackLastRankingData.data.myRank.ToString();
				rankingGrp.labRecordRound.text = timeAttackLastRankingData.data.myRound.ToString();
				rankingGrp.labRecordTime.text = string.Format("{0:f2}", (float)timeAttackLastRankingData.data.myTime/1000.0f);
			}
			
			int nCount = timeAttackLastRankingData.data.rank_list.Count;
			if(nCount == 0)
			{
				rankingGrp.labEmptyRanking.gameObject.SetActive(true);
			}
			else
			{
				rankingGrp.labEmptyRanking.gameObject.SetActive(false);
				
				//랭킹 설정
				for(int i=0; i<nCount; i++)
				{
					timeAttackLastRankingData.data.rank_list[i].ranking = i + 1;
				}
				
				rankingGrp.mDraggablePanel.Init(nCount, RankItemChanged);
			}
		}
		// Both tabs show the current period's remaining time.
		rankingGrp.labRemainTime.text = GlobalData.Instance().GetRemainTime(timeAttackRankingData.data.endTime);
	}
	
	/// <summary>
	/// viewRankingType decides which list the index reads from, so it is set before Init builds
	/// rows.
	/// </summary>
	public void RankItemChanged(UIListItem item, int index)
	{
		RivalRankItem rankItem = item.Target.GetComponent<RivalRankItem>();
		if( viewRankingType == TimeAttackRank_Type.Current )
		{
			rankItem.SetTimeAttackRankInfo(timeAttackRankingData.data.rank_list[index], timeAttackRankingData.data.myRank);
		}
		else
		{
			rankItem.SetTimeAttackRankInfo(timeAttackLastRankingData.data.rank_list[index], timeAttackLastRankingData.data.myRank);
		}
	}

	//보상 보여주기
	public void ShowReward()
	{
		mState = TimeAttack_State.Reward;

		rewardInfoGrp.mDraggablePanel.TemplatePrefab = AssetBundleMgr.LoadAsset<GameObject>("Assets/AB_Prefab/prefabs/","TimeAttackRewardItem");
		// Rows receive only their index in RewardItemChanged.
		int nCount = timeAttackRankingData.data.reward_list.Count;

		rewardInfoGrp.root.SetActive(true);
		rewardInfoGrp.mDraggablePanel.RemoveAll();
		rewardInfoGrp.mDraggablePanel.ResetPosition();
		rewardInfoGrp.mDraggablePanel.Init(nCount, RewardItemChanged);
	}

	//보상 설정
	public void RewardItemChanged(UIListItem item, int index)
	{
		TimeAttackRewardItem rankItem = item.Target.GetComponent<TimeAttackRewardItem>();
		rankItem.SetInfo(index);
	}

	//타임어택 입장
	void GoTimeAttack()
	{
		// Energy is checked locally first; when it is short, popup 71 shows and no request is
		// sent.
		if(Player.Instance().Energy >= timeAttackRankingData.data.useEnergy)
		{
			m_bWaitNet = true;

			RF2UI_Control.instance().facebook_json.SetJsonData(9010, true, OnReceiveGoTimeAttack);		//네트워크 통신
		}
		else
		{
			RF2UI_Control.instance().popup_control.ShowGeneralPopup(71, RF2UI_Popup_Control.PopupType.PB_YESNO);
		}
	}
	
	//입장 데이터 받아 오기
	void OnReceiveGoTimeAttack(string wwwdata)
	{
		Result_9010 goTimeAttack = JsonReader.Deserialize<Result_9010>(wwwdata);
		
		// ret 1 stores the run and leaves the popup; ret 2 reloads; ret 3 redraws the entry and
		// reset buttons; ret 4 shows the low-energy popup.
		if(goTimeAttack.ret == 1)
		{
			//타임어택 데이터 저장
			RF2UI_Control.instance().timeAttack_Manager.SetTimeAttackBattleInfo(goTimeAttack.data.challengeIDX,
			                                                                    goTimeAttack.data.fishList);
			
			//자연회복 갱신
			Player.Instance().Energy = (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)goTimeAttack.data.myEnergy;			
			RF2UI_Control.instance().timeAttack_Manager.InitBattle();
			
			// The popup is closed before RF2UI_Control starts the battle.
			CloseForce();

			//going
			RF2UI_Control.instance().GoTimeAttack();

		}
		else if(goTimeAttack.ret == 0)
		{
			RF2UI_Control.instance().popup_control.ShowGeneralPopup(32, RF2UI_Popup_Control.PopupType.PB_OK);
		}
		else if(goTimeAttack.ret == 2)
		{
			RF2UI_Control.instance().popup_control.ShowGeneralPopup(32, RF2UI_Popup_Control.PopupType.PB_OK);
			ReLoadData();
		}
		else if(goTimeAttack.ret == 3)
		{
			RF2UI_Control.instance().popup_control.ShowGeneralPopup(32, RF2UI_Popup_Control.PopupType.PB_OK);
			SetResetBtn();
		}
		else if(goTimeAttack.ret == 4)
		{
			RF2UI_Control.instance().popup_control.ShowGeneralPopup(71, RF2UI_Popup_Control.PopupType.PB_YESNO);
		}
		
		m_bWaitNet = false;
	}
	
	//타이머 갱신
	void Update()
	{
		// The countdown refreshes only while the window is visible and endTime has not yet passed.
		if(goBaseWindow.activeSelf == true && m_bTimerON == true)
		{
			SetRemainTime();
		}

		if(m_bReLoadTimerOn == true)
		{
			m_fReLoadTime += Time.deltaTime;
			
			// Example: at 60 fps this fires after about 1200 frames; ReLoadData clears the flag,
			// so each wait fires once.
			if(m_fReLoadTime >= 20f)
			{
				m_fReLoadTime = 0f;
				
				ReLoadData();
			}
		}
	}

	//아이탬 별 보상 데이터 주기
	public TimeAttackRewardData GetRewardData(int index)
	{
		//맨 끝 아이탬이면
		if(index == timeAttackRankingData.data.reward_list.Count-1)
		{
			timeAttackRankingData.data.reward_list[index].end_rank = -1;
		}

		return timeAttackRankingData.data.reward_list[index];
	}

	//랭킹에 따른 보상 데이터 전달
	public TimeAttackRewardData GetRewawrDataFromRanking(int ranking)
	{
		int nCount = timeAttackRankingData.data.reward_list.Count;
		int nIndex = nCount-1;
		for(int i=0; i<nCount; i++)
		{
			if(ranking <= timeAttackRankingData.data.reward_list[i].end_rank)
			{
				nIndex = i;
				break;
			}
		}

		return timeAttackRankingData.data.reward_list[nIndex];
	}

	//재 접속
	void ReLoadData()
	{
		// Returns to current-period mode and blocks input before refetching; the reply goes
		// through OnReceiveRanking as on Awake.
		m_bReLoadTimerOn = false;
		m_fReLoadTime = 0f;

		m_bWaitNet = true;

		rankingType = 0;
		mState = TimeAttack_State.BasicInfo;

		RF2UI_Control.instance().facebook_json.SetJsonData(9013, true, OnReceiveRanking);
	}

	//팝업 닫기
	void CloseForce()
	{
		// Destroying the object also ends Update, so the countdown and the reload timer stop with
		// it.
		StopAllCoroutines();
		NGUITools.Destroy(gameObject);
	}
}
