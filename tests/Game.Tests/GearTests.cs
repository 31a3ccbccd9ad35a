using System.Linq;
using GameServer;
using Xunit;

/// <summary>The gacha's odds list and its free draw from the start (the ad stand-in has no ad ready, so the draw goes without one).</summary>
public class GearTests : AppTest
{
	static Account Me { get { return Server.St.Accounts[0]; } }

	[Fact]
	public void TheGachaShowsItsOddsListAndGivesAFreeDrawOncePerPeriod()
	{
		LogInAsNewGuest();
		Run("press RF2UI_Control.OnClickBTN 160_Shop_btn", "wait 1", "press RechargePurchase.OnClickGoGotcha", "wait 2", "press GotchaUI.OnGotcha SpecialGotchaList", "wait 1");
		string screen = Screen();
		Assert.Contains("GotchaListPopup(Clone)/labMinGrade: 3", screen);
		Assert.Contains("GotchaListPopup(Clone)/mGridRod/gotchaListItem_Rod_00 /labName: Night Rod", screen);

		Run("press GotchaUI.OnGotcha NormalGotchaBtn_Free", "wait 3");
		Assert.Contains("result/getLabel: ", Screen());		// a rod or a line, drawn at random
		Assert.Equal(30, Me.Bucks);
		Assert.True(Me.Count(80) > 0);		// the next free normal draw's time
		int gear = Me.Gear.Where(g => g.Kind < 2).Sum(g => 1 + g.Count);
		Run("press GotchaResultUI.OnClick", "wait 1", "press GotchaUI.OnGotcha NormalGotchaBtn_Free", "wait 3");
		Assert.Equal(gear, Me.Gear.Where(g => g.Kind < 2).Sum(g => 1 + g.Count));
		Assert.Equal(30, Me.Bucks);
	}
}
