/*
 * Runs a popup that switches which login the player's account is linked to: Kakao, Google or Game
 * Center. Each button shows goWaitBlock and starts a path. The Kakao path goes through the SDK's
 * Connect into OnChangeAccount and then SendAccount. The Google and Game Center paths send at once
 * if SocialMgr already reports a connection; otherwise they start a login and set a wait flag that
 * Update polls. Every send path saves GlobalData's current ID and name into the backup fields,
 * overwrites them, and posts the same remote ID-change event to OnChangeComplete. OnChangeComplete
 * and OnPopupYes then keep, persist or roll back the change.
 */
using UnityEngine;
using Kakaogame.SDK;
using Kakaogame.Base;
using UnityEngine.SceneManagement;
using UnityEngine.SocialPlatforms;
using JsonFx.Json;


public class AccountMgr : MonoBehaviour
{
	/// <summary>
	/// Records which server-result popup is open, so OnPopupYes knows how to treat the answer; NONE
	/// means no answer is expected.
	/// </summary>
	public enum POPUP_ID
	{
		NONE	= 0,
		NEW_ACCOUNT		= 127,
		REPLACE_ACCOUNT	= 128,
	}

	public UILabel labInfoUp;
	public UILabel labInfoDown;
	public UILabel labClose;

	public GameObject goWaitBlock;

	public GameObject GoogleLoginBtn;
	public GameObject GameCenterLoginBtn;
	
	string userEmail;
	string userName;

	/// <summary>
	/// Filled from GlobalData just before a send path overwrites its ID and name; ChangeAccountFail
	/// writes these values back.
	/// </summary>
	public string backup_facebookID;
	public string backup_userName;

	POPUP_ID popupKind;

	/// <summary>
	/// Each flag is set when a login is started and polled every frame by Update. It is cleared
	/// once SocialMgr reports that the attempt has finished, so one attempt leads to at most one
	/// send.
	/// </summary>
	bool m_bWaitGoogleLogin;
	bool m_bWaitGameCenterLogin;

	//==================

	string first_name = string.Empty;
	string uName = string.Empty;
	string userId = string.Empty;

	//==================


	void Start()
	{
		// Starts with input unblocked and no pending popup; the Google button is shown and the
		// Game Center button hidden.
		goWaitBlock.SetActive(false);
		popupKind = POPUP_ID.NONE;
		
		GoogleLoginBtn.SetActive(true);
		GameCenterLoginBtn.SetActive(false);
	}

	void Update()
	{
		// Because of the else-if, the Game Center wait is only checked while no Google wait is
		// pending. Both branches pick their outcome with IsGameCenterConnect. If the connection is
		// missing, the wait block is just hidden and no message is shown.
		if(m_bWaitGoogleLogin)
		{
			if(MonoSingleton<SocialMgr>.Instance.bFinishConnectGPGS)
			{
				if(MonoSingleton<SocialMgr>.Instance.IsGameCenterConnect())
					SendChangeToGoogle();
				else
					goWaitBlock.SetActive(false);

				m_bWaitGoogleLogin = false;
			}
		}
		else if(m_bWaitGameCenterLogin)
		{
			if(MonoSingleton<SocialMgr>.Instance.IsFinishGameCenterConnect())
			{
				if(MonoSingleton<SocialMgr>.Instance.IsGameCenterConnect())
					SendChangeToGameCenter();
				else
					goWaitBlock.SetActive(false);

				m_bWaitGameCenterLogin = false;
			}	
		}

	}
	
