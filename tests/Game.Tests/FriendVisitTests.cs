using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Leftovers of the friend, aquarium and competition jobs, run from the start against the server stand-in.</summary>
public class FriendVisitTests : AppTest
{
	/// <summary>
	/// Set by LogInWithFriend; tests that do not call it leave both null.
	/// </summary>
	GameServer.Account me, alice;

	/// <summary>Logs in as Bob, with Alice (another account) a friend; the friend window open.</summary>
	void LogInWithFriend()
	{
		LogInAsNewGuest("Bob");
		// Looked up by nickname, because OtherPlayer adds a second account and Single() over the
		// whole list would throw.
		me = Server.St.Accounts.Single(a => a.NickName == "Bob");
		alice = OtherPlayer("Alice");
		// Both requests go straight to the server, one per account with the users swapped, so the
		// window opened afterwards loads a list that already holds Alice.
		Server.Handle("{\"comm\":3008,\"userIndex\":" + alice.Index + ",\"fuserIndex\":" + me.Index + "}");
		Server.Handle("{\"comm\":3009,\"userIndex\":" + me.Index + ",\"fuserIndex\":" + alice.Index + ",\"type\":1}");
		Run("press FriendEvent.OnClick_BTN_Panel 197_friend_btn");
	}

	static FriendID Row(string nick)
	{
		// Only clones count, since list rows are instantiated copies; Last throws if no row
		// carries the nickname.
		return Object.FindObjectsOfType<FriendID>().Last(f => f.nickName.text == nick && f.name.EndsWith("(Clone)"));
	}

	[Fact]
	public void AFriendsAquariumIsVisitedFromTheirRowAndLeftBackToTheFriends()
	{
		LogInWithFriend();
		// Added after login but before the visit, so the friend's aquarium request sees one fish
		// out of 4 slots.
		alice.Aqua.Add(new GameServer.AquaSlot { Position = 1, FishId = 1, BasePrice = 100, GrowPrice = 200, End = 1 });
		Row("Alice").OnClickAquaBtn();
		string screen = Run("wait 1", "screen");
		Assert.Contains("AquariumUI/labLocalize0: Alice", screen);
		Assert.Contains("goAquariumPanel/labFishCount: 1 / 4", screen);
		Assert.Contains("goFront/infish_labFishName: Mackerel", screen);
		Assert.False(Friend_Panel.Instance.mainWindow.activeSelf);
		Run("press AquariumUI.OnClickAquarium AquariumBackBtn", "wait 1");
		Assert.False(AquariumUI.Instance.goAquariumPanel.activeSelf);
		Assert.True(Friend_Panel.Instance.mainWindow.activeSelf);
		// An empty aqua_list shows the panel reloaded the player's own data, which has no slots.
		Assert.Empty(AquariumUI.Instance.aquaInfoData.data.aqua_list);	// the own aquarium's data again
	}

	[Fact]
	public void AFriendsEquipmentShowsFromTheirRow()
	{
		LogInWithFriend();
		// Equip[0] holds the equipped rod's item index; GearAt finds that piece and sets its level
		// to 3, which shows as LV3 below.
		alice.GearAt(alice.Equip[0]).Level = 3;
		Row("Alice").OnClickEquipInfo();
		string screen = Run("wait 1", "screen");
		Assert.Contains("friendEquipPopup/Label_UserNickName: [92EE41FF]Alice[-]  LV 1", screen);
		Assert.Contains("friendEquipPopup/Label_RodName: Bamboo Rod  [FFF180FF]LV3[-]", screen);
		Assert.Contains("friendEquipPopup/Label_ReelName: Basic Reel", screen);
		Run("press Friend_Equip.OnClickAqua", "wait 1");	// on to their aquarium
		Assert.Contains("AquariumUI/labLocalize0: Alice", Screen());
		Assert.False(RF2UI_Control.instance().popup_control.friendEquipPopup.gameObject.activeSelf);
	}

