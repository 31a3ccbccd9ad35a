/*
 * Plays friends, gifts, the inbox and nickname changes through the screens, while other players
 * act by sending protocol requests straight to the server. The guest Bob is looked up as `me`
 * after login, so server-side lists (friends, requests, mails) can be checked along with the
 * screen. Friend rows are found among the live FriendID objects and pressed by handing them a
 * named object.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Friends, gifts and the inbox, run from the start against the server stand-in with other players it holds.</summary>
public class SocialTests : AppTest
{
	/// <summary>
	/// Set by LogIn; empty until then.
	/// </summary>
	GameServer.Account me;

	/// <summary>Logs in as a new guest (Bob); the account the server made for it is `me`.</summary>
	void LogIn()
	{
		LogInAsNewGuest("Bob");
		// Single throws unless exactly one account is named Bob.
		me = Server.St.Accounts.Single(a => a.NickName == "Bob");
	}

	/// <summary>What another player does: a request of that protocol from their account.</summary>
	void As(GameServer.Account a, int comm, int fuserIndex, int type = 0)
	{
		// In these tests 3008 from another account puts a request on me's list, and 3009 with type
		// 1 from me answers it, after which both are friends.
		Server.Handle("{\"comm\":" + comm + ",\"userIndex\":" + a.Index + ",\"fuserIndex\":" + fuserIndex + ",\"type\":" + type + "}");
	}

	/// <summary>The friend window's row (game friend, recommendation or request) showing that nickname.</summary>
	static FriendID Row(string nick)
	{
		// Rows are clones, or search results named "recommand…"; && binds before ||, and Last
		// takes the newest matching row.
		return Object.FindObjectsOfType<FriendID>().Last(f => f.nickName.text == nick && f.name.EndsWith("(Clone)") || f.nickName.text == nick && f.name.StartsWith("recommand"));
	}

	/// <summary>A row's button, as its wired UIButtonMessage sends it.</summary>
	void Press(FriendID row, string button)
	{
		// OnBtn is given a new object carrying only the button's name; the wait lets the server's
		// answer reach the screen.
		row.OnBtn(new GameObject(button));
		Run("wait 1");
	}

	[Fact]
	public void AnAcceptedRequestListsTheFriendAndAGiftReachesThem()
	{
		LogIn();
		var alice = OtherPlayer("Alice");
		As(alice, 3008, me.Index);
		// The count is 0 while Alice is only a request.
		Assert.Contains("mFriend_Panel/friendCount0: 0 / 50", Run("press FriendEvent.OnClick_BTN_Panel 197_friend_btn", "screen"));
		Assert.Contains("addRequestGrid/AddRequest_item(Clone)/nickName: Alice", Run("press Friend_Panel.OnBtn 185_3_AddFriend_deActive", "screen"));
		Press(Row("Alice"), "AcceptAddRequest");
		Assert.Equal(new[] { alice.Index }, me.Friends);
		string screen = Run("press Friend_Panel.OnBtn 185_2_FishingFriend_deActive", "screen");
		Assert.Contains("mFriend_Panel/friendCount0: 1 / 50", screen);
		Assert.Contains("friendDraggablePanel/FishingFriendItem(Clone)/nickName: Alice", screen);
		Press(Row("Alice"), "SendPresentBtn");
		// A mail's From is the sender's index as text.
		Assert.Single(alice.Mails, m => m.From == me.Index.ToString());
		// Each gift sent adds 10 present points.
		Assert.Contains("mFriend_Panel/presentPoint0: 10", Screen());
	}

	[Fact]
	public void AFriendGetsOneGiftADayAndSendAllGivesOnlyTheOthers()
	{
		LogIn();
		var alice = OtherPlayer("Alice");
		var carol = OtherPlayer("Carol");
		foreach (var f in new[] { alice, carol }) { As(f, 3008, me.Index); As(me, 3009, f.Index, 1); }
		Run("press FriendEvent.OnClick_BTN_Panel 197_friend_btn");
		Press(Row("Alice"), "SendPresentBtn");
		// The second gift on the same day is refused.
		Press(Row("Alice"), "SendPresentBtn");
		Assert.Contains("Popup_General_Panel/text_Label: You already sent a gift to this friend today.", Screen());
		Run("press Friend_Panel.SendAllPresent", "wait 1");
		// Send-all skipped Alice, so she still has one mail; Carol's gift brings the points to 20.
		Assert.Single(alice.Mails);
		Assert.Single(carol.Mails);
		Assert.Contains("mFriend_Panel/presentPoint0: 20", Screen());
	}

	[Fact]
	public void SearchRequestRejectAndDelete()
	{
		LogIn();
		var alice = OtherPlayer("Alice");
		var carol = OtherPlayer("Carol");
		var dave = OtherPlayer("Dave");
		As(dave, 3008, me.Index);
		As(alice, 3008, me.Index);
		As(me, 3009, alice.Index, 1);
		// The lowercase "car" still finds Carol, so the search ignores case.
		Run("press FriendEvent.OnClick_BTN_Panel 197_friend_btn", "press Friend_Panel.OnBtn 185_3_AddFriend_deActive", "type findFriendName car");
		string screen = Run("press Friend_Panel.OnBtn FriendSearchBtn", "screen");
		Assert.Contains("recommandListItems0/nickName: Carol", screen);
		Assert.DoesNotContain("recommandListItems1/nickName", screen);
		Press(Row("Carol"), "SendAddRequestBtn");
		// The request is stored on Carol's side.
		Assert.Equal(new[] { me.Index }, carol.Requests);
		Assert.True(Row("Carol").addRequestWait.activeSelf && !Row("Carol").addRequest.activeSelf);	// the row waits for Carol's answer
		// Alice's request was already answered, so Dave's is the only request row.
		FriendID request = Object.FindObjectsOfType<FriendID>().Single(f => f.name == "AddRequest_item(Clone)");
		Press(request, "SendPresentBtn");	// a request's row sends no gift
		Assert.Empty(dave.Mails);
		Press(request, "RejectAddRequest");
		Assert.Empty(me.Requests);
		// Rejecting removes the request without making a friend.
		Assert.DoesNotContain(dave.Index, me.Friends);
		Run("press Friend_Panel.OnBtn 185_2_FishingFriend_deActive");
		Press(Row("Alice"), "FriendDeleteBtn");
		Assert.Empty(me.Friends);
		// Deleting ends the friendship on both sides.
		Assert.Empty(alice.Friends);
		Assert.Contains("mFriend_Panel/friendCount0: 0 / 50", Screen());
	}

	[Fact]
	public void TheInboxPaysAMailAndTheGiftsFromFriends()
	{
		LogIn();
		var alice = OtherPlayer("Alice");
		As(alice, 3003, me.Index);
		Run("press FriendEvent.OnClick_BTN_Panel 197_inbox_btn");
		var mail = InboxMails().Single();
		Assert.Equal("Daily bonus", mail.labTitle.text);
		// SendMessage fires the receive button's click.
		mail.receiveButtonMsg.SendMessage("OnClick");
		Run("wait 1");
		// The mail paid 100 coins on top of 3000.
		Assert.Equal(3100, me.Coins);
		Assert.Contains("PlayerInfo/lb_Coin: 3100", Screen());
		Assert.Contains("Receive_item0/220_Name_Label: Alice", Run("press FriendEvent.OnClick_Inbox_Panel 185_0_Inbox_deActive", "screen"));
		Run("press FriendEvent.OnClick_Inbox_Panel 181_ReceiveAll");
		// Alice's gift gives 10 friendship points.
		Assert.Equal(10, me.FPoint);
		Assert.Contains("firend_Manager/m_Friendship_Points0: 10", Screen());
	}

	/// <summary>Player info with the nickname window open, for an account whose nickname is still the one it was given.</summary>
	void OpenNickWindow()
	{
		LogIn();
		// Set on the server; the restart below loads it.
		me.TempNick = true;
		Host.Boot.Start(UnityEngine.EngineHost.PersistentDataPath);	// a later start logs in by itself
		Run("wait 15", "press PlayerInfoUI.OnClickButton 167_info_btn", "press PlyaerInfo_Panel2.OnBtn NickChangetBtn");
	}

	string NickError(string nick)
	{
		Run("type nickInput " + nick, "press PlyaerInfo_Panel2.OnBtn NickRegistBtn");
		// The error label's text after registering, read straight from the panel.
		return Object.FindObjectOfType<PlyaerInfo_Panel2>().nickErrorMsg.text;
	}

	[Fact]
	public void PlayerInfoShowsTheAccountAndAGivenNicknameIsChangedOnce()
	{
		OpenNickWindow();
		string screen = Screen();
		Assert.Contains("12_playerInfo_Panel2(Clone)/playerName: Bob", screen);
		Assert.Contains("12_playerInfo_Panel2(Clone)/EXP_Value: 0/100", screen);
		Assert.Contains("12_playerInfo_Panel2(Clone)/Rank_Label: Beginner", screen);
		Run("type nickInput Robert", "press PlyaerInfo_Panel2.OnBtn NickRegistBtn");
		Assert.Equal("Robert", me.NickName);
		Assert.False(me.TempNick);
		Assert.Contains("PlayerInfo/lb_UserNickName: Robert", Screen());
		Assert.False(Object.FindObjectOfType<PlyaerInfo_Panel2>().goChangeNickBtn.activeSelf);
	}

	[Fact]
	public void ANicknameIsRefusedWhenEmptyTooLongOddBadOrTaken()
	{
		// Made before Bob so the name Alice is taken.
		OtherPlayer("Alice");
		OpenNickWindow();
		SourceTextData text = RF2UI_Control.instance().m_SourceTextData;
		Assert.Equal(text.GetGotchaTime("InputNick"), NickError(""));
		// Eleven characters are refused as too long.
		Assert.Equal(text.GetGotchaTime("ErrorNick"), NickError("Abcdefghijk"));
		// The underscore is refused.
		Assert.Equal(text.GetGotchaTime("SpecialNick"), NickError("Bob_1"));
		Assert.Equal(text.GetGotchaTime("BadNick"), NickError("TheAdmin"));
		Assert.Equal("Bob", me.NickName);
		Assert.Equal(text.GetGotchaTime("DuplicateNick"), NickError("Alice"));
		Assert.Equal("Bob", me.NickName);
	}
}
