/*
 * These tests open the championship, tournament ranking, roulette and rival battle screens from
 * the lobby. The data behind them is set directly on the server's accounts, either with
 * OtherPlayer or by writing records. Each test then checks the screen dump and the popup
 * components. Later weeks are simulated by moving Server.St.Started back by whole weeks and then
 * reopening the popup or restarting the game. Battle plays a whole rival battle through the
 * server's command handler, passing the battle index from the start reply into the end command.
 */
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

/// <summary>The championship and tournament ranking, the roulette spin, and the friend battles and the battle
/// board, from the lobby against the server stand-in.</summary>
public class ChampionshipTests : FishingTest
{
	/// <summary>
	/// The guest this test logged in. OtherPlayer adds its accounts after this one.
	/// </summary>
	GameServer.Account Me => Server.St.Accounts.First();
	/// <summary>
	/// One week in milliseconds, the unit in which the tests move Server.St.Started back.
	/// </summary>
	const long Week = 7L * 24 * 3600 * 1000;

	[Fact]
	public void TheChampionshipShowsTheWeekTheHallOfFameAndLastWeekAndItsChampionsOnTheLoadingTips()
	{
		LogInAsNewGuest();
		GameServer.Account ann = OtherPlayer("Ann");
		ann.WeekCaught[1] = 5;	// the championship's first week
		ann.TotalExp = 300;
		Me.WeekCaught[1] = 3;
		string screen = Run("press RF2UI_Control.OnClickBTN 164_Chams_btn", "wait 1", "screen");
		Assert.Contains("ChampionShipPopup(Clone)/labMyRanking: 2", screen);
		Assert.Contains("ChampionShipPopup(Clone)/labMyScore: 3", screen);
		Assert.Contains("ChampionShipItem(Clone)/labNickName: Ann", screen);
		ChampionShipPopup champ = ChampionShipPopup.Instance;
		Assert.False(champ.goLastWeekDeactive.activeSelf);	// the first week: no last week yet
		Assert.Equal(myColor, Rows().Single(r => r.labNickName.text == "Angler1").labNickName.color);	// my row stands out

		screen = Run("press ChampionShipPopup.OnClickButton 3_HOF_Deactive", "wait 1", "screen");
		Assert.True(champ.goHofActive.activeSelf);
		Assert.DoesNotContain("labMyScore", screen);	// no experience yet: the hint to play instead
		// The hall of fame ranks by total experience, so Ann's row shows her 300.
		Assert.Equal("300", Rows().Single(r => r.labNickName.text == "Ann").labScore.text);

		Run("press ChampionShipPopup.OnClickButton 10_xBtn_popup");
		// A destroyed Unity object compares as false, so the conditional turns a destroyed popup
		// into a real null for Assert.Null.
		Assert.Null(ChampionShipPopup.Instance ? ChampionShipPopup.Instance : null);
		// Two weeks back, so the server has a finished last week to show.
		Server.St.Started -= 2 * Week;
		Run("press RF2UI_Control.OnClickBTN 164_Chams_btn", "wait 1", "press ChampionShipPopup.OnClickButton 3_LastWeek_Deactive", "wait 1");
		Assert.True(ChampionShipPopup.Instance.goLastWeekDeactive.activeSelf && ChampionShipPopup.Instance.goLastWeekActive.activeSelf);
		// 3 is the rank type selected by the last-week tab.
		Assert.Equal(3, ChampionShipPopup.Instance.rankType);

		// Last week's champions came at login, in the first week: none, and a loading screen shows none.
		Run("press ChampionShipPopup.OnClickButton 10_xBtn_popup", "press SelectMapPanel.OnClickLobby 7_Btn_GoFishing", "press RF2UI_Control.OnClickBTN 8_GoCoins_btn", "frames 2");
		Assert.DoesNotContain("LoadingScreen/labLastWeekChamps", Screen());
	}

	[Fact]
	public void TheChampionshipCountsTheWeeksCatchesAndLastWeekShowsLastWeeksStanding()
	{
		LogInAsAngler();
		// Catches stored before this week must not reach the weekly score, which is 1 after the
		// next fish.
		Me.Caught[1] = 50;	// catches before this week
		CatchAFish();
		Host.Boot.Start(EngineHost.PersistentDataPath);
		// A restart makes the game read the new catch from the server.
		Assert.Contains("ChampionShipPopup(Clone)/labMyScore: 1", Run("wait 10", "press RF2UI_Control.OnClickBTN 164_Chams_btn", "wait 1", "screen"));

		Server.St.Started -= Week;	// a week later
		Host.Boot.Start(EngineHost.PersistentDataPath);
		Assert.DoesNotContain("labMyScore", Run("wait 10", "press RF2UI_Control.OnClickBTN 164_Chams_btn", "wait 1", "screen"));	// none yet this week: the hint to play instead
		Assert.Contains("ChampionShipPopup(Clone)/labMyScore: 1", Run("press ChampionShipPopup.OnClickButton 3_LastWeek_Deactive", "wait 1", "screen"));
		// That one catch makes me the only champion of last week, with score 1.
		Assert.Equal(1, RF2UI_Control.instance().champsTopRanker.data.list.Single().score);	// last week's champions, for the loading tips
		Run("press ChampionShipPopup.OnClickButton 10_xBtn_popup", "press SelectMapPanel.OnClickLobby 7_Btn_GoFishing", "press RF2UI_Control.OnClickBTN 8_GoCoins_btn", "frames 2");
		string screen = Screen();
		Assert.Contains("LoadingScreen/labLastWeekChamps: Last week's champions", screen);
		Assert.Contains("LoadingScreen/Tip_Group2/labNickName: Angler1", screen);
	}

