/*
 * Wraps Unity's Social API for the local player's sign-in state, ID, name, achievements and
 * leaderboards, in a singleton kept across scene loads. bFinishConnectGPGS marks that a sign-in
 * attempt has ended; OnLoginShowPopup and OnConnectedGPGS set it, and IsFinishGameCenterConnect
 * reports it. In the Windows editor the player counts as connected, and the ID and name are "-1".
 */
using UnityEngine;

using System;
using UnityEngine.SocialPlatforms;

public class SocialMgr : MonoSingleton<SocialMgr>
{
	public bool bFinishConnectGPGS = false;
	public bool bLaunchGPGS = false;


	#region Get Functions
	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}

	public void GoogleSignOut()
	{
	}

	public void LoginCameCenter(bool openGooglePopup)
	{
	}

	public void ConnectGameCenter(System.Action<bool> onConnected = null)
	{
	}

	
	public void OnLoginGameCenter(bool bSuccess) {
	}

	/// <summary>
	/// The finished flag is set whether or not sign-in succeeded, so code waiting on it stops
	/// either way.
	/// </summary>
	public void OnLoginShowPopup(bool bSuccess)
	{
		// 로그인 성공
		if (bSuccess)
		{
			// 로비화면의 구글로그인 팝업 보더.
			RF2UI_Control.instance().popup_control.ShowGooglePlayPopUp();
		}

		// 완료 했음을 표시.
		bFinishConnectGPGS = true;
	}
	#endregion

	#region Bool Functions
	public bool IsGameCenterConnect()
	{
		// Returns true in the Windows editor without consulting Social.localUser.
		if(Application.platform == RuntimePlatform.WindowsEditor)
			return true;

		return Social.localUser.authenticated;
	}
	public bool IsFinishGameCenterConnect()
	{
		return bFinishConnectGPGS;
	}
	#endregion


	public void ShowAchivement()
	{
		// 업적 보이기.
		Social.ShowAchievementsUI();
	}

	public void ShowLeaderboard()
	{
		// 리더보드 보이기.
		Social.ShowLeaderboardUI();
	}

	public double GetHighScore(int index)
	{
		return 0;
	}

	/// <summary>
	/// Returns an empty string when not connected; that check always passes in the editor, which
	/// then gets "-1".
	/// </summary>
	public string GetGameCenterID()
	{
		if(IsGameCenterConnect() == false)
			return string.Empty;

		if(Application.platform == RuntimePlatform.WindowsEditor)
		{
			return "-1";
		}

		return Social.localUser.id;
	}
	

	public string GetGameCenterUserName()
	{
		if(IsGameCenterConnect() == false)
			return string.Empty;

		if(Application.platform == RuntimePlatform.WindowsEditor)
		{
			return "-1";
		}

		return Social.localUser.userName;
	}

	// GameCenter 메니저.
#region GameCenter
	private void OnConnectedGPGS(bool success)
	{
		// Clears the launch flag and marks the attempt finished, ignoring the success value.
		bLaunchGPGS = false;
		// 완료 했음을 표시.
		bFinishConnectGPGS = true;
	}
	
	private void OnInitComplete()
	{
	}
#endregion

}
