using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The events the lobby shows, each run from its button against the server stand-in.</summary>
public class EventTests : AppTest
{
	GameServer.Account Me => Server.St.Accounts.Single();
	(int, int, int) LastMail => (Me.Mails.Last().Type, Me.Mails.Last().RewardId, Me.Mails.Last().Amount);

	/// <summary>
	/// activeSelf reads only the object's own flag, so a group counts as shown even when a parent
	/// is hidden.
	/// </summary>
	static bool Shown(GameObject g) => g.activeSelf;

	[Fact]
	public void TheLobbyShowsTheRunningEventsAndEachPaysOut()
	{
		LogInAsNewGuest();
		EventManager ev = EventManager.instance();
		Assert.True(Shown(ev.GoldFishEventGrp) && Shown(ev.EventGrp) && Shown(ev.MarbleEventGrp) && Shown(ev.RouletteEventGrp) && Shown(ev.BingoEventGrp));
		// The counters are written after login but before any popup opens, so each popup reads
		// these values when it loads.
		Me.Counters[310] = 1;	// a gold fish caught
		Me.Counters[301] = 10;	// ten gold bars
		Me.Counters[303] = 2;	// two dice
		Me.Counters[307] = 1;	// one spin
		Me.Counters[331] = 1;	// a bingo ticket 1

		// The claim turns the single catch into one claimed tier on counter 311 and mails the
		// reward.
		Run("press RF2UI_Control.OnClickBTN 164_EventGoldFish_btn", "press GoldFishEventPopup.OnClickReceive", "wait 1");
		Assert.Equal((65, 900, 1000), LastMail);	// each event's reward is mailed with its own type
		Assert.Equal(1, Me.Count(311));

		Run("press RF2UI_Control.OnClickBTN 164_EventGoldBar_btn", "wait 1");
		// The count label shows the seeded 10 before anything is claimed.
		Assert.Equal("10", ev.GoldBarPopup.labCountValue.text);
		Run("press GoldBarEventPopup.OnClickReceive", "wait 1");
		Assert.Equal((55, 900, 500), LastMail);
		Assert.Equal(1, Me.Count(302));

		// One roll spends one of the two dice, leaving 1 on counter 303 and in the " X 1" label;
		// the square on counter 305 is then 1 to 6, one die's range from square 0.
		Run("press RF2UI_Control.OnClickBTN 164_MarbleEvent_btn", "press MarbleEventPopup.OnClickRoll", "wait 1");
		Assert.Equal(1, Me.Count(303));
		Assert.Contains(" X 1", ev.MarblePopup.labRoll.text);
		Assert.InRange(Me.Count(305), 1, 6);
		// A roll's mail has type 56, the same type the lap test checks.
		Assert.Equal(56, LastMail.Item1);

		Run("press RF2UI_Control.OnClickBTN 164_RouletteEvent_btn");
		Assert.Equal("1", ev.RoulettePopup.labRemainCountValue.text);
		// Opens the finish-reward list, whose fifth row, index 4, is read below.
		Run("press RouletteEevnetPopup.OnClickBtn 2_reward_btn");
		Assert.Equal("5", ev.RoulettePopup.rewardInfoGrp.item[4].labRewardCount901.text);	// the fifth finish reward: 5 of item 901

		// Taken before buying, so the check below proves exactly one new mail.
		int mails = Me.Mails.Count;
		Run("press RF2UI_Control.OnClickBTN 164_BingoEvent_btn", "press BingoEventPopup.OnClickBuy", "press BingoEventPopup.OnClickBuyPopp 2_positive_btn", "wait 1");
		Assert.Equal((mails + 1, 58), (Me.Mails.Count, LastMail.Item1));
		// The coins stay at the starting 3000, the same balance the refused claim leaves; the
		// ticket on counter 331 pays instead and drops from 1 to 0.
		Assert.Equal(3000, Me.Coins);
		Assert.Equal(0, Me.Count(331));
		Assert.True(ev.BingoPopup.bingoItems[0].m_bIsDone);
	}

	[Fact]
	public void AnEventsRewardWaitsInTheInboxUnderItsEventAndIsTakenIntoTheTopBar()
	{
		LogInAsNewGuest();
		Me.Counters[301] = 10;	// ten gold bars
		// The close press and the OK press leave the event popup before the inbox opens; at this
		// point the reward is only mailed.
		Run("press RF2UI_Control.OnClickBTN 164_EventGoldBar_btn", "wait 1", "press GoldBarEventPopup.OnClickReceive", "wait 1", "press GoldBarEventPopup.OnClickClose",
			"press RF2UI_Popup_Control.OnClickBTN 3_positive_btn_ok", "press FriendEvent.OnClick_BTN_Panel 197_inbox_btn", "wait 1");
		MailItem mail = InboxMails().Last();
		Assert.Equal("Gold bar event reward", mail.labTitle.text);
		// SendMessage calls OnClick on the row's receive button directly.
		mail.receiveButtonMsg.SendMessage("OnClick");
		Run("wait 1");
		// 3500 is the starting 3000 plus the gold bar mail's 500, the amount the first test
		// traces.
		Assert.Equal(3500, Me.Coins);
		Assert.Contains("PlayerInfo/lb_Coin: 3500", Screen());
	}

