using UnityEngine;
using System;
using JsonFx.Json;

/// <summary>
/// Tournament (contest) data next to RF2UI_Control: today's contest list from the server (7100),
/// the player's contest, its daily time window (HHMM, local time) and the way into it.
/// </summary>
public class TournamentDataMgr : MonoBehaviour
{
	public Result_7100 mTournamentResultData;

	// Road-quest range (offset by 1000) that each contest kind admits: beginner, middle, high, special.
	public int[] ContestCondition_start = new int[] { 1000, 1031, 1061, 1091 };
	public int[] ContestCondition_end = new int[] { 1030, 1060, 1090, 9999 };

	TournamentData mMyTournament = new TournamentData();
	TournamentData mSelectTournament = null;	// a list row picked for its ranking or prize
	bool m_bShowAfterList = false;

	/// <summary>
	/// The contest a list row picked (SetCurrentTournamentResult), otherwise the player's own.
	/// </summary>
	public TournamentData CurrentTournament
	{
		get { return mSelectTournament != null ? mSelectTournament : mMyTournament; }
	}

	/// <summary>
	/// Asks for today's contests; isShow opens the contest window with the reply.
	/// </summary>
	public void RequestTournamentList(bool isShow)
	{
		m_bShowAfterList = isShow;
		RF2UI_Control.instance().facebook_json.SetJsonData(7100, isShow, OnTournamentList);
	}

	void OnTournamentList(string wwwdata)
	{
		RF2UI_Control ui = RF2UI_Control.instance();
		ui.blockPanel.SetActive(false);

		Result_7100 re = JsonReader.Deserialize<Result_7100>(wwwdata);
		if (re.ret != 1 || re.data == null || re.data.list == null)
		{
			if (m_bShowAfterList)
				ui.popup_control.ShowGeneralPopup(32, RF2UI_Popup_Control.PopupType.PB_OK);
			return;
		}

		// myTournament is the tIndex of the running contest that the player's road progress admits.
		mTournamentResultData = re;
		mSelectTournament = null;
		mMyTournament = re.data.list.Find(x => x.tIndex == re.data.myTournament && !x.tIsResult);
		if (mMyTournament == null)
			mMyTournament = new TournamentData();
		CheckCurrentTournamentTime();

		if (SelectMapPanel.Instance() != null)
			SelectMapPanel.Instance().SetContestMenu();

		if (m_bShowAfterList)
			ui.tournamentMgr.ShowTournament();
	}

	/// <summary>
	/// index of mTournamentResultData.data.list; below 0 goes back to the player's own contest.
	/// </summary>
	public void SetCurrentTournamentResult(int index)
	{
		if (index < 0 || mTournamentResultData == null)
			mSelectTournament = null;
		else
			mSelectTournament = mTournamentResultData.data.list[index];
	}

	/// <summary>
	/// Lobby contest button: straight to the contest while it runs, otherwise the contest window.
	/// </summary>
	public void ClickTournamentMenu()
	{
		if (GetTournamentStatus() == TOURNAMENT_STATUS.Open)
		{
			GoTournament();
		}
		else
		{
			RF2UI_Control.instance().blockPanel.SetActive(true);
			RequestTournamentList(true);
		}
	}

	/// <summary>
	/// Fishes the player's contest map: the prepare window, then ReqEnterTournament on Go.
	/// </summary>
	public void GoTournament()
	{
		RF2UI_Control ui = RF2UI_Control.instance();
		if (ui.Root_grp[13].activeSelf)
			ui.tournamentMgr.QuitTournamentMgr();
		mSelectTournament = null;

		ui.selectMapControl.SetStage(mMyTournament.tMap);
		ui.m_bIsTournament = true;
		ui.m_bIsBattleQuest = false;
		ui.OnClickGoFishing();
	}

	/// <summary>
	/// Ready: no contest for the player today. Open: inside its time window. Close: outside it.
	/// </summary>
	public TOURNAMENT_STATUS GetTournamentStatus()
	{
		if (CurrentTournament.tMap == 0)
			return TOURNAMENT_STATUS.Ready;
		return IsTournamentTime() ? TOURNAMENT_STATUS.Open : TOURNAMENT_STATUS.Close;
	}

	public bool IsTournamentTime()
	{
		int now = DateTime.Now.Hour * 100 + DateTime.Now.Minute;
		return now >= CurrentTournament.tStTime && now < CurrentTournament.tEndTime;
	}

	/// <summary>
	/// Refreshes tIsOpen from the clock and returns it.
	/// </summary>
	public bool CheckCurrentTournamentTime()
	{
		CurrentTournament.tIsOpen = GetTournamentStatus() == TOURNAMENT_STATUS.Open;
		return CurrentTournament.tIsOpen;
	}

	/// <summary>
	/// HH:MM:SS to the end of the running contest, or to its next start.
	/// </summary>
	public string GetRemainTimeString()
	{
		DateTime now = DateTime.Now;
		int hhmm = IsTournamentTime() ? CurrentTournament.tEndTime : CurrentTournament.tStTime;
		DateTime target = now.Date.AddHours(hhmm / 100).AddMinutes(hhmm % 100);
		if (target <= now)
			target = target.AddDays(1);
		TimeSpan t = target - now;
		return string.Format("{0:00}:{1:00}:{2:00}", (int)t.TotalHours, t.Minutes, t.Seconds);
	}
}
