using System;
using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;

/// <summary>The gear jobs from the start: upgrade, sell and buy by the lure unit, the battle scene's equipment window, the gacha's mail and bonus draws.</summary>
public class EquipTests : AppTest
{
	static Account Me { get { return Server.St.Accounts[0]; } }
	/// <summary>
	/// First throws if the account holds no gear of that kind.
	/// </summary>
	static Gear Mine(int kind) { return Me.Gear.First(g => g.Kind == kind); }
	const string Popup = "Popup_General_Panel/text_Label: ";

	/// <summary>A first start, then the account changed on the server as the test needs, then a later start that logs in by itself.</summary>
	void LogInWith(Action<Account> change)
	{
		LogInAsNewGuest();
		change(Me);
		Host.Boot.Start(EngineHost.PersistentDataPath);
		Run("wait 15");
	}

	/// <summary>Swipes the rod carousel of the inventory to the second rod.</summary>
	void SecondRod()
	{
		// An x offset of -372 lands the carousel on its second item. The press makes the inventory
		// read that position and select the rod there.
		ShopInven.Instance.Panel_Scroll_View[0].transform.localPosition = new Vector3(-372f, 0, 0);
		Run("press ShopInven.ChangedScrollBarValue");
	}

	/// <summary>Each rod and line the server holds is owned in the client's inventory with its spare pieces.</summary>
	static void InventoryHoldsTheServersGear()
	{
		Inventory inv = Player.Instance().Inventory;
		foreach (Gear g in Me.Gear.Where(g => g.Kind < 2))
			Assert.Equal((g.Index, g.Count), g.Kind == 0 ? (inv.GetRodDataFromID(g.Id).longIndex, inv.GetRodDataFromID(g.Id).CurCount) : (inv.GetLineDataFromID(g.Id).longIndex, inv.GetLineDataFromID(g.Id).CurCount));
	}

	[Fact]
	public void AnUpgradeSpendsPiecesAndCoinsForTheRingsShownAndIsRefusedWithoutPieces()
	{
		// Two spare pieces pay for the first upgrade. Afterwards Level is 1 and Count 0, coins
		// fall by 200 from 3000 to 2800, and the 15 points shown as +15 are credited as Token.
		LogInWith(a => a.Gear.First(g => g.Kind == 0).Count = 2);
		Run("press RF2UI_Control.OnClickBTN 160_Inven_btn", "wait 2");
		Assert.Contains("goDisplay0/labPlusGotchaPoint: +15", Screen());
		Run("press InvenRod.OnClickUpgrade", "wait 4");
		Assert.Equal((1, 0, 2800, 15), (Mine(0).Level, Mine(0).Count, Me.Coins, Me.Token));
		string screen = Screen();
		Assert.Contains(Popup + "Bamboo Rod was upgraded!\\nPower 50 -> 52", screen);
		Assert.Contains("ShopInven_Panel(Clone)/labGotchaPoint: 15", screen);
		// Level 1 on the server shows as 2 on screen.
		Assert.Contains("goDisplay0/labCurrentLv: 2", screen);

		Run("press RF2UI_Popup_Control.OnClickBTN 3_positive_btn_ok", "press InvenRod.OnClickUpgrade", "wait 4");
		// With no pieces left, the second upgrade is refused and neither level nor coins change.
		Assert.Contains(Popup + "Not enough upgrade points. 4 needed (you have 0).", Screen());
		Assert.Equal((1, 2800), (Mine(0).Level, Me.Coins));
	}

	[Fact]
	public void LuresAreSoldAndBoughtByFifty()
	{
		LogInWith(a => a.Gear.First(g => g.Kind == 2).Count = 60);
		Run("press RF2UI_Control.OnClickBTN 160_Inven_btn", "wait 2", "press ShopInven.OnClickSideTab 185_2_Lure_deActive", "wait 2",
			"press ShopInven.OnClickSellLure", "press SellEquipment_Panel.OnClickBtn 2_positive_btn", "wait 2", "press SellEquipment_Panel.OnClickBtn 2_positive_btn");
		Assert.Equal((10, 3025), (Mine(2).Count, Me.Coins));		// 50 worms of 50 coins a 50 go for half
		Assert.Contains("goDisplay2/labOwnedValue: 10 pcs", Screen());

		// Buying one lot of 50 costs 50 coins, taking 3025 to 2975 and 10 worms back to 60.
		Run("press ShopInven.OnclickBuyLure", "press RF2UI_Popup_Control.OnClickBTN 2_positive_btn", "wait 2");
		Assert.Equal((60, 2975), (Mine(2).Count, Me.Coins));
		Assert.Contains("goDisplay2/labOwnedValue: 60 pcs", Screen());
	}

