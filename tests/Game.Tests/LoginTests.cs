/*
 * Drives the title screen's nickname step and the automatic login of later starts. Each
 * later-start test first completes a sign-up. It then calls Host.Boot.Start on the same persistent
 * data path so the saved login is found.
 */
using System.Linq;
using Xunit;

/// <summary>The nickname step of a first start and the login of a later one.</summary>
public class LoginTests : AppTest
{
	/// <summary>Types a nickname and registers it, once the last error has gone (it shows for 1.5 s).</summary>
	string Nick(string nick)
	{
		// Run's output is joined with a fresh Screen(), so the caller sees the state after the
		// press.
		return Run("wait 2", "type nickInput " + nick, "press FaceBookID_Login_NGUI.OnClickBtn_Login NickRegistBtn") + Screen();
	}

	[Fact]
	public void ARefusedNicknameShowsWhyAndStaysOnTheNicknameStep()
	{
		// An existing account already holds Taken1, so only the server can refuse that name.
		Server.St.Accounts.Add(new GameServer.Account { Index = 99, Key = "someone", NickName = "Taken1", TempNick = false });
		Run("wait 10", "press TermPolicy.OnTogglePolicy Policy", "press TermPolicy.OnToggleTerm Term",
			"press FaceBookID_Login_NGUI.OnClickBtn_Login Guest_Btn", "press RF2UI_Popup_Control.OnClickBTN 2_positive_btn");

		Assert.Contains("nickErrorMsg: Enter a nickname.", Nick(""));
		Assert.Contains("nickErrorMsg: That nickname contains words that cannot be used.", Nick("TheAdmin"));	// a word of the server's 2001 list
		// The only account is the seeded one, so a guest gets no account until a nickname is
		// accepted.
		Assert.Single(Server.St.Accounts);	// neither was sent
		string screen = Nick("Taken1");
		Assert.Contains("nickErrorMsg: That nickname is already taken.", screen);
		Assert.Contains("scene: Title_New", screen);
		// The server's refusal also created no account.
		Assert.Single(Server.St.Accounts);
	}

	[Fact]
	public void ASecondStartLogsInToTheSameAccountByItself()
	{
		LogInAsNewGuest("Angler7");
		Host.Boot.Start(UnityEngine.EngineHost.PersistentDataPath);
		Run("wait 10");

		string screen = Screen();
		Assert.Contains("scene: SceneMapSelect_New", screen);
		Assert.Contains("PlayerInfo/lb_UserNickName: Angler7", screen);
		Assert.Equal("Angler7", Server.St.Accounts.Single().NickName);
	}

	[Fact]
	public void ALaterStartResumesTheKakaoTalkPlayerSignedInOnTheDevice()
	{
		Run("wait 10", "press TermPolicy.OnTogglePolicy Policy", "press TermPolicy.OnToggleTerm Term", "press FaceBookID_Login_NGUI.OnClickBtn_Login Kakao_Btn", "wait 10",
			"type nickInput Kay", "press FaceBookID_Login_NGUI.OnClickBtn_Login NickRegistBtn", "wait 5");
		// Restarted on the same save folder, with no login presses afterwards.
		Host.Boot.Start(UnityEngine.EngineHost.PersistentDataPath);
		Run("wait 10");
		Assert.Contains("PlayerInfo/lb_UserNickName: Kay", Screen());
		Run("press EtcButton2.OnClickEtc 197_etc_btn", "press EtcButton2.OnClickEtc 147_Option_btn");
		Assert.True(UnityEngine.Object.FindObjectOfType<Setting_Phone_Panel>().Popup_Setting_Phone_Panel.KakaoLogin.activeSelf);	// the sign-in type kept for the id
	}

	[Fact]
	public void ANewAccountMayChangeItsNicknameOnce()
	{
		LogInAsNewGuest();
		Run("press PlayerInfoUI.OnClickButton 167_info_btn");
		var panel = UnityEngine.Object.FindObjectOfType<PlyaerInfo_Panel2>();
		// The change button only shows while the one free change is unused.
		Assert.True(panel.goChangeNickBtn.activeSelf);
		Run("press PlyaerInfo_Panel2.OnBtn NickChangetBtn", "type nickInput Robert", "press PlyaerInfo_Panel2.OnBtn NickRegistBtn");
		// The panel stays open after the first change, so the second one is typed straight in.
		Run("type nickInput Bobby", "press PlyaerInfo_Panel2.OnBtn NickRegistBtn");	// a second change is refused
		Assert.Equal("Robert", Server.St.Accounts.Single().NickName);
	}
}
