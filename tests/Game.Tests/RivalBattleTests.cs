using System.Linq;
using Xunit;

/// <summary>Rival and friend battles, the time attack run and the tournament entry, from the lobby against the server stand-in.</summary>
public class RivalBattleTests : AppTest
{
	GameServer.Account Me => Server.St.Accounts.First();

	/// <summary>Logs in with a rival above in the league, and starts a battle against it from its ranking row.</summary>
	RivalBattleUI StartRivalBattle(int bucks = 30, bool tutorialsDone = false)
	{
		LogInAsNewGuest();
		if (tutorialsDone)
		{
			for (int n = 0; n < 19; n++) Me.Counters[7100 + n] = 1;
			Host.Boot.Start(UnityEngine.EngineHost.PersistentDataPath);
			Run("wait 10");
		}
		Server.St.Accounts.Add(new GameServer.Account { Index = Server.St.NextIndex++, NickName = "Rival2", RivalPoint = 10 });
		Me.Bucks = bucks;
		Player.Instance().Bucks = bucks;
		Run("press SelectMapPanel.OnClickLobby 7_Btn_Rival", "wait 1", "press RivalRankItem.OnClickBattle 227_Battle_btn", "wait 1",
			"press RF2UI_Control.OnClickBTN 8_GoCoins_btn_rival", "wait 6");
		return BattleUI.Instance().rivalBattleUI;
	}

	[Fact]
	public void ARivalBattleRunsItsRoundsAndQuittingSendsTheResultToTheBoard()
	{
		RivalBattleUI rb = StartRivalBattle();
		string screen = Screen();
		Assert.Contains("scene: Scene_Map_200", screen);
		Assert.Contains("inBattleRound_Grp/labRound: ROUND 1", screen);
		Assert.Contains("inBattleRound_Grp/labOtherNickName: Rival2", screen);
		Assert.Equal(45, Me.Energy);	// a battle takes 5 energy

		Run("press RF2UI_Control.OnClickBTN 164_RivalBattle_Back_btn");
		Assert.Contains("Stop the battle", Screen());
		Run("press RF2UI_Popup_Control.OnClickBTN 2_positive_btn");
		Assert.True(rb.result_grp.Root.activeSelf);
		Assert.Equal("0", rb.result_grp.labFishCount.text);
		Assert.False(rb.result_grp.goRetryTimer.activeSelf);	// 30 bucks: no retry for 50

		Run("press RivalBattleUI.OnClickSendResult", "wait 2");
		Assert.Equal(1, Me.RivalRound);
		Assert.Equal(5, Me.RivalPoint);	// no fish on either side: a draw
		screen = Screen();
		Assert.Contains("win_grp/myInfo/labNickName: Angler1", screen);
		Assert.Contains("win_grp/otherInfo/labNickName: Rival2", screen);
		Assert.Contains("win_grp/labMyRound: ROUND 0", screen);
	}

	/// <summary>One fight of the rounds: a cast (once the last fight's end lets one), the power item at the bite (when asked),
	/// a held reel till it ends.</summary>
	void Fight(bool power)
	{
		Run("swipe 640 100 640 600");
		for (int i = 0; i < 5 && StateManager.Instance().gameState == eState.state_Idle; i++) Run("wait 1", "swipe 640 100 640 600");
		for (int i = 0; i < 100 && StateManager.Instance().gameState != eState.state_Battle; i++) Run("frames 5");
		if (power) Run("press RF2UI_Control.OnClickBattleQuickSlot 102_Power_btn");
		for (int i = 0; i < 30 && StateManager.Instance().gameState != eState.state_Idle; i++) Run("hold 2 1100 200", "wait 0.5");
	}

	[Fact]
	public void ARivalFightsPowerItemIsPaidOnceAlikeOnClientAndServer()
	{
		StartRivalBattle(60, true);
		Fight(true);
		Fight(false);	// the next fight's log charges nothing again
		Assert.Equal(2, Me.Battles.Single().Log.Count);
		Assert.Equal(40, Me.Bucks);
		Assert.Equal(40, (int)Player.Instance().Bucks);
	}

