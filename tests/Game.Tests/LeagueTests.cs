using System.Linq;
using Xunit;

/// <summary>The rival league's season close with its reward and result, the token bonus and the league record on the lobby; the time attack's own record.</summary>
public class LeagueTests : AppTest
{
	GameServer.Account Me => Server.St.Accounts.First();

	[Fact]
	public void ANewWeekClosesTheSeasonPaysItsRewardAndShowsItsResultOnce()
	{
		LogInAsNewGuest();
		OtherPlayer("Ann").RivalPoint = 30;
		Me.RivalPoint = 20;
		Me.RivalWin = 2;
		for (int q = 1001; q <= 1020; q++) Me.QuestDone.Add(q);	// the league opens at quest 20
		Server.St.RivalWeek = 1;	// the season began in an earlier week
		int bucks = Me.Bucks;
		Host.Boot.Start(UnityEngine.EngineHost.PersistentDataPath);
		Assert.Contains("SelectMapPanel/rivalGrp/labMyRank: No. 1", Run("wait 10", "screen"));	// the new season: all at 0
		Assert.Equal(bucks + 5, Me.Bucks);	// second place: 5 bucks
		Assert.Equal(0, Me.RivalPoint);

		string screen = Run("press SelectMapPanel.OnClickLobby 7_Btn_Rival", "wait 1", "screen");
		Assert.Contains("RivalPopup(Clone)/ResultGrp/labMyRanking: 2", screen);
		Assert.Contains("RivalPopup(Clone)/ResultGrp/labRewardCount: +5", screen);
		Assert.Contains("RivalPopup(Clone)/lastBattleGrp/labWinCount: 2", Run("press RivalPopup.ClosePopup", "wait 1", "screen"));
		Run("press RivalPopup.ClosePopup", "wait 1");
		Assert.True(RivalPopup.Instance.goTodayLeague.activeSelf);
		Run("press RivalPopup.ClosePopup", "wait 1", "press RivalPopup.ClosePopup", "wait 1");
		Assert.Equal(RivalViewKind.RivalRank, RF2UI_Control.instance().rival_Manager.rivalOpenView);	// seen: the ranking from now on
		Assert.Equal(0, Me.RivalResult);
	}

	[Fact]
	public void TheTokenBonusCollectsTheTokensTheBattlesWon()
	{
		LogInAsNewGuest();
		Me.Counters[320] = 4;	// tokens won, not yet collected
		Run("press SelectMapPanel.OnClickLobby 7_Btn_Rival", "wait 1", "press RivalPopup.OnClickGetRP", "wait 1");
		Assert.Equal(4, Me.Token);
		Assert.Equal(0, Me.Count(320));
		Assert.Equal(4, (int)Player.Instance().GotchaPoint);
		Assert.Contains("Reward_Value: 4", Screen());
	}

	[Fact]
	public void TheInfoButtonShowsTheRulesWithEachLeaguesRewardsAndClosesBackToTheRanking()
	{
		LogInAsNewGuest();
		string screen = Run("press SelectMapPanel.OnClickLobby 7_Btn_Rival", "wait 1", "press RivalPopup.OnClickButton 10_Info_btn", "screen");
		Assert.Equal(12, UnityEngine.Object.FindObjectsOfType<RivalRewardItem>().Count(r => r.name == "RivalRewardItem(Clone)"));	// per league: its title and three rows
		Assert.Contains("RivalRewardItem(Clone)/labRewardCount: X 10", screen);
		Run("press RivalPopup.OnClickButton 2_ok_btn");
		Assert.False(RivalPopup.Instance.goRivalDesc.activeSelf);
		Assert.Contains("RivalPopup(Clone)/currentRankGrp/labMyScore: 0 P", Screen());
	}

	[Fact]
	public void ANewPlayersTimeAttackShowsNoRecordNotARank()
	{
		LogInAsNewGuest();
		Run("press SelectMapPanel.OnClickLobby 7_Btn_TimeAttack", "wait 1");
		TimeAttackPopup popup = UnityEngine.Object.FindObjectOfType<TimeAttackPopup>();
		Assert.True(popup.goEmptyRanking.activeSelf);
		Assert.False(popup.goExistRanking.activeSelf);
	}
}