	[Fact]
	public void ARodIsSoldWithItsLevelButNotWhileEquipped()
	{
		LogInWith(a => a.Gear.Add(new Gear { Index = Server.St.NextItem++, Kind = 0, Id = 101, Dur = 120, Level = 1 }));
		// The inventory opens on the equipped rod, so this first sale is refused by the popup. The
		// server keeps both rods and 3000 coins.
		Run("press RF2UI_Control.OnClickBTN 160_Inven_btn", "wait 2", "press ShopInven.OnClickSellRod", "press SellEquipment_Panel.OnClickBtn 2_positive_btn", "wait 2");
		Assert.Contains(Popup + "The server connection is unstable.", Screen());
		Assert.Equal((2, 3000), (Me.Gear.Count(g => g.Kind == 0), Me.Coins));

		Run("press RF2UI_Popup_Control.OnClickBTN 3_positive_btn_ok");
		SecondRod();
		Assert.Contains("SellEquipment(Clone)/labPrice: 1000", Run("press ShopInven.OnClickSellRod", "screen"));	// what the server pays
		Run("press SellEquipment_Panel.OnClickBtn 2_positive_btn", "wait 2", "press SellEquipment_Panel.OnClickBtn 2_positive_btn", "wait 1");
		Assert.Equal((1, 4000), (Me.Gear.Count(g => g.Kind == 0), Me.Coins));		// half of 1000 coins, times level 2
		// The client's entry for rod 101 no longer carries a server index after the sale.
		Assert.Equal(0, Player.Instance().Inventory.GetRodDataFromID(101).longIndex);
		Assert.Contains("PlayerInfo/lb_Coin: 4000", Screen());
	}

	[Fact]
	public void TheEquipmentWindowOfTheBattleSceneShowsTheRodEquippedFromIt()
	{
		// The added rod 101 has durability 120, while the equipped rod shows 100/100. Equipping
		// the new rod puts its Index in Equip[0] and turns the label to 120/120.
		LogInWith(a => a.Gear.Add(new Gear { Index = Server.St.NextItem++, Kind = 0, Id = 101, Dur = 120 }));
		Run("press SelectMapItem.OnClickGo 7_Go_btn_day", "wait 5");
		Assert.Contains("BattleUI/EquipmentWindow_grp/Label_Rod: 100/100", Screen());
		// The rod slot's press opens the inventory over the battle scene, where SecondRod then
		// scrolls.
		Run("press EquipmentWindow.OnClickBTN_AllRepair equip_slot_1", "wait 2");
		SecondRod();
		Run("press ShopInven.OnclickEquipRod", "wait 1", "press ShopInven.OnClickClose", "wait 1");
		Assert.Equal(Me.Gear.Single(g => g.Id == 101).Index, Me.Equip[0]);
		Assert.Equal("120/120", BattleUI.Instance().EquipmentWindow_grp.Label_Rod.text);
	}

	[Fact]
	public void ALureEquippedInTheBattleSceneIsTheOneTheNextCastUses()
	{
		LogInWith(a => a.Gear.Add(new Gear { Index = Server.St.NextItem++, Kind = 2, Id = 301, Count = 10 }));
		Run("press SelectMapItem.OnClickGo 7_Go_btn_day", "wait 5", "press EquipmentWindow.OnClickBTN_AllRepair equip_slot_2", "wait 2",
			"drag Panel_Scroll_View2 -372", "press ShopInven.OnclickEquipLure", "wait 1", "press ShopInven.OnClickClose", "wait 1");	// the spoon, next to the worm
		Assert.Equal(Me.Gear.Single(g => g.Id == 301).Index, Me.Equip[2]);
		Assert.Equal(301, (int)LureManager.Instance().lureData.id);
		Assert.True(BattleUI.Instance().EquipmentWindow_grp.gameObject.activeSelf);	// back at rest, to change gear again
	}