	[Fact]
	public void ARetryCostsFiftyBucksAndStartsTheRoundsAgain()
	{
		RivalBattleUI rb = StartRivalBattle(60);
		Run("press RF2UI_Control.OnClickBTN 164_RivalBattle_Back_btn", "press RF2UI_Popup_Control.OnClickBTN 2_positive_btn");
		Assert.True(rb.result_grp.goRetryTimer.activeSelf);
		rb.OnClickRetry();
		Run("wait 1");
		rb.OnCliclRetryYes(true);
		Run("wait 2");
		Assert.Equal(10, Me.Bucks);
		Assert.Equal(10, (int)Player.Instance().Bucks);
		Assert.Equal(1, RF2UI_Control.instance().rival_Manager.currentBattleRetryCount);
		Assert.False(rb.result_grp.Root.activeSelf);
		Assert.Equal(0, Me.RivalRound);	// nothing sent yet
	}

	[Fact]
	public void ATimeAttackRunTakesATryAndItsEnergyAndQuittingSendsItsEnd()
	{
		LogInAsNewGuest();
		string screen = Run("press SelectMapPanel.OnClickLobby 7_Btn_TimeAttack", "wait 1", "screen");
		Assert.Contains("TimeAttackPopup(Clone)/labEnterCount: 1/5", screen);
		Assert.Contains("TimeAttackPopup(Clone)/rankerInfo0/labNickName: ---", screen);
		Run("press TimeAttackPopup.OnClickButton 11_bt_go", "wait 3");
		Assert.Contains("scene: Scene_Map_201", Screen());
		Assert.Equal(45, Me.Energy);
		Assert.NotEqual(0, Me.TaIndex);	// a run under way
		TimeAttackBattleUI tb = BattleUI.Instance().timeAttackBattleUI;
		Assert.True(tb.inBattleRound_Grp.Root.activeSelf);

		Run("press RF2UI_Control.OnClickBTN 164_RivalBattle_Back_btn", "press RF2UI_Popup_Control.OnClickBTN 2_positive_btn");
		Assert.True(tb.result_grp.Root.activeSelf);
		Run("press TimeAttackBattleUI.OnClickSendResult", "wait 2");
		Assert.Equal(0, Me.TaIndex);	// the run's end was taken
	}

	[Fact]
	public void TheContestButtonEntersTheRunningTournamentForItsEnergy()
	{
		LogInAsNewGuest();
		Run("press SelectMapPanel.OnClickLobby 7_Btn_Contest_Open", "wait 2");
		Assert.Contains("scene: Scene_Map_101", Screen());
		Assert.True(Me.Tournament.ContainsKey(101));
		Assert.Equal(49, Me.Energy);
		Assert.True(RF2UI_Control.instance().m_bIsTournament);
	}

	[Fact]
	public void AFriendBattleWithAFriendWhoLeftTheGameFindsNoOpponent()
	{
		LogInAsNewGuest();
		GameServer.Account ann = OtherPlayer("Ann");
		OtherPlayer("Cy");
		Me.Friends.Add(ann.Index);
		ann.Friends.Add(Me.Index);
		Run("press FriendEvent.OnClick_BTN_Panel 197_friend_btn", "wait 1");
		Server.Handle("{\"comm\":2095,\"userIndex\":" + ann.Index + "}");	// Ann leaves the game, her row still shown
		UnityEngine.Object.FindObjectsOfType<FriendID>().Last(f => f.nickName.text == "Ann").OnClickBattle(new UnityEngine.GameObject("227_Battle_btn"));
		Run("wait 1", "press RF2UI_Control.OnClickBTN 8_GoCoins_btn_rival", "wait 6");
		Assert.Contains("Popup_General_Panel/text_Label: This rival cannot be challenged now.", Screen());
		Assert.Empty(Me.Battles);
	}
}
