/*
 * Tests the battle result after a catch and where the catch goes next: sold, released, counted for
 * a record or put in the aquarium. Items and cans on the line get their own results. LogInAsAngler
 * gives an account with 3000 coins, so payouts are checked as 3000 plus the amount. Each test
 * compares the server account with the client Player or the screen.
 */
using Xunit;

/// <summary>The battle result and the catch to the aquarium.</summary>
public class ResultTests : FishingTest
{
	[Fact]
	public void TheResultShowsTheFishAndSellingItRaisesCoins()
	{
		LogInAsAngler();
		CatchAFish();
		string screen = Screen();
		Assert.Contains("BattleResult_grp/FishName_Label: ", screen);
		Assert.Contains("BattleResult_grp/Weight_value: ", screen);
		// The sale price is read from the button label, and the server must add the same amount.
		int price = int.Parse(RF2UI_Control.instance().BattleResult_grp.Btn_Price_Label.text);
		Assert.True(price > 0);
		Run("press RF2UI_Control.OnClickBTN_BattleResult 2_CATCH_btn", "wait 3");
		Assert.Equal(3000 + price, Server.St.Accounts[0].Coins);
		Assert.Equal(3000 + price, (int)Player.Instance().Coins);
		Assert.Equal(eState.state_Idle, State());
	}

	[Fact]
	public void ReleasingKeepsTheCoinsAndTheNextCatchLevelsUpWhenTheExpIsDue()
	{
		LogInAsAngler();
		Server.St.Accounts[0].Exp = 95;	// 100 makes level 2
		CatchAFish();
		Assert.Equal(2, Server.St.Accounts[0].Level);
		// The client's Rank counts from 0, so 1 is level 2.
		Assert.Equal(1, Player.Instance().Rank);
		Assert.True(Player.Instance().IsLevelUp);
		Run("press RF2UI_Control.OnClickBTN_BattleResult 2_RELEASE_btn", "wait 3");
		Assert.Equal(eState.state_Idle, State());
		Assert.Equal(3000, Server.St.Accounts[0].Coins);
	}

	[Fact]
	public void ABeatenRecordShowsItsRingsAndTheServerPaysThem()
	{
		LogInAsAngler();
		var a = Server.St.Accounts[0];
		foreach (int id in Server.Data.MapFish(101)) { a.Best[id] = 0.01f; a.Caught[id] = 1; }	// the map's fish all caught before, tiny
		// Booting again makes the client load the edited bests before the catch.
		Host.Boot.Start(UnityEngine.EngineHost.PersistentDataPath);
		Run("wait 10");
		int rings = a.Token;
		CatchAFish();
		Run("wait 3");
		Assert.Contains("labNewRecordCount: +10", Screen());
		// Beating the tiny bests pays 10 rings into Token, which the client shows as GotchaPoint.
		Assert.Equal(rings + 10, a.Token);
		Assert.Equal(a.Token, (int)Player.Instance().GotchaPoint);
	}

	[Fact]
	public void AnItemOnTheLineShowsItsOwnResult()
	{
		LogInAsAngler();
		HookAFish();
		for (int i = 0; i < 80 && (State() != eState.state_Result || FishManager.Instance().fishId < 900); i++)	// fish on, releasing, till an item bites
			FishStep("2_RELEASE_btn");
		Assert.Contains("2_CatchItem_Mark/3_CatchItem_Label: " + GameData.Instance().fishData.Fishname, Screen());
	}

	[Fact]
	public void ACanOnTheLinePaysTheCoinsItsResultShows()
	{
		LogInAsAngler();
		HookAFish();
		// Reflection reaches the private gameSystems list and the lure's private ItemSelect to put
		// the can on the line. The held reel then ends the fight.
		foreach (object s in (System.Collections.ArrayList)typeof(StateManager).GetField("gameSystems", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(StateManager.Instance()))
			if (s is cSystemLure lure) typeof(cSystemLure).GetMethod("ItemSelect", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(lure, new object[] { 0 });	// the can (item kind 0) is on the line
		for (int i = 0; i < 30 && State() == eState.state_Battle; i++) Run("hold 2 1100 200", "wait 0.5");
		Run("wait 3");
		Assert.Contains("2_CleanSea_Sprite/4_Coin_Value: + 25", Screen());
		// The can's 25 coins take 3000 to 3025 on both sides.
		Assert.Equal(3025, Server.St.Accounts[0].Coins);
		Assert.Equal(3025, (int)Player.Instance().Coins);
	}

	[Fact]
	public void TheCatchGoesToTheAquariumToGrowForEnergyAsThePanelShows()
	{
		LogInAsAngler();
		CatchAFish();
		var a = Server.St.Accounts[0];
		int exp = a.TotalExp;
		Run("press RF2UI_Control.OnClickBTN_BattleResult 3_Aqua_btn");
		FishTankToAquaPanel panel = RF2UI_Control.instance().goGoToAqua.GetComponent<FishTankToAquaPanel>();
		string time = panel.labEnergy_GrowTime_Value.text, price = panel.labEnergy_MaxPrcie_Value.text;
		Run("press FishTankToAquaPanel.OnClickBtn 20_EnergyGrowBtn", "wait 3");
		GameServer.AquaSlot slot = Assert.Single(a.Aqua);
		Assert.Equal(FishManager.Instance().fishId, slot.FishId);
		Assert.Equal(1, slot.GrowType);
		Assert.Equal(a.Energy, (int)Player.Instance().Energy);
		Assert.Equal(eState.state_Idle, State());
		// The grow time is stored in milliseconds and shown in seconds: 150000 gives 150 s,
		// formatted as 02m 30s.
		long s = (slot.End - slot.Start) / 1000;
		Assert.Equal(time, string.Format("{0:D2}m {1:D2}s", s / 60, s % 60));
		Assert.Equal(price, slot.GrowPrice.ToString());
		Assert.Equal(exp, a.TotalExp);	// the catch's exp was paid once
	}
}