	public void OnClickBtn(GameObject go)
	{
		// The clicked object's name picks the action, and names that are not listed are ignored.
		// "FaceBook_Btn" starts the Kakao path.
		switch(go.name)
		{
			//Start the Kakao session
			case "FaceBook_Btn":
			{
				goWaitBlock.SetActive(true);
				ChangeAccountKakao();

			}
			break;
			
			//Start the Google session
			case "GooglePlus_Btn":
			{
				goWaitBlock.SetActive(true);
				if(MonoSingleton<SocialMgr>.Instance.IsGameCenterConnect())
					SendChangeToGoogle();
				else
				{
					// Clearing the finish flag before the login starts means an earlier completion
					// is not read by Update as the end of this attempt.
					MonoSingleton<SocialMgr>.Instance.bFinishConnectGPGS = false;
					m_bWaitGoogleLogin = true;
					MonoSingleton<SocialMgr>.Instance.LoginCameCenter(false);
					
				}

			}
			break;
						
			case "GameCenter_Btn":
			{
				goWaitBlock.SetActive(true);
				if(MonoSingleton<SocialMgr>.Instance.IsGameCenterConnect())
					SendChangeToGameCenter();
				else
				{
					MonoSingleton<SocialMgr>.Instance.LoginCameCenter(false);
					m_bWaitGameCenterLogin = true;
				}
			}
			break;

			//Close Account Popup
			case "2_BTN_Close":
				ClosePopup();
				break;
		}
	}

	/// <summary>
	/// Clearing both wait flags and popupKind on each open means state left from an earlier open
	/// cannot trigger a send or a popup answer.
	/// </summary>
	public void OpnePopup()
	{
		labInfoUp.text = RF2UI_Control.instance().m_UI_SystemFont.GetLogin(23);
		labInfoDown.text = RF2UI_Control.instance().m_UI_SystemFont.GetLogin(20);
		labClose.text = RF2UI_Control.instance().m_UI_SystemFont.GetStringByKey("Notice_Close");

		m_bWaitGoogleLogin = false;
		m_bWaitGameCenterLogin = false;
		goWaitBlock.SetActive(false);
		popupKind = POPUP_ID.NONE;
		this.gameObject.SetActive(true);
	}

