/*
 * Tracks eight daily missions in three parallel arrays (current count, target and state) indexed
 * by slot, and mirrors them onto DailyMissionItem rows. Text, reward kind, reward value and
 * targets come from a JSON table loaded once through GetMissionData. Progress arrives one step at
 * a time through SetStateChangeDailyMission or as a whole value through SetSyncDataToServer.
 * Claims go to the quest manager, and a finished claim is applied through
 * SetStateChangeReceiveEnd. The last slot counts how many other slots have been claimed and drives
 * the slider.
 */
using System.Collections;
using System.Collections.Generic;
using JsonFx.Json;
using UnityEngine;
using System.Linq;

public class DailyMissionEvent : MonoBehaviour
{
	// Mission slot numbers named in the code (the other slots are passed as numbers).
	public enum MissionKind { TO_AQUA = 2 }

	public GameObject DailyMission_Panel;
	public DailyMissionItem[] missionItem;

	public UILabel Label_DailyMission;
	public UILabel Label_everyday;

	public UISlider mSlider;

	/// <summary>
	/// Slot of the last pressed claim button, or -1 if the name matched no button.
	/// </summary>
	public int receiveQuestType = -1;

	private const int STATE_NOT_COMPLETE = 0; //미완료 _ 미션 중
	private const int STATE_COMPLETE = 1; //미완료 _ 미션 완료
	private const int STATE_RECEIVE_READY = 2; //보상 수령 가능
	private const int STATE_RECEIVE_END = 4; //보상 수령 완료

	/// <summary>
	/// Stops OnClickDailyMission from sending a second claim for the same slot until
	/// ShowDailyMission resets it to -1.
	/// </summary>
	private int m_iSelect_Btn_num = -1;
	/// <summary>
	/// Default targets, replaced from column 5 of the table when the board opens or slot 0 is
	/// synced. All three arrays hold 8 entries, so missionItem must not be longer.
	/// </summary>
	private int[] m_iMaxCount = new int[8]{1,3,10,10,3,3,1,7};
	private int[] m_iCurCount = new int[8]{0,0,0,0,0,0,0,0};
	private int[] m_iCompeteState = new int[8];   //상태 변수

	Dictionary<string, object> dicDailyInfo;
	bool bLoadMissionData;

	public bool isShow;

	void Awake()
	{
		if( !bLoadMissionData )
		{
			// The table is loaded here or in GetMissionData, whichever runs first; the flag
			// prevents a second load.
			dicDailyInfo = FileIO.Instance().loadJsonDataTxt("Data/DailyQuest/Data");
			bLoadMissionData = true;
		}
	}

	// Use this for initialization
	void Start ()
	{
		initReward_Icon_Value();
	}

	#region [Daily_Quest]  - 데일리 퀘스트 보상 : 아이템 및 수치 값 표시
	private void initReward_Icon_Value()
	{
		for(int i = 0; i<missionItem.Length;i++)
		{
			// Columns 2 and 3 hold the reward kind and value shown on each row.
			missionItem[i].SetReward( GetMissionData(i,2),GetMissionData(i,3) );
		}
	}
	#endregion [Daily_Quest] - 데일리 퀘스트 보상 : 아이템 및 수치 값 표시

	//================================================================
	public bool CheckExistDailyMissionComplete() //하나라도 완료된게 있나?
	{
		bool bReturn = false;

		// Returns true if any slot is complete or ready to claim; the loop does not stop early.
		for(int i= 0; i< m_iCompeteState.Length ; i++)
		{
			if(m_iCompeteState[i] == STATE_COMPLETE || m_iCompeteState[i] == STATE_RECEIVE_READY)
			{
				bReturn = true;
			}
		}

		return bReturn;
	}

	//================================================================
	//- 언어 변경
	public void ChangeLangDailyMission()
	{
		for(int i = 0 ; i< missionItem.Length; i++)
		{
			// A kind of 9 plus the app language sends GetMissionData to the localized quest
			// description instead of the table.
			missionItem[i].SetMission( GetMissionData(i, 9 + GlobalData.AppLanguage));	
		}
		
		Label_DailyMission.text = RF2UI_Control.instance().m_UI_SystemFont.GetDailyMissionTitle();
		Label_everyday.text = RF2UI_Control.instance().m_UI_SystemFont.GetDailyMissionText();
	}