	/// <summary>
	/// The colour of the player's own nickname in a ranking row.
	/// </summary>
	static readonly Color myColor = new Color(0.486274511f, 0.850980401f, 1, 1);
	/// <summary>
	/// Ranking rows are found by their clone name, so other objects of the same type are left out.
	/// </summary>
	static ChanpionRankItem[] Rows() => Object.FindObjectsOfType<ChanpionRankItem>().Where(r => r.name.StartsWith("ChampionShipItem(Clone)")).ToArray();

	[Fact]
	public void TheTournamentRankingListsTheRunningTournamentsBestCatches()
	{
		LogInAsNewGuest();
		Run("press RF2UI_Control.OnClickBTN 164_Ranking_btn", "wait 1");
		Assert.Contains("Popup_TournementRanking_Panel/labEmptyRanking: No ranking yet.", Screen());
		OtherPlayer("Ann").Tournament[101] = 12.5f;
		Me.Tournament[101] = 3;
		string screen = Run("press RF2UI_Control.OnClickBTN 164_Ranking_btn", "wait 1", "screen");
		Assert.Contains("Popup_TournementRanking_Panel/labRanking: " + RF2UI_Control.instance().m_UI_SystemFont.GetRival(2).Replace("@", "2"), screen);
		Assert.Contains("Popup_TournementRanking_Panel/labRecord: 3", screen);
		Assert.Contains("TournamentRakingItem(Clone)/", screen);
		// The list is ordered by best record, highest first.
		Assert.Equal(new[] { "Ann", "Angler1" }, RF2UI_Control.instance().TournamentRanking.rankList.Select(r => r.userName));
	}

	[Fact]
	public void ATournamentsRecordCountsItsTargetFishCaught()
	{
		LogInAsAngler();
		// This opens the contest map, accepts its quest popup and makes the first cast.
		Run("press SelectMapPanel.OnClickLobby 7_Btn_Contest_Open", "wait 5", "press QuestPopup.OnClickOK", "swipe 640 100 640 600", "wait 6");
		int target = RF2UI_Control.instance().mTournamentDataMgr.CurrentTournament.tFish, targets = 0, others = 0;
		for (int i = 0; i < 100 && (targets == 0 || others == 0); i++)	// fish on, releasing, till the target and another fish are caught
		{
			if (State() == eState.state_Result)
			{
				// Ids of 900 and up are items, not fish, so they count as neither kind.
				if (FishManager.Instance().fishId == target) targets++; else if (FishManager.Instance().fishId < 900) others++;
			}
			FishStep("2_RELEASE_btn");
		}
		// Only the tournament's target fish add to its record; the other fish caught add nothing.
		Assert.Equal(targets, Me.Tournament[101]);
		Assert.Contains("Popup_TournementRanking_Panel/labRecord: " + targets, Run("press RF2UI_Control.OnClickBTN 164_Ranking_btn", "wait 1", "screen"));
	}

	[Fact]
	public void TheRouletteSpinsStopsOnASlotAndMailsItsDrawsAndTheTenthTrysReward()
	{
		LogInAsNewGuest();
		Me.Counters[307] = 1;	// one spin
		Me.Counters[309] = 9;	// nine tries
		RouletteEevnetPopup wheel = EventManager.instance().RoulettePopup;
		Run("press RF2UI_Control.OnClickBTN 164_RouletteEvent_btn", "press RouletteEevnetPopup.OnClickStart", "wait 3");
		Assert.True(wheel.goBtnStop.activeSelf);	// full speed: the stop button
		Run("press RouletteEevnetPopup.OnClickStop", "wait 20");
		// The wheel has ten slots of 36 degrees each. For example, z = 100 gives 460 % 360 = 100,
		// then 100 / 36 = 2.77, which truncates to 2, so slot 3.
		int slot = (int)(((wheel.rouletteTrans.localEulerAngles.z + 360) % 360) / 36f) + 1;
		Assert.InRange(slot, 1, 10);
		// Skip(1) leaves out the first mail; the spin adds the next two.
		Assert.Equal(new[] { (57, 1002), (57, 901) }, Me.Mails.Skip(1).Select(m => (m.Type, m.RewardId)));	// the slot's draws, 10 tries' bucks
		// The one spin is used up.
		Assert.Equal(0, Me.Count(307));
		Assert.Contains("Popup_General_Panel/text_Label: " + RF2UI_Control.instance().m_UI_SystemFont.GetGoldBarEvent(7), Screen());
		Assert.True(wheel.goBtnStart.activeSelf);
	}

