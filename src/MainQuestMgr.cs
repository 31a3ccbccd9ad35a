/*
 * Holds the main-quest list sent by the server, tracks which quest is active, and reports catches
 * and completions back. SetQuestData parses the list and derives lastQuestID, which IsMapOpen and
 * the next-quest lookups then read. A battle catch goes through CheckQuest; if it counts, the
 * three m_iSend fields are filled for GetPacket6020 and request 6020 is sent. OnUpdateQuest
 * applies the reply, and on a completion it hands the quest to ReceiveQuestDone. The star-mission
 * panel uses requests 6025 and 6026, and daily missions reuse the same m_iSend fields with their
 * own callback.
 */
using UnityEngine;

using CodeStage.AntiCheat.ObscuredTypes;

public class MainQuestMgr : MonoBehaviour {

	[System.NonSerialized]
	public int[] openMapQuestNumber = {0, 1009, 1026, 1052, 1074, 1106, 1136, 1153, 1181, 1197, 1232, 1246, 1259, 1272, 1284, 1304 };

	[System.NonSerialized]
	public int lastQuestID;
	[System.NonSerialized]
	public int currentQuestNumber = 1001;
	
	private bool m_bIsCheckDone = false;
	public bool IsCheckDone{ get { return m_bIsCheckDone; } set { m_bIsCheckDone = value; }}
	
	private bool m_bIsShowDescInMap = false;
	public bool IsShowDesc{ get{ return m_bIsShowDescInMap; } set{ m_bIsShowDescInMap = value; }}
	
	private bool m_bWaitDone = false;
	public bool IsWaitDone{ get{ return m_bWaitDone; } set{ m_bWaitDone = value; } }
	
	/// <summary>
	/// Pending 6020 payload. m_iSendQuestEnd is 1 for a completion request and 0 for a progress
	/// step, and the reply handlers branch on it.
	/// </summary>
	private int m_iSendQuestID = 0;
	private int m_iSendQuestCount = 0;
	private int m_iSendQuestEnd = 0;
	
	public Result_6019 mQuestData;
	public QuestData mResultQuestData;
	
	/// <summary>
	/// The reply code is forwarded to NextSetQuestData on failure as well, so the login flow
	/// continues either way. Only a ret of 1 updates lastQuestID and the album values.
	/// </summary>
	public void SetQuestData(string wwwdata)
	{		
		if(mQuestData != null)
		{
			mQuestData = null;
		}	
		
		mQuestData = JsonFx.Json.JsonReader.Deserialize<Result_6019>(wwwdata);
		
		if(mQuestData.ret == 1)
		{
			SetLastQuestID();
			// The daily album draws its fish around the newest normal fish (ids below 500) of the finished quests.
			DailyAlbum.Instance.CatchMaxFishID = 1;
			foreach (QuestData q in mQuestData.data.questList)
				if (q.endCount > 0 && q.f_id < 500) DailyAlbum.Instance.CatchMaxFishID = Mathf.Max(DailyAlbum.Instance.CatchMaxFishID, q.f_id);
			// Takes the highest fish id below 500; other ids count as 0. For ids {3, 120, 610} the
			// result is 120.
			DailyAlbum.Instance.NormalMaxFishID = System.Linq.Enumerable.Max(GlobalData.Instance().fishObjectList2, f => f.id < 500 ? f.id : 0);
			// The daily album opens from quest 1025 on; the login waits for this check.
			DailyAlbum.Instance.CheckDailyAlbum(-2, 0);
		}
		
		RF2UI_Control.instance().facebook_json.NextSetQuestData(mQuestData.ret);
	}
	
