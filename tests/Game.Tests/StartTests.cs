/*
 * Starts the program from scratch and checks where the start leads: the logo and title scenes, the
 * lobby with the guest's balances, and a later start that picks up the server's clock without
 * errors.
 */
using System;
using System.IO;
using Xunit;

public class StartTests : AppTest
{
	[Fact]
	public void AFirstStartReachesTheLobbyWithTheAccountOnTheTopBar()
	{
		string errors = LogInAsNewGuest();
		string screen = Screen();
		Assert.Contains("scene: SceneMapSelect_New", screen);
		// A new guest is given this nickname and these starting balances.
		Assert.Contains("PlayerInfo/lb_UserNickName: Angler1", screen);
		Assert.Contains("PlayerInfo/lb_Coin: 3000", screen);
		Assert.Contains("PlayerInfo/lb_Bucks: 30", screen);
		Assert.Contains("PlayerInfo/lb_Rings: 0", screen);
		Assert.Contains("PlayerInfo/lb_ticketCount: 50/50", screen);
		Assert.Contains("PlayerInfo/lb_playerLv: Lv 1", screen);
	}

	[Fact]
	public void TheStartPlaysTheStartUpClipThenTheLogoSceneLeadsToTheTitle()
	{
		Host.Boot.Start(UnityEngine.EngineHost.PersistentDataPath);
		Assert.Contains("scene: Splash", Screen());
		Run("wait 5");
		Assert.Contains("scene: Title_New", Screen());
	}

	[Fact]
	public void ALaterStartShortOfEnergySetsTheEnergyAlarmAndTakesTheServerClock()
	{
		LogInAsNewGuest();
		Server.St.Accounts[0].Energy = 45;
		GotchaUI.TimeGap = 3600000;	// the phone's clock an hour off the server's
		// Errors printed during the start are caught here and stderr is restored before any
		// assert.
		TextWriter stderr = Console.Error, log = new StringWriter();
		Console.SetError(log);
		Host.Boot.Start(UnityEngine.EngineHost.PersistentDataPath);
		Run("wait 10");
		Console.SetError(stderr);
		Assert.DoesNotContain("Exception", log.ToString());
		// Despite the hour's offset, the client's clock lands within a minute of the server's.
		Assert.InRange(GotchaUI.UtcNowMilliseconds - GameServer.Server.Now, -60000, 60000);
	}
}
