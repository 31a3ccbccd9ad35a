/*
 * Drives the game's network client against the test server and checks both sides after each reply.
 * The constructor logs in a new guest, who is reached as the server's first account and as the
 * client Player. Each test sends a request and runs two frames so the reply is handled. It then
 * compares client fields, server state and the general popup's text.
 */
using System;
using Xunit;

/// <summary>The game's network client against the server stand-in, one protocol family at a time.</summary>
public class NetworkTests : AppTest
{
	RF2Facebook_Json Net { get { return RF2UI_Control.instance().facebook_json; } }
	Player Player { get { return Player.Instance(); } }
	GameServer.Account Account { get { return Server.St.Accounts[0]; } }
	string PopupText { get { return RF2UI_Control.instance().popup_control.Popup_General_Panel.text_Label.text; } }

	public NetworkTests() { LogInAsNewGuest(); }

	[Fact]
	public void ACatchAddsItsExpAndCoinsAndRecordsTheFish()
	{
		int fish = Server.Data.MapFish(101)[0];
		// The catch is logged against this map index, so the object is set up before
		// InitBattleLog.
		new UnityEngine.GameObject("GameData").AddComponent<GameData>().mapIndex = 101;	// the battle scene's
		Net.InitBattleLog();
		Net.Game_Fish_Catch(50, 0, 0, fish, 1.5f, 150, 0, 0, 0, 1, 0);
		Run("frames 2");

		Assert.Equal(1, Player.Rank);	// level 2: level 1 takes 100 exp
		Assert.Equal(50f, Player.CurExp);
		// The guest starts with 3000 coins, so the catch's 50 shows as 3050.
		Assert.Equal(3050, (int)Player.Coins);
		Assert.Equal(1, Account.Caught[fish]);
		Assert.Equal(1.5f, Account.Best[fish]);
	}

	[Fact]
	public void ACoinPurchaseLowersTheCoinsAndIsRefusedWhenShort()
	{
		// From 3000 coins the 2000-coin rod leaves 1000, which is too few for rod 103 below.
		Net.Equip_Buy_Coin_Enegry_Item(3, 102, 1);	// rod 102, 2000 coins
		Run("frames 2");
		Assert.Equal(1000, (int)Player.Coins);
		Assert.Equal(1000, Account.Coins);
		Assert.True(Player.Inventory.IsExistRod(102));

		Net.Equip_Buy_Coin_Enegry_Item(3, 103, 1);
		Run("frames 2");
		Assert.Equal("Not enough coins. Go to the shop?", PopupText);
		Assert.Equal(1000, Account.Coins);
		Assert.Null(Account.GearOf(0, 103));
	}

	[Fact]
	public void ARivalBattleIsRefusedWithTheServersReason()
	{
		RivalManager rival = RF2UI_Control.instance().rival_Manager;
		rival.battle_requestUserIndex = 99;
		rival.StartRivalBattle();
		Run("frames 2");
		Assert.Equal("This rival cannot be challenged now.", PopupText);	// no other player

		// With the rival now present, the empty energy is the reason left to refuse.
		Server.St.Accounts.Add(new GameServer.Account { Index = 99, Key = "rival", NickName = "Rival" });
		Account.Energy = 0;
		rival.StartRivalBattle();
		Run("frames 2");
		Assert.Equal("Not enough energy. Recharge it?", PopupText);
		Assert.Empty(Account.Battles);
	}

	[Fact]
	public void ALostConnectionShowsTheNetworkErrorAndAnswersNoCallback()
	{
		bool answered = false;
		// The finally restarts the server on GAME_SERVER_URL's port even if the run throws, so
		// later tests find it up.
		Server.Stop();
		try
		{
			Net.SetJsonData(2003, false, w => answered = true);
			Run("frames 2");
		}
		finally { Server.Start(new Uri(Environment.GetEnvironmentVariable("GAME_SERVER_URL")).Port, null); }
		Assert.False(answered);
		Assert.Equal("The server connection is unstable. Please try again later.", PopupText);
	}
}