	/// <summary>
	/// Walks the list from the start and stops at the first unfinished entry. For example, four
	/// entries 1001–1004 with endCounts [1,1,0,1] give 1002. An empty list leaves the result at
	/// 1000.
	/// </summary>
	void SetLastQuestID()
	{
		int tempID = 1000;
		
		int qCnt = mQuestData.data.questList.Count - 1;
		for(int i=0;i<qCnt;i++)
		{
			if(mQuestData.data.questList[i].endCount > 0)
			{
				tempID = mQuestData.data.questList[i].questID;
			}
			else
			{
				break;
			}
		}
		lastQuestID = tempID;
	}
	
	public QuestData GetQuestData(int questNumber)
	{
		if(mQuestData == null)
		{
			return null;
		}
		
		// Quest ID 1001 is index 0, so 1026 reads index 25. The ID is not range-checked.
		int pointNum = questNumber - 1001;		
		return mQuestData.data.questList[pointNum];
	}
	
	public bool IsMapOpen(int mIndex)
	{		
		// With lastQuestID 1030, map 2 (needs 1026) is open and map 3 (needs 1052) is not.
		if(lastQuestID >= openMapQuestNumber[mIndex])
		{
			return true;
		}		
		return false;
	}
	
	/// <summary>
	/// Runs the same map, fish and minimum-grade test as CheckQuest but sends nothing. A higher
	/// grade than required still counts.
	/// </summary>
	public bool IsQuestFish(int mapID, int fish_grade, int fish_ID)
	{
		if(!RF2UI_Control.instance().m_bIsBattleQuest || (currentQuestNumber == 0))
		{
			return false;
		}
		
		int nPointNum = currentQuestNumber - 1001;
		
		if(mQuestData.data.questList[nPointNum].mapNum == mapID && mQuestData.data.questList[nPointNum].f_id == fish_ID)
		{
			if(mQuestData.data.questList[nPointNum].f_grade <= fish_grade)
			{
				return true;
			}
		}
		
		return false;
	}
	
	public void StartQuest(int qID)
	{
		// Clears the completion guard so that this quest's completion can be sent.
		m_bSendEndQuest = false;
		currentQuestNumber = qID;
	}
	
	public void EndQuest()
	{
		currentQuestNumber = 0;
	}
	
	public QuestData GetCurrentQuest()
	{
		return GetQuestData(currentQuestNumber);
	}
	
	/// <summary>
	/// Each path ends in EndCheckMainQuest. A counted catch reaches it only after the server
	/// replies, through OnUpdateQuest with m_iSendQuestEnd at 0.
	/// </summary>
	public void CheckQuest(int _mapID, int fish_id, int _fish_grade)
	{
		if(!RF2UI_Control.instance().m_bIsBattleQuest || (currentQuestNumber == 0))
		{
			//전투 Quest가 아님		
			RF2UI_Control.instance().EndCheckMainQuest();
			return;
		}
		
		int nPointNum = currentQuestNumber - 1001;
		
		if(mQuestData.data.questList[nPointNum].mapNum == _mapID && mQuestData.data.questList[nPointNum].f_id == fish_id)
		{
			if(mQuestData.data.questList[nPointNum].f_grade <= _fish_grade)
			{			
				// A quest whose goal is already met is not advanced further, and the check ends
				// here.
				if(mQuestData.data.questList[nPointNum].questCount < mQuestData.data.questList[nPointNum].goalCount)
				{
					m_iSendQuestID = mQuestData.data.questList[nPointNum].questID;
					// Sends the next count. The local entry keeps its old count until the reply,
					// when the server's value is stored.
					m_iSendQuestCount = mQuestData.data.questList[nPointNum].questCount + 1;
					m_iSendQuestEnd = 0;
					RF2UI_Control.instance().facebook_json.SetJsonData(6020, false, OnUpdateQuest);//서버로 업데이트 시킨다.
					return;
				}
			}
		}
		
		RF2UI_Control.instance().EndCheckMainQuest();
	}
	
	public Json_6020 GetPacket6020()
	{
		Json_6020 sendData = new Json_6020();
		
		sendData.qID = m_iSendQuestID;
		sendData.qCount = m_iSendQuestCount;
		sendData.qEnd = m_iSendQuestEnd;
		
		return sendData;
	}
	