	//================================================================
	string GetMissionData(int idx, int kind)
	{
		if( !bLoadMissionData )
		{
			dicDailyInfo = FileIO.Instance().loadJsonDataTxt("Data/DailyQuest/Data");
			bLoadMissionData = true;
		}

		// The table key is the quest number as a string, slot plus MISSIONNO_MIN. Kind 0 returns
		// that number, kinds 1 to 8 return element kind-1 of the row (kind 5 reads element 4), and
		// 9 or more return the localized description.
		int questIdx = idx + (int)eDailyMission.MISSIONNO_MIN;

		if( kind == 0 )
		{
			return string.Empty + questIdx;
		}
		else if( kind < 9 )
		{
			List<object> list = ((IEnumerable)dicDailyInfo[string.Empty + questIdx]).Cast<object>().ToList();
			return list[kind - 1].ToString();	
		}
		else
		{
			return RF2UI_Control.instance().m_UI_SystemFont.GetDailyQuestDesc(questIdx);
		}
	}

	#region ====Open Mission Board=========================
	public void ShowDailyMission()
	{
		m_iSelect_Btn_num = -1;

		RF2UI_Control.instance().SetOffBackground();
		DailyMission_Panel.SetActive(true);
		isShow = true;

		for(int iLoop = 0 ; iLoop < missionItem.Length; iLoop++)
		{
			// Targets are read from the table again each time the board opens.
			m_iMaxCount[iLoop] = int.Parse( GetMissionData(iLoop,5) );
			missionItem[iLoop].SetProgress(m_iCurCount[iLoop], m_iMaxCount[iLoop]);
		}

		// The last slot also sets the slider.
		int iLoopC = missionItem.Length - 1;
		SetProgressBar(m_iCurCount[iLoopC], m_iMaxCount[iLoopC]);

		for(int iLoop=0; iLoop< m_iCompeteState.Length ; iLoop++)
		{
			// A complete slot becomes ready when the board opens, so its row shows the claim
			// button.
			if( m_iCompeteState[iLoop] == STATE_COMPLETE )
			{
				m_iCompeteState[iLoop] = STATE_RECEIVE_READY;
			}

			if( m_iCompeteState[iLoop] == STATE_RECEIVE_READY )
			{
				missionItem[iLoop].SetReceiveReady(); 
			}
			else if( m_iCompeteState[iLoop] == STATE_RECEIVE_END)
			{
				missionItem[iLoop].SetReceiveEnd(); 
			}
			else
			{
				missionItem[iLoop].SetNotComplete(); 
			}
		}

		RF2UI_Control.instance().ShowUpUI(true);
	}
	#endregion //================================================================

	#region ====
	public void SetStateChangeDailyMission(int typeKind)
	{
		//Mission State set
		if( m_iCurCount[typeKind] < m_iMaxCount[typeKind])
			m_iCurCount[typeKind]++;
		
		// The count is capped at the target, and reaching it moves an in-progress slot to ready.
		// With a target of 3, the third call sets ready and later calls change nothing.
		if( m_iCurCount[typeKind] >= m_iMaxCount[typeKind] && m_iCompeteState[typeKind] == STATE_NOT_COMPLETE)
		{
			m_iCurCount[typeKind] = m_iMaxCount[typeKind];
			m_iCompeteState[typeKind] = STATE_RECEIVE_READY; //리워드 수령 가능
			missionItem[typeKind].SetReceiveReady();
		}

		RF2UI_Control.instance().SetMissionButton();
	}

	public void SetSyncDataToServer(int typeKind, int mCount, int mRewardState)
	{
		// Syncing slot 0 refreshes all targets first, so slots synced before slot 0 are compared
		// with the earlier targets.
		if(typeKind == 0)
		{
			for(int iLoop = 0 ; iLoop < missionItem.Length; iLoop++)
			{
				m_iMaxCount[iLoop] = int.Parse( GetMissionData(iLoop,5) );
			}
		}

		m_iCurCount[typeKind] = mCount;
		// The state is rebuilt from server values: reward state 1 overrides the count, and
		// otherwise a count at or above the target makes the slot ready. Rows are redrawn by
		// ShowDailyMission, not here.
		m_iCompeteState[typeKind] = STATE_NOT_COMPLETE;

		if(m_iCurCount[typeKind] >= m_iMaxCount[typeKind] && m_iCompeteState[typeKind] == STATE_NOT_COMPLETE)
		{
			m_iCompeteState[typeKind] = STATE_RECEIVE_READY;
		}

		if(mRewardState == 1)
		{
			m_iCompeteState[typeKind] = STATE_RECEIVE_END;
		}

		RF2UI_Control.instance().SetMissionButton();
	}

