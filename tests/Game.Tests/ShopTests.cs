/*
 * Drives the shop and inventory screens by pressing handlers and reading the text dump of the
 * screen. Each test logs in as a new guest, changes that account straight on the server where
 * needed, and restarts so the client loads the change. Results are checked on both sides: on the
 * server's account (coins, bucks, rings, gear) and on the labels of the screen.
 */
using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;

/// <summary>The gear and shop jobs from the start: inventory and equipment, the store, cash purchases.</summary>
public class ShopTests : AppTest
{
	/// <summary>
	/// The first account the server holds, which these tests take to be the guest each one logs in
	/// as.
	/// </summary>
	protected static Account Me { get { return Server.St.Accounts[0]; } }
	/// <summary>
	/// An id of 0 matches any id, so Mine(0) is the first rod held; First throws if no gear of that
	/// kind is held.
	/// </summary>
	protected static Gear Mine(int kind, int id = 0) { return Me.Gear.First(g => g.Kind == kind && (id == 0 || g.Id == id)); }

	/// <summary>A later start of the program, after the account changed on the server: it logs in by itself.</summary>
	protected void Restart()
	{
		// Server-side edits such as Dur, Coins or Token reach the client only through this start,
		// which reloads the account.
		Host.Boot.Start(EngineHost.PersistentDataPath);
		Run("wait 15");
	}

	/// <summary>Swipes the inventory's carousel of a tab to an item; its scroll bar tells the screen.</summary>
	void Drag(int tab, int index)
	{
		// Each item is 372 wide on tabs 0 and 1 and 420 on the others, so Drag(3, 1) moves the
		// reel panel to x = -420.
		ShopInven.Instance.Panel_Scroll_View[tab].transform.localPosition = new Vector3(-(tab < 2 ? 372f : 420f) * index, 0, 0);
		// Moving the panel alone does not change the shown item; this handler reads the new
		// position and updates the display.
		Run("press ShopInven.ChangedScrollBarValue");
	}

	/// <summary>
	/// The prefix of the general popup's message in the screen dump.
	/// </summary>
	const string Popup = "Popup_General_Panel/text_Label: ";

	[Fact]
	public void InventoryRepairsTheWornRodThenBuysAndEquipsAReel()
	{
		LogInAsNewGuest();
		Mine(0).Dur = 72.5f;
		Restart();
		Run("press RF2UI_Control.OnClickBTN 160_Inven_btn", "wait 2");
		Assert.Contains("goDisplay0/labRepairPriceValue: 28", Screen());
		Run("press ShopInven.OnclickRepairRod", "wait 3");
		Assert.Equal(3000 - 28, Me.Coins);		// the missing 27.5 of 100 rounds up to 28 of the 100 coin repair price
		Assert.Equal(100, Mine(0).Dur);
		string screen = Screen();
		Assert.Contains("goDisplay0/labDur: [FF0000]100[-]/100", screen);
		Assert.Contains("PlayerInfo/lb_Coin: 2972", screen);
		Assert.Contains(Popup + "Your gear has been repaired.", screen);	// the message of every repair, rod or line

		// The OK popup must be closed before the side tab takes the press.
		Run("press RF2UI_Popup_Control.OnClickBTN 3_positive_btn_ok", "press ShopInven.OnClickSideTab 185_3_Reel_deActive", "wait 2");
		Drag(3, 1);
		Assert.Contains("goDisplay3/labReelName: Silver Reel", Screen());
		// The buy opens a confirmation; the positive button sends the purchase.
		Run("press ShopInven.OnClickBuyReel", "press RF2UI_Popup_Control.OnClickBTN 2_positive_btn", "wait 1");
		// The guest starts with 30 bucks, so the Silver Reel cost 20.
		Assert.Equal(10, Me.Bucks);
		Run("press RF2UI_Popup_Control.OnClickBTN 3_positive_btn_ok", "press ShopInven.OnclickEquipReel", "wait 1");
		// Equip holds the gear's Index, not its item id 801.
		Assert.Equal(Mine(3, 801).Index, Me.Equip[3]);
		// The client's equipped reel is position 1, the one Drag chose.
		Assert.Equal(1, Player.Instance().Inventory.m_iEquipReelIndex);
	}

