/*
 * Tracks the player's rival-league standing and runs rival and friend battles against the game
 * server. Group, rank, points and end time arrive through UpdateRivalGroupInfo and UpdatePoint.
 * They become a RivalState and a league grade, which are pushed to SelectMapPanel, and Update asks
 * for a refresh once the end time passes. Reward tables come from RequestRewardData and must be
 * loaded before SetRivalGrp, getRewards or getLeagueGrade run. A battle runs GoRivalBattle or
 * GoFriendBattle, then StartRivalBattle, per-round catch or fail logs, then SendResult.
 * IsFriendBattle picks the request kind at each step, and the round fields are shared across those
 * calls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System.Security.Cryptography;
using JsonFx.Json;

public class RivalManager : MonoBehaviour
{
	public RivalBattlFinalResult rivalBattleWinLose;

	public UILabel labMyRank;
	public UILabel labRemainTime;
	public UISprite sprLeagueIcon;

	public UILabel labPossEnterTxt;
	public UILabel labWaitResultTxt;
	public GameObject goRivalInfo;
	public GameObject goRivalNotYet;
	public GameObject goRivalWait;

	/// <summary>
	/// End of the current rival period in milliseconds since the Unix epoch (UTC), compared in
	/// Update and IsRivalTime against the device clock.
	/// </summary>
	private long rivalEndTime;
	private int rivalTimes;//게임시간에 관련 1:기본게임, 2:보너스5분
	private int rivalGroup;
	private int rivalRank;
	/// <summary>
	/// Rank before the latest UpdatePoint; RivalMyRecord compares it with rivalRank to pick the up
	/// or down arrow.
	/// </summary>
	private int rivalRankBefore;
	/// <summary>
	/// A value of 1 while m_bIsCheckResult is still false makes IsCheckResult report a result
	/// waiting to be viewed.
	/// </summary>
	private int rivalResult;
	private int rivalPoint;
	private int getLastPoint;

	/// <summary>
	/// Set when ShowRivalPopup opens the result view, and cleared again by each
	/// UpdateRivalGroupInfo.
	/// </summary>
	private bool m_bIsCheckResult;

	/// <summary>
	/// Index into groupIDX and groupRewardInfo, assigned only while the state is Rival.
	/// </summary>
	private int myLeagueGrade;
	private GroupRewardInfo myGroupReward;
	
	private int m_iCurrentReward;
	private int m_iCurrentRewardCount;

	private Result_7404 rewardData;
	
	public bool IsInitRival = false;

	/// <summary>
	/// Flat list for the reward table: for each group, a title row carrying its rank range,
	/// followed by that group's reward rows.
	/// </summary>
	private List<RivalRewardData> allRewardList;

	public RivalViewKind rivalOpenView;

	/// <summary>
	/// Stays false until the first UpdateRivalGroupInfo, so Update does nothing before group data
	/// has arrived.
	/// </summary>
	private bool TimerOn;
	/// <summary>
	/// True while a refresh is pending; this keeps Update from calling CheckChangeInfo more than
	/// once per period.
	/// </summary>
	private bool IsReflashInfo;
	private RivalState rivalState;

	private bool m_bIsRivalBattle = false;
	public bool IsRivalBattle
	{
		set
		{
			m_bIsRivalBattle = value;
		}
		get
		{
			return m_bIsRivalBattle;
		}
	}

	public int battle_requestUserIndex = 0;
	private Result_7405 rivalBattleData = null;
	public int battleUseEnergy = 0;
	public bool currentBattleViewVS = false;
	public int currentBattle_Round = 0;
	public float currentBattle_Time = 0f;
	public int[] currentBattlFishList;
	public int[] currentBattlFishGradeList;
	public int currentBattleMyRanking = 0;
	public int currentBattleOtherRanking = 0;
	/// <summary>
	/// Holds -1 until the first catch of a run, so the fishCount sent as currentBattleLastRound + 1
	/// is 0 when nothing was caught.
	/// </summary>
	public int currentBattleLastRound;
	public int currentBattleLastTime = 0;
	public int currentBattleLogTime = 0;
	public int currentBattleRetryCount = 0;
	public RivalBattleResultData rBattleWinLoseData = null;
	public BattleUserInfo battleResultMyInfo;
	public BattleUserInfo battleResultOtherInfo;

	private AudioSource audio;
	public AudioClip[] audioClip;

	/// <summary>
	/// The list item that asked for a final-result view; EndViewFinalResult reports back to it and
	/// then clears it.
	/// </summary>
	private GameObject ViewResultSender;

	public int MaxUserByGroup;

	public bool OpenAfterLoading;

	////////////////////////

	public bool IsFriendBattle;
	/// <summary>
	/// Taken from the opponent's otherDelTime in SetFriendBattleResultUserInfo.
	/// </summary>
	public long friendBattleEndTime;

	////////////////////////

	private void Awake()
	{
		audio = GetComponent<AudioSource>();

		rivalState = RivalState.NoRival;
		m_bIsCheckResult = false;
		// With IsReflashInfo true and TimerOn false, the end-time check in Update stays off until
		// UpdateRivalGroupInfo supplies a period.
		IsReflashInfo = true;
		TimerOn = false;
	}
	
	public void UpdateRivalGroupInfo(int rGroup, int rRank, int rPoint, int rResult, int rTimes, long rEndTime)
	{
		m_bIsCheckResult = false;
		IsReflashInfo = false;
		TimerOn = true;
		rivalGroup = rGroup;
		rivalRank = rRank;
		// The before and current ranks are made equal, so no rank-change arrow shows right after a
		// full refresh.
		rivalRankBefore = rivalRank;
		rivalPoint = rPoint;
		rivalResult = rResult;
		rivalTimes = rTimes;
		rivalEndTime = rEndTime;

		// Group 0 means no league, and rank -1 means the period is over and awaiting its result.
		// Anything else is an active rival period.
		if(rivalGroup == 0)
			rivalState = RivalState.NoRival;
		else if(rivalRank == -1)
			rivalState = RivalState.WaitResult;
		else
			rivalState = RivalState.Rival;

		SetRivalGrp();
	}

	/// <summary>
	/// The league grade is the first index whose groupIDX threshold is at least the group. For
	/// example, thresholds [10, 30, 50] and group 25 give grade 1. This needs rewardData loaded,
	/// and if no threshold matches, myLeagueGrade keeps its earlier value. Outside the Rival state,
	/// rank 0 and grade 0 are sent to the panel.
	/// </summary>
	public void SetRivalGrp()
	{
		int getRank = 0;
		int getGrade = 0;
		if(rivalState == RivalState.Rival)
		{
			for(int i=0; i<rewardData.data.groupIDX.Count; i++)
			{
				if(rivalGroup <= rewardData.data.groupIDX[i])
				{
					myLeagueGrade = i; ///< 0 = 브론즈, 1 = 실버, 2 = 골드
					break;
				}
			} //fisor end
	
			myGroupReward = rewardData.data.groupRewardInfo[myLeagueGrade];
			getRank = rivalRank;
			getGrade = myLeagueGrade;
		}

		// The panel is told only when an instance exists; the state stays stored here either way.
		if(SelectMapPanel.Instance() != null)
		{
			SelectMapPanel.Instance().SetRivalGrp(rivalState, getRank, getGrade);
		}
	}

	public void UpdatePoint(int rRank, int rPoint, int getRPoint)
	{
		rivalRankBefore = rivalRank;
		rivalRank = rRank;
		rivalPoint = rPoint;
		getLastPoint = getRPoint;

		if(SelectMapPanel.Instance() != null)
		{
			SelectMapPanel.Instance().SetRivalRank(rivalRank);
		}
	}

	public void RequestRewardData()
	{
		// The reply goes to OnReceiveRewardData, and IsInitRival stays false until a reply with
		// ret 1 arrives.
		RF2UI_Control.instance().facebook_json.SetJsonData((int)RF2Facebook_Json.RequestKind.GetRival_in, false, OnReceiveRewardData);
	}
	
	void OnReceiveRewardData(string wwwdata)
	{
		if (rewardData != null)
		{
			rewardData = null;
		}
		
		// The reply is read twice. It is read typed for ret, max_user and groupIDX, and again as a
		// raw dictionary, because the per-group reward arrays sit under the keys "0", "1", …
		// inside data.
		rewardData = JsonReader.Deserialize<Result_7404>(wwwdata);
		
		if(rewardData.ret == 1)
		{
			MaxUserByGroup = rewardData.data.max_user;
	
			var item = JsonReader.Deserialize(wwwdata) as Dictionary<string,object>;
			var data = item["data"];
			Dictionary<string, object> TotalData = new Dictionary<string, object>();
			if (data != null)
			{
				TotalData = data as Dictionary<string, object>;
			}
			
			int maxGroupCount = rewardData.data.groupIDX.Count;
			if (rewardData.data.groupRewardInfo != null)
			{
				rewardData.data.groupRewardInfo = null;
			}
			
			if (allRewardList == null)
			{
				allRewardList = new List<RivalRewardData>();
			}
			
			allRewardList.Clear();
			
			// groupRewardInfo is rebuilt with one entry per groupIDX element, and allRewardList is
			// refilled, replacing any earlier table.
			rewardData.data.groupRewardInfo = new GroupRewardInfo[maxGroupCount];
			int startIndex = 0;
			int endIndex = 0;
			for(int i=0; i<maxGroupCount; i++)
			{
				rewardData.data.groupRewardInfo[i] = new GroupRewardInfo();
				rewardData.data.groupRewardInfo[i].list = new List<RivalRewardData>();
				////등수보상 정보 만들기
				List<object> group = ((IEnumerable)(TotalData["" + i])).Cast<object>().ToList<object>();
				// In each title row's rank range, a group starts one past the previous end and
				// ends at groupIDX[i] × MaxUserByGroup, with 0 for the last group. With groupIDX
				// [10, 30, 50] and max_user 50, the titles read 1–500, 501–1500 and 1501–0.
				startIndex = endIndex + 1;
				if(i == maxGroupCount-1)
					endIndex = 0;
				else
					endIndex = rewardData.data.groupIDX[i] * MaxUserByGroup;

				RivalRewardData listTitle = new RivalRewardData(i, startIndex, endIndex);
				allRewardList.Add(listTitle);
				
				// Rows whose stRank is at least MaxUserByGroup are left out of both lists. Each
				// field is read with int.Parse on its string form, so a non-numeric value throws
				// before IsInitRival is set.
				foreach (Dictionary<string,object> d in group) {

					//Server Bug. [130705]
					if(int.Parse(d["stRank"].ToString()) >= MaxUserByGroup)
						continue;

					RivalRewardData rewardInfo = new RivalRewardData(i, int.Parse(d["stRank"].ToString()), int.Parse(d["endRank"].ToString()), int.Parse(d["rewardID"].ToString()), int.Parse(d["rewardCount"].ToString()));
					rewardData.data.groupRewardInfo[i].list.Add(rewardInfo);
					allRewardList.Add(rewardInfo);
				}//fe
			} //fe
			
			IsInitRival = true;
		}
	}

	public long getEndTime()
	{
		return rivalEndTime;
	}

	private void Update()
	{
		//[130620 HC] 이부분에서 보상 팝업이 뜨기 때문에 리워드 관련 정보를 물고 있고, SelectMapPanel이 켜진 상태에서만 체크한다.
		if(RF2UI_Control.instance().Root_Menu_Sub_SelectMap.gameObject.activeSelf == true)
		{
			if(TimerOn)
			{
				if(SelectMapPanel.Instance() != null)
				{
					SelectMapPanel.Instance().SetRivalEndTime(rivalEndTime);
				}
				
				// Once the device clock passes rivalEndTime, CheckChangeInfo is requested a single
				// time. It is not requested again until UpdateRivalGroupInfo clears IsReflashInfo.
				if(!IsReflashInfo)
				{

					// Current time as UTC milliseconds since the epoch, the same unit as
					// rivalEndTime. For example, an end of 1,000,000 and a now of 999,000 leave
					// 1,000 ms.
					TimeSpan t = DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0);
					long getServerTime = (long)t.TotalMilliseconds;
					long time = rivalEndTime - getServerTime;

					if(time <= 0)
					{
						RF2UI_Control.instance().facebook_json.CheckChangeInfo();
						IsReflashInfo = true;
					}			
				}
			}
		}

	}

	public void OnClickRival(GameObject go)
	{
		switch(go.name)
		{	
			// Both button names take the same path; any other name is ignored.
			case "164_Rival_btn" : 
			case "14_info_rival" : 
				if(rivalGroup == 0)
					ShowRivalDesc();
				else
				{
					Analytics.Adbrix.Instance.AdbrixRetention("Click_Rival_Button");
					ShowRivalPopup();
				}
				break;
		}
	}
	

/// <summary>
/// Same routing as the button handler, without a name check, for callers that have no sender
/// object.
/// </summary>
public void OnClickRival()
{
			if(rivalGroup == 0)
				ShowRivalDesc();
			else
			{
				Analytics.Adbrix.Instance.AdbrixRetention("Click_Rival_Button");
				ShowRivalPopup();
			}
}

public int getMyRanking()
{
	return rivalRank;
}

public int getMyRankingBefore()
{
	return rivalRankBefore;
}

public int getMyScroe()
{
	return rivalPoint;
}

public int getMyLeagueGrade()
{
	return myLeagueGrade;
}

/// <summary>
/// Uses the same threshold lookup as SetRivalGrp but changes no state, and a group above every
/// threshold gets the last index. For example, thresholds [10, 30, 50] and group 60 give 2.
/// </summary>
public int getLeagueGrade(int groupNum)
{
	int leagueGrade = rewardData.data.groupIDX.Count - 1;
	
	for(int i=0; i<rewardData.data.groupIDX.Count; i++)
	{		
		if(groupNum <= rewardData.data.groupIDX[i])
		{
			leagueGrade = i; ///< 0 = 브론즈, 1 = 실버, 2 = 골드
			break;
		}
	} //fisor end

	return leagueGrade;
}

/// <summary>
/// Returns {rewardID, rewardCount} from the first row of the player's league whose endRank is at
/// least ranking, so rows must be in ascending order. With endRanks 1, 3, 10, ranking 5 takes the
/// third row and ranking 11 gets {0, 0}. It depends on myGroupReward, which only SetRivalGrp sets.
/// </summary>
public int[] getRewards(int ranking)
{
	int rewardCount = myGroupReward.list.Count;
	int[] rewardInfo = new int[2]; 
	rewardInfo[0] = 0;//rerawdID;
	rewardInfo[1] = 0;//rewardCount;
	
	for(int i=0; i<rewardCount; i++)
	{
		if(ranking <= myGroupReward.list[i].endRank)
		{
			rewardInfo[0] = myGroupReward.list[i].rerawdID;
			rewardInfo[1] = myGroupReward.list[i].rewardCount;
			break;
		}
	}
	
	return rewardInfo;
}


	/// <summary>
	/// True only in an active period with at least 5000 ms left by the device clock; with 4,999 ms
	/// left it already returns false.
	/// </summary>
	public bool IsRivalTime()
	{
		if(rivalState == RivalState.Rival)
		{
			TimeSpan t = DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0);
			long getServerTime = (long)t.TotalMilliseconds;
			long time = rivalEndTime - getServerTime;
			if(time >= 5000)
			{
				return true;
			}
		}
		
		return false;
	}
	
	public bool IsCheckResult()
	{
		if(!m_bIsCheckResult && rivalResult == 1)
		{		
			return true;
		}
		
		return false;
	}
	
	// 리스트 보기
public void ShowRivalPopup()
{
	 // When a result may be shown, the popup opens on it and the result counts as viewed;
	 // otherwise it opens on the rank list. rivalOpenView is set before the prefab is added.
	 if(RF2UI_Control.instance().getIsPossShowRivalResult())
	{
		m_bIsCheckResult = true;
		rivalOpenView = RivalViewKind.Result;
	}
	else
	{
		rivalOpenView = RivalViewKind.RivalRank;
	}

	NGUITools.AddChild(RF2UI_Control.instance().UI_Root_prefab_Popup, AssetBundleMgr.LoadAsset<GameObject>("Assets/AB_Prefab/Popup2/", "RivalPopup"));
}

// 리스트 확인하기
public void ShowRivalDesc()
{
	rivalOpenView = RivalViewKind.Desc;
	NGUITools.AddChild(RF2UI_Control.instance().UI_Root_prefab_Popup, AssetBundleMgr.LoadAsset<GameObject>("Assets/AB_Prefab/Popup2/", "RivalPopup"));
}

public int GetAllRewardCount()
{
	return allRewardList.Count;
}

/// <summary>
/// The index runs from 0 to GetAllRewardCount() - 1, title rows included, and is valid only after
/// OnReceiveRewardData has run.
/// </summary>
public RivalRewardData getRewardInfo(int index)
{
	return allRewardList[index];
}

//////////////////////////////////////////////////////////////////////////////
public void GoRivalBattle(int userIndex, int myRanking, int otherRanking)
{
	// Clears friend mode so every later request in this battle uses the rival request kinds.
	IsFriendBattle = false;
	battle_requestUserIndex = userIndex;
	currentBattleMyRanking = myRanking;
	currentBattleOtherRanking = otherRanking;
	
	
	if (RivalPopup.Instance != null)
		RivalPopup.Instance.popupRoot.SetActive(false);

	RF2UI_Control.instance().GoRivalBattle();
}

	/// <summary>
	/// The request kind follows IsFriendBattle, and both kinds reply to OnReceiveBattleStart.
	/// </summary>
	public void StartRivalBattle()
	{
		// 실시간 대결정보를 전달하여 상대방 검색 요청
		if(IsFriendBattle)
		{
			RF2UI_Control.instance().facebook_json.SetJsonData((int)RF2Facebook_Json.RequestKind.GetFriendBattle_Enter, false, OnReceiveBattleStart);
		}
		else
		{
			RF2UI_Control.instance().facebook_json.SetJsonData((int)RF2Facebook_Json.RequestKind.GetRival_Battle_Start, false, OnReceiveBattleStart);
		}
	}
	
	void OnReceiveBattleStart(string wwwdata)
	{
		rivalBattleData = JsonReader.Deserialize<Result_7405>(wwwdata);
		if(rivalBattleData.ret == 1)
		{
			if(IsFriendBattle)
			{
				Friend_Panel.Instance.EnterFriendBattle();
			}
			// 대결 맵 진행
			currentBattlFishList = null;
			currentBattlFishGradeList = null;
			// fishList alternates fish id and grade. For example, "12,3,7,1" gives ids [12, 7] and
			// grades [3, 1], and an odd trailing value is dropped by the integer division.
			string[] fishList = rivalBattleData.data.fishList.Split(',');
			int fishListCount = fishList.Length/2;
			int readIndex = 0;
			currentBattlFishList = new int[fishListCount];
			currentBattlFishGradeList = new int[fishListCount];
			for(int i=0; i<fishListCount; i++)
			{
				readIndex = i*2;
				currentBattlFishList[i] = int.Parse(fishList[readIndex]);
				currentBattlFishGradeList[i] = int.Parse(fishList[readIndex+1]);
			}
			
			// The rankings come from the GoRivalBattle caller, not the reply. The opponent is
			// marked as having a log only when other_battle is 1.
			rivalBattleData.data.my_user_info.ranking = currentBattleMyRanking;
			rivalBattleData.data.b_user_info.ranking = currentBattleOtherRanking;
			
			rivalBattleData.data.my_user_info.bExistLog = false;
			if(rivalBattleData.data.other_battle == 1)
				rivalBattleData.data.b_user_info.bExistLog = true;
			else
				rivalBattleData.data.b_user_info.bExistLog = false;
			
			// Resets the round state for a fresh run; RetryBattle repeats the same reset.
			currentBattle_Round = 0;
			currentBattleViewVS = false;
			currentBattleRetryCount = 0;
			
			currentBattleLastRound = -1;
			currentBattleLastTime = 0;
			currentBattleLogTime = 0;
			
			rivalBattleData.data.my_user_info.ranking = currentBattleMyRanking;
			rivalBattleData.data.b_user_info.ranking = currentBattleOtherRanking;
			
			RF2UI_Control.instance().ChangeSelectMapToBattleMap_030();
			// After switching to the battle map, success is reported as 1. Any other ret is passed
			// on unchanged.
			RF2UI_Control.instance().RivalBattleEnterDone(1);
		}
		else
		{
			RF2UI_Control.instance().RivalBattleEnterDone(rivalBattleData.ret);
		}
	}
	
	/// <summary>
	/// Stores the battle clock at the catch as the run's last round and time, which GetResultPacket
	/// later sends. It then sends the fish log and the battle log, but does not advance
	/// currentBattle_Round.
	/// </summary>
	public void CatchRivalBattleFish()
	{
		GameData gData = GameData.Instance();

		currentBattleLogTime = BattleUI.Instance().rivalBattleUI.GetBattleTime();
		currentBattleLastRound = currentBattle_Round;
		currentBattleLastTime = currentBattleLogTime;
		
		// 로그 전달
		RF2UI_Control.instance().facebook_json.RivalBattle_Fish_Catch(0, 0, (int)gData.fishData.id, gData.FishSize, 0, 0, 0, 0, (int)gData.fishData.level, (gData.fishData.baseSize < gData.fishData.Size ? 1 : 0));

		SendRivalBattleLog();
	}
	
	/// <summary>
	/// A miss updates only the log time; the last round and last time stay as they were, so the
	/// result packet is unchanged.
	/// </summary>
	public void FailRivalBattleFish()
	{
		
		currentBattleLogTime = BattleUI.Instance().rivalBattleUI.GetBattleTime();
		
		SendRivalBattleLog();
	}
	
	// 결과 전달
	public void SendRivalBattleLog()
	{
		if(IsFriendBattle)
		{
			RF2UI_Control.instance().facebook_json.SetJsonData((int)RF2Facebook_Json.RequestKind.GetFriendBattle_Log, true, OnReceiveBattleLog);
		}
		else
		{
			RF2UI_Control.instance().facebook_json.SetJsonData((int)RF2Facebook_Json.RequestKind.GetRival_Battle_Log, true, OnReceiveBattleLog);
		}
	}
	
	void OnReceiveBattleLog(string wwwdata)
	{
		Result_JsonBase rivalBattleLog = JsonReader.Deserialize<Result_JsonBase>(wwwdata);
		if(rivalBattleLog.ret == 1)
		{
			
		}
		else
		{
			
		}
	}
	
	/// <summary>
	/// Valid only after a successful battle start, since rivalBattleData is null before it.
	/// </summary>
	public BattleUserInfo GetBattleUserInfo(bool bMyInfo)
	{
		if(bMyInfo)
			return rivalBattleData.data.my_user_info;
		else
			return rivalBattleData.data.b_user_info;
	}

	/// <summary>
	/// When the round is past the list, fish ID 1 is returned, and GetRivalBattleFishGrade returns
	/// 0 in the same case.
	/// </summary>
	public int GetRivalBattleFishID()
	{
		if(currentBattle_Round < currentBattlFishList.Length)
			return currentBattlFishList[currentBattle_Round];
		else
		{
			//Out Of Bound [131118]
			return 1;
		}
	}
	
	public int GetRivalBattleFishGrade()
	{
		if(currentBattle_Round < currentBattlFishGradeList.Length)
			return currentBattlFishGradeList[currentBattle_Round];
		else
			return 0;
	}
	
	public long GetRivalBattleIndex()
	{
		return rivalBattleData.data.battleIndex;
	}
	
	public void SendRetry()
	{
		RF2UI_Control.instance().facebook_json.SetJsonData((int)RF2Facebook_Json.RequestKind.GetRival_Retry, true, OnReceiveRetry);
	}
	
	/// <summary>
	/// On success, the server's bucks value replaces the player's; any other ret shows a popup and
	/// tells the battle UI the retry failed.
	/// </summary>
	void OnReceiveRetry(string wwwdata)
	{
		Result_7407 rivalBattleRetryData = JsonReader.Deserialize<Result_7407>(wwwdata);
		if(rivalBattleRetryData.ret == 1)
		{
			Player.Instance().Bucks = rivalBattleRetryData.data.bucks;
			RetryBattle();
		}
		else
		{
			RF2UI_Control.instance().popup_control.ShowGeneralPopup((int)RF2UI_Popup_Contents.E_CONTENT.RIVAL_TOKEN_NOT_ENOUGH, RF2UI_Popup_Control.PopupType.PB_OK);
			BattleUI.Instance().rivalBattleUI.RetryFalil();
		}
	}
	
	/// <summary>
	/// Applies the same reset as a fresh start but keeps the fish list from the start reply, so a
	/// retry replays the same fish order.
	/// </summary>
	public void RetryBattle()
	{
		currentBattleRetryCount++;
		currentBattle_Round = 0;
		currentBattleViewVS = false;
		
		currentBattleLastRound = -1;
		currentBattleLastTime = 0;
		currentBattleLogTime = 0;
		
		BattleUI.Instance().rivalBattleUI.GoRetry();
	}
	
	// 전투 결과 중 IsAttack이 True면 상대방 정보
	public void SendResult()
	{
		
		if(IsFriendBattle)
		{
			RF2UI_Control.instance().facebook_json.SetJsonData((int)RF2Facebook_Json.RequestKind.GetFriendBattle_End, true, OnReceiveResult);
		}
		else
		{
			RF2UI_Control.instance().facebook_json.SetJsonData((int)RF2Facebook_Json.RequestKind.GetRival_Battle_End, true, OnReceiveResult);
		}
	}
	
	void OnReceiveResult(string wwwdata)
	{
		Result_7408 rivalBattleResult = JsonReader.Deserialize<Result_7408>(wwwdata);
		
		if(rBattleWinLoseData != null)
		{
			rBattleWinLoseData = null;
		}
		
		if(rivalBattleResult.ret == 1)
		{
			Player.Instance().TotalRivalBattleRound = rivalBattleResult.data.battle_round;
			rivalBattleResult.data.viewResult = 0;
			// The stored result gets the local fish count and time from the last catch, not values
			// from the reply.
			rivalBattleResult.data.myCount = currentBattleLastRound + 1;
			rivalBattleResult.data.myTime = currentBattleLastTime;
			
			rBattleWinLoseData = rivalBattleResult.data;
			
			ViewResultSender = null;
			
			Player tPlayer = Player.Instance();
			if(!IsFriendBattle)
			{
				// The comparison is Player.Rank < myLv - 1. For example, myLv 12 with Rank 10
				// flags a level-up, cancels alarm 0 and sets rank 11. Friend battles skip rank and
				// experience, but energy is applied in both modes.
				if(tPlayer.Rank < rivalBattleResult.data.myLv-1)
				{
					tPlayer.IsLevelUp = true;
					Support.cancelAlarm(0);
				}
				else
				{
					tPlayer.IsLevelUp = false;
				}
				tPlayer.rankMan.SetCurRank(rivalBattleResult.data.myLv-1, 0, 0);
				tPlayer.CurExp   = rivalBattleResult.data.uExp;
				tPlayer.NextExp  = rivalBattleResult.data.nExp;
				tPlayer.TotalExp = rivalBattleResult.data.tExp;
			}
			tPlayer.Energy = rivalBattleResult.data.myEnergy;
			tPlayer.EnergyTime = rivalBattleResult.data.myEnergyTime;
			tPlayer.SetEnergyAlarm();
			
			// SendResultDone receives false only when result equals 3.
			BattleUI.Instance().rivalBattleUI.SendResultDone(((rivalBattleResult.data.result != 3) ? true : false));			
		}
		else if(rivalBattleResult.ret == 0 || rivalBattleResult.ret > 1)
		{
			BattleUI.Instance().rivalBattleUI.SendResultFail(rivalBattleResult.ret);
		}
	}
	
	/// <summary>
	/// Needs the battle start reply. Fish count and time come from the last catch, so catches in
	/// rounds 0 and 1 give fishCount 2.
	/// </summary>
	public Json_7408 GetResultPacket()
	{
		Json_7408 reqResultPacket = new Json_7408();
		reqResultPacket.battleIndex = rivalBattleData.data.battleIndex;
		reqResultPacket.bUserIndex = rivalBattleData.data.b_user_info.uIndex;
		reqResultPacket.fishCount = currentBattleLastRound + 1;
		reqResultPacket.battleTime = (int)currentBattleLastTime;
		
		return reqResultPacket;
	}
	
	/// <summary>
	/// Forces rival mode. The reply goes to OnReceiveFinalResult, which also serves friend-battle
	/// views.
	/// </summary>
	public void SendRequestFinalResult(GameObject sender)
	{
		IsFriendBattle = false;
		ViewResultSender = sender;
		RF2UI_Control.instance().facebook_json.SetJsonData((int)RF2Facebook_Json.RequestKind.GetRival_View_Result, true, OnReceiveFinalResult);
	}
	
	void OnReceiveFinalResult(string wwwdata)
	{
		Result_7408 getResultData = JsonReader.Deserialize<Result_7408>(wwwdata);
		
		if(rBattleWinLoseData != null)
		{
			rBattleWinLoseData = null;
		}
		
		// ret 1 stores the data and shows the win/lose view, ret 0 and 2 show the same popup, and
		// other codes do nothing.
		if(getResultData.ret == 1)
		{
			rBattleWinLoseData = getResultData.data;
			ShowWinLose(0);
		}
		else if(getResultData.ret == 0)
		{
			RF2UI_Control.instance().popup_control.ShowGeneralPopup((int)RF2UI_Popup_Contents.E_CONTENT.RIVAL_TOKEN_NOT_ENOUGH, RF2UI_Popup_Control.PopupType.PB_OK);
		}
		else if(getResultData.ret == 2)
		{
			RF2UI_Control.instance().popup_control.ShowGeneralPopup((int)RF2UI_Popup_Contents.E_CONTENT.RIVAL_TOKEN_NOT_ENOUGH, RF2UI_Popup_Control.PopupType.PB_OK);
		}
	}
	
	/// <summary>
	/// The sender is notified through RivalRankItem or FriendID depending on IsFriendBattle, then
	/// cleared, so a second call does nothing.
	/// </summary>
	public void EndViewFinalResult(int winFlag)
	{
		if(ViewResultSender != null)
		{
			if(!IsFriendBattle)
			{
				ViewResultSender.GetComponent<RivalRankItem>().EndViewResult(winFlag);
			}
			else
			{
				ViewResultSender.GetComponent<FriendID>().EndViewResult(winFlag);
			}
			ViewResultSender = null;
		}
	}
	
	/// <summary>
	/// Needs battleResultOtherInfo filled by SetBattleResultUserInfo and an open RivalPopup to look
	/// up the battle index for that opponent.
	/// </summary>
	public Json_7409 GetFinalResultPacket()
	{
		Json_7409 finalResultPacket = new Json_7409();
		int battleUserIndex = battleResultOtherInfo.uIndex;
		finalResultPacket.battleIndex = RivalPopup.Instance.GetMyAttBattleIndex(battleUserIndex);
		finalResultPacket.bUserIndex = battleResultOtherInfo.uIndex;
		return finalResultPacket;
	}
	
	public void ShowWinLose(int afterClose)
	{
		rivalBattleWinLose.ShowWin(afterClose);
	}
	
	public void SetBattleResultUserInfo(bool isMyInfo, RivalRankData rankData)
	{
		// Both holders are created on first use and then reused, and only the chosen one is
		// overwritten.
		if(battleResultMyInfo == null)
		{
			battleResultMyInfo = new BattleUserInfo();
		}
		if(battleResultOtherInfo == null)
		{
			battleResultOtherInfo = new BattleUserInfo();
		}
		
		if(isMyInfo)
		{
			battleResultMyInfo.country = rankData.country;
			battleResultMyInfo.userLv = rankData.userLv;
			battleResultMyInfo.nickName = rankData.nickName;
			battleResultMyInfo.soType = rankData.soType;
			battleResultMyInfo.userid = rankData.userid;
			battleResultMyInfo.so_userid = rankData.so_userid;
			battleResultMyInfo.uIndex = rankData.uIndex;
			battleResultMyInfo.profileURL = rankData.profileURL;
		}
		else
		{
			battleResultOtherInfo.country = rankData.country;
			battleResultOtherInfo.userLv = rankData.userLv;
			battleResultOtherInfo.nickName = rankData.nickName;
			battleResultOtherInfo.soType = rankData.soType;
			battleResultOtherInfo.userid = rankData.userid;
			battleResultOtherInfo.so_userid = rankData.so_userid;
			battleResultOtherInfo.uIndex = rankData.uIndex;
			battleResultOtherInfo.profileURL = rankData.profileURL;
		}
	}

	/// <summary>
	/// Coroutine that first checks the shared FriendID picture cache under "f_" + id. On a miss, it
	/// downloads the Graph picture, caches it and applies it; on a download error, the texture
	/// stays unchanged.
	/// </summary>
	public IEnumerator SetFacebookPicture(long facebookID, UITexture picture)
	{
		string socialID = "f_" + facebookID.ToString();
		
		Texture2D tex = FriendID.GetFriendPics(socialID);
		if(tex == null)
		{
			using (WWW www = new WWW ("https://graph.facebook.com/" + facebookID + "/picture"))
			{
				yield return www;
				if (string.IsNullOrEmpty (www.error))
				{
					FriendID.AddFriendPics(socialID, www.texture);
					picture.mainTexture = www.texture;
				}
			}
		}
		else
		{
			picture.mainTexture = tex;
		}		
	}
	
	/// <summary>
	/// On a cache miss under "g_" + id, this makes two requests: the profile JSON for the image
	/// URL, then the image itself. A failure at either step leaves the picture unchanged.
	/// </summary>
	public IEnumerator SetGooglePicture(string googleID, UITexture picture)
	{
		string socialID = "g_" + googleID;
		
		Texture2D tex = FriendID.GetFriendPics(socialID);
		if(tex == null)
		{			
			string pUrl = null;
			using (WWW www = new WWW("https://www.googleapis.com/plus/v1/people/" + googleID + "?fields=image&key=YOUR_GOOGLE_API_KEY"))
			{
				yield return www;
				if (string.IsNullOrEmpty (www.error))
				{
					Result_GoogleProfile tempData = JsonReader.Deserialize<Result_GoogleProfile>(www.text);
					pUrl = tempData.image.url;
				}
			}
			
			if(pUrl != null)
			{
				using (WWW www2 = new WWW(pUrl))
				{
					yield return www2;
					if (string.IsNullOrEmpty (www2.error))
					{
						FriendID.AddFriendPics(socialID, www2.texture);
						picture.mainTexture = www2.texture;
					}
				}
			}
		}
		else
		{
			picture.mainTexture = tex;
		}	
	}
	
	/// <summary>
	/// Formats milliseconds as minutes and two-digit seconds using the Minutes component, so
	/// 125,000 ms gives "2:05" and whole hours are not included.
	/// </summary>
	public string TimeStr(long time)
	{
		int getMinute = 0;
		int getSec = 0;
		
		TimeSpan ts = TimeSpan.FromMilliseconds(time);
		getMinute = ts.Minutes;
		getSec = ts.Seconds;
		
		string str = string.Format("{0}:{1:D2}", getMinute.ToString() , getSec);
		
		return str;
	}
	
	public void PlaySound(SoundNum soundNum)
	{
		// The volume is re-read from settings on every call, and the clip is picked by SoundNum's
		// integer value.
		audio.volume = SettingData.Instance().soundVolume;
		audio.PlayOneShot(audioClip[(int)soundNum]);
	}
	
	public void PlaySoundDealy(SoundNum soundNum, float delay)
	{
		// The volume is captured at call time, and iTween.Stab plays the clip on this object after
		// the delay.
		float tvolume = SettingData.Instance().soundVolume;
		
		iTween.Stab(this.gameObject, iTween.Hash("delay", delay, "audioclip", audioClip[(int)soundNum], "pitch", 1F, "volume", tvolume));
	}
	
	//============== New Friend BattleSystem ==============	
	public bool CheckBackKey()
	{
		return rivalBattleWinLose.CheckBackKey();
	}	
	
	/// <summary>
	/// Works like SetBattleResultUserInfo, except country is not copied and fuserid goes through
	/// long.Parse, which throws if it is not numeric. For the opponent, otherDelTime is also kept
	/// as friendBattleEndTime.
	/// </summary>
	public void SetFriendBattleResultUserInfo(bool isMyInfo, Result_3002.Result_3002_Data rankData)
	{		
		if(battleResultMyInfo == null)
		{
			battleResultMyInfo = new BattleUserInfo();
		}
		if(battleResultOtherInfo == null)
		{
			battleResultOtherInfo = new BattleUserInfo();
		}
		
		if(isMyInfo)
		{
			battleResultMyInfo.userLv = rankData.userLv;
			battleResultMyInfo.nickName = rankData.username;
			battleResultMyInfo.soType = rankData.soType;
			battleResultMyInfo.userid = long.Parse(rankData.fuserid);
			battleResultMyInfo.so_userid = rankData.so_userid;
			battleResultMyInfo.uIndex = rankData.fuserIndex;
			battleResultMyInfo.profileURL = rankData.profileURL;
		}
		else
		{
			battleResultOtherInfo.userLv = rankData.userLv;
			battleResultOtherInfo.nickName = rankData.username;
			battleResultOtherInfo.soType = rankData.soType;
			battleResultOtherInfo.userid = long.Parse(rankData.fuserid);
			battleResultOtherInfo.so_userid = rankData.so_userid;
			battleResultOtherInfo.uIndex = rankData.fuserIndex;
			battleResultOtherInfo.profileURL = rankData.profileURL;
			friendBattleEndTime = rankData.otherDelTime;
		}
	}
	
	public void GoFriendBattle(int userIndex)
	{
		// Friend mode makes the later start, log and end requests use the friend-battle kinds.
		IsFriendBattle = true;
		battle_requestUserIndex = userIndex;
		Friend_Panel.Instance.mainWindow.SetActive(false);
		RF2UI_Control.instance().GoRivalBattle();
	}
	
	public void SendViewFriendBattleResult(GameObject sender, long bIndex, int uIndex)
	{
		IsFriendBattle = true;
		ViewResultSender = sender;
		// Result type 1 and the battle and user indices are set on Friend_Panel before the request
		// is sent.
		Friend_Panel.Instance.SetFriendBattleResultType(1);
		Friend_Panel.Instance.SetIndexFriendBattle(bIndex, uIndex);
		RF2UI_Control.instance().facebook_json.SetJsonData((int)RF2Facebook_Json.RequestKind.GetFriendBattle_View, true, OnReceiveFinalResult);
	}
}
