using Xunit;

/// <summary>The guided tutorials: started by the screens, their help text from Data/Help/, ended on the server.</summary>
public class TutorialTests : FishingTest
{
	[Fact]
	public void TheFirstLobbyVisitLeadsAlongTheRoadToTheFirstBattleWhichStartsItsOwnTutorial()
	{
		LogInAsNewGuest();
		Run("press RF2UI_Control.OnClickBTN 2_xBtn_DailyBonus", "press SpecialPackageMgr.OnClickClose", "wait 1");
		Assert.Contains("goBGs0/labTalk0: Welcome, angler! Let's catch your first fish.", Screen());
		Run("press TutorialMgr.OnClickTalk", "press TutorialMgr.OnClickBtn 7_Btn_Road");
		Assert.Contains("goBGs0/labTalk0: This is the anglers' road: each point is a stage.", Screen());
		Run("wait 2", "press RoadPoint.OnSelect", "press TutorialMgr.OnClickTalk", "press TutorialMgr.OnClickBtn 15_Enter_btn", "wait 5");
		Assert.Equal(1, Server.St.Accounts[0].Counters[7100]);
		Assert.Equal(1, Server.St.Accounts[0].Counters[7101]);	// the battle's own talk, to swipe up, ends with the swipe sign
		string screen = Screen();
		Assert.Contains("scene: Scene_Map_101", screen);
		Assert.Equal("Swipe up to cast, then reel the fish in.", TutorialMgr.Instance().labTalk0.text);
		Assert.DoesNotContain("labTalk", screen);	// and leaves the screen with its tutorial
		Assert.False(TutorialMgr.Instance().IsPlayingTutorial());
	}

	[Fact]
	public void TheStoreTutorialTalksOnceAndItsEndIsKeptByTheServer()
	{
		LogInAsNewGuest();
		Run("press RF2UI_Control.OnClickBTN 160_Shop_btn");
		Assert.Contains("goBGs0/labTalk0: Buy bucks, coins, energy and gear here.", Screen());
		Run("press TutorialMgr.OnClickTalk");
		Assert.False(TutorialMgr.Instance().IsPlayingTutorial());
		Assert.Equal(1, Server.St.Accounts[0].Counters[7114]);
		// A later start reads the ended tutorials from the server: the store opens without it, the first-visit one is still due.
		Host.Boot.Start(UnityEngine.EngineHost.PersistentDataPath);
		Run("wait 10", "press RF2UI_Control.OnClickBTN 160_Shop_btn");
		Assert.False(TutorialMgr.Instance().IsPlayingTutorial());
		Assert.False(TutorialMgr.Instance().isEndTutorial(0));
	}

	[Fact]
	public void TheCrazyGuardPausesTheFightForItsTutorialThenASwipeUpBlocksTheRush()
	{
		LogInAsAngler(6);	// the crazy guard comes from quest 6 on
		TutorialMgr.Instance().SetEndFlag(7, false);
		Server.St.Accounts[0].Counters.Remove(7107);
		HookAFish();
		for (int i = 0; i < 60 && !TutorialMgr.Instance().IsPlayingTutorial(7); i++) Run(i % 4 == 0 ? "hold 0.3 1100 200" : "wait 0.3");	// reeled gently until it rushes
		Assert.Equal(eState.state_HelpPause, State());
		Assert.Contains("goBGs6/labTalk23: The fish is going crazy!", Screen());
		Run("wait 1", "press TutorialMgr.OnClickTalk", "wait 1", "press TutorialMgr.OnClickTalk");
		Assert.Equal(1, Server.St.Accounts[0].Counters[7107]);
		Assert.Equal(eState.state_Battle, State());
		Run("swipe 1100 100 1100 600", "frames 3");
		Assert.Equal(1, RF2UI_Control.instance().TensionGague_grp.crazyIndicator.GetState());	// blocked
	}
}