	[Fact]
	public void RepairAndSellAreRefusedWithTheirMessages()
	{
		LogInAsNewGuest();
		// A new guest's rod is at full durability.
		Run("press RF2UI_Control.OnClickBTN 160_Inven_btn", "wait 2", "press ShopInven.OnclickRepairRod");
		Assert.Contains(Popup + "There is nothing to repair.", Screen());

		// Half the durability missing costs 50 of the 100 coin price, more than the 10 coins held.
		Me.Coins = 10;
		Mine(0).Dur = 50;
		Restart();
		Run("press RF2UI_Control.OnClickBTN 160_Inven_btn", "wait 2", "press ShopInven.OnclickRepairRod", "wait 3");
		Assert.Contains(Popup + "Not enough coins", Screen());
		// A refused repair leaves the durability as it was.
		Assert.Equal(50, Mine(0).Dur);

		// The negative button closes the refusal before the lure tab is opened.
		Run("press RF2UI_Popup_Control.OnClickBTN 2_negative_btn", "press ShopInven.OnClickSideTab 185_2_Lure_deActive", "wait 2", "press ShopInven.OnClickSellLure");
		Assert.Contains(Popup + "This lure cannot be sold.", Screen());		// 20 held: lures are sold by 50
		Assert.Equal(20, Mine(2).Count);
	}

	[Fact]
	public void TheStoreSellsCoinsForBucksAndRefusesWhenShort()
	{
		LogInAsNewGuest();
		Run("press RF2UI_Control.OnClickBTN 160_Shop_btn", "wait 1", "press RechargePurchase.OnClickTab 185_1_Coins_deActive");
		Assert.Contains("Grp_Coins/transformCoin/bShop_Item0(Clone)/labName: 10000 Coins", Screen());
		Run("press BucksShopItem.OnClickBuy 220_btn_bucks", "press RF2UI_Popup_Control.OnClickBTN 2_positive_btn", "wait 1",
			"press RF2UI_Popup_Control.OnClickBTN 3_positive_btn_ok", "wait 2");
		// 3000 starting coins plus the 10000 pack; the pack cost 10 of the 30 bucks.
		Assert.Equal(13000, Me.Coins);
		Assert.Equal(20, Me.Bucks);
		string screen = Screen();
		Assert.Contains("PlayerInfo/lb_Coin: 13000", screen);
		Assert.Contains("PlayerInfo/lb_Bucks: 20", screen);

		// Energy also costs 10 bucks, leaving 10.
		Run("press RechargePurchase.OnClickTab 185_2_Energy_deActive", "press BucksShopItem.OnClickBuy 220_btn_bucks", "press RF2UI_Popup_Control.OnClickBTN 2_positive_btn", "wait 1");
		Assert.Equal(10, Me.Bucks);
		// A second coin pack spends the last 10 bucks; the fourth purchase then finds none.
		Run("press RF2UI_Popup_Control.OnClickBTN 3_positive_btn_ok", "press RechargePurchase.OnClickTab 185_1_Coins_deActive", "press BucksShopItem.OnClickBuy 220_btn_bucks",
			"press RF2UI_Popup_Control.OnClickBTN 2_positive_btn", "wait 1", "press RF2UI_Popup_Control.OnClickBTN 3_positive_btn_ok", "wait 2", "press BucksShopItem.OnClickBuy 220_btn_bucks");
		Assert.Contains(Popup + "Not enough bucks", Screen());
		Assert.Equal(0, Me.Bucks);
		// The refused buy changes neither balance: 13000 plus one more pack is 23000.
		Assert.Equal(23000, Me.Coins);
	}

