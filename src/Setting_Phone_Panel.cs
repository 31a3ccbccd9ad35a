/*
 * Drives the in-game settings popup. Awake hides the sub-popups, fills localized labels through
 * ChangeLang, and then loads current values into the controls through Init. Start adjusts the
 * account and device-specific items. Button clicks arrive in OnClick_Setting, which dispatches on
 * the clicked GameObject's name, while toggle and slider callbacks write straight into SettingData
 * or PlayerPrefs. Account change, unregister and profile visibility send server requests whose
 * callbacks show result popups, and goWaitBlock is shown while some of these are pending.
 * CheckBackKey closes the top sub-popup or, when none is open, saves settings, destroys popup 13
 * and reschedules alarms.
 */
using UnityEngine;
using sgs.Android;
using Analytics;
using System;
using JsonFx.Json;
using Kakaogame.SDK;
using Kakaogame.Base;
using UnityEngine.SceneManagement;

public class Setting_Phone_Panel : MonoBehaviour {
	/// <summary>
	/// Holds the popup root, its scale tween, the volume sliders, the toggles and the login button
	/// groups that Init and SetLoginInOutBtn write to.
	/// </summary>
	public Class_Popup_Setting_Phone_Panel Popup_Setting_Phone_Panel;
	/// <summary>
	/// Localized labels indexed by setting string id; ChangeLang fills each non-null entry except
	/// index 8, and Start uses entry 17's parent to show or hide a row.
	/// </summary>
	public UILabel[] UI_FontText;
	public UISprite sprVib;

	public UILabel serverVer;
	public UILabel curVer;
	public GameObject updateBtn;

	public UILabel facebookLoginEventLabel;

	public GameObject couponInputPopup;
	public UIInput  couponInput;

	public UILabel nickNameLabel;

	public GameObject LangSelectPopup;
	/// <summary>
	/// One marker per language index; Init activates only the entry whose index equals
	/// GlobalData.AppLanguage.
	/// </summary>
	public GameObject[] LangActive;

	public UILabel labLanguageTxt;
	public UILabel labLanguageName;
	public UILabel labLanguageTxt_Popup;

	public UILabel labUnitTxt;
	public UILabel labUnitWeight;
	public UILabel labUnitDistance;

	public GameObject goUserNumver;
	/// <summary>
	/// Input blocker shown during account and server requests; while it is active, CheckBackKey
	/// swallows the back key.
	/// </summary>
	public GameObject goWaitBlock;

	public GameObject goProfileOpenPopup;
	public GameObject goProfileOpenOnGrp;
	public GameObject goProfileOpenOffGrp;

	[HideInInspector]
	public SETTING_PANEL_TYPE settingType;

	void Awake()
	{
		// Sub-popups start hidden so that CheckBackKey's priority chain finds none open.
		couponInputPopup.SetActive(false);
		LangSelectPopup.SetActive(false);
		goProfileOpenPopup.SetActive(false);

		// Labels are localized before Init loads values; ChangeSelectLang repeats both calls in
		// the same order.
		ChangeLang();
        Init();
	}


	void Start()
	{
		// A logged-in player sees the copyable player id; otherwise the number row is hidden.
		if (MonoSingleton<KakaoManager> .Instance.IsPlayerLoginKakao() == true)
		{
			goUserNumver.SetActive(true);
			nickNameLabel.text = MonoSingleton<KakaoManager>.Instance.GetPlayerIDNoneIDP();
		}
		else
		{
			goUserNumver.SetActive(false);
		}

		// On iOS devices whose model name does not contain iPhone, the vibration icon and toggle
		// are hidden.
		if (Application.platform == RuntimePlatform.IPhonePlayer && !SystemInfo.deviceModel.Contains("iPhone"))
		{
			sprVib.gameObject.SetActive(false);
			Popup_Setting_Phone_Panel.vibrationToggle.gameObject.SetActive(false);
		}
		// The row holding label 17 shows only when ServerFBStateAD is nonzero.
		UI_FontText[17].parent.gameObject.SetActive(!(GlobalData.Instance().ServerFBStateAD == 0));
	}

