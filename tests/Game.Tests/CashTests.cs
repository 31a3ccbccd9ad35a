/*
 * These tests drive the cash shop from a new guest and check two things: the popup text in the
 * screen dump and the account held by the in-process server. A buy succeeds only after
 * StandardPurchasingModule.TestMakeNextPurchaseSucceed is called just before it. The bucks test
 * shows that the following buy fails again, and every other buy is expected to fail with "The
 * purchase failed." LastReceipt reads the store controller that IAPManager keeps in a private
 * static field, so that a receipt the store really issued can be sent to ProcessPurchase a second
 * time.
 */
using System.Reflection;
using GameServer;
using UnityEngine.Purchasing;
using Xunit;

/// <summary>Cash purchases from the start: bucks, membership, the package shop and the special offer, through the store stand-in.</summary>
public class CashTests : AppTest
{
	/// <summary>
	/// Each test starts from an empty server and logs in one guest, so the first account is that
	/// guest.
	/// </summary>
	static Account Me { get { return Server.St.Accounts[0]; } }
	/// <summary>
	/// This is the screen dump's prefix for the general popup's label; assertions add the message
	/// they expect after it.
	/// </summary>
	const string Popup = "Popup_General_Panel/text_Label: ";

	/// <summary>The receipt the store gave with the last purchase of the first product.</summary>
	static string LastReceipt()
	{
		// The field is static, so GetValue takes null. If the field is not found, GetField returns
		// null and this line throws.
		var store = (IStoreController)typeof(IAPManager).GetField("m_StoreController", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
		// The product keeps its latest receipt, so this is the receipt from the bucks purchase
		// that the test just made succeed.
		return store.products.WithID(IAPManager.kProductID[0]).receipt;
	}

	[Fact]
	public void ABucksPurchaseTheTestLetsSucceedCreditsTheBucksOnce()
	{
		LogInAsNewGuest();
		Run("press RF2UI_Control.OnClickBTN 160_Shop_btn", "wait 1", "press RechargePurchase.OnClickTab 185_0_Bucks_deActive");
		StandardPurchasingModule.TestMakeNextPurchaseSucceed();
		Run("press BucksShopItem.OnClickBuy 220_btn_cash", "wait 2");
		Assert.Contains(Popup + "Purchase complete.", Screen());
		Assert.Equal(80, Me.Bucks);		// 30 to start with and the first product's 50
		Run("press RF2UI_Popup_Control.OnClickBTN 3_positive_btn_ok", "wait 3");
		// Once the popup is closed, the lobby label shows the server's 80, so the client has taken
		// the credit too.
		Assert.Contains("PlayerInfo/lb_Bucks: 80", Screen());

		// The next purchase is unpaid again.
		Run("press BucksShopItem.OnClickBuy 220_btn_cash", "wait 2");
		Assert.Contains(Popup + "The purchase failed.", Screen());
		Assert.Equal(80, Me.Bucks);
	}

	[Fact]
	public void AReceiptTheStoreDidNotIssueOrOneUsedAgainCreditsNothing()
	{
		LogInAsNewGuest();
		// This product is built by hand, with a receipt the store never issued, and goes straight
		// to ProcessPurchase without the shop buttons; the bucks stay at the starting 30.
		var product = new Product { definition = new ProductDefinition { id = IAPManager.kProductID[0] }, metadata = new ProductMetadata { isoCurrencyCode = "USD" },
			receipt = "{\"Store\":\"GooglePlay\",\"TransactionID\":\"1\",\"Payload\":\"{\\\"json\\\":\\\"{}\\\",\\\"signature\\\":\\\"1\\\"}\"}" };
		MonoSingleton<IAPManager>.Instance.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
		Run("wait 2");
		Assert.Equal(30, Me.Bucks);

		Run("press RF2UI_Control.OnClickBTN 160_Shop_btn", "wait 1", "press RechargePurchase.OnClickTab 185_0_Bucks_deActive");
		StandardPurchasingModule.TestMakeNextPurchaseSucceed();
		Run("press BucksShopItem.OnClickBuy 220_btn_cash", "wait 2", "press RF2UI_Popup_Control.OnClickBTN 3_positive_btn_ok");
		Assert.Equal(80, Me.Bucks);
		// The receipt of a purchase that was already credited is sent again. The bucks stay at 80,
		// so a receipt pays out only once.
		product = new Product { definition = product.definition, metadata = product.metadata, receipt = LastReceipt() };
		MonoSingleton<IAPManager>.Instance.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
		Run("wait 2");
		Assert.Equal(80, Me.Bucks);
	}

	[Fact]
	public void MembershipAndPackagePurchasesTheStoreRefusesShowTheirMessageAndCreditNothing()
	{
		LogInAsNewGuest();
		Run("press RF2UI_Control.OnClickBTN 160_Shop_btn", "wait 1", "press RF2UI_Control.OnClickBTN_Recharge 164_MemberShip_btn", "wait 1");
		Assert.Contains("popup_Membership/labPrice30: $0.01", Screen());
		// No success was set up, so the store refuses this buy.
		Run("press MembershipPopup.OnClickBuy30", "wait 2");
		Assert.Contains(Popup + "The purchase failed.", Screen());

		Run("press RF2UI_Popup_Control.OnClickBTN 3_positive_btn_ok", "press MembershipPopup.OnClickClose", "press PackageShopMgr.OnClickPackageBtn 197_package2_btn", "wait 3");
		string screen = Screen();
		Assert.Contains("PackageShop_Popup(Clone)/labTitle: Gear Pack", screen);
		Assert.Contains("PackageShop_Item(Clone)/gearPackageGrp/labPrice: $0.01", screen);
		Run("press PackageShopItem.OnClickBuy", "wait 2");
		Assert.Contains(Popup + "The purchase failed.", Screen());
		// 30 is a new guest's starting bucks, 0 means no membership end, and 4 is the gear a guest
		// starts with. Nothing changed after the two refusals.
		Assert.Equal(30, Me.Bucks);
		Assert.Equal(0, Me.VipEnd);
		Assert.Equal(4, Me.Gear.Count);
	}

	[Fact]
	public void TheSpecialOfferInTheLobbyIsRefusedUnpaidThenBoughtWithItsGearAndBucks()
	{
		LogInAsNewGuest();
		Run("press RF2UI_Control.OnClickBTN 2_xBtn_DailyBonus", "wait 3", "press SpecialPackageMgr.OnClickBuy", "wait 2");
		Assert.Contains(Popup + "The purchase failed.", Screen());
		Assert.Equal(4, Me.Gear.Count);

		// Only the second buy is set to succeed; the first one above was refused.
		StandardPurchasingModule.TestMakeNextPurchaseSucceed();
		Run("press RF2UI_Popup_Control.OnClickBTN 3_positive_btn_ok", "press SpecialPackageMgr.OnClickBuy", "wait 2",
			"press RF2UI_Popup_Control.OnClickBTN 3_positive_btn_ok", "press SpecialPackageMgr.OnClickComplete", "wait 2");
		Assert.Contains("Popup_Reward/Win_ani/Reward_Value: 20", Screen());
		// 30 starting bucks plus the offer's 20 shown on the reward popup.
		Assert.Equal(50, Me.Bucks);
		Assert.Equal(6, Me.Gear.Count);		// the package's rod and line
		Run("press RF2UI_Popup_Control.OnClickReward_030 620_positive_btn", "wait 2");	// the bucks taken, the rod is shown next
		Assert.Equal(50, (int)Player.Instance().Bucks);
		Assert.True(GetItemUI.Instance.bgWindow.activeSelf);
	}

	[Fact]
	public void AMembershipTheTestLetsSucceedShowsItsRemainingTime()
	{
		LogInAsNewGuest();
		Assert.Contains("MemberShipGrp/sprMembershipBtn/labNoMemberTxt: No membership", Screen());
		Run("press RF2UI_Control.OnClickBTN 160_Shop_btn", "wait 1", "press RF2UI_Control.OnClickBTN_Recharge 164_MemberShip_btn", "wait 1");
		StandardPurchasingModule.TestMakeNextPurchaseSucceed();
		Run("press MembershipPopup.OnClickBuy30", "wait 2", "press RF2UI_Popup_Control.OnClickBTN 3_positive_btn_ok", "press MembershipPopup.OnClickClose", "wait 1");
		string screen = Screen();
		// Thirty days less the few seconds since the purchase, shown in whole minutes rounded
		// down.
		Assert.Contains("MemberShipGrp/sprMebershipRemain/labRemainTime: 29d 23h 59m", screen);
		Assert.DoesNotContain("No membership", screen);
		Assert.True(Me.VipEnd > 0);
	}

	[Fact]
	public void AnItemPackTheTestLetsSucceedIsSentToTheInbox()
	{
		LogInAsNewGuest();
		int mails = Me.Mails.Count;
		Run("press PackageShopMgr.OnClickPackageBtn 197_package1_btn", "wait 3");
		StandardPurchasingModule.TestMakeNextPurchaseSucceed();
		Run("press PackageShopItem.OnClickBuy", "wait 3");
		Assert.Contains(Popup + "Purchase complete. The items were sent to your inbox.", Screen());
		// No gear or bucks arrive directly; the rod, the line and the bucks come as three new
		// mails.
		Assert.Equal((4, 30, mails + 3), (Me.Gear.Count, Me.Bucks, Me.Mails.Count));		// its rod, line and bucks wait in the inbox
	}
}