	[Fact]
	public void TheGearShopSellsARodForRings()
	{
		LogInAsNewGuest();
		// Token is the rings balance the gear shop charges.
		Me.Token = 200;
		Restart();
		Run("press RF2UI_Control.OnClickBTN 160_Shop_btn", "wait 1");
		string screen = Screen();
		Assert.Contains("Grp_Rod/labTimerRod: ", screen);
		Run("press ShopItemGears.OnClickBuy", "press RF2UI_Popup_Control.OnClickBTN 2_positive_btn", "wait 2");
		Assert.True(Me.Token < 200);
		// The rod held from the start plus the bought one.
		Assert.Equal(2, Me.Gear.Count(g => g.Kind == 0));
	}

	[Fact]
	public void TheGachaDrawsWithBucksAndRingsIntoTheInventoryAndRefusesWhenShort()
	{
		LogInAsNewGuest();
		Me.Token = 10;
		Restart();
		Run("press RF2UI_Control.OnClickBTN 160_Shop_btn", "wait 1", "press RechargePurchase.OnClickGoGotcha", "wait 2");
		// The special draw costs 30, all the bucks a new guest has.
		Assert.Contains("specialPriceLabel: 30", Screen());
		Run("press GotchaUI.OnGotcha SpecialGotchaBtn", "press RF2UI_Popup_Control.OnClickBTN 2_positive_btn", "wait 3");
		Assert.Equal(0, Me.Bucks);
		Assert.Equal(3, Me.Gear.Where(g => g.Kind < 2).Sum(g => 1 + g.Count));	// a rod or a line (or a spare piece of one held)
		string screen = Screen();
		Assert.Contains("result/getLabel: You got a ", screen);
		Assert.Contains("PlayerInfo/lb_Bucks: 0", screen);

		Run("press GotchaResultUI.OnClick", "wait 1", "press GotchaUI.OnGotcha NormalRingGotchaBtn", "press RF2UI_Popup_Control.OnClickBTN 2_positive_btn", "wait 3");
		// The ring draw spends all 10 rings set above.
		Assert.Equal(0, Me.Token);
		Run("press GotchaResultUI.OnClick", "wait 1", "press GotchaUI.OnGotcha SpecialGotchaBtn");
		// Bucks are still 0 after the first draw.
		Assert.Contains("Not enough bucks", Screen());
	}

	[Fact]
	public void EachGachaDrawGivesOneOfWhatItsOddsListShows()
	{
		LogInAsNewGuest();
		Run("press RF2UI_Control.OnClickBTN 160_Shop_btn", "wait 1", "press RechargePurchase.OnClickGoGotcha", "wait 2");
		foreach (var (list, draw) in new[] { ("NormalGotchaList", "NormalGotchaBtn_Free"), ("SpecialGotchaList", "SpecialGotchaBtn") })
		{
			// The odds list is read before the draw so the prize can be looked up in it.
			string shown = Run("press GotchaUI.OnGotcha " + list, "wait 1", "screen");
			// The normal draw is taken with its free button; the list must be closed first.
			Run("press GotchaList.OnClickButton 2_xBtn_popup", "press GotchaUI.OnGotcha " + draw, "press RF2UI_Popup_Control.OnClickBTN 2_positive_btn", "wait 3");
			// The capture runs to the end of the prize's line.
			string prize = System.Text.RegularExpressions.Regex.Match(Screen(), "result/equipName: (.*)").Groups[1].Value;
			// The trailing newline makes the whole name match, not just its start.
			Assert.Contains("/labName: " + prize + "\n", shown);
			Run("press GotchaResultUI.OnClick", "wait 1");
		}
	}

	[Fact]
	public void ALureIsShownWithItsBonusesAndEquipped()
	{
		LogInAsNewGuest();
		Run("press RF2UI_Control.OnClickBTN 160_Inven_btn", "wait 2", "press ShopInven.OnClickSideTab 185_2_Lure_deActive", "wait 2");
		// The second lure in the carousel, the Spoon.
		Drag(2, 1);
		Run("press ShopInven.OnclickEquipLure", "wait 1");
		string screen = Screen();
		Assert.Contains("goDisplay2/labLureName: Spoon", screen);
		Assert.Contains("goDisplay2/labBonusValue: Power +1\\nTension +1", screen);
		Assert.Equal(301, Player.Instance().Inventory.GetEquipLureData().id);
	}
}