	/// <summary>
	/// Versionint to string
	/// </summary>
public static string VersionIntToString(int tver)
	{
		// Splits a packed version into digits: 123 gives 1.2.3, while values above 999 keep all
		// higher digits in the first part, so 1234 gives 12.3.4.
		return (tver / 100) + "." + ((tver % 100) / 10) + "." + ((tver % 100) % 10);
	}

	private void Init()
	{
		// The root only tweens in when it was inactive, so re-running Init after a language change
		// or account switch does not replay the scale animation.
		if ( NGUITools.GetActive(Popup_Setting_Phone_Panel.Root) == false ) {
			Popup_Setting_Phone_Panel.Root.SetActive(true);
			Popup_Setting_Phone_Panel.Tween_scale_panel.ResetToBeginning();
			Popup_Setting_Phone_Panel.Tween_scale_panel.PlayForward();
		}
        SettingData setting = SettingData.Instance();
		Popup_Setting_Phone_Panel.SoundControl[0].value = setting.musicVolume;
		Popup_Setting_Phone_Panel.SoundControl[1].value = setting.soundVolume;
		Popup_Setting_Phone_Panel.vibrationToggle.value = setting.vibration == 1;
		// A PlayerPrefs default of 1 means both push toggles read as on until the player turns
		// them off.
		Popup_Setting_Phone_Panel.notiToggle.value = PlayerPrefs.GetInt("ARSTATE", 1) == 1;
		int AdMentToggle = RF2UI_Control.instance().facebook_json.result_Json_4020.data.message;
		Popup_Setting_Phone_Panel.msgToggle.value = PlayerPrefs.GetInt("MSG_ONOFF", 1) == 1;

		// Social type 4 is the linked-account state that SendAccount sets; it swaps the guest
		// button for the linked one and shows the profile button.
		if (GlobalData.Instance().login_SocialType == 4) {
			Popup_Setting_Phone_Panel.GuestLogin.SetActive(false);
			Popup_Setting_Phone_Panel.KakaoLogin.SetActive(true);
			Popup_Setting_Phone_Panel.profileSetBtn.SetActive(true);
		} else {
			Popup_Setting_Phone_Panel.GuestLogin.SetActive(true);
			Popup_Setting_Phone_Panel.KakaoLogin.SetActive(false);
			Popup_Setting_Phone_Panel.profileSetBtn.SetActive(false);
		}

		int sVer = GlobalData.Instance().ServerVersion;
		serverVer.text = VersionIntToString(sVer);

		int cVer = RF2Facebook_Json.gamever;
		curVer.text = VersionIntToString(cVer);
		// The build tag is appended after the dotted version, for example 1.2.3 (D12).
		curVer.text += " (D" + 12.ToString() + ")";

		// The update button appears only when the server's packed version is strictly greater than
		// the client's.
		updateBtn.SetActive(sVer > cVer);

		// If AppLanguage is outside the array's range, every marker ends up hidden.
		for (int i = 0; i < LangActive.Length; ++i)
		{
			if (i == GlobalData.AppLanguage)
				LangActive[i].SetActive(true);
			else
				LangActive[i].SetActive(false);
		}

		SetUnitLabel();

		Popup_Setting_Phone_Panel.couponBtn.SetActive(true);
	}

	private void SetUnitLabel()
	{
		labUnitWeight.text = RF2UI_Control.instance().m_SourceTextData.GetLbs();
		labUnitDistance.text = RF2UI_Control.instance().m_SourceTextData.GetFt();
	}

    #region Original_Function