	[Fact]
	public void AClaimedTierCountsAsClaimedForTheNextClaim()
	{
		LogInAsNewGuest();
		EventManager ev = EventManager.instance();
		Me.Counters[301] = 10;	// ten gold bars: the first tier
		Me.Counters[310] = 3;	// three gold fish: the first two tiers
		Run("press RF2UI_Control.OnClickBTN 164_EventGoldBar_btn", "wait 1", "press GoldBarEventPopup.OnClickReceive", "wait 1");
		// The mask covers the claim button because 10 bars do not reach the next tier.
		Assert.True(ev.GoldBarPopup.buttonMask.activeSelf);		// the next tier needs 30
		// The second claim only goes through if the first tier already counts as claimed, so it
		// takes the second tier.
		Run("press RF2UI_Control.OnClickBTN 164_EventGoldFish_btn", "press GoldFishEventPopup.OnClickReceive", "wait 1", "press GoldFishEventPopup.OnClickReceive", "wait 1");
		Assert.True(ev.GoldFishPopup.GetIcon[1].activeSelf && ev.GoldFishPopup.buttonMask.activeSelf);
		// One step on counter 311 per claimed tier: 0, then 1, then 2.
		Assert.Equal(2, Me.Count(311));
	}

	[Fact]
	public void EventsOverHideTheirButtonsAndSayItEnded()
	{
		// Set before login, so the client treats every event as over from its first load.
		Server.St.EventEnd = GameServer.Server.Now - 1000;
		LogInAsNewGuest();
		EventManager ev = EventManager.instance();
		Assert.False(Shown(ev.GoldFishEventGrp) || Shown(ev.EventGrp) || Shown(ev.MarbleEventGrp) || Shown(ev.RouletteEventGrp) || Shown(ev.BingoEventGrp));
		// The hidden group's button is pressed anyway; the press shows the ended text from
		// GetGoldBarEvent(9).
		Run("press RF2UI_Control.OnClickBTN 164_MarbleEvent_btn");
		Assert.Contains("Popup_General_Panel/text_Label: " + RF2UI_Control.instance().m_UI_SystemFont.GetGoldBarEvent(9), Screen());
	}

	[Fact]
	public void ClaimsWithoutTheirCatchesAreRefused()
	{
		LogInAsNewGuest();
		// No counters are seeded, so the claim is refused: the coins stay 3000 and the
		// GetGoldBarEvent(8) text shows.
		Run("press RF2UI_Control.OnClickBTN 164_EventGoldFish_btn", "press GoldFishEventPopup.OnClickReceive");
		Assert.Equal(3000, Me.Coins);
		Assert.Contains(RF2UI_Control.instance().m_UI_SystemFont.GetGoldBarEvent(8), Screen());
		Run("press RF2UI_Control.OnClickBTN 164_BingoEvent_btn", "press BingoEventPopup.OnClickItem 4", "press BingoEventPopup.OnClickBuy");
		Assert.Equal(0, Me.Counters.Keys.Count(k => k > 340 && k <= 390));	// a line before its squares: nothing done
		// The done button stays masked because no item was completed.
		Assert.True(EventManager.instance().BingoPopup.goDoneBtnMask.activeSelf);
	}

	[Fact]
	public void TheBoardGamesPieceWalksToTheRolledSquareAndTheDiceRollAgain()
	{
		LogInAsNewGuest();
		Me.Counters[303] = 2;	// two dice
		// With two dice, one roll leaves one, so the roll button's collider is expected to be
		// enabled again after the walk.
		Run("press RF2UI_Control.OnClickBTN 164_MarbleEvent_btn", "press MarbleEventPopup.OnClickRoll", "wait 5");
		MarbleEventPopup board = EventManager.instance().MarblePopup;
		Assert.True(board.eventWindow.activeSelf);
		// vecPos is indexed by the square number on counter 305; z is 0 because the board
		// positions are 2D.
		Vector2 square = board.vecPos[Me.Count(305)];
		Assert.Equal(new Vector3(square.x, square.y, 0), board.goMyPosition.transform.localPosition);
		Assert.True(board.goRollBtn.GetComponent<Collider>().enabled);
	}

	[Fact]
	public void ARollPastTheFinishStopsOnTheStartSquareAndMailsTheLapsReward()
	{
		LogInAsNewGuest();
		Me.Counters[303] = 1;	// a die
		// 19 plus any roll of 1 to 6 passes the finish, and the counter still ends at 0, not at
		// the overshoot.
		Me.Counters[305] = 19;	// on the last square
		Run("press RF2UI_Control.OnClickBTN 164_MarbleEvent_btn", "press MarbleEventPopup.OnClickRoll", "wait 5");
		MarbleEventPopup board = EventManager.instance().MarblePopup;
		Assert.Equal(0, Me.Count(305));
		Assert.Equal(new Vector3(board.vecPos[0].x, board.vecPos[0].y, 0), board.goMyPosition.transform.localPosition);
		Assert.Equal((56, 1002, 5), LastMail);		// the first lap's five draws
	}
}