	/// <summary>A whole friend battle of one player against another, as its client sends it; its index.</summary>
	long FriendBattle(GameServer.Account a, GameServer.Account b, int fish)
	{
		// 7412 opens the battle and its reply carries battleIndex; 7402 then reports the catch
		// count and a battle time of 100 under that same index.
		var start = Newtonsoft.Json.Linq.JObject.Parse(Server.Handle("{\"comm\":7412,\"userIndex\":" + a.Index + ",\"bUserIndex\":" + b.Index + "}"));
		Server.Handle("{\"comm\":7402,\"userIndex\":" + a.Index + ",\"battleIndex\":" + start["data"]["battleIndex"] + ",\"fishCount\":" + fish + ",\"battleTime\":100}");
		return (long)start["data"]["battleIndex"];
	}

	[Fact]
	public void AFriendsBattleIsReceivedAnsweredFromTheirRowAndTheRowShowsTheEnd()
	{
		LogInWithFriend();
		// The client only learns of this battle when the friend list is fetched again, hence the
		// close and reopen.
		FriendBattle(alice, me, 1);	// Alice attacked me and caught a fish
		Run("press Friend_Panel.OnBtn 181_xBtn", "press FriendEvent.OnClick_BTN_Panel 197_friend_btn", "wait 1");
		Assert.Equal(RivalBattleKind.ReceiveBattle, Row("Alice").battleKind);
		// The handler reads the name of the GameObject passed in to pick the action; here it is
		// the receive button.
		Row("Alice").OnClickBattle(new GameObject("227_Battle_Receive_btn"));
		Run("wait 1", "press RF2UI_Control.OnClickBTN 8_GoCoins_btn_rival", "wait 6");
		Assert.Contains("scene: Scene_Map_200", Screen());
		// The back button, its confirm and the result send end the answering battle before the
		// list is reopened.
		Run("press RF2UI_Control.OnClickBTN 164_RivalBattle_Back_btn", "press RF2UI_Popup_Control.OnClickBTN 2_positive_btn", "press RivalBattleUI.OnClickSendResult", "wait 5");
		Run("press RivalBattlFinalResult.CloseWin", "wait 5", "press FriendEvent.OnClick_BTN_Panel 197_friend_btn", "wait 1");
		Assert.Equal(RivalBattleKind.EndBattle_Lose, Row("Alice").battleKind);	// the answer's result, through 7414
	}

	[Fact]
	public void MyFriendBattleWaitsForTheAnswerWhoseResultIsViewedOnce()
	{
		LogInWithFriend();
		// This player starts the battle, so the row waits in RequestBattle until the answer comes.
		Row("Alice").OnClickBattle(new GameObject("227_Battle_btn"));
		Run("wait 1", "press RF2UI_Control.OnClickBTN 8_GoCoins_btn_rival", "wait 6");
		Run("press RF2UI_Control.OnClickBTN 164_RivalBattle_Back_btn", "press RF2UI_Popup_Control.OnClickBTN 2_positive_btn", "press RivalBattleUI.OnClickSendResult", "wait 5");
		Run("press RivalBattlFinalResult.CloseWin", "wait 5", "press FriendEvent.OnClick_BTN_Panel 197_friend_btn", "wait 1");
		Assert.Equal(RivalBattleKind.RequestBattle, Row("Alice").battleKind);
		FriendBattle(alice, me, 2);	// Alice answers with two fish
		Run("press Friend_Panel.OnBtn 181_xBtn", "press FriendEvent.OnClick_BTN_Panel 197_friend_btn", "wait 1");
		Assert.Equal(RivalBattleKind.ViewResult, Row("Alice").battleKind);
		Row("Alice").OnClickBattle(new GameObject("227_Battle_ViewResult_btn"));
		Run("wait 5");
		RivalBattlFinalResult board = RF2UI_Control.instance().rival_Manager.rivalBattleWinLose;
		Assert.Equal("ROUND 0", board.win_grp.labMyRound.text);	// my side of Alice's battle
		Assert.Equal("ROUND 2", board.win_grp.labOtherRound.text);
		Run("press RivalBattlFinalResult.CloseWin", "wait 1");
		// Closing the board already moves the row on, and the reopen below shows that state comes
		// back from the server.
		Assert.Equal(RivalBattleKind.EndBattle_Lose, Row("Alice").battleKind);
		Run("press Friend_Panel.OnBtn 181_xBtn", "press FriendEvent.OnClick_BTN_Panel 197_friend_btn", "wait 1");
		Assert.Equal(RivalBattleKind.EndBattle_Lose, Row("Alice").battleKind);	// seen: not to view again
	}