	[Fact]
	public void AFriendBattleFromAFriendRowEndsOnTheBoardWhichClosesToTheLobby()
	{
		LogInAsNewGuest();
		GameServer.Account ann = OtherPlayer("Ann");
		// Friendship is set on both accounts, so each side sees the other.
		Me.Friends.Add(ann.Index);
		ann.Friends.Add(Me.Index);
		Run("press FriendEvent.OnClick_BTN_Panel 197_friend_btn", "wait 1");
		// The row's handler is called directly, with a GameObject named like the battle button.
		// Last picks the last row showing Ann.
		Object.FindObjectsOfType<FriendID>().Last(f => f.nickName.text == "Ann").OnClickBattle(new GameObject("227_Battle_btn"));
		// Map 200 is the rival battle's map.
		Run("wait 1", "press RF2UI_Control.OnClickBTN 8_GoCoins_btn_rival", "wait 6");
		Assert.Contains("scene: Scene_Map_200", Screen());
		Assert.Equal(ann.Index, Me.Battles.Single().Other);

		// Leave the battle, confirm leaving, then send the result.
		Run("press RF2UI_Control.OnClickBTN 164_RivalBattle_Back_btn", "press RF2UI_Popup_Control.OnClickBTN 2_positive_btn", "press RivalBattleUI.OnClickSendResult", "wait 5");
		RivalBattlFinalResult board = RF2UI_Control.instance().rival_Manager.rivalBattleWinLose;
		Assert.True(board.win_grp.goDrawTxt.activeInHierarchy);	// no fish on either side: a draw
		// A draw gives no points, so the point label is empty.
		Assert.Equal("", board.win_grp.myInfo.labGetPoint.text);
		Assert.Equal(0, Me.RivalPoint);	// a friend battle gives no league points
		Assert.Equal(1, Me.Count(320));	// but a token for the draw
		Run("press RivalBattlFinalResult.CloseWin", "wait 5");
		Assert.False(board.win_grp.Root.activeSelf);
		Assert.Contains("scene: SceneMapSelect_New", Screen());
	}

	[Fact]
	public void AFinishedRivalBattleIsViewedAgainFromItsRankingRowAndTheBoardWaitsForItsEffect()
	{
		LogInAsNewGuest();
		GameServer.Account ann = OtherPlayer("Ann");
		Battle(ann, Me, 0);	// Ann attacked me and caught nothing
		Battle(Me, ann, 2);	// I answered with two fish: a win
		Run("press SelectMapPanel.OnClickLobby 7_Btn_Rival", "wait 1");
		RivalRankItem row = Object.FindObjectsOfType<RivalRankItem>().Single(r => r.labNickName.text == "Ann");
		// The handler is called directly, with an object named like the result button. Two frames
		// later the board is open.
		row.OnClickBattle(new GameObject("227_BattleResult_btn"));
		Run("frames 2");
		RivalBattlFinalResult board = RF2UI_Control.instance().rival_Manager.rivalBattleWinLose;
		Assert.Equal("ROUND 2", board.win_grp.labMyRound.text);
		Run("press RivalBattlFinalResult.CloseWin");
		Assert.True(board.win_grp.Root.activeSelf);	// still playing: it can't close yet
		Run("wait 5");
		Assert.True(board.win_grp.goWinOn.activeSelf);
		Assert.Equal(2, board.win_grp.myFishCount.Count(l => l.go.activeSelf));
		Run("press RivalBattlFinalResult.CloseWin");
		Assert.False(board.win_grp.Root.activeSelf);
		Assert.True(row.goEndBattleWin.activeSelf);
		Assert.Contains("RivalPopup(Clone)", Screen());
	}

	/// <summary>A whole rival battle of one player against another, as its client sends it.</summary>
	void Battle(GameServer.Account a, GameServer.Account b, int fish)
	{
		// Command 7405 starts a battle of a against b, and the reply's data carries the battle
		// index.
		var start = JObject.Parse(Server.Handle("{\"comm\":7405,\"userIndex\":" + a.Index + ",\"bUserIndex\":" + b.Index + "}"));
		// Command 7408 ends that battle with the fish count and a battle time of 100.
		Server.Handle("{\"comm\":7408,\"userIndex\":" + a.Index + ",\"battleIndex\":" + start["data"]["battleIndex"] + ",\"fishCount\":" + fish + ",\"battleTime\":100}");
	}
}