	[Fact]
	public void TheBoardGamesDrawMailOpensItsPrizesIntoTheInventoryThenTheInbox()
	{
		LogInWith(a => { a.Counters[303] = 1; a.Counters[305] = 19; });	// a die on the board's last square: a lap's five draws
		Run("press RF2UI_Control.OnClickBTN 164_MarbleEvent_btn", "press MarbleEventPopup.OnClickRoll", "wait 5", "press FriendEvent.OnClick_BTN_Panel 197_inbox_btn", "wait 1");
		// The newest mail is the draw's. Sending OnClick to its receive button opens it as a press
		// would.
		InboxMails().Last().receiveButtonMsg.SendMessage("OnClick");
		Run("wait 3");
		Assert.Contains("result/getLabel: You got a ", Screen());
		Assert.Single(Me.Mails);		// the day's bonus mail is left
		// The guest starts with one rod and one line, each counted as 1 plus 0 pieces, so the five
		// prizes take the sum from 2 to 7.
		Assert.Equal(7, Me.Gear.Where(g => g.Kind < 2).Sum(g => 1 + g.Count));	// five rods or lines (or spare pieces of those held)
		// Each press steps past one of the five results. After the last one the gacha is gone and
		// the inbox is back.
		for (int i = 0; i < 5; i++) Run("press GotchaResultUI.OnClick", "wait 2");
		InventoryHoldsTheServersGear();
		Assert.Null(GotchaUI.Instance);
		Assert.Contains("Inbox_Panel(Clone)", Screen());
	}

	[Fact]
	public void AFullGaugeGivesTheBonusDrawAfterTheDrawIsShown()
	{
		// Counter 90 starts at 90 and the special draw brings it to 100. The bonus draw runs only
		// once that result is pressed away, and it resets the counter to 0.
		LogInWith(a => a.Counters[90] = 90);
		Run("press RF2UI_Control.OnClickBTN 160_Shop_btn", "wait 1", "press RechargePurchase.OnClickGoGotcha", "wait 2",
			"press GotchaUI.OnGotcha SpecialGotchaBtn", "press RF2UI_Popup_Control.OnClickBTN 2_positive_btn", "wait 3");
		Assert.Contains("result/celebLabel: Congratulations!", Screen());
		Assert.Equal(100, Me.Count(90));
		Run("press GotchaResultUI.OnClick", "wait 3");
		Assert.Equal(0, Me.Count(90));
		Assert.Contains("result/getLabel: You got a ", Screen());
		// The draw's prize and the bonus prize together take the sum from 2 to 4.
		Assert.Equal(4, Me.Gear.Where(g => g.Kind < 2).Sum(g => 1 + g.Count));
		InventoryHoldsTheServersGear();		// both prizes were added as they were shown
	}

	[Fact]
	public void ALineIsSoldThenTheInventoryOpensAgainOnTheRods()
	{
		LogInWith(a => a.Gear.Add(new Gear { Index = Server.St.NextItem++, Kind = 1, Id = 201, Dur = 120 }));
		Run("press RF2UI_Control.OnClickBTN 160_Inven_btn", "wait 2", "press ShopInven.OnClickSideTab 185_1_Line_deActive", "wait 2");
		ShopInven.Instance.Panel_Scroll_View[1].transform.localPosition = new Vector3(-372f, 0, 0);
		Run("press ShopInven.ChangedScrollBarValue", "press ShopInven.OnClickSellLine", "press SellEquipment_Panel.OnClickBtn 2_positive_btn", "wait 2",
			"press SellEquipment_Panel.OnClickBtn 2_positive_btn", "wait 1", "press ShopInven.OnClickClose", "wait 1");
		Assert.Equal((1, 3500), (Me.Gear.Count(g => g.Kind == 1), Me.Coins));		// half of the line's 1000 coins
		// Reopened, the inventory starts on the rods, so no line display is shown.
		string screen = Run("press RF2UI_Control.OnClickBTN 160_Inven_btn", "wait 2", "screen");
		Assert.Contains("goDisplay0/labRodName: Bamboo Rod", screen);
		Assert.DoesNotContain("goDisplay1/", screen);
	}

	[Fact]
	public void TheBattleSceneRepairsAllTheEquippedGearForItsCoins()
	{
		// Rod durability 60 and line durability 40 are repaired for 101 coins, taking 3000 down to
		// 2899, and both read 100 afterwards.
		LogInWith(a => { a.Gear.First(g => g.Kind == 0).Dur = 60; a.Gear.First(g => g.Kind == 1).Dur = 40; });
		Run("press SelectMapItem.OnClickGo 7_Go_btn_day", "wait 5", "press EquipmentWindow.OnClickBTN_AllRepair 220_2_0_orange_btn", "wait 1");
		Assert.Contains(Popup + "Repair the equipped gear for 101 coins?", Screen());
		Run("press RF2UI_Popup_Control.OnClickBTN 2_positive_btn", "wait 3");
		Assert.Equal((2899, 100f, 100f), (Me.Coins, Mine(0).Dur, Mine(1).Dur));
		string screen = Screen();
		Assert.Contains("BattleUI/EquipmentWindow_grp/Label_Rod: 100/100", screen);
		Assert.Contains("BattleUI/EquipmentWindow_grp/Label_Line: 100/100", screen);
	}
}
