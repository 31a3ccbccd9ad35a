using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The daily album, quest progress and its popups, a daily mission claim and the attendance, run from the start.</summary>
public class DailyTests : FishingTest
{
	GameServer.Account Account { get { return Server.St.Accounts[0]; } }

	/// <summary>A guest whose first 25 main quests are done (the daily album opens from quest 25), started again.</summary>
	void LogInPastQuest25()
	{
		Random.InitState(1);
		LogInAsNewGuest();
		for (int q = 1001; q <= 1025; q++) Account.QuestDone.Add(q);
		Host.Boot.Start(EngineHost.PersistentDataPath);
		Run("wait 10");
	}

	void ReopenAlbum() { Run("press DailyAlbum.OnClickButton 2_xBtn_popup", "press RF2UI_Control.OnClickBTN 164_DailyAlbum_btn"); }

	[Fact]
	public void DailyAlbumOpensRenewsForBucksPaysWhenCompleteAndGoesToAMapOfItsFish()
	{
		LogInPastQuest25();
		Run("press RF2UI_Control.OnClickBTN 164_DailyAlbum_btn");
		string screen = Screen();
		Assert.Equal(3, Regex(screen, "DailyAlbum_Item\\(Clone\\)/labFishName: "));
		Assert.Contains("DailyAlbumPanel/labMissionCount: (0/3)", screen);
		int[] first = (int[])Account.DailyFish.Clone();
		// The hour has just begun: the renew costs 5 bucks and draws three new fish.
		Run("press DailyAlbum.OnClickButton 10_BucksRenew_btn");
		Assert.Contains("Renew the daily album for 5 bucks?", Screen());
		Run("press RF2UI_Popup_Control.OnClickBTN 2_positive_btn");
		Assert.Equal(25, Account.Bucks);
		Assert.Equal(25, (int)Player.Instance().Bucks);
		Assert.NotEqual(first, Account.DailyFish);
		// The three are caught: the claim pays for the lowest grade caught (10 coins for grade 0) and draws again.
		for (int i = 0; i < 3; i++) Account.Counters[6100 + i] = 1;
		ReopenAlbum();
		Assert.Contains("DailyAlbumPanel/labMissionCount: (3/3)", Screen());
		Run("press DailyAlbum.OnClickButton 14_btn_complete");
		Assert.Equal(3010, Account.Coins);
		Assert.Equal(2, Account.DailyLeft);
		Run("press RF2UI_Popup_Control.OnClickReward_030 620_positive_btn", "wait 2");
		screen = Screen();
		Assert.Contains("DailyAlbumPanel/labMissionCount: (0/3)", screen);
		Assert.Contains("PlayerInfo/lb_Coin: 3010", screen);
		// Go: the mackerel lives on maps 101 and 102, both open; the higher one is chosen and fished.
		Account.DailyFish = new[] { 1, 2, 3 };
		ReopenAlbum();
		Object.FindObjectsOfType<DailyAlbumItem>().First(d => d.labFishName.text == "Mackerel").OnClickGo();
		Run("wait 5");
		Assert.Contains("scene: Scene_Map_102", Screen());
	}

	[Fact]
	public void ADailyFishCaughtOpensTheDailyAlbumBackAtRest()
	{
		LogInAsAngler(25);
		Account.DailyFish = new[] { 1, 2, 3 };	// the first map's three fish
		Host.Boot.Start(EngineHost.PersistentDataPath);
		Run("wait 10");
		CatchAFish();
		Run("press RF2UI_Control.OnClickBTN_BattleResult 2_RELEASE_btn", "wait 3");
		Assert.Equal(eState.state_Idle, State());
		string screen = Screen();
		Assert.Equal(3, Regex(screen, "DailyAlbum_Item\\(Clone\\)/labFishName: "));
		Assert.Contains("DailyAlbumPanel/labMissionCount: (1/3)", screen);
	}

	static int Regex(string s, string pattern) { return System.Text.RegularExpressions.Regex.Matches(s, pattern).Count; }

	[Fact]
	public void DailyAlbumIsLockedBeforeQuest25AndItsRenewIsFreeOnlyInTheLastFiftyMinutes()
	{
		LogInAsNewGuest();
		Run("press RF2UI_Control.OnClickBTN 164_DailyAlbum_btn");
		Assert.Contains("'도시어부의 길' 25이상", Screen());
		Assert.All(Account.DailyFish, f => Assert.Equal(0, f));
		Run("press RF2UI_Popup_Control.OnClickBTN 2_positive_btn");

		LogInPastQuest25();
		Run("press RF2UI_Control.OnClickBTN 164_DailyAlbum_btn");
		int[] first = (int[])Account.DailyFish.Clone();
		Player.Instance().Bucks = 5;
		Run("press DailyAlbum.OnClickButton 10_BucksRenew_btn");
		Assert.Contains("Not enough bucks", Screen());
		Run("press RF2UI_Popup_Control.OnClickBTN 2_negative_btn");
		Assert.Equal(first, Account.DailyFish);
		// Ten minutes left: the free renew is offered and costs nothing.
		Account.DailyReset = GameServer.Server.Now + 600000;
		ReopenAlbum();
		Assert.True(DailyAlbum.Instance.btnFreeRenew.activeSelf);
		Assert.False(DailyAlbum.Instance.btnBucksRenew.activeSelf);
		Run("press DailyAlbum.OnClickButton 10_FreeRenew_btn");
		Assert.Equal(30, Account.Bucks);
		Assert.NotEqual(first, Account.DailyFish);
		Assert.Contains("DailyAlbumPanel/labTimer: 59:", Screen());
	}