	/// <summary>
	/// On success, the server's coins, level, experience, tokens, friendship points and energy
	/// replace the local player values.
	/// </summary>
	void OnUpdateQuest(string wwwdata)
	{
		Result_6020 result_6020 = JsonFx.Json.JsonReader.Deserialize<Result_6020>(wwwdata);
		
		if(result_6020.ret == 1)//Success
		{			
			Player player = Player.Instance();
			
			player.GetTempCoins = result_6020.data.SC; 
			player.GetTempBucks = result_6020.data.bucks;
			player.rankMan.SetCurRank(result_6020.data.myLv-1,0,0);
			player.CurExp = result_6020.data.uExp;
			player.NextExp = result_6020.data.nextExp;
			player.TotalExp = result_6020.data.totalExp;
			player.GotchaPoint = (ObscuredInt)result_6020.data.token;
			RF2UI_Control.instance().facebook_json.mFriendEvent.SetFriendship_Point(result_6020.data.fPoint);
			player.Energy = (ObscuredInt)result_6020.data.myEnergy;
			player.EnergyTime = result_6020.data.myEnergyTime;
			player.SetEnergyAlarm();			
						
			if(m_iSendQuestEnd == 1)
			{//퀘스트 Done 이다. 보내달라고 했다.
				ReceiveQuestDone(result_6020.data.questInfo);
			}
			else
			{
				// A progress reply stores only the server's questCount for that quest.
				int nPointNum = result_6020.data.questInfo.questID - 1001;
				mQuestData.data.questList[nPointNum].questCount = result_6020.data.questInfo.questCount;
			}
		}
		else
		{
			// For a failed completion, ret 6 gets no popup while any other code shows popup 32.
			// The guard is cleared so SendQuestDone can be called again.
			if(m_iSendQuestEnd == 1)
			{
				RF2UI_Control.instance().popup_control.stageInfoPopup.FailQuestDone();
				
				if(result_6020.ret == 6)
					{}//ALready Done
				else
				RF2UI_Control.instance().popup_control.ShowGeneralPopup(32, RF2UI_Popup_Control.PopupType.PB_OK);
				m_bSendEndQuest = false;
			}
			
		}
		
		// Progress requests release the catch check. Completion requests clear IsWaitDone whether
		// they succeeded or failed.
		if(m_iSendQuestEnd == 0)
		{
			RF2UI_Control.instance().EndCheckMainQuest();
		}
		else
		{
			IsWaitDone = false;
		}
	}
	
	/// <summary>
	/// Copies the entry's fields into a new object, so later writes to the list entry do not change
	/// this snapshot.
	/// </summary>
	private void SetResultQuestData(QuestData qData)
	{
		if(mResultQuestData != null)
		 	mResultQuestData = null;

		mResultQuestData = new QuestData();

		mResultQuestData.qType = qData.qType;   
		mResultQuestData.questID		= qData.questID;
		mResultQuestData.rewardID		= qData.rewardID;
		mResultQuestData.rewardCount	= qData.rewardCount;
		mResultQuestData.goalCount		= qData.goalCount;
		mResultQuestData.questCount		= qData.questCount;
		mResultQuestData.endCount		= qData.endCount;
		mResultQuestData.f_id			= qData.f_id;	
		mResultQuestData.f_grade		= qData.f_grade;
		mResultQuestData.stat			= qData.stat;	
	}
	
	public QuestData GetResultQuestData()
	{
		return mResultQuestData;
	}
	
