using Xunit;

/// <summary>The quests: the star mission gauge over the main quests' clears and its reward, a star stage's next star and a bucks stage's one clear, a quest's fish.</summary>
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

	/// <summary>Clears a stage once: enters it from its popup (again from the last result's next star), counts the quest's
	/// catches, and waits at rest for the clear to be sent; returns the result shown.</summary>
	QuestResult ClearStage(int stage, int fishId, int grade, int catches)
	{
		StageInfoPopup popup = RF2UI_Control.instance().popup_control.stageInfoPopup;
		if (popup.questResult.gameObject.activeSelf) Run("press StageInfoPopup.OnClickResult 21_NextStar_btn", "wait 1", "press StageInfoPopup.OnClickBTN 15_Close_btn");	// the same stage again, counting from 0
		else
		{
			popup.ShowQuest(stage, false);
			Run("press StageInfoPopup.OnClickBTN 15_Enter_btn", "wait 5");
		}
		for (int n = 0; n < catches; n++)
		{
			RF2UI_Control.instance().mainQuest_Mamanger.CheckQuest(101, fishId, grade);
			Run("frames 10");
		}
		Run("swipe 640 100 640 600");	// the next cast snaps; back at rest the quest is sent
		for (int i = 0; i < 100 && State() != eState.state_Idle; i++) Run("wait 1");
		return popup.questResult;
	}

	[Fact]
	public void AStarStageIsPlayedAgainForItsNextStarUntilItsThird()
	{
		LogInAsAngler();
		StageInfoPopup popup = RF2UI_Control.instance().popup_control.stageInfoPopup;
		popup.ShowQuest(0, false);
		Assert.Contains("stageInfoPopup/labTarget: Catch 3 fish", Screen());	// any mackerel, as the client checks
		Assert.True(popup.goStarGrp.activeSelf);
		Assert.DoesNotContain(popup.goStar, s => s.activeSelf);	// no star before the first clear
		for (int star = 1; star <= 3; star++) Assert.True(ClearStage(0, 1, 0, 3).goStars[star - 1].activeSelf);
		Assert.True(popup.questResult.labGetAllTxt.gameObject.activeSelf);
		Assert.Contains("mainQuest_Mamanger/labStarCount: 3 / 5", Screen());
		Run("press StageInfoPopup.OnClickBTN 15_Close_btn");
		popup.ShowQuest(0, false);
		Assert.True(popup.goBtnCompleted.activeSelf);
	}

	[Fact]
	public void AStageThatPaysBucksIsClearedOnce()
	{
		LogInAsAngler(5);
		StageInfoPopup popup = RF2UI_Control.instance().popup_control.stageInfoPopup;
		popup.ShowQuest(5, false);
		Assert.False(popup.goStarGrp.activeSelf);
		Assert.True(ClearStage(5, 2, 0, 1).goStars[4].activeSelf);	// a sardine: its one clear
		Assert.True(popup.questResult.labGetAllTxt.gameObject.activeSelf);
		Run("press StageInfoPopup.OnClickBTN 15_Close_btn");
		popup.ShowQuest(5, false);
		Assert.True(popup.goBtnCompleted.activeSelf);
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
