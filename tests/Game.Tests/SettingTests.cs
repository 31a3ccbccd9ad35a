/*
 * Tests the settings window reached from the lobby's side menu: volumes and toggles, language and
 * units, profile and coupon, account link and logout, account deletion and the back key.
 * OpenSettings logs in a new guest named Bob unless told not to. It then stores Bob's server
 * account in me and opens the window through the etc and option buttons. Restart boots the app
 * again and waits until the saved login reaches the lobby, so tests can check which settings
 * survive. Checks read the screen dump, the server accounts and EncryptedPlayerPrefs.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>The settings window from the lobby's side menu, the account buttons in it, and the back key.</summary>
public class SettingTests : AppTest
{
	/// <summary>
	/// OpenSettings fills this field, and Single throws unless exactly one account is named Bob.
	/// </summary>
	GameServer.Account me;

	/// <summary>A new guest (Bob) in the lobby with the settings window open.</summary>
	Setting_Phone_Panel OpenSettings(bool newGuest = true)
	{
		if (newGuest) LogInAsNewGuest("Bob");
		me = Server.St.Accounts.Single(a => a.NickName == "Bob");
		Run("press EtcButton2.OnClickEtc 197_etc_btn", "press EtcButton2.OnClickEtc 147_Option_btn");
		return Object.FindObjectOfType<Setting_Phone_Panel>();
	}

	/// <summary>A later start: the saved login goes on to the lobby by itself.</summary>
	void Restart()
	{
		Host.Boot.Start(EngineHost.PersistentDataPath);
		Run("wait 15");
	}

	[Fact]
	public void VolumesTogglesUnitsAndLanguageAreKeptForTheNextStart()
	{
		OpenSettings();
		Run("slide SoundControl0 0.3", "slide SoundControl1 0.5", "press Setting_Phone_Panel.SettingOnValueChange_Vibration vibrationToggle", "press Setting_Phone_Panel.SettingOnValueChange_Notification notiToggle",
			"press Setting_Phone_Panel.SettingOnValueChange_MessageOnOff msgToggle", "press Setting_Phone_Panel.OnClick_Setting 6_UnitBtn");
		// The message toggle reaches the server at once as Message 0.
		Assert.Equal(0, me.Message);
		Object.FindObjectOfType<Setting_Phone_Panel>().UI_FontText[0].text = "Einstellungen";	// as another language's text
		string screen = Run("press Setting_Phone_Panel.OnClick_Setting 6_LanguageBtn", "press Setting_Phone_Panel.OnClick_Setting 3_LangBtn_En", "screen");
		// Choosing English reloads the texts, so the planted text becomes Settings again.
		Assert.Contains("Setting_Phone_Panel(Clone)/UI_FontText0: Settings", screen);
		Assert.Contains("Setting_Phone_Panel(Clone)/labLanguageName: English", screen);
		Assert.Contains("Setting_Phone_Panel(Clone)/labUnitWeight: Lbs", screen);
		Run("press Setting_Phone_Panel.OnClick_Setting LangXBtn", "press Setting_Phone_Panel.OnClick_Setting 2_X_btn");
		// Closing the language list and then the window removes the panel from the scene.
		Assert.Null(Object.FindObjectOfType<Setting_Phone_Panel>());
		Restart();
		// OpenSettings without a new login reuses the saved guest, so the values are read back
		// after the restart.
		var panel = OpenSettings(false);
		var p = panel.Popup_Setting_Phone_Panel;
		Assert.Equal(new[] { 0.3f, 0.5f }, new[] { p.SoundControl[0].value, p.SoundControl[1].value });
		Assert.False(p.vibrationToggle.value || p.notiToggle.value || p.msgToggle.value);
		// The unit button switched distance to feet, just as it switched weight to Lbs above.
		Assert.Equal("ft", panel.labUnitDistance.text);
		// English is kept as language 1 in the encrypted prefs.
		Assert.Equal(1, EncryptedPlayerPrefs.GetInt("APPLanguage", -1));
	}

	[Fact]
	public void ALanguageWithoutItsFilesIsChosenAndShowsTheEnglishTexts()
	{
		OpenSettings();
		string screen = Run("press Setting_Phone_Panel.OnClick_Setting 6_LanguageBtn", "press Setting_Phone_Panel.OnClick_Setting 3_LangBtn_Ja", "screen");
		Assert.Contains("Setting_Phone_Panel(Clone)/labLanguageName: Japanese", screen);
		Assert.Contains("Setting_Phone_Panel(Clone)/UI_FontText0: Settings", screen);
		// Japanese is kept as 4, while its texts fall back to English.
		Assert.Equal(4, EncryptedPlayerPrefs.GetInt("APPLanguage", -1));
	}

	[Fact]
	public void ProfileOpensAndACouponIsRefusedWithItsPopup()
	{
		OpenSettings();
		Run("press Setting_Phone_Panel.OnClick_Setting ProfileOpenBtn", "press Setting_Phone_Panel.OnClick_Setting ProfileOpenOffBtn");	// the off group's button turns it on
		Assert.Equal(1, me.ProfileShow);
		Run("press Setting_Phone_Panel.OnClick_Setting CouponBtn", "type couponInput ABC123", "press Setting_Phone_Panel.OnClick_Setting CouponInputBtn");
		Assert.Contains("Popup_General_Panel/text_Label: This coupon cannot be used.", Screen());
		// Console.Error is swapped for a StringWriter during the Ask press. This lets the test
		// read the logged mailto link, which carries the user's index.
		TextWriter stderr = Console.Error, err = new StringWriter();
		Console.SetError(err);	// where the engine's OpenURL is logged
		Run("press Setting_Phone_Panel.OnClick_Setting AskBtn");
		Console.SetError(stderr);
		Assert.Contains("OpenURL: mailto:?subject=User%20" + me.Index, err.ToString());
	}

	[Fact]
	public void AnAccountLinkShowsTheLoginButtonsAndLogOutGoesBackToTheTitle()
	{
		var panel = OpenSettings();
		Run("press Setting_Phone_Panel.OnClick_Setting FBLoginBtn", "press AccountMgr.OnClickBtn FaceBook_Btn");
		Assert.Contains("Popup_General_Panel/text_Label: A new account was made for this login.", Screen());
		Run("press RF2UI_Popup_Control.OnClickBTN 3_positive_btn_ok");
		Assert.False(RF2UI_Control.instance().popup_control.Popup_Account.activeSelf);
		Assert.True(panel.Popup_Setting_Phone_Panel.KakaoLogin.activeSelf);
		Assert.Equal(4, GlobalData.Instance().login_SocialType);
		Run("press Setting_Phone_Panel.OnClick_Setting 9_KakaoLogoutBtn");
		// Logout returns to the title scene, and no account is deleted.
		Assert.Contains("scene: Title_New", Screen());
		// The title signs in a new guest (a new player id), who names a new account; the linked one is kept.
		Run("type nickInput Ann", "press FaceBookID_Login_NGUI.OnClickBtn_Login NickRegistBtn", "wait 5");
		Assert.Contains("PlayerInfo/lb_UserNickName: Ann", Screen());
		// This guest linked in the settings (4024) and logged out: the next guest reaches the lobby too.
		OpenSettings(false);
		Run("press Setting_Phone_Panel.OnClick_Setting 9_KakaoLoginBtn", "press RF2UI_Popup_Control.OnClickBTN 3_positive_btn_ok", "press Setting_Phone_Panel.OnClick_Setting FBLogoutBtn",
			"type nickInput Cy", "press FaceBookID_Login_NGUI.OnClickBtn_Login NickRegistBtn", "wait 5");
		Assert.Contains("PlayerInfo/lb_UserNickName: Cy", Screen());
		// All three accounts stay on the server in creation order, with the linked Bob among them.
		Assert.Equal(new[] { "Bob", "Ann", "Cy" }, Server.St.Accounts.Select(a => a.NickName));
	}

	[Fact]
	public void ADeletedAccountIsGoneAndTheNextLoginAsksForANickname()
	{
		OpenSettings();
		// Unregister followed by yes removes Bob's account from the server at once.
		Run("press Setting_Phone_Panel.OnClick_Setting 9_UnRegistBtn", "press RF2UI_Popup_Control.OnClickBTN 2_positive_btn");
		Assert.DoesNotContain(me, Server.St.Accounts);
		Run("press RF2UI_Popup_Control.OnClickBTN 3_positive_btn_ok", "wait 10");
		// With the account gone, the boot after OK asks for a nickname.
		Assert.Contains("nickInputPopup/plzNickInputLabel: Enter a nickname", Screen());
	}

	void Back()
	{
		// One Escape press, then three frames so the UI can act on it.
		Input.PressKey(KeyCode.Escape);
		Run("frames 3");
	}

	[Fact]
	public void TheBackKeyClosesTheTopWindowFirstThenAsksToQuit()
	{
		LogInAsNewGuest("Bob");
		foreach (int tutorial in new[] { 7100, 7101 }) Server.St.Accounts[0].Counters[tutorial] = 1;	// the lobby's tutorials done: they hold the back key
		Restart();
		if (SpecialPackageMgr.Instance().PackagePopupPanel.gameObject.activeSelf) Back();	// the offer the lobby opened
		var panel = OpenSettings(false);
		Run("press Setting_Phone_Panel.OnClick_Setting CouponBtn");
		// Each Back closes only the top window: first the coupon input, then the settings panel.
		Back();
		Assert.False(panel.couponInputPopup.activeSelf);
		Assert.NotNull(Object.FindObjectOfType<Setting_Phone_Panel>());
		Back();
		Assert.Null(Object.FindObjectOfType<Setting_Phone_Panel>());
		// With no window left, Back opens the quit question.
		Back();
		Assert.Contains("Popup_Exit_Panel/text_Label: Do you want to quit the game?", Screen());
		// No closes the exit panel without quitting, while another Back followed by yes does quit.
		Run("press RF2UI_Popup_Control.OnClickBTN 2_negative_btn");
		Assert.False(EngineHost.QuitRequested || RF2UI_Control.instance().popup_control.Popup_Exit_Panel.Root.activeSelf);
		Back();
		Run("press RF2UI_Popup_Control.OnClickBTN 2_positive_btn");
		Assert.True(EngineHost.QuitRequested);
	}
}