	public void ChangeLang()
	{
		// Each label takes the setting string with its own index; null slots and index 8 keep
		// whatever text the scene gave them.
		for( int i = 0 ; i < UI_FontText.Length ; i++ ){
			if(UI_FontText[i] != null && i != 8 )
				UI_FontText[i].text = RF2UI_Control.instance().m_UI_SystemFont.GetPopup_Setting(i);
		}

		// Logged-in players get local string 34 in label 7, replacing the setting string just
		// written there.
		if (MonoSingleton<KakaoManager>.Instance.IsPlayerLoginKakao() == true)
			UI_FontText[7].text = RF2UI_Control.instance().m_UI_SystemFont.GetLocalString(34);

		// The coupon input placeholder uses setting string 21.
		couponInput.label.text = RF2UI_Control.instance().m_UI_SystemFont.GetPopup_Setting(21);

		labLanguageTxt.text = RF2UI_Control.instance().m_UI_SystemFont.GetLangTxt(GlobalData.AppLanguage);
		labLanguageName.text = RF2UI_Control.instance().m_UI_SystemFont.GetLangName(GlobalData.AppLanguage);
		labLanguageTxt_Popup.text = RF2UI_Control.instance().m_UI_SystemFont.GetLangTxt(GlobalData.AppLanguage);

		labUnitTxt.text = RF2UI_Control.instance().m_UI_SystemFont.GetStringByKey("Unit");
	}

	/// <summary>
	/// Checks the back key.
	/// </summary>
	/// <returns><c>true</c>, if back key was checked, <c>false</c> otherwise.</returns>
	public bool CheckBackKey()
	{
        // 대기중
        if(goWaitBlock.activeSelf== true) {
            return true;
        }   // 쿠폰 입력 팝업중
        else if(NGUITools.GetActive(couponInputPopup)== true) {
            couponInputPopup.SetActive(false);
            return true;                
        }   // 프로필 공개 선택중
        else if (NGUITools.GetActive(goProfileOpenPopup) == true) {
            goProfileOpenPopup.SetActive(false);
            return true;
        }   // 언어변경 팝업중
        else if(NGUITools.GetActive(LangSelectPopup)== true) {
            LangSelectPopup.SetActive(false);
            return true;
        }

		// Reached only when neither the wait block nor any sub-popup is open; settings are saved
		// before popup 13 is destroyed.
		SettingData.Instance().SaveData ();
		RF2UI_Control.instance().popup_control.DestoryPopup(13);

		// Alarms follow the notification toggle: 0 cancels alarm 0 plus the tournament and Gotcha
		// alarms, and any other value schedules the energy, tournament and Gotcha alarms again.
		int onoffNoti = PlayerPrefs.GetInt("ARSTATE", 1);
		if( onoffNoti == 0 )
		{
			Support.cancelAlarm( 0 );
			RF2UI_Control.instance().CancelTournamentAlram();                                                                                                  
			RF2UI_Control.instance().CancelGotchaAlram();
		}
		else
		{
			Player.Instance().SetEnergyAlarm();
			RF2UI_Control.instance().SetTournamentAlram();
			RF2UI_Control.instance().SetGotchaAlram();
		}

		// Always true, so the caller treats the back key as handled in every branch.
		return true;
	}
	#endregion

	#region Local_Function
	/// <summary>
	/// 코드 입력 체크
	/// </summary>
	private bool CheckCouponNumber(){
		// Null or empty input is rejected, so the coupon check is only sent for non-empty text.
		if( string.IsNullOrEmpty( couponInput.value ))
			return false;
		return true;
	}

	public void OnLogOut(bool bSuccess)
	{
		// A successful logout goes straight back to the in-game login; a failure shows an OK
		// popup.
		if( bSuccess == true )
		{
			Support.LoginFacebookInGame();
		}
		else
		{
			var msg = "로그아웃을 실패하였습니다.";
			RF2UI_Control.instance().popup_control.ShowPopupWithReturn(RF2UI_Popup_Control.PopupType.PB_OK, msg, null);
		}
	}

