/*
 * Tests the popup layer on its own: each test builds a fresh RF2UI_Control and turns off every
 * child but the popup control. Press passes a bare GameObject named like a button to OnClickBTN,
 * so the popup acts on the name alone. Checks read the general panel's label, IsPopupShow and the
 * answers given back.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class PopupTests : GameTest
{
	readonly RF2UI_Control ui;
	readonly RF2UI_Popup_Control popup;

	public PopupTests()
	{
		ui = new GameObject("RF2UI_Control").AddComponent<RF2UI_Control>();
		popup = ui.popup_control;
		// Only the popup layer is live: the rest of the blank UI would start screens that call the server.
		foreach (Transform child in ui.transform)
			if (child != popup.transform)
				child.gameObject.SetActive(false);
	}

	string Text { get { return popup.Popup_General_Panel.text_Label.text; } }

	// The general popup's buttons send OnClickBTN with themselves, as the wired buttons do.
	void Press(string button) { popup.OnClickBTN(new GameObject(button)); }

	[Fact]
	public void AnswerReachesTheAskersCallback()
	{
		var answers = new List<bool>();
		popup.ShowPopupWithReturn(RF2UI_Popup_Control.PopupType.PB_YESNO, "Unregister?", answers.Add);
		Assert.Equal("Unregister?", Text);
		Assert.True(popup.IsPopupShow);
		Press("2_negative_btn");
		Assert.Equal(new[] { false }, answers);
		Assert.False(popup.IsPopupShow);
	}

	[Fact]
	public void NumberedQuestionShowsItsTextAndOnlyYesActs()
	{
		// Message 81 is the quit question, and only yes requests the quit.
		popup.ShowGeneralPopup(81, RF2UI_Popup_Control.PopupType.PB_YESNO);
		Assert.Equal("Do you want to quit the game?", Text);
		Press("2_negative_btn");
		Assert.False(EngineHost.QuitRequested);
		popup.ShowGeneralPopup(81, RF2UI_Popup_Control.PopupType.PB_YESNO);
		Press("2_positive_btn");
		Assert.True(EngineHost.QuitRequested);
	}

	[Fact]
	public void QuestionAskedThroughPopupManagerIsAnsweredByCheckResult()
	{
		PopupManager mgr = PopupManager.Instance();
		mgr.ShowPopup(PopupWindowUI.WindowType.PW_SHORT, PopupWindowUI.ButtonType.PB_YESNO, 4);
		Assert.Equal("Not enough bucks. Go to the shop?", Text);
		// CheckResult gives 0 while unanswered and PR_YES after the press and one frame.
		Assert.Equal(0, mgr.CheckResult());
		Press("2_positive_btn");
		EngineHost.RunFrame();
		Assert.Equal((int)PopupWindowUI.PopupResult.PR_YES, mgr.CheckResult());
	}

	[Fact]
	public void EachRewardPopupClosesAfterItsOk()
	{
		for (int i = 0; i < 2; i++)
		{
			popup.SetRewardPopupIcon(0);
			popup.SetRewardPopup_Value("500");
			popup.ShowRewardPopup();
			Assert.True(popup.IsPopupShow);
			popup.OnClickReward_030(null);
			// The reward popup closes after a delay, hence the 0.6 seconds run. The loop checks
			// that a second reward popup also opens and closes.
			EngineHost.RunSeconds(0.6f);
			Assert.False(popup.IsPopupShow);
		}
	}

	[Fact]
	public void BuyingGearChecksThePriceAgainstTheCoins()
	{
		Player player = Player.Instance();
		player.Reset();
		RodData rod = player.Inventory.GetRodDataFromID(101);
		Assert.True(rod.coins > 0);

		// One coin short brings the shop prompt. With exactly the price the buy goes on, and Coins
		// still equal the price because the client leaves the new balance to the server's reply.
		player.Coins = rod.coins - 1;
		ui.BuyRod(rod, 1);
		Assert.Equal("Not enough coins. Go to the shop?", Text);
		Press("2_negative_btn");

		player.Coins = rod.coins;
		ui.BuyRod(rod, 1);
		Assert.Contains(rod.coins.ToString(), Text);
		Assert.Equal((int)rod.coins, (int)player.Coins);	// the server reply sets the new balance
	}
}
