/*
 * Tests the Player singleton's energy regain and the item flags kept aside around a rival battle.
 */
using UnityEngine;
using Xunit;

public class PlayerTests : GameTest
{
	[Fact]
	public void EnergyComesBackOnePointPerChargeTimeUpToTheMax()
	{
		Player player = Player.Instance();
		player.MaxEnergy = 50;
		player.Energy = 47;
		player.CheckEnergy = true;
		long gap = GotchaUI.TimeGap;
		// TimeGap moves the clock forward, and the finally puts it back for later tests.
		try
		{
			EngineHost.RunFrame();
			Assert.Equal(47, (int)player.Energy);
			// Two charge times plus 1000 give two points, 47 to 49. Ten more would pass 50, so the
			// energy stops at the max.
			GotchaUI.TimeGap += 2 * Player.ENERGY_CHARGE_TIME + 1000;
			EngineHost.RunFrame();
			Assert.Equal(49, (int)player.Energy);
			GotchaUI.TimeGap += 10 * Player.ENERGY_CHARGE_TIME;
			EngineHost.RunFrame();
			Assert.Equal(50, (int)player.Energy);
		}
		finally { GotchaUI.TimeGap = gap; }
	}

	[Fact]
	public void ItemFlagsPutAsideForARivalBattleComeBackAfter()
	{
		Player player = Player.Instance();
		player.UsePeromon = true;
		player.SaveUseItem();
		player.SaveUseItem();	// the prepare window may open twice before the battle
		Assert.False(player.UsePeromon);
		player.RestoreUseItem();
		Assert.True(player.UsePeromon);
	}
}