	[Fact]
	public void AFriendBattleIsStartedFromTheChosenFriendsRow()
	{
		LogInWithFriend();	// the rows: mine, then Alice's
		// "#2" addresses the second FishingFriendItem clone.
		Run("press FriendID.OnClickBattle FishingFriendItem(Clone)#2/227_Battle_btn", "wait 1", "press RF2UI_Control.OnClickBTN 8_GoCoins_btn_rival", "wait 6");
		Assert.Equal((true, alice.Index), (me.Battles.Single().Friend, me.Battles.Single().Other));	// a friend battle (7412), not the league's
	}

	[Fact]
	public void AMailAndAFriendsGiftAreTakenFromTheirInboxRows()
	{
		LogInWithFriend();
		// Sent from the friend's account, so the gift lands in this player's inbox.
		Server.Handle("{\"comm\":3003,\"userIndex\":" + alice.Index + ",\"fuserIndex\":" + me.Index + "}");
		// Single throws unless exactly one mail matches; its index names the row's button path
		// below.
		long mail = me.Mails.Single(m => m.From == "").Index;	// the day's bonus
		Run("press Friend_Panel.OnBtn 181_xBtn", "press FriendEvent.OnClick_BTN_Panel 197_inbox_btn", "press FriendEvent.OnClick_Inbox_Panel InBox_Mail_item" + mail + "/BTN_Receive_back_mail", "wait 1",
			"press FriendEvent.OnClick_Inbox_Panel 185_0_Inbox_deActive", "press FriendEvent.OnClick_Inbox_Panel InBox_Receive_item0/BTN_Receive_back", "wait 1");
		Assert.Empty(me.Mails);
		// Both values are read on the server account after the two rows are taken.
		Assert.Equal((3100, 10), (me.Coins, me.FPoint));
	}

	[Fact]
	public void AFinishedTournamentsRowShowsMyRankAndItsPrizes()
	{
		// Set before login so the lobby loads with the tournament already over.
		Server.St.TournamentEnd = 0;	// today's tournament is over
		LogInWithFriend();
		// 12.5 against 3 puts the friend first, so this player shows as No. 2.
		alice.Tournament[101] = 12.5f;
		me.Tournament[101] = 3;
		Run("press Friend_Panel.OnBtn 181_xBtn", "press SelectMapPanel.OnClickLobby 7_Btn_Contest_Open", "wait 1");
		Assert.Contains("TournamentResultItem(Clone)/labMyRankingValue: No. 2", Screen());	// the contest window: no tournament runs
		var row = Object.FindObjectsOfType<TournamentResultItem>().Single(t => t.name.EndsWith("(Clone)"));
		row.OnclickButton(new GameObject("10_BTN_reward"));
		Run("wait 1");
		Assert.True(RF2UI_Control.instance().popup_control.Popup_TournementReward_Panel.Root.activeSelf);
		// The prize list holds the ranks 1, 3 and 10, in that order.
		Assert.Equal(new[] { 1, 3, 10 }, RF2UI_Control.instance().TournamentPrizeList.Select(p => p.rRank));
	}
}
