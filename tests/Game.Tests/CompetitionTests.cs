using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rival league, time attack and the tournament from the lobby, against the server stand-in.</summary>
public class CompetitionTests : FishingTest
{
	[Fact]
	public void TheRivalButtonShowsTheLeagueRankingWithMyRow()
	{
		LogInAsNewGuest();
		// The 25 points are set on the server after login and still reach the popup, which is read
		// after a one-second wait.
		Server.St.Accounts.Single().RivalPoint = 25;
		string screen = Run("press SelectMapPanel.OnClickLobby 7_Btn_Rival", "wait 1", "screen");
		Assert.Contains("RivalPopup(Clone)/currentRankGrp/labMyScore: 25 P", screen);
		Assert.Contains("RivalRankItem(Clone)/labNickName: Angler1", screen);
		Assert.True(RF2UI_Control.instance().rival_Manager.IsInitRival);	// the reward table (7404) came at login
	}

	[Fact]
	public void TheTimeAttackButtonOpensItsWindowWithTheWeeksState()
	{
		LogInAsNewGuest();
		string screen = Run("press SelectMapPanel.OnClickLobby 7_Btn_TimeAttack", "wait 1", "screen");
		Assert.Contains("goEmptyRanking/labNoRanking: ", screen);
	}

	[Fact]
	public void TheTimeAttackWindowsCloseButtonClosesItAtOnce()
	{
		LogInAsNewGuest();
		Assert.DoesNotContain("TimeAttackPopup(Clone)/rankingGrp/", Run("press SelectMapPanel.OnClickLobby 7_Btn_TimeAttack", "wait 1", "screen"));	// the ranking page waits for its button
		Run("press TimeAttackPopup.OnClickButton 10_xBtn_popup", "frames 2");
		// Unity's bool conversion makes this pass once the instance is null or destroyed. The two
		// frames give the close time to take effect.
		Assert.False(TimeAttackPopup.Instance);
	}

	[Fact]
	public void TheContestEntryTakesItsEnergyAndShowsNoneWon()
	{
		LogInAsNewGuest();
		Run("press SelectMapPanel.OnClickLobby 7_Btn_Contest_Open", "wait 5", "press QuestPopup.OnClickOK");
		// The entry is charged on the server account, which ends at 49 energy.
		Assert.Equal(49, Server.St.Accounts.Single().Energy);
		Assert.False(RF2UI_Control.instance().popup_control.Popup_Reward.gameObject.activeSelf);	// no energy to the inbox, so none shown as sent
	}

	[Fact]
	public void AContestEntryAtNoEnergyIsRefusedForWantOfEnergyAndTakesNothing()
	{
		LogInAsNewGuest();
		GameServer.Account me = Server.St.Accounts.Single();
		// With no energy the entry is refused. The scene stays on map select, and the account
		// neither loses energy nor gains an entry for tournament 101.
		me.Energy = 0;
		string screen = Run("press SelectMapPanel.OnClickLobby 7_Btn_Contest_Open", "wait 5", "screen");
		Assert.Contains("Popup_General_Panel/text_Label: Not enough energy to enter the tournament.", screen);
		Assert.Contains("scene: SceneMapSelect_New", screen);
		Assert.Equal(0, me.Energy);
		Assert.False(me.Tournament.ContainsKey(101));	// not entered
	}

	[Fact]
	public void TheContestsTargetIsOneOfItsMapsNormalFish()
	{
		// The clock offset is saved here and put back in finally, so a failing assertion still
		// leaves later tests on the unshifted server clock.
		System.TimeSpan shift = GameServer.Server.ClockShift;
		GameServer.Server.ClockShift = new System.DateTime(2026, 12, 15, 12, 0, 0, System.DateTimeKind.Utc) - System.DateTime.UtcNow;	// a day the map's whole list gives its rare fish
		try
		{
			LogInAsNewGuest();
			Run("press SelectMapPanel.OnClickLobby 7_Btn_Contest_Open", "wait 5");
			int target = RF2UI_Control.instance().mTournamentDataMgr.CurrentTournament.tFish;
			// Cast<int> is needed because the map list is a non-generic collection of boxed ints.
			Assert.Contains(target, GlobalData.Instance().GetMapFishListNormal(101).Cast<int>());	// the fish its target boost picks from (cSystemLure)
		}
		finally { GameServer.Server.ClockShift = shift; }
	}

	[Fact]
	public void TheBackKeyClosesTheTournamentRanking()
	{
		LogInAsAngler();
		// The panel root is taken before the press so its active state can be read after the
		// Escape key.
		GameObject ranking = RF2UI_Control.instance().popup_control.Popup_TournementRanking_Panel.Root;
		Run("press RF2UI_Control.OnClickBTN 164_Ranking_btn", "wait 1");
		Assert.True(ranking.activeSelf);
		Run("key Escape");
		Assert.False(ranking.activeSelf);
	}

	[Fact]
	public void AfterTheDaysContestTheContestButtonShowsItsResultRowAsTheBeginnersContest()
	{
		// This is set before login, so the login already sees the day's contest as ended.
		Server.St.TournamentEnd = 0;	// the day's contest is over
		LogInAsNewGuest();
		string screen = Run("press SelectMapPanel.OnClickLobby 7_Btn_Contest_Open", "wait 2", "screen");
		// The expected labels come from the game's own localized strings, with the condition's #
		// replaced by 30, so the wording is not fixed in the test.
		Assert.Contains("TournamentResultItem(Clone)/labContestKind: " + RF2UI_Control.instance().m_UI_SystemFont.GetLocalString(2), screen);
		Assert.Contains("TournamentResultItem(Clone)/labContestCondition: " + RF2UI_Control.instance().m_UI_SystemFont.GetLocalString(6).Replace("#", "30"), screen);
	}
}
