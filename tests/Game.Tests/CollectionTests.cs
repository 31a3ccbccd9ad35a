using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The aquarium, the fish album and the daily missions, run from the start against the server stand-in.</summary>
public class CollectionTests : AppTest
{
	GameServer.Account Account { get { return Server.St.Accounts[0]; } }

	/// <summary>Logs in, then puts fish in the account's aquarium: slot 1 half grown (20 minutes left), slots 2 and 3 grown.</summary>
	void LogInWithFish()
	{
		LogInAsNewGuest();
		long now = GameServer.Server.Now;
		// Times are in milliseconds. Slot 1 started 20 minutes ago and ends 20 minutes from now,
		// so it is half grown. Slots 2 and 3 started two hours ago and ended a second ago.
		// GrowPrice comes out as 200, 300 and 400 for slots 1 to 3.
		for (int p = 1; p <= 3; p++)
			Account.Aqua.Add(new GameServer.AquaSlot { Position = p, FishId = p, BasePrice = 100, GrowPrice = 100 + 100 * p, Start = now - (p == 1 ? 1200000 : 7200000), End = p == 1 ? now + 1200000 : now - 1000 });
	}

	[Fact]
	public void AquariumOpensFromTheLobbyAndAFishIsFinishedGiftedLockedAndSold()
	{
		LogInWithFish();
		Assert.Contains("goAquariumPanel/labFishCount: 3 / 4", Run("press RF2UI_Control.OnClickBTN 162_Aqua_btn", "screen"));
		Run("press AquariumItem.OnClickBtn 11_DetailBtn");
		string screen = Screen();
		Assert.Contains("mAquaDetail/labFishName: Mackerel", screen);
		// Slot 1 has 1200000 ms, or 20 minutes, left. At a buck per five minutes that is 4, the
		// rule the quick-finish test below pins down.
		Assert.Contains("mAquaDetail/labQuickDonePrice: 4", screen);
		Run("press AquaDetail.OnClickDetail 11_QuickBtn");
		// The quick finish charges those 4 bucks to the server account, not only to the client.
		Assert.Equal(26, Account.Bucks);
		Run("press AquaDetail.OnClickDetail 13_Gift_Coin_btn");
		Assert.Equal(3020, Account.Coins);
		Run("press AquaDetail.OnClickDetail 11_UnLockBtn");
		Assert.Equal(1, Account.Aqua[0].Lock);
		Run("press AquaDetail.OnClickDetail 11_LockBtn", "press AquaDetail.OnClickDetail 11_SellBtn");
		// Selling the now finished slot 1 adds its GrowPrice of 200 to the 3020, and the count
		// drops from 3 to 2.
		Assert.Equal(3220, Account.Coins);
		Assert.Contains("goAquariumPanel/labFishCount: 2 / 4", Screen());
		// Sell all through its popup: the grown fish of slots 2 and 3 go for 300 + 400.
		Run("press AquariumUI.OnClickAllSell");
		Assert.Contains("Sell every fish for 700 coins and 0 bucks?", Screen());
		Run("press RF2UI_Popup_Control.OnClickBTN 2_positive_btn");
		Assert.Empty(Account.Aqua);
		// The client's own coin count is checked as well: 3220 plus the 700 from the popup. The
		// top bar then shows it after leaving the aquarium.
		Assert.Equal(3920, (int)Player.Instance().Coins);
		Run("press AquariumUI.OnClickAquarium AquariumBackBtn");
		screen = Screen();
		Assert.Contains("PlayerInfo/lb_Coin: 3920", screen);
	}

	[Fact]
	public void GrownFishSoldFromTheirSlotsPayTheTopBarAndARareOneSellsForBucks()
	{
		LogInWithFish();
		// Start 1 and End 2 lie far in the past, so this fourth slot is already grown when the
		// panel loads.
		Account.Aqua.Add(new GameServer.AquaSlot { Position = 4, FishId = 501, GrowType = 1, BasePrice = 100, GrowPrice = 300, Start = 1, End = 2 });
		Run("press RF2UI_Control.OnClickBTN 162_Aqua_btn");
		foreach (int slot in new[] { 1, 3 })
		{
			// A fresh object named like the done button stands in for the pressed widget, since
			// OnClickBtn is handed the object. The collider lets the check below see whether the
			// button is enabled again.
			var sell = new GameObject("11_DoneBtn");
			sell.AddComponent<BoxCollider>();
			Object.FindObjectsOfType<AquariumItem>()[slot].OnClickBtn(sell);
			Run("wait 2");
			Assert.True(sell.GetComponent<Collider>().enabled);	// the emptied slot's sell button takes its next fish's sale
		}
		Assert.Equal(3300, Account.Coins);	// slot 2's grown mackerel; the rare fish grown with energy brings 4 bucks
		Assert.Equal(34, Account.Bucks);
		string screen = Run("press AquariumUI.OnClickAquarium AquariumBackBtn", "screen");
		Assert.Contains("PlayerInfo/lb_Coin: 3300", screen);
		Assert.Contains("PlayerInfo/lb_Bucks: 34", screen);
	}