	public void OnClick_Setting(GameObject go){
		// Dispatches on the clicked button's GameObject name; names not listed here do nothing, so
		// renaming a button in the scene silently disconnects it.
		switch(go.name){
			case "2_X_btn":
				CheckBackKey();
			break;
            case "9_CopyNumberBtn"://버튼으로 바뀜.
                // Copies the same player id that Start shows, then confirms with local string 37.
                UniClipboard.SetText(MonoSingleton<KakaoManager>.Instance.GetPlayerIDNoneIDP());
                RF2UI_Control.instance().popup_control.ShowPopupWithReturn(RF2UI_Popup_Control.PopupType.PB_OK, RF2UI_Control.instance().m_UI_SystemFont.GetLocalString(37), null);

                break;
			case "9_KakaoLoginBtn":
				ChangeAccountKakao();
				break;
			case "9_GuestLogoutBtn":
				// Both logout buttons call the same logout, with OnLogOut as the callback.
				MonoSingleton<KakaoManager>.Instance.LogOut(new KakaoManager.OnLogOutReturn(OnLogOut));
				break;
			case "9_KakaoLogoutBtn":
				MonoSingleton<KakaoManager>.Instance.LogOut(new KakaoManager.OnLogOutReturn(OnLogOut));
				break;
			case "9_UnRegistBtn":
				var msg = RF2UI_Control.instance().m_UI_SystemFont.GetLocalString(36);
				// Unregistering asks for confirmation first; OnPopupUnRegist receives the answer.
				RF2UI_Control.instance().popup_control.ShowPopupWithReturn(RF2UI_Popup_Control.PopupType.PB_YESNO, msg, OnPopupUnRegist);
				break;
			case "FBLogoutBtn":
				{
					// Logs out only when IsPlayerLoginKakao reports a login; otherwise the click
					// is ignored.
					if (MonoSingleton<KakaoManager>.Instance.IsPlayerLoginKakao() == true)
						MonoSingleton<KakaoManager>.Instance.LogOut(new KakaoManager.OnLogOutReturn(OnLogOut));
					break;
				}
			case "FBLoginBtn":
				RF2UI_Control.instance().popup_control.ShowAccountMgrPopup();
				break;
			case "CouponBtn"://쿠폰입력창 뜸.
				couponInputPopup.SetActive(true);
				break;
			case "CouponXBtn":
				couponInputPopup.SetActive(false);
				break;
			case "CouponInputBtn"://쿠폰입력 및 어드브릭스 체크 들어감.
				// Empty input does nothing; non-empty coupon text is checked through the Adbrix
				// singleton.
				if(CheckCouponNumber() == true)	
				    MonoSingleton<Analytics.Adbrix>.Instance.CheckCoupon(couponInput.value);
				break;
			case "AskBtn":
				GlobalData.Instance().SendMail();
				break;
			case "TermBtn":
				// Language 0 opens the first terms page, and every other language opens the
				// second.
				if (GlobalData.AppLanguage == 0)
					Support.ShowNoticeLinkPage("http://terms.example/gb5/bbs/board.php?bo_table=rival_terms");
				else
					Support.ShowNoticeLinkPage("http://terms.example/gb5/bbs/board.php?bo_table=rival_terms_en");
				break;
			case "CommunityBtn":
				RF2UI_Control.instance().GoCommunity();
				break;
			case "UpdateBtn":
				GlobalData.Instance().GoUpdate();
				break;

			case "6_LanguageBtn":
				LangSelectPopup.SetActive(true);
				break;
			case "LangXBtn":
				LangSelectPopup.SetActive(false);
				break;
			// Each language button passes a fixed index from 0 to 11, which ChangeSelectLang hands
			// to ChangeLanuage and which Init then compares against LangActive positions.
			case "3_LangBtn_Kr":
				ChangeSelectLang(0);
				break;
			case "3_LangBtn_En":
				ChangeSelectLang(1);
				break;
			case "3_LangBtn_Cs":
				ChangeSelectLang(2);
				break;
			case "3_LangBtn_Ct":
				ChangeSelectLang(3);
				break;
			case "3_LangBtn_Ja":
				ChangeSelectLang(4);
				break;
			case "3_LangBtn_De":
				ChangeSelectLang(5);
				break;
			case "3_LangBtn_Fr":
				ChangeSelectLang(6);
				break;
			case "3_LangBtn_Es":
				ChangeSelectLang(7);
				break;
			case "3_LangBtn_Pt":
				ChangeSelectLang(8);
				break;
			case "3_LangBtn_Ru":
				ChangeSelectLang(9);
				break;
			case "3_LangBtn_It":
				ChangeSelectLang(10);
				break;
			case "3_LangBtn_Id":
				ChangeSelectLang(11);
				break;

			case "6_UnitBtn":
				// Unit labels are refreshed right after the change so that the popup shows the new
				// weight and distance units.
				RF2UI_Control.instance().ChangeUnit();
				SetUnitLabel();
				break;

            case "ProfileOpenBtn":
                OpenProfileOpenPopup();
                break;

            case "ProfileOpenOnBtn":
                SendProfileOnOff(false);
                break;

            case "ProfileOpenOffBtn":
                SendProfileOnOff(true);
                break;

            case "ProfileXBtn":
                goProfileOpenPopup.SetActive(false);
                break;
		}
	}
    #endregion