	public void CheckDailyMission(int typeKind)
	{
		// Only a slot still in progress reports to the quest manager, with its quest number and
		// flag 0.
		if( m_iCompeteState[typeKind] != STATE_NOT_COMPLETE)
		{
			return;
		}

		RF2UI_Control.instance().mainQuest_Mamanger.UpdateDailyMission( int.Parse(GetMissionData(typeKind, 0)), 0);
	}

	public void SetStateChangeReceiveEnd(int typeKind)
	{
		// Claiming slot 7 also reports a retention event to analytics.
		if(typeKind == 7)
			MonoSingleton<Analytics.Adbrix>.Instance.AdbrixRetention("DailyMission_Complete");

		m_iCompeteState[typeKind] = STATE_RECEIVE_END;
		missionItem[typeKind].SetReceiveEnd();

		// Maps the reward kind from column 2 to the popup icon index: 0 stays 0, 1 becomes 2, 2
		// becomes 11 and 3 becomes 7, while any other value passes through unchanged.
		int rewardType = int.Parse( GetMissionData(typeKind,2));

		if(rewardType == 0)
		{
			rewardType = 0;
		}
		else if(rewardType == 1)
		{
			rewardType = 2;
		}
		else if(rewardType == 2)
		{
			rewardType = 11;
		}
		else if(rewardType == 3)
		{
			rewardType = 7;
		}

		RF2UI_Control.instance().popup_control.SetRewardPopupIcon(rewardType);
		RF2UI_Control.instance().popup_control.SetRewardPopup_Value( GetMissionData(typeKind, 3));
		RF2UI_Control.instance().popup_control.ShowRewardPopup(true);

		// Counts claimed slots among all but the last, so the last slot's progress is the number
		// of other missions claimed; three claims show 3 of its target.
		int comCount = 0;
		for(int i=0; i< m_iCompeteState.Length - 1; i++)
		{
			if( m_iCompeteState[i] == STATE_RECEIVE_END )
			{
				comCount++;
			}
		}

		int iLoopC = m_iCurCount.Length - 1;
		// Compares with the stored count of the last slot, which this method leaves unchanged.
		if(comCount != m_iCurCount[iLoopC])
		{
			missionItem[iLoopC].SetProgress(comCount, m_iMaxCount[iLoopC]);
			SetProgressBar(comCount, m_iMaxCount[iLoopC]);
		}

		RF2UI_Control.instance().SetMissionButton();
	}
	#endregion //================================================================

	#region ====
	public void DailyMissionGetReceive(int typeKind)
	{
		// A claim is sent only for a slot that is ready, with its quest number and flag 1.
		if( m_iCompeteState[typeKind] != STATE_RECEIVE_READY)
			return;

		RF2UI_Control.instance().mainQuest_Mamanger.UpdateDailyMission( int.Parse(GetMissionData(typeKind, 0)), 1);
	}
	#endregion //================================================================

	#region ==== Mission Reward Get OK Button
	public void OnClickDailyMission(GameObject go)
	{
		int iSelect = -1;
		switch(go.name)
		{
			case "14_btn_complete_0":
				iSelect = 0;
				break;
			case "14_btn_complete_1":
				iSelect = 1;
				break;
			case "14_btn_complete_2":
				iSelect = 2;
				break;
			case "14_btn_complete_3":
				iSelect = 3;
				break;
			case "14_btn_complete_4":
				iSelect = 4;
				break;
			case "14_btn_complete_5":
				iSelect = 5;
				break;
			case "14_btn_complete_6":
				iSelect = 6;
				break;
			case "14_btn_complete_7":
				iSelect = 7;
				break;
		}

		receiveQuestType = iSelect;		
		// A slot can be claimed once per opening of the board; pressing the same button again is
		// ignored until ShowDailyMission resets the selection.
		if(iSelect >= 0 && iSelect != m_iSelect_Btn_num)
		{
			m_iSelect_Btn_num = iSelect;
			DailyMissionGetReceive(m_iSelect_Btn_num);
		}
	}
	#endregion //================================================================

	#region=====
	/// <summary>
	/// Sets the slider to cValue / mValue as a float, so 3 of 7 gives about 0.43.
	/// </summary>
	public void SetProgressBar(int cValue, int mValue)
	{
		float fCur = (float)cValue;
		float fMax = (float)mValue;
		float fTemp = fCur / fMax;
		mSlider.value = fTemp;
	}
	#endregion
}// end of class
