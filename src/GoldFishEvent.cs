/*
 * Tracks a gold-fish event by calling the server and caching the replies. CheckEvent sends request
 * 3026, and its callback stores the result in EventInfo. The callback copies the start time, end
 * time and body image into the base-class fields, sets the event button, and can also open the
 * popup. CatchGoldFish sends request 3027 when IsEventTime is true, and ReceiveReward sends 3028;
 * both replies write the fish count and the claimed-reward value back into EventInfo. The count
 * and reward getters read EventInfo, so they need a reply from CheckEvent first. The ratio getters
 * return fixed defaults when EventInfo is null.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

[System.Serializable]
public class GoldFishEvent : EventBase
{
	public Result_3026 EventInfo = null;

	public int mCatchFishID;
	public int mEventBaseFishID;

	/// <summary>
	/// Set by CheckEvent and read later in OnReceiveCheckEvent, which uses it to decide whether to
	/// block input and show popups.
	/// </summary>
	bool m_bIsCheckAfterPopup = false;

	public GoldFishEvent ()
	{
	}

	// 이벤트 종료 체크 (관리자 on 여부)
	public void CheckEvent( bool isOpenPopup )
	{
		// Cleared before the request, so the event counts as absent until a reply with ret 1
		// arrives.
		bIsExistEvent = false;

		m_bIsCheckAfterPopup = isOpenPopup;

		if( m_bIsCheckAfterPopup )
		{
			// Input stays blocked until OnReceiveCheckEvent unblocks it at its end, under the same
			// flag.
			RF2UI_Control.instance ().BlockCollider (true);
		}

		RF2UI_Control.instance ().facebook_json.SetJsonData (3026, false, OnReceiveCheckEvent);
	}

	// ret 1: 정상
	// 0: 비정상
	// 2: 이벤트 종료
	void OnReceiveCheckEvent( string wwwdata )
	{
		if (EventInfo != null) {
			EventInfo = null;
		}

		// Each reply replaces the whole cached EventInfo.
		EventInfo = JsonFx.Json.JsonReader.Deserialize<Result_3026> (wwwdata);

		// A ret other than 0, 1 or 2 leaves bIsExistEvent false from the start of CheckEvent and
		// shows no popup.
		if (EventInfo.ret == 1) {
			bIsExistEvent = true;

			lStartTime = EventInfo.data.startTime;
			lEndtime = EventInfo.data.endTime;
			event_body_img = EventInfo.data.event_body_img;

			if (m_bIsCheckAfterPopup)
				EventManager.instance().OpenGoldFishEventPopup (); 

		} else if (EventInfo.ret == 0) {
			bIsExistEvent = false;
			if( m_bIsCheckAfterPopup )
				RF2UI_Control.instance ().popup_control.ShowGeneralPopup (32, RF2UI_Popup_Control.PopupType.PB_OK);
		} else if (EventInfo.ret == 2) {
			bIsExistEvent = false;
			if (m_bIsCheckAfterPopup) {
				string text = RF2UI_Control.instance ().m_UI_SystemFont.GetLocalString (39);
				RF2UI_Control.instance ().popup_control.ShowGeneralPopup (RF2UI_Popup_Control.PopupType.PB_OK, text);
			}
		}

		// The event button is refreshed on every reply, whatever ret was.
		EventManager.instance().SetGoldFishEventBtn (bIsExistEvent);

		if (m_bIsCheckAfterPopup) {
			RF2UI_Control.instance ().BlockCollider (false);
		}
	}

	public void SeendGetGoldFish()
	{
		RF2UI_Control.instance ().facebook_json.SetJsonData (3027, false, OnResultGetGoldFish);
	}

	// ret 1: 정상
	// 0: 비정상
	void OnResultGetGoldFish( string wwwdata )
	{
		Result_3027 result = JsonFx.Json.JsonReader.Deserialize<Result_3027> (wwwdata);

		if (result.ret == 1) {
			if (EventInfo != null) {
				// Only the two counters are updated; if no EventInfo is cached, a successful reply
				// is dropped.
				EventInfo.data.myGoldFish = result.data.myGoldFish;
				EventInfo.data.getEventReward = result.data.getEventReward;
			}
		} else {
			// Any ret other than 1 hides the event and its button.
			bIsExistEvent = false;

			EventManager.instance().SetGoldFishEventBtn (false);
		}
	}

	public int GetMyGoldFishCount()
	{
		// Needs EventInfo from an earlier CheckEvent reply.
		return EventInfo.data.myGoldFish;
	}

	public List<GoldFishRewardData> GetGoldFishReward()
	{
		return EventInfo.data.event_reward_list;
	}

	public int GetMyRewardCount()
	{
		// Finds the first reward whose goldFish threshold equals getEventReward and returns its
		// index plus one. For thresholds [10, 20, 30] and getEventReward 20 it returns 2; with no
		// match it returns 0.
		int idx = -1;

		int getNum = EventInfo.data.getEventReward;

		for (int i = 0; i < EventInfo.data.event_reward_list.Count; i++) {
			if (EventInfo.data.event_reward_list [i].goldFish == getNum) {
				idx = i;
				break;
			}
		}

		return idx + 1;
	}

	public FishData GetEventFishData( int fishID )
	{
		GameData gd = GameData.Instance ();
		GlobalData globalData = GlobalData.Instance();

		FishData fishInfo = null;

		ArrayList fishList = globalData.GetMapFishListNormal( gd.mapIndex );
		// The first normal fish of the current map is the template that the event fish replaces.
		mEventBaseFishID = (int)fishList [0]; // 이벤트로 바뀔대상.

		fishInfo = globalData.GetFishDataOriginal (mEventBaseFishID);

		// The id, prefab path ("FS_" plus the id) and level are overwritten on the object returned
		// by GetFishDataOriginal.
		fishInfo.id = fishID;
		fishInfo.prefabPath = "FS_" + fishID.ToString ();
		fishInfo.level = 0;

		if (fishID == 802) { // 보물 - 서류에서 상대확률로만 알수 있음.
			fishInfo.level = 2;
		}

		return fishInfo;
	}

	public void CatchGoldFish( int fishID )
	{
		mCatchFishID = fishID;

		// mCatchFishID is stored every time, but the catch is reported only while IsEventTime is
		// true.
		if (IsEventTime ()) {
			SeendGetGoldFish ();
		}
	}

	public void ReceiveReward()
	{
		RF2UI_Control.instance ().facebook_json.SetJsonData (3028, true, OnResultRecevieReward);
	}


	void OnResultRecevieReward( string wwwdata )
	{
		Result_3028 result = JsonFx.Json.JsonReader.Deserialize<Result_3028> (wwwdata);

		if (result.ret == 1) {
			if (EventInfo != null) {
				EventInfo.data.myGoldFish = result.data.myGoldFish;
				EventInfo.data.getEventReward = result.data.getEventReward;
			}
		} else if (result.ret == 2) {
			bIsExistEvent = false;
			EventManager.instance ().SetGoldFishEventBtn (false);
		}

		EventManager.instance ().GoldFishPopup.ReceiveRewardResult (result.ret);
	}


	public int GetRatio801()
	{
		// When EventInfo is null this returns 8, and GetRatio802 returns 2.
		if (EventInfo != null) {
			return EventInfo.data.F801;
		}

		return 8;
	}

	public int GetRatio802()
	{
		if (EventInfo != null) {
			return EventInfo.data.F802;
		}

		return 2;
	}

}
