using Xunit;

/// <summary>A player who has seen the tutorials goes fishing on the first map (the lobby, the battle, the result).</summary>
public abstract class FishingTest : AppTest
{
	/// <summary>A new guest whose tutorials (and the first main quests, if asked) are done on the server,
	/// started again so the game reads them.</summary>
	protected void LogInAsAngler(int questsDone = 0)
	{
		LogInAsNewGuest();
		for (int n = 0; n < 19; n++) Server.St.Accounts[0].Counters[7100 + n] = 1;
		for (int q = 0; q < questsDone; q++) Server.St.Accounts[0].QuestDone.Add(1001 + q);
		Host.Boot.Start(UnityEngine.EngineHost.PersistentDataPath);
		Run("wait 10");
	}

	protected static eState State() { return StateManager.Instance().gameState; }

	/// <summary>Go on the first map, then a swipe up casts; returns once the lure is in the water.</summary>
	protected void CastOnTheFirstMap()
	{
		Run("press SelectMapItem.OnClickGo 7_Go_btn_day", "wait 5", "swipe 640 100 640 600");
		for (int i = 0; i < 100 && State() != eState.state_Lure; i++) Run("wait 0.1");
		Assert.Equal(eState.state_Lure, State());
	}

	/// <summary>Casts and waits for the bite (one always comes after four seconds).</summary>
	protected void HookAFish()
	{
		CastOnTheFirstMap();
		Run("wait 4.5");
		Assert.Equal(eState.state_Battle, State());
	}

	/// <summary>Hooks and lands a fish: held reeling with short rests (a maxed tension freezes the fight until it
	/// falls). The fight is not the same each run: an item (id 900 and up) is taken, a lost fish waited out, and the
	/// line cast again.</summary>
	protected void CatchAFish()
	{
		HookAFish();
		for (int i = 0; i < 60; i++)
		{
			if (State() == eState.state_Result && FishManager.Instance().fishId < 900) return;
			FishStep("2_CATCH_Item_btn");
		}
		Assert.Fail("no fish landed");
	}

	/// <summary>One step of play: a fish on is reeled (held, then a short rest), a result is left by its button,
	/// the line is cast when idle; otherwise a second passes.</summary>
	protected void FishStep(string resultButton)
	{
		eState s = State();
		if (s == eState.state_Battle) Run("hold 2 1100 200", "wait 0.5");
		else if (s == eState.state_Result) Run("press RF2UI_Control.OnClickBTN_BattleResult " + resultButton, "wait 3");
		else if (s == eState.state_Idle) Run("swipe 640 100 640 600", "wait 6");
		else Run("wait 1");
	}
}

public class BattleTests : FishingTest
{
	[Fact]
	public void TheLobbyPagesThroughTheMapsAndShowsALockedOne()
	{
		LogInAsNewGuest();
		Run("press SelectMapPanel.OnClickLobby 7_Btn_GoFishing", "press SelectMapPanel.OnClickNextPage");
		string next = Screen();
		Assert.Contains("mapItem/mapSetting/labMapName: River Bend", next);
		Assert.Contains("mapItem/labOpenLvDay:", next);
		Run("press SelectMapPanel.OnClickPrePage");
		Assert.Contains("mapItem/mapSetting/labMapName: Harbor Pier", Screen());
	}

	[Fact]
	public void GoingFishingLoadsTheMapAndACastSpendsEnergyOnTheServer()
	{
		LogInAsAngler();
		CastOnTheFirstMap();
		Assert.Contains("scene: Scene_Map_101 (loaded: Scene_Map_101, SceneBattle)", Screen());
		Assert.Equal(49, Server.St.Accounts[0].Energy);
	}

	[Fact]
	public void NoFishBitesInTheFirstSecondAndOneAlwaysBitesAfterFour()
	{
		LogInAsAngler();
		CastOnTheFirstMap();
		Run("wait 0.9");
		Assert.Equal(eState.state_Lure, State());
		Run("wait 3.5");
		Assert.Equal(eState.state_Battle, State());
	}