	[Fact]
	public void AQuestFishCaughtCountsAndTheNextIdleFinishesTheQuestWithItsResultPopup()
	{
		LogInAsAngler(5);
		// Quest 6 (a road point opens it): catch one sardine on the first map; the reward is 5 bucks.
		RF2UI_Control.instance().popup_control.stageInfoPopup.ShowQuest(5, false);
		Assert.Contains("stageInfoPopup/labFishName: Sardine", Screen());
		Run("press StageInfoPopup.OnClickBTN 15_Enter_btn", "wait 5");
		RF2UI_Control.instance().mainQuest_Mamanger.CheckQuest(101, 2, 0);	// a sardine caught, as the battle result reports it
		Run("frames 10");
		Assert.Equal(1, Account.QuestCount[1006]);
		// The next cast ends (the line left slack snaps); back at rest the finished quest is sent and its result shown.
		int bucks = Account.Bucks;
		Run("swipe 640 100 640 600");
		for (int i = 0; i < 100 && State() != eState.state_Idle; i++) Run("wait 1");
		Assert.Contains(1006, Account.QuestDone);
		Assert.Equal(bucks + 5, Account.Bucks);
		string screen = Screen();
		Assert.Contains("questResult/labQuestNumber: 6", screen);
		Assert.Contains("questResult/labRewardCount: X 5", screen);
		Assert.Contains("questResult/labNextStageNumOne: 7", screen);	// a stage cleared once: the next stage is all it offers
	}

	[Fact]
	public void ATournamentShowsItsTargetFishAndCountsForTheDailyMission()
	{
		LogInAsNewGuest();
		Run("press SelectMapPanel.OnClickLobby 7_Btn_Contest_Open", "wait 5");
		string screen = Screen();
		Assert.Contains("questPopup/labTournamentTitle: Normal tournament", screen);
		string target = GlobalData.Instance().GetFishLoadPathFromID(RF2UI_Control.instance().mTournamentDataMgr.CurrentTournament.tFish).Fishname;
		Assert.Contains("questPopup/labTargetFishName: " + target, screen);	// the day's fish the server served
		Run("press QuestPopup.OnClickOK");
		Assert.DoesNotContain("questPopup/", Screen());
		screen = Run("press RF2UI_Control.OnClickBTN 164_Mission_btn", "screen");
		Assert.Contains("missionItem4/Label_Mission: Enter the tournament 3 times", screen);
		Assert.Contains("missionItem4/label_progress_value: (1/3)", screen);
	}

	[Fact]
	public void ADailyMissionDoneIsClaimedOnceForTheRewardItShows()
	{
		LogInAsNewGuest();
		RF2UI_Control.instance().mDailyMissionEvent.CheckDailyMission(0);	// as the battle result reports a rare fish
		Run("frames 10", "press RF2UI_Control.OnClickBTN 164_Mission_btn");
		Assert.Contains("missionItem0/label_progress_value: (1/1)", Screen());
		Run("press DailyMissionEvent.OnClickDailyMission 14_btn_complete_0");
		Assert.Equal(3100, Account.Coins);
		Assert.Contains("Reward_Value: 100", Screen());
		Run("press RF2UI_Popup_Control.OnClickReward_030 620_positive_btn", "wait 2");
		Assert.Equal(3100, (int)Player.Instance().Coins);
		Assert.Contains("missionItem7/label_progress_value: (1/7)", Screen());
		Run("press DailyMissionEvent.OnClickDailyMission 14_btn_complete_1", "press DailyMissionEvent.OnClickDailyMission 14_btn_complete_0");
		Assert.Equal(3100, Account.Coins);
	}

	[Fact]
	public void AGiftSentCountsForItsDailyMissionWhoseBucksReachTheTopBar()
	{
		LogInAsNewGuest();
		GameServer.Account ann = OtherPlayer("Ann");
		Account.Friends.Add(ann.Index);
		ann.Friends.Add(Account.Index);
		Run("press FriendEvent.OnClick_BTN_Panel 197_friend_btn", "wait 1");
		Object.FindObjectsOfType<FriendID>().Last(f => f.nickName.text == "Ann").OnBtn(new GameObject("SendPresentBtn"));
		Host.Boot.Start(EngineHost.PersistentDataPath);	// the server counted it; the game reads the missions (6012) at the login
		Run("wait 10", "press RF2UI_Control.OnClickBTN 164_Mission_btn");
		Assert.Contains("missionItem6/label_progress_value: (1/1)", Screen());
		Run("press DailyMissionEvent.OnClickDailyMission 14_btn_complete_6");	// 1 buck
		Assert.Equal(31, Account.Bucks);
		Run("press RF2UI_Popup_Control.OnClickReward_030 620_positive_btn", "wait 2");
		Assert.Contains("PlayerInfo/lb_Bucks: 31", Screen());
	}

	[Fact]
	public void TheDaysFirstStartStampsTheAttendanceAndItsCloseButtonShowsAfterTheOpening()
	{
		LogInAsNewGuest();
		DailyBonusEvent bonus = RF2UI_Control.instance().mDailyBonusEvent;
		Assert.Contains("lowerMessage: The reward for day 1 was sent to your inbox.", Screen());
		Assert.True(bonus.attendItem[0].goCheck.activeSelf);
		Assert.True(bonus.btnMessage.gameObject.activeSelf);
		Assert.Single(Account.Mails);
		Run("press RF2UI_Control.OnClickBTN 2_xBtn_DailyBonus");
		Assert.DoesNotContain("DailyBonus_Panel", Screen());
		// A second start the same day shows no attendance.
		Host.Boot.Start(EngineHost.PersistentDataPath);
		Run("wait 10");
		Assert.DoesNotContain("DailyBonus_Panel", Screen());
	}
}
