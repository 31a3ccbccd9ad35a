/*
 * Exercises the lobby map screen through the FishingTest helpers, checking client objects and the
 * server account together. Tests that change server data after login restart the client so the
 * change is loaded. The spot album test instead relies on the popup reading the data again each
 * time it is opened.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>The lobby: the quest road and its stages; a map's spot album; the new-fish popup and the battle's back button.</summary>
public class LobbyTests : FishingTest
{
	[Fact]
	public void TheRoadOpensTheCurrentStageOnlyAndItsDoneButtonFinishesTheQuestOnTheRoad()
	{
		LogInAsAngler(5);
		Server.St.Accounts[0].QuestCount[1006] = 1;	// stage 6's goal (one rare fish) is reached
		// Restarted so the changed quest count is loaded at login.
		Host.Boot.Start(EngineHost.PersistentDataPath);
		Run("wait 10", "press SelectMapPanel.OnClickLobby 7_Btn_Road", "wait 2");
		RoadPoint[] road = SelectMapPanel.Instance().mRoadPoint;
		// road[5] is stage 6, as the popup's label shows below; the red dot marks the stage whose
		// goal is met.
		Assert.True(road[5].goRedDot.activeSelf);
		// Selecting the next stage, not yet current, opens no popup.
		road[6].OnSelect();
		Assert.False(RF2UI_Control.instance().popup_control.stageInfoPopup.gameObject.activeSelf);
		road[5].OnSelect();
		Assert.Contains("stageInfoPopup/labStageNum: 6", Screen());
		int bucks = Server.St.Accounts[0].Bucks;
		Run("press StageInfoPopup.OnClickBTN 15_Done_btn", "wait 2");
		Assert.Contains(1006, Server.St.Accounts[0].QuestDone);
		// Finishing the quest pays 5 bucks on the server.
		Assert.Equal(bucks + 5, Server.St.Accounts[0].Bucks);
		Assert.Contains("questResult/labQuestNumber: 6", Screen());
		Assert.True(road[5].goStatus[4].activeSelf);	// the road shows the stage finished (a stage cleared once)
	}

	[Fact]
	public void TheFirstFishOfAKindShowsTheNewFishPopupUntilClosed()
	{
		LogInAsAngler();
		CatchAFish();
		Run("wait 3");
		Assert.Contains("GoNewFishPopup/labNewFishCount: +1", Screen());
		Run("press NewFishPopup.OnClickClose");
		Assert.DoesNotContain("GoNewFishPopup/", Screen());
	}

	[Fact]
	public void TheBattlesBackButtonLeavesForTheLobbyWithoutSpendingEnergy()
	{
		LogInAsAngler();
		// Backing out from the battle scene returns to the map select with energy still at 50.
		Run("press SelectMapItem.OnClickGo 7_Go_btn_day", "wait 5", "press RF2UI_Control.OnClickBTN 164_Back_btn", "wait 5");
		Assert.StartsWith("scene: SceneMapSelect_New (loaded: SceneMapSelect_New)", Screen());
		Assert.Equal(GameMain.SceneNum.MapSelect, GameMain.Instance().CurrentScene);
		Assert.Equal(50, Server.St.Accounts[0].Energy);
	}

	[Fact]
	public void TheSpotAlbumShowsTheMapsCatchAndPaysItsQuestOnceTheGoalIsReached()
	{
		LogInAsAngler();
		var a = Server.St.Accounts[0];
		// Two of the map's four fish, so the done button's collider stays off.
		a.SpotFish[101] = new HashSet<int> { 1, 2 };
		Run("press SelectMapPanel.OnclickMapInfo", "wait 2");
		Assert.Contains("MapFishInfo(Clone)/labFishCount: 2 / 4", Screen());
		Assert.False(Object.FindObjectOfType<MapFishInfo>().GoDoneButton.GetComponent<Collider>().enabled);
		// Added while the album is open; it only counts once the album is closed and opened again.
		a.SpotFish[101].Add(3);
		Input.PressKey(KeyCode.Escape);	// the back key closes it
		Run("frames 2");
		Assert.Null(Object.FindObjectOfType<MapFishInfo>());
		Run("press SelectMapPanel.OnclickMapInfo", "wait 2", "press MapFishInfo.OnClickDone", "wait 2");
		// Server and client both read 33, which matches the reward popup's 3; the client's Player
		// copy follows the reply.
		Assert.Equal(33, a.Bucks);
		Assert.Equal(33, (int)Player.Instance().Bucks);
		string screen = Screen();
		Assert.Contains("Popup_Reward/Win_ani/Reward_Value: 3", screen);
		Assert.Contains("MapFishInfo(Clone)/labMission: Catch every fish here (3 / 4)", screen);
	}
}