	[Fact]
	public void AHeldReelLandsTheHookedFishAndTheCatchIsRecorded()
	{
		LogInAsAngler();
		CatchAFish();
		var a = Server.St.Accounts[0];
		Assert.Single(a.Caught);
		Assert.True(a.Exp > 0);
		Assert.Equal(a.Exp, Player.Instance().CurExp);
	}

	[Fact]
	public void TensionRaisedPastASetTheHookPointFillsTheFeverBar()
	{
		LogInAsAngler();
		HookAFish();
		Run("wait 3");	// a point shows on the tension bar 2.5 s into the fight
		Assert.True(SetTheHookMgr.Instance().PointSprite.gameObject.activeSelf);
		GameData.Instance().Tension = 0;
		Run("frames 1");
		GameData.Instance().Tension = Player.Instance().Tension * 0.97f;	// past any point, below the top
		Run("hold 0.1 1100 200", "wait 1");
		Assert.True(Player.Instance().SetTheHookBarValue > 0);
	}

	[Fact]
	public void TheHookedFishIsShownOnTheLineAndCanJumpAtTheCrazyGuard()
	{
		LogInAsAngler();
		HookAFish();
		Run("wait 2");	// its first leap, as it comes on the line, has ended
		Assert.True(Fish_Preview.Instance().FishJump());	// as the crazy guard's start makes it
		Run("frames 1");
		Assert.True(Fish_Preview.Instance().IsPlayJump());	// the hidden fish is shown and leaps
	}

	[Fact]
	public void PauseStopsTheFightAndResumeGoesOn()
	{
		LogInAsAngler();
		HookAFish();
		Run("press RF2UI_Control.OnClickBTN 165_Pause_btn");
		Assert.Equal(eState.state_Pause, State());
		float distance = GameData.Instance().Distance;
		Run("wait 5");
		Assert.Equal(distance, GameData.Instance().Distance);
		Run("press RF2UI_Popup_Control.OnClickQuestInfo Pause_Resume_btn");
		Assert.Equal(eState.state_Battle, State());
	}

	[Fact]
	public void ATensionHeldAtTheTopBreaksTheFightOnceTheFirstStagesAreDoneAndOnlyFreezesItBefore()
	{
		LogInAsAngler(7);
		HookAFish();
		MainQuestMgr quests = RF2UI_Control.instance().mainQuest_Mamanger;
		Run("touch 1100 200 began");	// the reel held
		foreach (int last in new[] { 1006, 1007 })
		{
			quests.lastQuestID = last;
			GameData.Instance().Tension = Player.Instance().Tension;
			Run("frames 2");
			System.Threading.Thread.Sleep(150);	// the game times the top tension by the clock (over 100 ms fails)
			Run("frames 2");
			Assert.Equal(last < 1007 ? eState.state_Battle : eState.state_Failed, State());
		}
		Assert.Equal(2, RF2UI_Control.instance().popup_control.m_iPopupState_Battle);	// the tension failure's popup
	}

	[Fact]
	public void ALineLeftSlackSnapsAndTheLureIsLost()
	{
		LogInAsAngler();
		HookAFish();
		int lures = Server.St.Accounts[0].Gear.Find(g => g.Kind == 2).Count;
		for (int i = 0; i < 60 && State() == eState.state_Battle; i++) Run("wait 1");
		Assert.Equal(eState.state_Failed, State());
		Assert.Equal(lures - 1, Server.St.Accounts[0].Gear.Find(g => g.Kind == 2).Count);
	}

	[Fact]
	public void GoldFishBiteANewAnglerAtTheEventsOdds()
	{
		LogInAsAngler();
		Server.St.Accounts[0].Gear.Find(g => g.Kind == 2).Count = 100;	// lures for many casts
		Host.Boot.Start(UnityEngine.EngineHost.PersistentDataPath);
		Run("wait 10");
		HookAFish();
		for (int i = 0; i < 300 && !(State() == eState.state_Battle && FishManager.Instance().fishId is 801 or 802); i++)	// fish on, releasing, till a gold fish bites
			FishStep("2_RELEASE_btn");
		Assert.True(FishManager.Instance().fishId is 801 or 802);
	}