	private void ChangeSelectLang(int lang)
	{
		// Order matters: the language is switched first so that ChangeLang reads strings in the
		// new language, then Init moves the LangActive marker and reloads values.
		RF2UI_Control.instance().ChangeLanuage(lang);
		ChangeLang();
		Init();
	}
	public static void SendAsk(){
		string url = "https://game.nanoo.so/fishingrival/customer/";
		Support.ShowNoticeLinkPage(url);
	}

	void OnMessageOnOffReturn(string wwwdata)
	{
		Result_JsonBase notiResult = JsonReader.Deserialize<Result_JsonBase>(wwwdata);
	}

	public void SettingOnValueChange_MessageOnOff()
	{
		// Stores the new toggle state locally before request 4007 is sent.
		PlayerPrefs.SetInt("MSG_ONOFF", UIToggle.current.value ? 1 : 0);
		RF2UI_Control.instance().facebook_json.SetJsonData(4007, true, OnMessageOnOffReturn);       //광고성 푸쉬 메세지 끄기
	}

	public void SettingOnValueChange_Notification()
	{
		// Saves the notification state that Init and CheckBackKey read, and passes it to the
		// Adbrix push setting.
		PlayerPrefs.SetInt("ARSTATE", UIToggle.current.value ? 1 : 0);
		Adbrix.Instance.AdbrixPushEnable(UIToggle.current.value);
	}
	public void SettingOnValueChange_Vibration(){
		// The previous value is read before it is overwritten, so the test vibration fires only on
		// a change from off to on.
		bool bLastVal = SettingData.Instance().vibration == 1;
		SettingData.Instance().vibration = UIToggle.current.value ? 1 : 0;
		if( UIToggle.current.value && UIToggle.current.value != bLastVal)
			Handheld.Vibrate();
	}
	public void SettingOnValueChange_Replay(){
		SettingData.Instance().replay = UIToggle.current.value ? 1 : 0;
	}
	public void SettingOnValueChange_Music(){
		SettingData Data = SettingData.Instance ();
		Data.musicVolume = UIProgressBar.current.value;

		// Scans every AudioSource in the scene; only those with a clip whose name contains BGM are
		// touched.
		AudioSource[] sources = FindObjectsOfType( typeof(AudioSource) ) as AudioSource[];
		string sName;
		for( int i=0, count=sources.Length; i<count; ++i )
		{
			if(sources[i].GetComponent<AudioSource>().clip)
			{
				sName = sources[i].clip.name;
				if( sName.Contains("BGM") )
				{
					sources[i].volume = Data.musicVolume;
					// Clips containing BGM_2 still get the new volume but are not started; other
					// stopped BGM clips resume playing.
					if( sName.Contains("BGM_2") )
						continue;
					if( sources[i].isPlaying == false )
					sources[i].Play();
				}
			}
		}
	}

	public void SettingOnValueChange_SFX(){
		SettingData Data = SettingData.Instance ();
		Data.soundVolume = UIProgressBar.current.value;
		// The sound volume goes to both SoundManager and NGUI's sound volume, so effects and UI
		// sounds match.
		SoundManager.Instance ().SetVolume (Data.soundVolume);
		NGUITools.soundVolume = Data.soundVolume;
	}

