using Xunit;

/// <summary>The quests (J18): the star mission gauge over the main quests' clears and its reward, a stage's next star, a quest's fish.</summary>
public class QuestTests : FishingTest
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

	[Fact]
	public void AClearedStageIsPlayedAgainForItsNextStar()
	{
		LogInAsAngler(5);
		RF2UI_Control.instance().popup_control.stageInfoPopup.ShowQuest(5, false);
		Assert.Contains("stageInfoPopup/labTarget: Catch 1 fish", Screen());	// any sardine, as the client checks
		Run("press StageInfoPopup.OnClickBTN 15_Enter_btn", "wait 5");
		QuestResult result = RF2UI_Control.instance().popup_control.stageInfoPopup.questResult;
		for (int star = 1; star <= 3; star++)
		{
			if (star > 1) Run("press StageInfoPopup.OnClickResult 21_NextStar_btn", "wait 1", "press StageInfoPopup.OnClickBTN 15_Close_btn");	// the same stage again, counting from 0
			RF2UI_Control.instance().mainQuest_Mamanger.CheckQuest(101, 2, 0);	// a sardine caught
			Run("frames 10", "swipe 640 100 640 600");	// the next cast snaps; back at rest the quest is sent
			for (int i = 0; i < 100 && State() != eState.state_Idle; i++) Run("wait 1");
			Assert.True(result.goStars[star - 1].activeSelf);
		}
		Assert.True(result.labGetAllTxt.gameObject.activeSelf);
		Assert.Contains("mainQuest_Mamanger/labStarCount: 8 / 5", Screen());
	}

	[Fact]
	public void AStagesQuestFishBitesAtItsQuestsChance()
	{
		LogInAsAngler(3);
		// Quest 4 asks for the first map's rare fish (501): it bites at the quest's chance (stat), not the map's 5 %.
		RF2UI_Control.instance().popup_control.stageInfoPopup.ShowQuest(3, false);
		Run("press StageInfoPopup.OnClickBTN 15_Enter_btn", "wait 5");
		bool bit = false;
		for (int i = 0; i < 4 && !bit; i++)
		{
			Run("swipe 640 100 640 600");
			for (int k = 0; k < 100 && State() != eState.state_Battle; k++) Run("wait 0.5");
			bit = FishManager.Instance().fishId == 501;
			for (int k = 0; k < 100 && State() != eState.state_Idle; k++) Run("wait 1");
		}
		Assert.True(bit);
	}
}
