using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Client side of the bingo event: caught fish may carry a ticket (chance by fish level), tickets
/// are handed in on the two 5x5 boards of BingoEventPopup, and a finished square or line sends its
/// reward to the mailbox. Holds the last server snapshot (EventInfo).
/// </summary>
[System.Serializable]
public class BingoEvent : EventBase
{
	public const int TICKET_KIND = 7;
	public const int BOARD_SIZE = 25;

	public Result_3029 EventInfo = null;

	public int m_iRewardQuestNumber;	// read by request 3030
	int m_iCatchTicket = 0;				// ticket of the fish on the line, 0 for none

	bool m_bIsCheckAfterPopup = false;

	public BingoEvent()
	{
	}

	public new void Init()
	{
		bIsExistEvent = false;
		lStartTime = 0;
		lEndtime = 0;
		event_header_img = "";
		event_body_img = "";
		EventInfo = null;
		m_iCatchTicket = 0;
	}

	// 이벤트 종료 체크 (관리자 on 여부)
	public void CheckEvent(bool isOpenPopup)
	{
		bIsExistEvent = false;
		m_bIsCheckAfterPopup = isOpenPopup;

		if (m_bIsCheckAfterPopup)
			RF2UI_Control.instance().BlockCollider(true);

		RF2UI_Control.instance().facebook_json.SetJsonData(3029, false, OnReceiveCheckEvent);
	}

	// ret 1: 정상, 0: 비정상, 2: 이벤트 종료
	void OnReceiveCheckEvent(string wwwdata)
	{
		EventInfo = JsonFx.Json.JsonReader.Deserialize<Result_3029>(wwwdata);

		if (EventInfo.ret == 1)
		{
			bIsExistEvent = true;
			lStartTime = EventInfo.data.startTime;
			lEndtime = EventInfo.data.endTime;
			event_header_img = EventInfo.data.event_header_img;
			event_body_img = EventInfo.data.event_body_img;

			if (m_bIsCheckAfterPopup)
				EventManager.instance().OpenBingoEventPopup();
		}
		else if (EventInfo.ret == 0)
		{
			if (m_bIsCheckAfterPopup)
				RF2UI_Control.instance().popup_control.ShowGeneralPopup(32, RF2UI_Popup_Control.PopupType.PB_OK);
		}
		else if (EventInfo.ret == 2)
		{
			if (m_bIsCheckAfterPopup)
			{
				string text = RF2UI_Control.instance().m_UI_SystemFont.GetLocalString(39);
				RF2UI_Control.instance().popup_control.ShowGeneralPopup(RF2UI_Popup_Control.PopupType.PB_OK, text);
			}
		}

		EventManager.instance().SetBingoEventBtn(bIsExistEvent);

		if (m_bIsCheckAfterPopup)
			RF2UI_Control.instance().BlockCollider(false);
	}

	/// <summary>
	/// Ticket chances for fish of this level (no chance when the event sent none for it).
	/// </summary>
	public BingoTicketRatio GetTicektRatio(int level)
	{
		if (EventInfo == null || EventInfo.data.ticket_ratio == null || level < 0 || level >= EventInfo.data.ticket_ratio.Count)
			return new BingoTicketRatio();
		return EventInfo.data.ticket_ratio[level];
	}

	/// <summary>
	/// Held tickets of kind ticketNum (1 to 7).
	/// </summary>
	public int GetBingoTicketCount(int ticketNum)
	{
		if (EventInfo == null || EventInfo.data.myTicket == null || ticketNum < 1 || ticketNum > EventInfo.data.myTicket.Count)
			return 0;
		return EventInfo.data.myTicket[ticketNum - 1];
	}

	/// <summary>
	/// Square of both boards: 0 to 24 the normal board, 25 to 49 the special one.
	/// </summary>
	public BingoQuestData GetQuest(int boardIndex)
	{
		return EventInfo.data.quest_list[boardIndex];
	}

	public bool IsQuestDone(int boardIndex)
	{
		return GetQuest(boardIndex).isDone == 1;
	}

	/// <summary>
	/// Draws whether the fish on the line carries a ticket, and which; true when it does.
	/// </summary>
	public bool MakeBingoEventFish(int fishLevel)
	{
		m_iCatchTicket = 0;
		if (!IsEventTime())
			return false;

		BingoTicketRatio ratio = GetTicektRatio(fishLevel);
		int roll = Random.Range(0, 100);
		int sum = 0;
		for (int i = 1; i <= TICKET_KIND; i++)
		{
			sum += ratio.GetRatio(i);
			if (roll < sum)
			{
				m_iCatchTicket = i;
				break;
			}
		}
		return m_iCatchTicket > 0;
	}

	public int GetBingoFishTicket()
	{
		return m_iCatchTicket;
	}

	/// <summary>
	/// The fish with a ticket was landed: the server adds the ticket (request 3031 reads it).
	/// </summary>
	public void CatchBingoEventFish()
	{
		if (m_iCatchTicket > 0 && IsEventTime())
			RF2UI_Control.instance().facebook_json.SetJsonData(3031, false, OnReceiveCatchFish);
	}

	void OnReceiveCatchFish(string wwwdata)
	{
		Result_3031 result = JsonFx.Json.JsonReader.Deserialize<Result_3031>(wwwdata);
		if (result.ret == 1)
		{
			if (EventInfo != null)
				EventInfo.data.myTicket = result.data.myTicket;
		}
		else
		{
			bIsExistEvent = false;
			EventManager.instance().SetBingoEventBtn(false);
		}
	}

	/// <summary>
	/// A new cast starts with no ticket drawn.
	/// </summary>
	public void ResetFishing()
	{
		m_iCatchTicket = 0;
	}

	public void SendBingoReward(int questNumber)
	{
		m_iRewardQuestNumber = questNumber;
		RF2UI_Control.instance().facebook_json.SetJsonData(3030, true, OnReceiveBingoReward);
	}

	// ret 1: 완료, 0: 비정상, 2: 이벤트 종료, 3: 모든 빙고 완료
	void OnReceiveBingoReward(string wwwdata)
	{
		Result_3030 result = JsonFx.Json.JsonReader.Deserialize<Result_3030>(wwwdata);

		if (result.ret == 1 || result.ret == 3)
		{
			EventInfo.data.myTicket = result.data.myTicket;
			EventInfo.data.quest_list.Find(x => x.questNumber == result.data.questNumber).isDone = 1;
		}
		else if (result.ret == 2)
		{
			bIsExistEvent = false;
			EventManager.instance().SetBingoEventBtn(false);
		}

		EventManager.instance().BingoPopup.OnReceiveBingoReward(result.ret);
	}
}
