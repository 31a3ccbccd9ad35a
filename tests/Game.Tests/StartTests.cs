using Xunit;

public class StartTests : AppTest
{
	[Fact]
	public void AFirstStartReachesTheLobbyWithTheAccountOnTheTopBar()
	{
		string errors = LogInAsNewGuest();
		string screen = Screen();
		Assert.Contains("scene: SceneMapSelect_New", screen);
		Assert.Contains("PlayerInfo/lb_UserNickName: Angler1", screen);
		Assert.Contains("PlayerInfo/lb_Coin: 3000", screen);
		Assert.Contains("PlayerInfo/lb_Bucks: 30", screen);
		Assert.Contains("PlayerInfo/lb_ticketCount: 50/50", screen);
		Assert.Contains("PlayerInfo/lb_playerLv: Lv 1", screen);
	}

	[Fact]
	public void TheStartUpClipPlaysThenTheLogoSceneLeadsToTheTitle()
	{
		UnityEngine.SceneManagement.SceneManager.LoadScene("Splash");
		Run("wait 5");
		Assert.Contains("scene: Title_New", Screen());
	}
}