	/// <summary>
	/// Takes the snapshot before overwriting the entry with the server's values. It then copies
	/// only the new endCount into the snapshot, so the result keeps the old fields with the new end
	/// count.
	/// </summary>
	public void ReceiveQuestDone(QuestData qData)
	{
		int nPointNum = qData.questID - 1001;
		
		SetResultQuestData(mQuestData.data.questList[nPointNum]);
		
		mQuestData.data.questList[nPointNum].qType 			= qData.qType;
		mQuestData.data.questList[nPointNum].rewardID 		= qData.rewardID;
		mQuestData.data.questList[nPointNum].rewardCount 	= qData.rewardCount;
		mQuestData.data.questList[nPointNum].goalCount 		= qData.goalCount;
		mQuestData.data.questList[nPointNum].questCount 	= qData.questCount;
		mQuestData.data.questList[nPointNum].endCount 		= qData.endCount;
		mQuestData.data.questList[nPointNum].f_id 			= qData.f_id;
		mQuestData.data.questList[nPointNum].f_grade 		= qData.f_grade;
		mQuestData.data.questList[nPointNum].stat 			= qData.stat;
		
		mResultQuestData.endCount							= mQuestData.data.questList[nPointNum].endCount;
		// Recomputed after the update so that the maps and next-quest lookups see the newly
		// finished quest.
		SetLastQuestID();
		
		RF2UI_Control.instance().popup_control.stageInfoPopup.ShowResult(qData.questID);	

		CheckStarQuest();		
		DailyAlbum.Instance.CheckDailyAlbum(-2, 0);
		
		m_bSendEndQuest = false;
	}
	
	/// <summary>
	/// Blocks duplicate completion requests. SendQuestDone sets it, and ReceiveQuestDone, a failed
	/// completion reply or StartQuest clears it.
	/// </summary>
	private bool m_bSendEndQuest = false;
	
	/// <summary>
	/// Sends the stored count unchanged with end flag 1. IsWaitDone stays true until OnUpdateQuest
	/// replies.
	/// </summary>
	public void SendQuestDone(int questID)
	{
		if(m_bSendEndQuest) return;
		
		m_bSendEndQuest = true;
		IsWaitDone = true;
		
		int nPointNum = questID - 1001;
		
		m_iSendQuestID = mQuestData.data.questList[nPointNum].questID;
		m_iSendQuestCount = mQuestData.data.questList[nPointNum].questCount;
		m_iSendQuestEnd = 1;
		RF2UI_Control.instance().facebook_json.SetJsonData(6020, false, OnUpdateQuest);
	}
	
	/// <summary>
	/// The scan starts at currentNum's own index, so an unfinished quest passed in is returned.
	/// Entries with a negative qType are skipped, and -1 means none was found. For example, if 1005
	/// is finished and 1006 is unfinished with qType 0, the result is 1006.
	/// </summary>
	public int GetNextQuest(int currentNum)
	{
		int qCnt = mQuestData.data.questList.Count;
		
		int pointNum = currentNum - 1001;
		
		int backNum = -1;
		
		for(int i=pointNum; i<qCnt; i++)
		{
			if(mQuestData.data.questList[i].endCount <= 0)
			{
				if(mQuestData.data.questList[i].qType >= 0)
				{
					backNum = mQuestData.data.questList[i].questID;
					break;
				}				
			}
		}
		
		return backNum;
	}
	
	/// <summary>
	/// Same forward scan as GetNextQuest but without the qType filter. It returns the entry itself,
	/// or null when every remaining quest is finished.
	/// </summary>
	public QuestData GetNextQuestData(int currentNum)
	{
		int qCnt = mQuestData.data.questList.Count;
		
		int pointNum = currentNum - 1001;
		
		for(int i=pointNum; i<qCnt; i++)
		{
			if(mQuestData.data.questList[i].endCount <= 0)
			{
				return mQuestData.data.questList[i];
			}
		}
		
		return null;
	}
	
	public bool IsEndCurrentQuest()
	{
		int pointNum = currentQuestNumber - 1001;
		
		// The quest counts as ended once its count reaches or passes its goal.
		if(mQuestData.data.questList[pointNum].questCount >= mQuestData.data.questList[pointNum].goalCount)
		{
			return true;
		}
		
		return false;
	}
	
