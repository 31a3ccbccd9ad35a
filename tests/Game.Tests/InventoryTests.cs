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
		int rodId = inv.GetRodDataFromIndex(1).id;
		inv.AddRodByID(rodId, 7, 1);
		inv.EquipRodByID(rodId);
		Assert.Equal(rodId, inv.GetEquipRodData().id);
	}
}