	/// <summary>
	/// Does the same button swap as Init but leaves the profile button untouched.
	/// </summary>
	public void SetLoginInOutBtn()
	{
		if( GlobalData.Instance().login_SocialType == 4)
		{
			Popup_Setting_Phone_Panel.GuestLogin.SetActive(false);
			Popup_Setting_Phone_Panel.KakaoLogin.SetActive(true);
		}else{
			Popup_Setting_Phone_Panel.GuestLogin.SetActive(true);
			Popup_Setting_Phone_Panel.KakaoLogin.SetActive(false);
		}
	}

	public void OnAlreadyExist(bool bYes)
	{
		// Yes logs out the guest session and, on success, reloads the title scene; No just lifts
		// the wait block.
		if (bYes == true)
		{
			LogoutGuest();
		}
		else
		{
			goWaitBlock.SetActive(false);
		}
	}

	private void ChangeAccountKakao()
	{
		goWaitBlock.SetActive(true);
		KGIdpCode code = KGIdpCode.KAKAO;
		// Connect reports back through OnChangeAccount.
		KGSessionForCustomUI.Connect(code, OnChangeAccount);
		goWaitBlock.SetActive(false);
	}

	public void OnChangeAccount(KGResult result)
	{
		// Success registers the linked account on the server; an already-used account asks whether
		// to drop the guest session; any other error shows its code.
		if (result.isSuccess)
		{
			SendAccount();
		}
		else
		{
			if (result.code == KGResultCode.AlreadyUsedIDPAccount)
			{
				var msg = PopupManager.Instance().GetPopupMessage(127);
				RF2UI_Control.instance().popup_control.ShowPopupWithReturn(RF2UI_Popup_Control.PopupType.PB_YESNO, msg, OnAlreadyExist);
			}
			else
			{
				FailPopup(result.code);
			}
		}

		// The wait block is lifted on every outcome, including while the yes/no popup is showing.
		goWaitBlock.SetActive(false);
	}

	private void FailPopup(int code)
	{
		// The result code is appended in parentheses so that different failures can be told apart.
		var msg = "계정 전환에 실패했습니다.\n잠시후 다시 시도해주세요.\n(" + code + ")";
		RF2UI_Control.instance().popup_control.ShowPopupWithReturn(RF2UI_Popup_Control.PopupType.PB_OK, msg, null);
	}

	private void LogoutGuest()
	{
		// On success, the guest flag is cleared before the title scene loads asynchronously; on
		// failure, the code is shown in a popup.
		KGSessionForCustomUI.Logout(result => {
			// 로그아웃 요청 성공
			if (result.isSuccess)
			{
				goWaitBlock.SetActive(false);
				Gamebase.EncryptedPlayerPrefs.SetInt("EXIST_GUEST_LOGIN", 0);
				SceneManager.LoadSceneAsync("Title_New");				
			}
			else
			{
				FailPopup(result.code);
			}
			return;
		});
	}

	private void SendAccount()
	{
		// Social type is set to 4 before request 4024, so the Init run after a ret of 1 already
		// shows the linked-account buttons.
		MonoSingleton<KakaoManager>.Instance.CheckUserInfo();
		GlobalData.Instance().login_SocialType = 4;
		RF2UI_Control.instance().facebook_json.SetJsonData(4024, true, OnChangeComplete);
	}

	void OnChangeComplete(string wwwdata)
	{
		Result_JsonBase r = JsonReader.Deserialize<Result_JsonBase>(wwwdata);

		// A ret of 0 shows message 32, and a ret of 1 shows message 126 and reloads the panel; any
		// other value only lifts the wait block.
		if (r.ret == 0)
		{
			var msg = RF2UI_Control.instance().popup_control.mPopupManager.GetPopupMessage(32);
			RF2UI_Control.instance().popup_control.ShowPopupWithReturn(RF2UI_Popup_Control.PopupType.PB_OK, msg, null);
		}
		else if (r.ret == 1)
		{
			var msg = RF2UI_Control.instance().popup_control.mPopupManager.GetPopupMessage(126);
			RF2UI_Control.instance().popup_control.ShowPopupWithReturn(RF2UI_Popup_Control.PopupType.PB_OK, msg, null);
			Init();
		}

		goWaitBlock.SetActive(false);
	}