	public void ResetResult()
	{
		if(mResultQuestData != null)
		 	mResultQuestData = null;
	}
	
	public Result_6025 mStarQuestData;
	public GameObject StarMissionComplete;
	public UISlider StarMissionGauge;
	public UILabel labStarCount;
	public UILabel labInfoTxt;
	public GameObject goRewardGrp;
	public UILabel labRewardCount;
	public GameObject goDoneBtn;
	public UILabel labDoneTxt;
	
	public void CheckStarQuest()
	{		
		RF2UI_Control.instance().facebook_json.SetJsonData(6025, false, OnCheckStarQuest);
	}
	
	void OnCheckStarQuest(string wwwdata)
	{
		if(mStarQuestData != null)
		{
			mStarQuestData = null;
		}
			
		mStarQuestData = JsonFx.Json.JsonReader.Deserialize<Result_6025>(wwwdata);
		
		if(mStarQuestData.ret == 1)
		{	
			SetStarQuestInfo();
		}
	}
	
	/// <summary>
	/// A goal of 0 shows the all-complete state. Otherwise the gauge is count/goal capped at 1; 7
	/// of 20 gives 0.35. The Done button appears only once the count reaches the goal.
	/// </summary>
	public void SetStarQuestInfo()
	{
		int goalCount = mStarQuestData.data.questInfo.goalCount;
		
		if(goalCount == 0)
		{
			StarMissionComplete.SetActive(true);
			StarMissionGauge.value = 1;
			labStarCount.gameObject.SetActive(false);			
			goDoneBtn.SetActive(false);			
			goRewardGrp.SetActive(false);			
		}
		else
		{
			StarMissionComplete.SetActive(false);
			
			int myCount = mStarQuestData.data.starCount;
			int rewardCount = mStarQuestData.data.questInfo.rewardCount;
			float gaugevalue = 1.0f;
			
			if(myCount < goalCount)
			{
				gaugevalue = (float)myCount/(float)goalCount;				
			}
			
			StarMissionGauge.value = gaugevalue;
			
			labStarCount.gameObject.SetActive(true);			
			labStarCount.text = myCount.ToString() + " / " + goalCount.ToString();
			
			goDoneBtn.SetActive(myCount >= goalCount);
			
			goRewardGrp.SetActive(true);
			labRewardCount.text = mStarQuestData.data.questInfo.rewardCount.ToString();
			
			labInfoTxt.text = RF2UI_Control.instance().m_UI_SystemFont.GetLocalString (18);
			labDoneTxt.text = RF2UI_Control.instance().m_UI_SystemFont.GetLocalString (19);
			// Re-enables the claim collider, which OnClickStarMission turns off while a claim is
			// pending.
			goDoneBtn.GetComponent<Collider>().enabled = true;
		}
	}
	
	/// <summary>
	/// The reward amount is read from the old mission data before the reply replaces it, so the
	/// popup shows the reward just claimed.
	/// </summary>
	void OnStarQuestDone(string wwwdata)
	{
		Result_6025 result_6025 = JsonFx.Json.JsonReader.Deserialize<Result_6025>(wwwdata);
		
		if(result_6025.ret == 1)
		{
			int rewardCount = mStarQuestData.data.questInfo.rewardCount;
			
			if(mStarQuestData != null)
			{
				mStarQuestData = null;
			}
			mStarQuestData = JsonFx.Json.JsonReader.Deserialize<Result_6025>(wwwdata);
			Player.Instance().GotchaPoint = (ObscuredInt)mStarQuestData.data.token;
			
			RF2UI_Control.instance().popup_control.SetRewardPopupIcon(11);
			RF2UI_Control.instance().popup_control.SetRewardPopup_Value(rewardCount.ToString());
			RF2UI_Control.instance().popup_control.ShowRewardPopup(true);

			SetStarQuestInfo();
		}
		else
		{
			RF2UI_Control.instance().popup_control.ShowGeneralPopup(32, RF2UI_Popup_Control.PopupType.PB_OK);
		}
		
		// Re-enabled on success and on failure, so the player can claim again.
		goDoneBtn.GetComponent<Collider>().enabled = true;
	}
	
