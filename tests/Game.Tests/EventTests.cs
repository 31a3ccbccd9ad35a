using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>J23: the events the lobby shows, each run from its button against the server stand-in.</summary>
public class EventTests : AppTest
{
	GameServer.Account Me => Server.St.Accounts.Single();

	static bool Shown(GameObject g) => g.activeSelf;

	[Fact]
	public void TheLobbyShowsTheRunningEventsAndEachPaysOut()
	{
		LogInAsNewGuest();
		EventManager ev = EventManager.instance();
		Assert.True(Shown(ev.GoldFishEventGrp) && Shown(ev.EventGrp) && Shown(ev.MarbleEventGrp) && Shown(ev.RouletteEventGrp) && Shown(ev.BingoEventGrp));
		Me.Counters[310] = 1;	// a gold fish caught
		Me.Counters[301] = 10;	// ten gold bars
		Me.Counters[303] = 2;	// two dice
		Me.Counters[307] = 1;	// one spin
		Me.Counters[331] = 1;	// a bingo ticket 1

		Run("press RF2UI_Control.OnClickBTN 164_EventGoldFish_btn", "press GoldFishEventPopup.OnClickReceive", "wait 1");
		Assert.Equal(4000, Me.Coins);
		Assert.Equal(1, Me.Count(311));

		Run("press RF2UI_Control.OnClickBTN 164_EventGoldBar_btn", "wait 1");
		Assert.Equal("10", ev.GoldBarPopup.labCountValue.text);
		Run("press GoldBarEventPopup.OnClickReceive", "wait 1");
		Assert.Equal(4500, Me.Coins);
		Assert.Equal(1, Me.Count(302));

		Run("press RF2UI_Control.OnClickBTN 164_MarbleEvent_btn", "press MarbleEventPopup.OnClickRoll", "wait 1");
		Assert.Equal(1, Me.Count(303));
		Assert.Contains(" X 1", ev.MarblePopup.labRoll.text);
		Assert.InRange(Me.Count(305), 1, 6);

		Run("press RF2UI_Control.OnClickBTN 164_RouletteEvent_btn");
		Assert.Equal("1", ev.RoulettePopup.labRemainCountValue.text);
		Run("press RouletteEevnetPopup.OnClickBtn 2_reward_btn");
		Assert.Equal("5", ev.RoulettePopup.rewardInfoGrp.item[4].labRewardCount901.text);	// the fifth finish reward: 5 of item 901

		int mails = Me.Mails.Count;
		Run("press RF2UI_Control.OnClickBTN 164_BingoEvent_btn", "press BingoEventPopup.OnClickBuy", "press BingoEventPopup.OnClickBuyPopp 2_positive_btn", "wait 1");
		Assert.Equal(mails + 1, Me.Mails.Count);
		Assert.Equal(0, Me.Count(331));
		Assert.True(ev.BingoPopup.bingoItems[0].m_bIsDone);
	}

	[Fact]
	public void EventsOverHideTheirButtonsAndSayItEnded()
	{
		Server.St.EventEnd = GameServer.Server.Now - 1000;
		LogInAsNewGuest();
		EventManager ev = EventManager.instance();
		Assert.False(Shown(ev.GoldFishEventGrp) || Shown(ev.EventGrp) || Shown(ev.MarbleEventGrp) || Shown(ev.RouletteEventGrp) || Shown(ev.BingoEventGrp));
		Run("press RF2UI_Control.OnClickBTN 164_MarbleEvent_btn");
		Assert.Contains("Popup_General_Panel/text_Label: " + RF2UI_Control.instance().m_UI_SystemFont.GetGoldBarEvent(9), Screen());
	}

	[Fact]
	public void ClaimsWithoutTheirCatchesAreRefused()
	{
		LogInAsNewGuest();
		Run("press RF2UI_Control.OnClickBTN 164_EventGoldFish_btn", "press GoldFishEventPopup.OnClickReceive");
		Assert.Equal(3000, Me.Coins);
		Assert.Contains(RF2UI_Control.instance().m_UI_SystemFont.GetGoldBarEvent(8), Screen());
		Run("press RF2UI_Control.OnClickBTN 164_BingoEvent_btn", "press BingoEventPopup.OnClickItem 4", "press BingoEventPopup.OnClickBuy");
		Assert.Equal(0, Me.Counters.Keys.Count(k => k > 340 && k <= 390));	// a line before its squares: nothing done
		Assert.True(EventManager.instance().BingoPopup.goDoneBtnMask.activeSelf);
	}

	[Fact]
	public void TheBoardGamesPieceWalksToTheRolledSquareAndTheDiceRollAgain()
	{
		LogInAsNewGuest();
		Me.Counters[303] = 2;	// two dice
		Run("press RF2UI_Control.OnClickBTN 164_MarbleEvent_btn", "press MarbleEventPopup.OnClickRoll", "wait 5");
		MarbleEventPopup board = EventManager.instance().MarblePopup;
		Assert.True(board.eventWindow.activeSelf);
		Vector2 square = board.vecPos[Me.Count(305)];
		Assert.Equal(new Vector3(square.x, square.y, 0), board.goMyPosition.transform.localPosition);
		Assert.True(board.goRollBtn.GetComponent<Collider>().enabled);
	}
}