	public void OnPopupUnRegist(bool bYes)
	{
		// Only Yes proceeds; request 2095 runs behind the wait block and answers in
		// OnUnregistResult.
		if (bYes == true)
		{
			goWaitBlock.SetActive(true);
			RF2UI_Control.instance().facebook_json.SetJsonData( 2095, true, OnUnregistResult);
		}
	}

	void OnUnregistResult(string wwwdata)
	{
		Result_JsonBase r = JsonReader.Deserialize<Result_JsonBase>(wwwdata);

		// A ret of 0 reports failure and lifts the wait block; a ret of 1 shows completion, and
		// once that popup is dismissed OnPopupUnRegistDone logs out, which through OnLogOut
		// returns to login.
		switch (r.ret)
		{
			case 0:
			{
					var msg = "탈퇴를 실패하였습니다.\n잠시후 다시 시도해주세요.";
					RF2UI_Control.instance().popup_control.ShowPopupWithReturn(RF2UI_Popup_Control.PopupType.PB_OK, msg, null);
					goWaitBlock.SetActive(false);
					break;
			}
			case 1:
			{
					var msg = "탈퇴가 완료되었습니다.";
					RF2UI_Control.instance().popup_control.ShowPopupWithReturn(RF2UI_Popup_Control.PopupType.PB_OK, msg, OnPopupUnRegistDone);
					break;
			}
		}
	}

	public void OnPopupUnRegistDone(bool bYes)
	{
		MonoSingleton<KakaoManager>.Instance.LogOut(new KakaoManager.OnLogOutReturn(OnLogOut));
	}

	public void OpenProfileOpenPopup()
    {
        // The stored flag defaults to 0, so the profile reads as closed until it is set;
        // SetProfileOpenOnOff writes the value back and shows the matching group.
        int profileOpenState = Gamebase.EncryptedPlayerPrefs.GetInt("ProfileOpen_ONOFF", 0);
		SetProfileOpenOnOff((profileOpenState == 1 ? true : false));
		goProfileOpenPopup.SetActive(true);
	}

	public void SetProfileOpenOnOff(bool isOn)
	{
		Gamebase.EncryptedPlayerPrefs.SetInt("ProfileOpen_ONOFF", (isOn == true) ? 1 : 0);
		// The on and off groups are always set opposite, so exactly one of them is visible.
		goProfileOpenOnGrp.SetActive(isOn);
		goProfileOpenOffGrp.SetActive(!isOn);
	}

	void OnProfileOpenReturn(string wwwdata)
	{
		Result_2004 r = JsonReader.Deserialize<Result_2004>(wwwdata);
		// On a ret of 1, the reply's nickname replaces the current one, and a make_nick of 0 marks
		// it as temporary; the wait block lifts whatever the ret is.
		if (r.ret == 1)
		{
			GameMain.Instance().NICKNAME = r.data.nickName;
			if (r.data.make_nick == 0)
				GameMain.Instance().IsTempNickName = true;
			else
				GameMain.Instance().IsTempNickName = false;
		}

		goWaitBlock.SetActive(false);
	}

	public void SendProfileOnOff(bool bOn)
	{
		// The local flag and the visible group change before the server answers; request 2004
		// replies in OnProfileOpenReturn.
		goWaitBlock.SetActive(true);
		Gamebase.EncryptedPlayerPrefs.SetInt("ProfileOpen_ONOFF", (bOn == true) ? 1 : 0);
		SetProfileOpenOnOff(bOn);

		RF2UI_Control.instance().facebook_json.SetJsonData(2004, true, OnProfileOpenReturn);
	}
}