	public Json_6026 GetStarQuestDonePacket()
	{
		Json_6026 sendData = new Json_6026();
		
		sendData.qID = mStarQuestData.data.questInfo.questID;
		
		return sendData;
	}
	
	/// <summary>
	/// Routes by the clicked object's name. The Done collider stays off until OnStarQuestDone runs,
	/// which blocks double claims.
	/// </summary>
	public void OnClickStarMission(GameObject go)
	{
	    switch(go.name)
		{
		case "5_Done_Btn":
			goDoneBtn.GetComponent<Collider>().enabled = false;
			RF2UI_Control.instance().facebook_json.SetJsonData(6026, true, OnStarQuestDone);
			break;
		case "5_Info_Btn":
			{			
				string msgStr = RF2UI_Control.instance().m_UI_SystemFont.GetLocalString (20);
				
				RF2UI_Control.instance().popup_control.ShowPopupWithReturn(RF2UI_Popup_Control.PopupType.PB_OK, msgStr, null);
			}			
			break;
		}
	}	
	
	/// <summary>
	/// Shares the m_iSend fields with the main quest, with a count fixed at 1. Its reply goes to
	/// OnUpdateDailyMission, not OnUpdateQuest.
	/// </summary>
	public void UpdateDailyMission(int qID, int qEnd)
	{		
		m_iSendQuestID = qID;
		m_iSendQuestCount = 1;
		m_iSendQuestEnd = qEnd;
		
		RF2UI_Control.instance().facebook_json.SetJsonData(6020, false, OnUpdateDailyMission);
	}
	
	void OnUpdateDailyMission(string wwwdata)
	{
		Result_6020 result_6020 = JsonFx.Json.JsonReader.Deserialize<Result_6020>(wwwdata);
		
		if(result_6020.ret == 1)//Success
		{			
			Player player = Player.Instance();
			
			player.GetTempCoins = result_6020.data.SC; 
			player.GetTempBucks = result_6020.data.bucks;
			player.rankMan.SetCurRank(result_6020.data.myLv-1,0,0);
			player.CurExp = result_6020.data.uExp;
			player.NextExp = result_6020.data.nextExp;
			player.TotalExp = result_6020.data.totalExp;
			player.GotchaPoint = (ObscuredInt)result_6020.data.token;
			RF2UI_Control.instance().facebook_json.mFriendEvent.SetFriendship_Point(result_6020.data.fPoint);
			player.Energy = (ObscuredInt)result_6020.data.myEnergy;
			player.EnergyTime = result_6020.data.myEnergyTime;
			player.SetEnergyAlarm();			
						
			if(m_iSendQuestEnd == 1)
			{//퀘스트 Done 이다. 보내달라고 했다.
				RF2UI_Control.instance().mDailyMissionEvent.SetStateChangeReceiveEnd(m_iSendQuestID-20000);
				RF2UI_Control.instance().mDailyMissionEvent.CheckDailyMission(7);
			}
			else
			{
				RF2UI_Control.instance().mDailyMissionEvent.SetStateChangeDailyMission(m_iSendQuestID-20000);
			}
		}
		else
		{
			// Mirrors OnUpdateQuest's failure path but neither ends the main-quest check nor
			// clears IsWaitDone.
			if(m_iSendQuestEnd == 1)
			{
				RF2UI_Control.instance().popup_control.stageInfoPopup.FailQuestDone();
				
				if(result_6020.ret == 6)
					{}//ALready Done
				else
				RF2UI_Control.instance().popup_control.ShowGeneralPopup(32, RF2UI_Popup_Control.PopupType.PB_OK);
				m_bSendEndQuest = false;
			}			
		}		
	}
}
