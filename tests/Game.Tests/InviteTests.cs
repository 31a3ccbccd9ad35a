/*
 * Tests the friend window's invite tab after a first start signed in with KakaoTalk. The
 * environment variable that OpenInviteTab sets decides which friends the platform reports. A later
 * restart checks that the invite and the daily count are kept.
 */
using System;
using System.Linq;
using Xunit;

/// <summary>The friend window's invite tab (3004, then the platform's invitable friends), run from the start.</summary>
public class InviteTests : AppTest
{
	/// <summary>A first start signed in with KakaoTalk (Bob), whose invitable friends the setting names; the invite tab open.</summary>
	string OpenInviteTab(string invitable)
	{
		// Setting null removes the variable, so the platform reports no friends.
		Environment.SetEnvironmentVariable("GAME_INVITABLE_FRIENDS", invitable);
		Run("wait 10", "press TermPolicy.OnTogglePolicy Policy", "press TermPolicy.OnToggleTerm Term",
			"press FaceBookID_Login_NGUI.OnClickBtn_Login Kakao_Btn", "wait 10",
			"type nickInput Bob", "press FaceBookID_Login_NGUI.OnClickBtn_Login NickRegistBtn", "wait 5",
			"press FriendEvent.OnClick_BTN_Panel 197_friend_btn");
		// Returns the screen text once the invite tab has had a second to load.
		return Run("press Friend_Panel.OnBtn 185_3_InviteFriend_deActive", "wait 1", "screen");
	}

	[Fact]
	public void AKakaoPlayerSeesTheInviteTabEmptyAsThePlatformListsNoFriends()
	{
		string screen = OpenInviteTab(null);
		Assert.Contains("mFriend_Panel/labInviteMsg: 초대할 친구 없음.", screen);
		Assert.Contains("mFriend_Panel/labRemainInviteCount: 오늘 남은 초대 수 : 30", screen);
		Assert.False(Friend_Panel.Instance.goLoadingInvite.activeSelf);
	}

	[Fact]
	public void AnInviteGivesEnergyAndTheFriendShowsInvitedOnALaterStart()
	{
		Assert.Contains("InviteFriend_item(Clone)/nickName: Dana", OpenInviteTab("Dana,Eli"));
		// The first row's invite is confirmed through two popups; the reward popup then shows 5
		// and the daily count falls from 30 to 29.
		Run("press InviteFriendItem.OnBtn InviteFriend_item(Clone)#1/240_InviteBtn", "press RF2UI_Popup_Control.OnClickBTN 2_positive_btn", "press RF2UI_Popup_Control.OnClickBTN 3_positive_btn_ok");
		string screen = Screen();
		Assert.Contains("Popup_Reward/Win_ani/Reward_Value: 5", screen);
		Assert.Contains("mFriend_Panel/labRemainInviteCount: 오늘 남은 초대 수 : 29", screen);
		// The energy is read on the server account, so the invite's 5 was applied there, not only
		// on screen.
		Assert.Equal(55, Server.St.Accounts.Single().Energy);
		// Restarted on the same save folder so the tab is rebuilt from the server's state.
		Host.Boot.Start(UnityEngine.EngineHost.PersistentDataPath);
		screen = Run("wait 10", "press FriendEvent.OnClick_BTN_Panel 197_friend_btn", "press Friend_Panel.OnBtn 185_3_InviteFriend_deActive", "wait 1", "screen");
		Assert.Contains("InviteFriend_item(Clone)/nickName: Dana", screen);
		Assert.Contains("mFriend_Panel/labRemainInviteCount: 오늘 남은 초대 수 : 29", screen);
		Assert.Equal("Eli", UnityEngine.Object.FindObjectsOfType<InviteFriendItem>().Single(i => i.goSendBtn.activeSelf).nickName.text);	// Dana's row has no invite button
	}
}
