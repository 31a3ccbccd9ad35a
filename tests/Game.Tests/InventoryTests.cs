using System.Linq;
using UnityEngine;
using Xunit;

public class InventoryTests : GameTest
{
	[Fact]
	public void LoadsGearFromTheDataFilesAndEquipsById()
	{
		var ui = new GameObject("RF2UI_Control").AddComponent<RF2UI_Control>();
		var inv = new Inventory();
		inv.InitInventory();
		Assert.True(inv.GetRodListCount() > 0);
		// Index 1 is used, so the data must hold at least two rods for this to find an id.
		int rodId = inv.GetRodDataFromIndex(1).id;
		inv.AddRodByID(rodId, 7, 1);
		inv.EquipRodByID(rodId);
		Assert.Equal(rodId, inv.GetEquipRodData().id);
	}
}

/// <summary>The inventory from the start, against the server stand-in.</summary>
public class InventoryScrollTests : AppTest
{
	[Fact]
	public void AnotherRodPickedByDraggingTheCarouselIsEquipped()
	{
		LogInAsNewGuest();
		GameServer.Account me = Server.St.Accounts[0];
		// Gear added on the server after login only reaches the client through the restart that
		// follows.
		me.Gear.Add(new GameServer.Gear { Index = Server.St.NextItem++, Kind = 0, Id = 101, Dur = 120 });
		Host.Boot.Start(EngineHost.PersistentDataPath);
		// The -372 drag turns the rod carousel before the equip press; the equipped index should
		// then be the added rod's.
		Run("wait 15", "press RF2UI_Control.OnClickBTN 160_Inven_btn", "wait 2", "drag Panel_Scroll_View0 -372", "press ShopInven.OnclickEquipRod", "wait 1");
		Assert.Equal(me.Gear.Last().Index, me.Equip[0]);
		Assert.Contains("goDisplay0/labRodName: Beginner Rod", Screen());
	}

	[Fact]
	public void TheInventoryOpensOnTheDetailsOfTheEquippedPieces()
	{
		LogInAsNewGuest();
		GameServer.Account me = Server.St.Accounts[0];
		// The assignment inside the initializer both equips the piece and gives it its item index.
		me.Gear.Add(new GameServer.Gear { Index = me.Equip[0] = Server.St.NextItem++, Kind = 0, Id = 101, Dur = 120 });
		me.Gear.Add(new GameServer.Gear { Index = me.Equip[2] = Server.St.NextItem++, Kind = 2, Id = 301, Count = 20 });
		// Restarted so the login loads the two equipped pieces.
		Host.Boot.Start(EngineHost.PersistentDataPath);
		string screen = Run("wait 15", "press RF2UI_Control.OnClickBTN 160_Inven_btn", "wait 2", "screen");
		Assert.Contains("goDisplay0/labRodName: Beginner Rod", screen);
		Assert.Contains("goDisplay0/labItemIndex: 2/10", screen);
		Assert.Contains("goDisplay2/labLureName: Spoon", Run("press ShopInven.OnClickSideTab 185_2_Lure_deActive", "wait 2", "screen"));
	}
}
