using Xunit;

/// <summary>The quests (J18): the star mission gauge over the finished main quests and its reward.</summary>
public class QuestTests : AppTest
{
	[Fact]
	public void FiveFinishedQuestsFillTheStarGaugeAndItsRewardPaysTokensOnce()
	{
		LogInAsNewGuest();
		for (int q = 1001; q <= 1005; q++) Server.St.Accounts[0].QuestDone.Add(q);
		Host.Boot.Start(UnityEngine.EngineHost.PersistentDataPath);
		Run("wait 10");
		Assert.Contains("mainQuest_Mamanger/labStarCount: 5 / 5", Screen());
		Assert.Equal(1005, RF2UI_Control.instance().mainQuest_Mamanger.lastQuestID);
		Run("press MainQuestMgr.OnClickStarMission 5_Done_Btn");
		Assert.Equal(10, Server.St.Accounts[0].Token);
		Assert.Equal(10, (int)Player.Instance().GotchaPoint);
		Assert.Contains("mainQuest_Mamanger/labStarCount: 5 / 10", Screen());
		Assert.False(RF2UI_Control.instance().mainQuest_Mamanger.goDoneBtn.activeSelf);
	}
}