	[Fact]
	public void AquariumSlotIsBoughtWithBucksAndRefusedWhenShort()
	{
		LogInAsNewGuest();
		Run("press RF2UI_Control.OnClickBTN 162_Aqua_btn");
		// Index 4, the fifth item, lies past the four open slots, so it shows the add-slot price
		// of 10.
		AquariumItem locked = Object.FindObjectsOfType<AquariumItem>()[4];
		Assert.Contains("goNotOpen/noopne_labPrice: 10", Screen());
		// Only the client's bucks are lowered, and that alone gets the purchase refused with
		// AquaLimit left at 4. With 30 the purchase goes through and the server account ends at
		// 20.
		Player.Instance().Bucks = 5;
		locked.OnClickBtn(new GameObject("11_AddSlotBtn"));
		Run("frames 10");
		Assert.Equal(4, Account.AquaLimit);
		Assert.Contains("Not enough bucks", Screen());
		Run("press RF2UI_Popup_Control.OnClickBTN 2_negative_btn");
		Player.Instance().Bucks = 30;
		locked.OnClickBtn(new GameObject("11_AddSlotBtn"));
		Run("frames 10");
		Assert.Equal(5, Account.AquaLimit);
		Assert.Equal(20, Account.Bucks);
		Assert.Contains("labFishCount: 0 / 5", Screen());
	}

	[Fact]
	public void QuickFinishIsFreeUnderTwoMinutesThenABuckPerFiveMinutesUpToTwenty()
	{
		// The price comes straight from the aquarium UI against the current UTC milliseconds, with
		// no login or server call.
		AquariumUI aqua = AquariumUI.Instance;
		long now = GotchaUI.UtcNowMilliseconds;
		// 100000 ms is 1 minute 40 seconds, under two minutes and free. 200000 ms reaches the
		// first five-minute step. 700000 ms is 2.33 steps and costs 3. A full day would be 288
		// steps but stays at 20.
		Assert.Equal(0, aqua.GetQuickDonePrice(now + 100000));
		Assert.Equal(1, aqua.GetQuickDonePrice(now + 200000));
		Assert.Equal(3, aqua.GetQuickDonePrice(now + 700000));
		Assert.Equal(20, aqua.GetQuickDonePrice(now + 24 * 3600000L));
	}

	[Fact]
	public void FishAlbumShowsEveryFishAndPaysAMissionReachedOnce()
	{
		LogInAsNewGuest();
		// Twelve catches of fish 1 pass its first album mission of 10, so one reward is due.
		Account.Caught[1] = 12;
		Run("press RF2UI_Control.OnClickBTN 197_album_btn");
		string screen = Screen();
		Assert.Contains("labFishName: Mackerel", screen);
		Assert.Contains("labPageValue: 1/64", screen);
		Assert.Contains("labMission: Mission (12/10)", screen);
		Assert.Contains("labHabitatValue0: Harbor Pier", screen);
		Run("press FishAlbum_Panel.OnClickReward");
		// The reward adds one buck and moves the goal to 20. The second press, with 12 still short
		// of 20, pays nothing.
		Assert.Equal(31, Account.Bucks);
		Assert.Contains("labMission: Mission (12/20)", Screen());
		Run("press FishAlbum_Panel.OnClickReward");
		Assert.Equal(31, Account.Bucks);
		// Another row, then the ranking popup; back closes the popup first, then the album.
		Object.FindObjectsOfType<AlbumItem>()[2].OnClickSelect();
		Assert.Contains("labFishName: Flounder", Screen());
		Run("press FishAlbum_Panel.OnClickRanking");
		Assert.Contains("AlbumRank(Clone)/labNoRanking", Screen());
		Run("press RF2UI_Control.OnClickBTN 2_back_btn_fishalbum");
		screen = Screen();
		Assert.DoesNotContain("AlbumRank(Clone)", screen);
		Assert.Contains("labFishName: Flounder", screen);
		Run("press RF2UI_Control.OnClickBTN 2_back_btn_fishalbum");
		Assert.DoesNotContain("13_FishAlbum_Panel", Screen());
	}

	[Fact]
	public void DailyMissionsListTheDaysEightMissions()
	{
		LogInAsNewGuest();
		Run("press RF2UI_Control.OnClickBTN 164_Mission_btn");
		string screen = Screen();
		Assert.Contains("missionItem1/Label_Mission: Play 3 time attacks", screen);
		Assert.Contains("missionItem1/label_progress_value: (0/3)", screen);
		Assert.Contains("missionItem7/Label_Mission: Finish the other daily missions", screen);
	}
}
