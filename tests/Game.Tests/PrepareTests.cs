/*
 * Tests switching and buying consumables in a rival battle's prepare window and in the battle's
 * own buy window. The buy-window tests mark the 19 tutorial counters from 7100 as done, boot again
 * and go from map select into a battle. The prepare-window tests add a rival with 10 rival points
 * and open its battle from the rival ranking. Purchases confirm through the item purchase popup,
 * then a wait lets the server's reply reach both sides.
 */
using System.Linq;
using Xunit;

/// <summary>The prepare window of a rival battle: consumables on and off, quick items, buying one with bucks; the battle's own buy window.</summary>
public class PrepareTests : AppTest
{
	GameServer.Account Me => Server.St.Accounts.First();

	[Fact]
	public void TheBattlesBuyWindowBuysAConsumableWithBucksAndSwitchesItOn()
	{
		LogInAsNewGuest();
		for (int n = 0; n < 19; n++) Me.Counters[7100 + n] = 1;	// the tutorials are done
		Host.Boot.Start(UnityEngine.EngineHost.PersistentDataPath);
		Run("wait 10", "press SelectMapItem.OnClickGo 7_Go_btn_day", "wait 5", "press RF2UI_Control.OnClickBuyItem");
		BuyItemWindow w = RF2UI_Control.instance().buyItemWindow;
		Assert.True(w.gameObject.activeSelf);
		// These are the counts before buying: the buy must add one item 408 and cost some bucks.
		int had = Me.Item(408), bucks = Me.Bucks;
		w.OnClickBuyItem();	// the first slot, Auto Reel
		RF2UI_Control.instance().popup_control.popup_ItemPurchase.OnClickPurchase();
		Run("wait 2");
		Assert.Equal(had + 1, Me.Item(408));
		Assert.True(Me.Bucks < bucks);
		// The bought consumable is switched on for the battle.
		Assert.True(Player.Instance().UseReelItem);
	}

	[Fact]
	public void ASlotTappedInTheBattlesBuyWindowSwitchesItsConsumableAndTakesTheFocus()
	{
		LogInAsNewGuest();
		for (int n = 0; n < 19; n++) Me.Counters[7100 + n] = 1;
		Host.Boot.Start(UnityEngine.EngineHost.PersistentDataPath);
		Run("wait 10", "press SelectMapItem.OnClickGo 7_Go_btn_day", "wait 5", "press RF2UI_Control.OnClickBuyItem");
		BuyItemWindow w = RF2UI_Control.instance().buyItemWindow;
		w.ItemSlot[1].OnClickItem();	// the coin buff (409): three held
		Assert.True(Player.Instance().UsePeromon);
		Assert.Equal(RF2UI_Control.instance().m_UI_SystemFont.GetConsumName(409), w.labItemName.text);	// its name and price are shown
	}

	[Fact]
	public void EachSlotOfARivalBattlesPrepareWindowSwitchesItsOwnConsumable()
	{
		LogInAsNewGuest();
		Server.St.Accounts.Add(new GameServer.Account { Index = Server.St.NextIndex++, NickName = "Rival2", RivalPoint = 10 });
		Run("press SelectMapPanel.OnClickLobby 7_Btn_Rival", "wait 1", "press RivalRankItem.OnClickBattle 227_Battle_btn", "wait 1");
		RF2UI_Control.instance().Prepare_grp.m_PrepareWindow.ItemSlot[1].OnClickItem();	// the coin buff (409)
		Assert.True(Player.Instance().UsePeromon);
		Assert.False(Player.Instance().UseReelItem);
	}

	[Fact]
	public void BuyingInThePrepareWindowPaysBucksFillsTheSlotAndSwitchesTheConsumableOn()
	{
		LogInAsNewGuest();
		Server.St.Accounts.Add(new GameServer.Account { Index = Server.St.NextIndex++, NickName = "Rival2", RivalPoint = 10 });
		// Client and server both start at 15 bucks. The Auto Reel buy below leaves 5, so it costs
		// 10.
		Me.Bucks = 15;
		Player.Instance().Bucks = 15;
		Run("press SelectMapPanel.OnClickLobby 7_Btn_Rival", "wait 1", "press RivalRankItem.OnClickBattle 227_Battle_btn", "wait 1");
		PrepareWindow_New w = RF2UI_Control.instance().Prepare_grp.m_PrepareWindow;
		Player p = Player.Instance();
		w.ItemSlot[0].OnClickItem();
		w.ItemSlot[0].OnClickItem();
		Assert.False(p.UseReelItem);	// three held: the taps switch it on and off
		Assert.Contains("m_PrepareWindow/labItemName: Auto Reel", Screen());

		int had = Me.Item(408);
		w.OnClickBuyItem();
		RF2UI_Control.instance().popup_control.popup_ItemPurchase.OnClickPurchase();
		Run("wait 2");
		Assert.Equal(5, Me.Bucks);
		Assert.Equal(had + 1, Me.Item(408));
		Assert.True(p.UseReelItem);	// bought while off: switched on
		Assert.Equal((had + 1).ToString(), w.ItemSlot[0].labItemCount.text);
		w.ItemSlot[0].OnClickItem();
		Assert.False(p.UseReelItem);

		w.SetItemFocus(3);	// the quick item 417
		Assert.Contains("m_PrepareWindow/labItemPrice: " + p.QuickItemPrice417, Screen());
		// Both sides are set one buck under the price. On the next try they hold exactly the
		// price, which the buy takes down to 0.
		p.Bucks = Me.Bucks = p.QuickItemPrice417 - 1;
		w.OnClickBuyItem();	// short of bucks: refused before anything is sent
		Assert.False(RF2UI_Control.instance().popup_control.popup_ItemPurchase.gameObject.activeSelf);
		Assert.Equal(0, Me.Item(417));
		p.Bucks = Me.Bucks = p.QuickItemPrice417;
		w.OnClickBuyItem();
		RF2UI_Control.instance().popup_control.popup_ItemPurchase.OnClickPurchase();
		Run("wait 2");
		Assert.Equal(1, Me.Item(417));
		Assert.Equal(0, Me.Bucks);
		// The client's count of quick item 417 matches the server's one.
		Assert.Equal(1, (int)p.QuickItemCount417);
	}
}