	public void ClosePopup()
	{
		goWaitBlock.SetActive(false);
		popupKind = POPUP_ID.NONE;
		this.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Returns true whenever the popup is active, so the caller treats the back key as used. The
	/// popup closes only when the wait block is hidden, so a pending request is not interrupted.
	/// Returns false when inactive so the caller can handle the key.
	/// </summary>
	public bool CheckBackKey()
	{
		
		if(!gameObject.activeSelf)
			return false;
					
		if(!goWaitBlock.activeSelf)
		{
			ClosePopup();
		}
		
		return true;
	}
	
	//==========================================

	void SendAccount()
	{
		MonoSingleton<KakaoManager>.Instance.CheckUserInfo();
		
		first_name = string.Empty;
		uName = string.Empty;
		userId = string.Empty;
		
		userEmail = string.Empty;
		userName = string.Empty;
		
		userName = MonoSingleton<KakaoManager>.Instance.GetNickName();
		
		backup_facebookID = GlobalData.Instance().FACEBOOKID;
		backup_userName = GlobalData.Instance().FACEBOOKNAME;
		GlobalData.Instance().FACEBOOKID = MonoSingleton<KakaoManager>.Instance.GetPlayerID();
		GlobalData.Instance().FACEBOOKNAME = MonoSingleton<KakaoManager>.Instance.GetNickName();				
		GlobalData.Instance().bLaunchFacebook = false;
		GlobalData.Instance().login_SocialType = (int)GlobalData.SocialType.SOCIAL_KAKAO;
		
		RF2UI_Control.instance().facebook_json.SetJsonData(RF2Define.REMOTE_CODE.ENUM_REMOTE_EVENT_KAKAO_ID_CHANGE,true,OnChangeComplete);
	}

	/// <summary>
	/// Answer to the already-linked question: yes logs out of the guest session; no only unblocks
	/// input.
	/// </summary>
	public void OnAlreadyExist(bool bYes)
	{
		if(bYes)
		{
			LogoutGuest();
		}
		else
			goWaitBlock.SetActive(false);
	}


	/// <summary>
	/// Success continues to SendAccount. An IDP account that is already in use shows a yes/no popup
	/// answered in OnAlreadyExist. Any other code unblocks input and shows the numeric failure
	/// code.
	/// </summary>
	public void OnChangeAccount(KGResult result)
	{
		if(result.isSuccess)
		{
			SendAccount();
		}
		else if(result.code == KGResultCode.AlreadyUsedIDPAccount)
		{
			string msg = "연동되어 있는 계정이 존재합니다.\n기존 연동된 계정으로 이어하시겠습니까?";
			RF2UI_Control.instance().popup_control.ShowPopupWithReturn( RF2UI_Popup_Control.PopupType.PB_YESNO, msg, OnAlreadyExist);
			
		}
		else
		{
			goWaitBlock.SetActive(false);
			FailPopup((int)result.code);
		}
		
	}

	void FailPopup(int code)
	{
		string text = "계정 전환에 실패했습니다.\n잠시후 다시 시도해주세요.\n("+code+")";
		RF2UI_Control.instance().popup_control.ShowPopupWithReturn( RF2UI_Popup_Control.PopupType.PB_OK, text);
	}
		
	/// <summary>
	/// On success, the saved EXIST_GUEST_LOGIN flag is set to 0 and the Title_New scene is loaded.
	/// On failure, input is unblocked and the result code is shown.
	/// </summary>
	void LogoutGuest()
	{
		Kakaogame.SDK.KGSessionForCustomUI.Logout( (result) =>
		{
			if( result.isSuccess )
			{
				goWaitBlock.SetActive(false);
				EncryptedPlayerPrefs.SetInt("EXIST_GUEST_LOGIN", 0);
				SceneManager.LoadSceneAsync("Title_New");

			}
			else
			{
				goWaitBlock.SetActive(false);
				FailPopup((int)result.code);
			}
		});
	}

	
	/// <summary>
	/// Title_New is loaded after both branches, so the scene load also starts right after the
	/// failure popup is shown.
	/// </summary>
	public void OnLogin(KGResult result)
	{
		if( result.isSuccess )
		{
			MonoSingleton<KakaoManager>.Instance.CheckUserInfo();
			SendAccount();
		}
		else
		{
			string text = "계정 전환에 실패했습니다.\n잠시후 다시 시도해주세요.\n("+result.code+")";
			RF2UI_Control.instance().popup_control.ShowPopupWithReturn( RF2UI_Popup_Control.PopupType.PB_OK, text);
		}

		SceneManager.LoadSceneAsync("Title_New");
	}


	void LoginKakao()
	{
		KGSessionForCustomUI.Login( KGIdpCode.KAKAOTALK_OFFICIAL, OnLogin );
	}

	void ChangeAccountKakao()
	{
		KGIdpCode idpCode = KGIdpCode.KAKAOTALK_OFFICIAL;
		
		KGSessionForCustomUI.Connect(idpCode, OnChangeAccount );
	}

	/// <summary>
	/// Only the ID is replaced here, with Social.localUser.id, and the social type is set to
	/// SOCIAL_INAPP. The name stays as it was but is still backed up.
	/// </summary>
	void SendChangeToGoogle()
	{
		backup_facebookID = GlobalData.Instance().FACEBOOKID;
		backup_userName = GlobalData.Instance().FACEBOOKNAME;
		GlobalData.Instance().FACEBOOKID = Social.localUser.id;
		GlobalData.Instance().login_SocialType = (int)GlobalData.SocialType.SOCIAL_INAPP;
		
		RF2UI_Control.instance().facebook_json.SetJsonData(RF2Define.REMOTE_CODE.ENUM_REMOTE_EVENT_KAKAO_ID_CHANGE,true,OnChangeComplete);
	}

	void SendChangeToGameCenter()
	{
		backup_facebookID = GlobalData.Instance().FACEBOOKID;
		backup_userName = GlobalData.Instance().FACEBOOKNAME;
		GlobalData.Instance().FACEBOOKID = MonoSingleton<SocialMgr>.Instance.GetGameCenterID();
		GlobalData.Instance().login_SocialType = (int)GlobalData.SocialType.SOCIAL_GAMECENTER;
		
		RF2UI_Control.instance().facebook_json.SetJsonData(RF2Define.REMOTE_CODE.ENUM_REMOTE_EVENT_KAKAO_ID_CHANGE,true,OnChangeComplete);
	}

	/// <summary>
	/// Persists the new login info and refreshes the settings login button before closing.
	/// </summary>
	public void ChangeAccountDone()
	{
		GlobalData.Instance().SaveLoginInfo();
		
		RF2UI_Control.instance().popup_control.ChangeSettingLoginBtn();

		ClosePopup();
	}

	/// <summary>
	/// Undoes a send: restores the backed-up ID and name, sets the user ID to "-1", clears the
	/// first name and friends, sets the social type to NONE, and saves so the reverted state
	/// persists.
	/// </summary>
	public void ChangeAccountFail()
	{
		RF2UI_Control control = RF2UI_Control.instance();
		
		GlobalData.Instance().FACEBOOKID = backup_facebookID;
		GlobalData.Instance().FACEBOOKNAME = backup_userName;
				
		control.SetUserFirstName(string.Empty);
		control.SetFaceBookUserID_Long("-1");
		RF2UI_Control.instance().SetFaceBookFriendsID_Long(null);	
		
		GlobalData.Instance().login_SocialType = (int)GlobalData.SocialType.SOCIAL_NONE;
		GlobalData.Instance().SaveLoginInfo();
	}

	
	/// <summary>
	/// ret 0 rolls back and shows popup 32. ret 1 marks NEW_ACCOUNT with an OK popup. ret 2 marks
	/// REPLACE_ACCOUNT with a yes/no popup. Any other value shows nothing, and input is unblocked
	/// in every case.
	/// </summary>
	private void OnChangeComplete(string wwwdata)
	{
		Result_JsonBase changeID_Data = JsonReader.Deserialize<Result_JsonBase>(wwwdata);
		
		if(changeID_Data.ret == 0)
		{
			ChangeAccountFail();
			RF2UI_Control.instance().popup_control.ShowGeneralPopup(32, RF2UI_Popup_Control.PopupType.PB_OK);
		}	
		else if(changeID_Data.ret == 1)
		{
			popupKind = POPUP_ID.NEW_ACCOUNT;
			RF2UI_Control.instance().popup_control.ShowGeneralPopup(10126, RF2UI_Popup_Control.PopupType.PB_OK);
		}
		else if(changeID_Data.ret == 2)
		{
			popupKind = POPUP_ID.REPLACE_ACCOUNT;
			RF2UI_Control.instance().popup_control.ShowGeneralPopup(10127, RF2UI_Popup_Control.PopupType.PB_YESNO);

		}		
		goWaitBlock.SetActive(false);
	}

	/// <summary>
	/// With REPLACE_ACCOUNT, yes saves the new login and reloads the title scene, and no rolls
	/// back. NEW_ACCOUNT completes whatever the answer. Resetting popupKind makes a repeated call
	/// do nothing.
	/// </summary>
	public void OnPopupYes(bool bYes)
	{
		// Exist
		if(popupKind == POPUP_ID.REPLACE_ACCOUNT)
		{
			if(bYes)
			{
				GlobalData.Instance().SaveLoginInfo();
				SceneManager.LoadSceneAsync("Title_New");
			}
			else
			{
				ChangeAccountFail();
			}
		}
		else if(popupKind == POPUP_ID.NEW_ACCOUNT)
		{
			ChangeAccountDone();
		}
			
		popupKind = POPUP_ID.NONE;
	}

	//==========================================
	


}
