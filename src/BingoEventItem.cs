using UnityEngine;
using System.Collections.Generic;

//-----------------------------------------------
// 빙고판 한 칸
//-----------------------------------------------
/// <summary>
/// One square of the bingo board in BingoEventPopup. A ticket square (type 1) asks for tickets; the
/// squares of the last column and row (type 2) are done when their row, column or both (square 24)
/// are done.
/// </summary>
public class BingoEventItem : MonoBehaviour
{
	public UISprite sprTicket;		// ticket of a type 1 square, "bingo_<ticket-1>"
	public GameObject goLine;		// mark of a type 2 square
	public GameObject goDone;
	public GameObject goReadyDone;	// red dot: ready to claim
	public GameObject goFocus;

	public bool m_bIsDone;
	public bool m_bIsReadyDone;
	public int m_iRewardID;
	public int m_iRewardCount;
	public int m_iQuestType;
	public int m_iQuestNumber;
	public List<BingoGoalData> mGoalList = new List<BingoGoalData>();

	int m_iBoardIndex;

	/// <summary>
	/// Binds the square to one of the 50 board squares (25 per tab).
	/// </summary>
	public void ResetItem(int boardIndex)
	{
		m_iBoardIndex = boardIndex;
		BingoQuestData quest = EventManager.instance().mBingoEvent.GetQuest(boardIndex);
		m_iQuestNumber = quest.questNumber;
		m_iQuestType = quest.questType;
		m_iRewardID = quest.rewardID;
		m_iRewardCount = quest.rewardCount;

		mGoalList.Clear();
		if (m_iQuestType == 1)
		{
			for (int i = 0; i < quest.goal_list.Count; i++)
				mGoalList.Add(new BingoGoalData { TicketNum = quest.goal_list[i].TicketNum, GoalTicketCount = quest.goal_list[i].GoalTicketCount });
			sprTicket.spriteName = "bingo_" + (mGoalList.Count > 0 ? mGoalList[0].TicketNum - 1 : 0);
		}
		else
		{
			foreach (int cell in GetLineCells(boardIndex))
				mGoalList.Add(new BingoGoalData { TicketNum = cell, GoalTicketCount = 1 });
		}
		sprTicket.gameObject.SetActive(m_iQuestType == 1);
		goLine.SetActive(m_iQuestType == 2);

		SetQuestInfo();
		SetFocus(false);
	}

	// The squares a line square waits for: its row (column 4), its column (row 4), or both (24).
	List<int> GetLineCells(int boardIndex)
	{
		int baseIndex = boardIndex - boardIndex % BingoEvent.BOARD_SIZE;
		int slot = boardIndex % BingoEvent.BOARD_SIZE;
		List<int> cells = new List<int>();
		if (slot % 5 == 4)
			for (int c = slot - 4; c < slot; c++)
				cells.Add(baseIndex + c);
		if (slot >= 20)
			for (int r = slot - 20; r < slot; r += 5)
				cells.Add(baseIndex + r);
		return cells;
	}

	/// <summary>
	/// Refreshes the goals from the held tickets and the done squares.
	/// </summary>
	public void SetQuestInfo()
	{
		BingoEvent bingo = EventManager.instance().mBingoEvent;
		m_bIsDone = bingo.IsQuestDone(m_iBoardIndex);

		bool isReady = true;
		for (int i = 0; i < mGoalList.Count; i++)
		{
			BingoGoalData goal = mGoalList[i];
			if (m_iQuestType == 1)
				goal.TicketCount = bingo.GetBingoTicketCount(goal.TicketNum);
			else
				goal.TicketCount = bingo.IsQuestDone(goal.TicketNum) ? 1 : 0;
			if (goal.TicketCount < goal.GoalTicketCount)
				isReady = false;
		}
		m_bIsReadyDone = !m_bIsDone && isReady;

		goDone.SetActive(m_bIsDone);
		goReadyDone.SetActive(m_bIsReadyDone);
	}

	/// <summary>
	/// The focused square fills the target panel of the popup.
	/// </summary>
	public void SetFocus(bool isFocus)
	{
		goFocus.SetActive(isFocus);
		if (isFocus)
			EventManager.instance().BingoPopup.SetTarget(m_iBoardIndex % BingoEvent.BOARD_SIZE);
	}

	public void OnClick()
	{
		EventManager.instance().BingoPopup.OnClickItem(m_iBoardIndex % BingoEvent.BOARD_SIZE);
	}
}
