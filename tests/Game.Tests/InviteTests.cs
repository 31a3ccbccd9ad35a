using Xunit;

/// <summary>The friend window's invite tab (3004, then the platform's invitable friends), run from the start.</summary>
public class InviteTests : AppTest
{
	[Fact]
	public void AKakaoPlayerSeesTheInviteTabEmptyAsThePlatformListsNoFriends()
	{
		Run("wait 10", "press TermPolicy.OnTogglePolicy Policy", "press TermPolicy.OnToggleTerm Term",
			"press FaceBookID_Login_NGUI.OnClickBtn_Login Kakao_Btn", "wait 10",
			"type nickInput Bob", "press FaceBookID_Login_NGUI.OnClickBtn_Login NickRegistBtn", "wait 5",
			"press FriendEvent.OnClick_BTN_Panel 197_friend_btn");
		string screen = Run("press Friend_Panel.OnBtn 185_3_InviteFriend_deActive", "wait 1", "screen");
		Assert.Contains("mFriend_Panel/labInviteMsg: 초대할 친구 없음.", screen);
		Assert.Contains("mFriend_Panel/labRemainInviteCount: 오늘 남은 초대 수 : 0", screen);
		Assert.False(Friend_Panel.Instance.goLoadingInvite.activeSelf);
	}
}