	[Fact]
	public void AGoldFishCaughtDuringItsEventShowsTheEventMarkOnTheResult()
	{
		LogInAsAngler();
		Server.St.F801 = 100;	// the gold fish check answers it: every bite is fish 801
		Host.Boot.Start(UnityEngine.EngineHost.PersistentDataPath);
		Run("wait 10");
		CatchAFish();
		Run("wait 3");
		Assert.Equal(801, FishManager.Instance().fishId);
		Assert.True(RF2UI_Control.instance().BattleResult_grp.iTween_Result_fish._AlphaTarget[9].GetComponent<UISprite>().alpha > 0.9f);	// the event mark faded in
	}

	[Fact]
	public void TheHookItemStartsTheFeverWhoseBannerLeadsToTheFlick()
	{
		LogInAsAngler();
		Server.St.Accounts[0].Bucks = 100;	// none held: paid in bucks
		Player.Instance().Bucks = 100;
		HookAFish();
		Run("press RF2UI_Control.OnClickBattleQuickSlot 102_Hook_btn");	// the banner shows for 0.2 s, then the flick starts
		Assert.True(FlickActionManager.Instance().PowerMode);
	}

	[Fact]
	public void APowerItemUsedWithNoneHeldIsPaidInBucksOnTheServer()
	{
		LogInAsAngler();
		var a = Server.St.Accounts[0];
		a.Bucks = 100;
		HookAFish();
		Run("press RF2UI_Control.OnClickBattleQuickSlot 102_Power_btn");
		for (int i = 0; i < 60 && State() == eState.state_Battle; i++) Run("wait 1");	// the slack line snaps
		Assert.Equal(eState.state_Failed, State());
		Run("wait 1");	// the loss is reported from the failed state's first frame
		Assert.Equal(100 - Player.Instance().QuickItemPrice417, a.Bucks);
	}

	[Fact]
	public void AfterAPaidQuickHookThePowerItemIsShownAndRefusedForTheBucksLeft()
	{
		LogInAsAngler();
		Server.St.Accounts[0].Bucks = 31;
		Player.Instance().Bucks = 31;
		HookAFish();
		Run("press RF2UI_Control.OnClickBattleQuickSlot 102_Hook_btn", "wait 6");	// 11 left when the hook gauge ends
		Assert.False(RF2UI_Control.instance().TensionGague_grp.QuickItemSlot.sprPowerIcon.GetComponent<UnityEngine.BoxCollider>().enabled);
		Run("press RF2UI_Control.OnClickBattleQuickSlot 102_Power_btn");
		Assert.Equal(11, (int)Player.Instance().Bucks);
		Assert.Equal(0, Player.Instance().TempPowerUpStr);
	}

	[Fact]
	public void AFightShowsTheQuickItemsEachUsedOnceAndPaidOnceAlikeOnClientAndServer()
	{
		LogInAsAngler();
		var a = Server.St.Accounts[0];
		a.Bucks = 100; a.Items[418] = 1;	// no power item (paid in bucks), one quick hook (free)
		Player.Instance().Bucks = 100; Player.Instance().QuickItemCount418 = 1;
		HookAFish();
		string screen = Screen();
		Assert.Contains("QuickItemSlot/PowerItem/goPowerCost/labPowerPrice: 20", screen);
		Assert.Contains("QuickItemSlot/QuickHookItem/goQuickHookFree/labQuickHookItemCount: 1", screen);
		Run("press RF2UI_Control.OnClickBattleQuickSlot 102_Power_btn");
		screen = Screen();
		Assert.DoesNotContain("labPowerPrice", screen);	// used once: gone for this fight
		Assert.Contains("labQuickHookItemCount: 1", screen);
		Assert.Equal(80, (int)Player.Instance().Bucks);	// the power's 20 bucks
		Run("press RF2UI_Control.OnClickBattleQuickSlot 102_Hook_btn");
		Assert.Equal(80, (int)Player.Instance().Bucks);	// the hook held is free
		for (int i = 0; i < 60 && State() == eState.state_Battle; i++) Run("wait 1");	// the slack line snaps
		Run("wait 1");
		Assert.Equal(80, a.Bucks);
		Assert.Equal(0, a.Item(418));
	}
}
