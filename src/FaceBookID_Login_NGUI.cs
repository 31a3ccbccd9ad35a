/*
 * Runs the login screen as a step machine in Update over GlobalData.ServerStateStep: it starts
 * Kakao, guest, Google or Game Center sign-in and sends server requests whose callbacks set the
 * next step. OnCheckAccount, the reply to 4021, opens the nickname popup for a new account or
 * starts LoginGame, which sends 4020 or 4022 once shop and fish data are loaded.
 * OnGameLoginComplete copies that reply into Player, GlobalData and other singletons. WaitPackets
 * keeps input blocked until three follow-up loads finish, and then StartUI changes scene. Button
 * clicks arrive by object name through OnClickBtn_Login.
 */
using JsonFx.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

public class FaceBookID_Login_NGUI : MonoBehaviour
{
	private const int NOTTHING = 0;

	private const int GUEST_LOGIN = 1;

	private const int FACEBOOK_LOGIN = 2;

	private const int GUEST_POPUP = 3;

	private const int FACEBOOK_POPUP = 4;

	private const int CHECK_USER_DATA = 5;

	private const int NICK_POPUP = 6;

	/// <summary>
	/// Login popup mode, compared against literals that match the constants above: 0 none, 3 guest
	/// popup, 4 Facebook popup, and 1 once the guest confirmation has sent its account check.
	/// </summary>
	private int mPlayState;

	public GameObject Login_Btn_grp;

	public GameObject Login_Popup;

	public UILabel Login_text;
    
    public TweenScale Login_tween;

	public GameObject GuestLoginBtn;

	private string userEmail;

	private string userName;

	private GlobalData mGlobalData;

	public GameObject keepGuestPopup;

	public GameObject nickInputPopup;

	public UIInput nickInput;

	public UILabel nickErrorMsg;

	public UILabel nickDesc;

	public UILabel loginInfo;

	public UILabel guestLoginLabel;

	public UILabel plzNickInputLabel;

	/// <summary>
	/// Set by the first ActiveLoginBtn call so the music starts only once; StartLogin clears it.
	/// </summary>
	private bool m_bIsLogoMove;

	public AudioSource m_audio;

	/// <summary>
	/// Bad-word list from request 2001, grouped by the first lowercase character of each word. It
	/// is null until fetched and is set back to null after a successful login, so it is fetched
	/// again whenever the nickname popup is needed later.
	/// </summary>
	private Dictionary<string, List<string>> badwords;

	private static Dictionary<string, int> lc;

	public static FaceBookID_Login_NGUI Instance
	{
		get;
		private set;
	}

	/// <summary>
	/// Caches GlobalData.Instance() on first use; OnDestroy clears the cache.
	/// </summary>
	private GlobalData GetGlobalData()
	{
		if (this.mGlobalData == null)
		{
            this.mGlobalData = GlobalData.Instance();
        }
		return this.mGlobalData;
	}

	/// <summary>
	/// Registers the singleton, hides every login panel until the server flow asks for them, and
	/// applies the saved music volume to this object's AudioSource, which must be present or the
	/// volume line throws.
	/// </summary>
	private void Awake()
	{
		FaceBookID_Login_NGUI.Instance = this;
		this.GetGlobalData();
		this.Login_Btn_grp.SetActive(false);
		this.nickErrorMsg.gameObject.SetActive(false);
		this.Login_Popup.SetActive(false);
		this.keepGuestPopup.SetActive(false);
		this.nickInputPopup.SetActive(false);
		this.Login_Btn_grp.SetActive(false);
		this.GuestLoginBtn.SetActive(false);
		SettingData.Instance().LoadData();
		this.m_audio = base.GetComponent<AudioSource>();
		this.m_audio.volume = SettingData.Instance().musicVolume;
	}

	private void Start()
	{
        MonoSingleton<KakaoManager>.Instance.StartSession();
	}

	/// <summary>
	/// Back-key handling runs first, then one step of the login state machine per frame. Steps
	/// below 1 wait, and steps 10 and 12 wait for a server callback to move the step. Step 100
	/// matches no branch, so Update stays idle until OnLoginGoogle sets step 12.
	/// </summary>
	private void Update()
	{
		// Open popups take the key first. Outside the guest and Facebook popups a yes/no general
		// popup (81) is shown; inside them the popup closes and the mode returns to 0.
		if (Input.GetKeyUp(KeyCode.Escape))
		{
			if (this.SetPopupKeyEvent())
			{
				return;
			}
			if (this.mPlayState != 3 && this.mPlayState != 4)
			{
				RF2UI_Control.instance().popup_control.ShowGeneralPopup(81, RF2UI_Popup_Control.PopupType.PB_YESNO);
			}
			else
			{
				this.mPlayState = 0;
				this.Login_Popup.SetActive(false);
			}
		}
		if (GlobalData.Instance().ServerStateStep < 1)
		{
			return;
		}
		if (GlobalData.Instance().ServerStateStep == 1)
		{
			// The IDFA is only fetched when not already set, and the flow then jumps straight to
			// step 7.
			if (GetGlobalData().RF2IDFA == string.Empty)
			{
				string rF2IDFA = Support.GetIDFA();
				GetGlobalData().RF2IDFA = rF2IDFA;
			}
			GlobalData.Instance().ServerStateStep = 7;
            return;
		}
		if (GlobalData.Instance().ServerStateStep == 7)
		{
			// Waits until the Kakao session has started. Without a login, a saved Auto_Login of 1
			// retries Kakao, a past guest login retries as guest, and a first run shows the
			// buttons; all three then wait in step 8.
			if (MonoSingleton<KakaoManager>.Instance.checkStart)
			{
				if (MonoSingleton<KakaoManager>.Instance.bLogined)
				{
					GlobalData.Instance().ServerStateStep = 9;
				}
				else
				{
                    int num = EncryptedPlayerPrefs.GetInt("Auto_Login", 0);
					if (num == 1)
					{
						MonoSingleton<KakaoManager>.Instance.LoginKakao();
					}
					else
					{
						int num2 = EncryptedPlayerPrefs.GetInt("EXIST_GUEST_LOGIN", 0);
						if (num2 == 0)
						{
							this.ActiveLoginBtn();
						}
						else
						{
							MonoSingleton<KakaoManager>.Instance.LoginGuest();
						}
					}
					GlobalData.Instance().ServerStateStep = 8;
				}
			}
			return;
		}
		// Once Kakao reports a result, failure resets bCheckLogin and shows the buttons while
		// staying in step 8, so the next button press is picked up here.
		if (GlobalData.Instance().ServerStateStep == 8)
		{
			if (MonoSingleton<KakaoManager>.Instance.bCheckLogin)
			{
				if (MonoSingleton<KakaoManager>.Instance.bLogined)
				{
					GlobalData.Instance().ServerStateStep = 9;
				}
				else
				{
					MonoSingleton<KakaoManager>.Instance.bCheckLogin = false;
					this.ActiveLoginBtn();
				}
			}
			return;
		}
		// Step 9 sends the 4023 request once and waits on step 10, set first as the reply may come
		// at once; the callback then sets step 11.
		if (GlobalData.Instance().ServerStateStep == 9)
		{
			// Kakao accounts are sent as social type 4 and the Auto_Login key is removed; other
			// players are sent as -1.
			if (MonoSingleton<KakaoManager>.Instance.IsPlayerLoginKakao())
			{
                EncryptedPlayerPrefs.DeleteKey("Auto_Login");
				GlobalData.Instance().login_SocialType = 4;
			}
			else
			{
				GlobalData.Instance().login_SocialType = -1;
			}
            GlobalData.Instance().login_SocialAccount = MonoSingleton<KakaoManager>.Instance.GetPlayerID();
            GlobalData.Instance().login_SocialID = GlobalData.Instance().login_SocialAccount;
			GlobalData.Instance().ServerStateStep = 10;
			RF2UI_Control.instance().facebook_json.SetJsonData(4023, true, new RF2Facebook_Json.OnServerReturn(this.OnCheckSocialAccount));
			return;
		}
		if (GlobalData.Instance().ServerStateStep == 10)
		{
			return;
		}
		if (GlobalData.Instance().ServerStateStep == 11)
		{
			MonoSingleton<KakaoManager>.Instance.GoogleLogin(new KakaoManager.OnGooglLoginReturn(this.OnLoginGoogle));
			GlobalData.Instance().ServerStateStep = 100;
			return;
		}
		if (GlobalData.Instance().ServerStateStep == 12)
		{
			return;
		}
		// Steps 20 and 21 come from the Google Play and Game Center buttons or from
		// LoginWithSocail. They wait here until the connection reports success, then send 4021
		// with social type 2 or 3.
		if (GlobalData.Instance().ServerStateStep != 20 && GlobalData.Instance().ServerStateStep != 21)
		{
			return;
		}
		if (MonoSingleton<SocialMgr>.Instance.IsGameCenterConnect())
		{
			GetGlobalData().FACEBOOKID = MonoSingleton<SocialMgr>.Instance.GetGameCenterID();
			if (GlobalData.Instance().ServerStateStep == 20)
			{
				GlobalData.Instance().login_SocialType = 2;
			}
			else
			{
				GlobalData.Instance().login_SocialType = 3;
			}
			RF2UI_Control.instance().facebook_json.SetJsonData(4021, true, new RF2Facebook_Json.OnServerReturn(this.OnCheckAccount));
			GlobalData.Instance().ServerStateStep = 12;
		}
	}

	/// <summary>
	/// Uses the Kakao player id as the account id for the 4021 check, moves to step 12 to wait for
	/// OnCheckAccount, and requests the friends list with no callback.
	/// </summary>
	public void OnLoginGoogle(bool bLogined)
	{
		GetGlobalData().FACEBOOKID = MonoSingleton<KakaoManager>.Instance.GetPlayerID();
		RF2UI_Control.instance().facebook_json.SetJsonData(4021, true, new RF2Facebook_Json.OnServerReturn(this.OnCheckAccount));
		GlobalData.Instance().ServerStateStep = 12;
        MonoSingleton<KakaoManager>.Instance.FriendsList(null);
    }

	/// <summary>
	/// On ret 1 the server's stored social type, social id and user id replace the values step 9
	/// set. On any other ret those values stay, and step 11 follows either way.
	/// </summary>
	private void OnCheckSocialAccount(string wwwdata)
	{
		Result_4023 result_ = JsonReader.Deserialize<Result_4023>(wwwdata);
		if (result_.ret == 1)
		{
			GlobalData.Instance().login_SocialType = result_.data.socialType;
			GlobalData.Instance().login_SocialAccount = result_.data.socialID;
			GlobalData.Instance().login_SocialID = result_.data.userid;
		}
		GlobalData.Instance().ServerStateStep = 11;
	}

	/// <summary>
	/// Maps login_SocialType to the next step. -2 shows the buttons and parks at step 13; -1 checks
	/// the account as guest id "-1" and waits at step 12; 2 and 3 go to the Google Play and Game
	/// Center waits (20, 21). Any other type changes nothing.
	/// </summary>
	private void LoginWithSocail()
	{
		if (GlobalData.Instance().login_SocialType == -2)
		{
			this.ActiveLoginBtn();
			GlobalData.Instance().ServerStateStep = 13;
		}
		else
		{
			if (GlobalData.Instance().login_SocialType == -1)
			{
				GetGlobalData().FACEBOOKID = "-1";
				GlobalData.Instance().login_SocialType = -1;
				RF2UI_Control.instance().facebook_json.SetJsonData(4021, true, new RF2Facebook_Json.OnServerReturn(this.OnCheckAccount));
				GlobalData.Instance().ServerStateStep = 12;
			}
			else
			{
				if (GlobalData.Instance().login_SocialType == 2)
				{
					GlobalData.Instance().ServerStateStep = 20;
				}
				else
				{
					if (GlobalData.Instance().login_SocialType == 3)
					{
						GlobalData.Instance().ServerStateStep = 21;
					}
				}
			}
		}
	}

	/// <summary>
	/// Fills the localized labels, resets the popup mode and music flag, then asks for storage
	/// permissions; the flow continues in OnRequestPermission.
	/// </summary>
	public void StartLogin()
	{
		this.loginInfo.text = RF2UI_Control.instance().m_UI_SystemFont.GetLogin(19);
		this.guestLoginLabel.text = RF2UI_Control.instance().m_UI_SystemFont.GetLogin(18);
		this.plzNickInputLabel.text = RF2UI_Control.instance().m_UI_SystemFont.GetLogin(12);
		this.nickDesc.text = RF2UI_Control.instance().m_UI_SystemFont.GetLogin(13);
		this.mPlayState = 0;
		this.m_bIsLogoMove = false;
		this.RequestPoermission();
	}

	/// <summary>
	/// Called whether or not permission was granted; it asks for the server state and blocks input
	/// with the block panel.
	/// </summary>
	public void OnRequestPermission(Kakaogame.SDK.KGResult result, bool granted)
	{
		RF2UI_Control.instance().facebook_json.GetServerStateAndAd();
		RF2UI_Control.instance().blockPanel.SetActive(true);
	}

	/// <summary>
	/// Requests read and write access to external storage with an empty description and no optional
	/// permissions.
	/// </summary>
	public void RequestPoermission()
	{
		List<string> list;
		List<string> list2 = new List<string>();
		list2.Add("android.permission.READ_EXTERNAL_STORAGE");
		list2.Add("android.permission.WRITE_EXTERNAL_STORAGE");
		list = list2;
		string empty = string.Empty;
		List<string> others = new List<string>();
		Kakaogame.SDK.KGApplication.RequestPermissionsWithDescriptionPopup(list, others, empty, new Kakaogame.SDK.KGResultCallbackWithPermissionGranted(this.OnRequestPermission));
	}

	/// <summary>
	/// Splits a version number into dotted digits: 123 gives "1.2.3". The hundreds part is not
	/// limited, so 1052 gives "10.5.2".
	/// </summary>
	private static string VersionIntToString(int tver)
	{
		return string.Concat(new object[]
		{
			tver / 100,
			".",
			tver % 100 / 10,
			".",
			tver % 100 % 10
		});
	}

	/// <summary>
	/// Shows the login buttons and frees input; the music starts only on the first call after
	/// StartLogin.
	/// </summary>
	private void ActiveLoginBtn()
	{
		RF2UI_Control.instance().blockPanel.SetActive(false);
		this.Login_Btn_grp.SetActive(true);
		MonoSingleton<Analytics.Adbrix>.Instance.AdbrixFirstTimeExperience("Active_LoginBtn");
		if (!this.m_bIsLogoMove)
		{
			this.m_bIsLogoMove = true;
			this.m_audio.volume = SettingData.Instance().musicVolume;
			this.m_audio.Play();
		}
	}

	/// <summary>
	/// Routes the back key to the top popup and returns true if one took it. The general popup
	/// presses its positive button when button group 2 is shown and its negative one otherwise;
	/// then the Google popup is tried; then an open nickname popup is closed.
	/// </summary>
	private bool SetPopupKeyEvent()
	{
		bool flag = false;
		if (RF2UI_Control.instance().popup_control.Popup_General_Panel.Root.activeSelf)
		{
			if (RF2UI_Control.instance().popup_control.Popup_General_Panel.btn_grp[2].activeSelf)
			{
				RF2UI_Control.instance().popup_control.SetPopup_KeyPressEvent("2_positive_btn");
			}
			else
			{
				RF2UI_Control.instance().popup_control.SetPopup_KeyPressEvent("2_negative_btn");
			}
			flag = true;
		}
		if (!flag)
		{
			flag = RF2UI_Control.instance().popup_control.CheckGooglePopupBackKey();
		}
		if (!flag && this.nickInputPopup.activeSelf)
		{
			this.CloseNickProcess();
			flag = true;
		}
		return flag;
	}

	/// <summary>
	/// Refreshes the stored IDFA only while GameMain is at scene NIL or below.
	/// </summary>
	private void Login_Start2()
	{
		if (GameMain.Instance().CurrentScene > GameMain.SceneNum.NIL)
		{
			return;
		}
		string rF2IDFA = Support.GetIDFA();
		GetGlobalData().RF2IDFA = rF2IDFA;
	}

	/// <summary>
	/// Stores the given string as the account id and userName as its name, and returns true for any
	/// input.
	/// </summary>
	private bool IsValidEmail(string strIn)
	{
		GetGlobalData().FACEBOOKID = strIn;
		GetGlobalData().FACEBOOKNAME = this.userName;
		return true;
	}

	private void OnDestroy()
	{
		FaceBookID_Login_NGUI.Instance = null;
		this.mGlobalData = null;
	}

	/// <summary>
	/// Leaves the nickname popup and goes back to the login buttons with popup mode 0.
	/// </summary>
	private void CloseNickProcess()
	{
		this.mPlayState = 0;
		this.ActiveLoginBtn();
		this.Login_Popup.SetActive(false);
		this.nickInputPopup.SetActive(false);
	}

	/// <summary>
	/// Blocks input, then waits one frame at a time until the shop inventory and fish data have
	/// loaded before sending the login request.
	/// </summary>
	private IEnumerator LoginGame()
	{
		RF2UI_Control.instance().blockPanel.SetActive(true);
		yield return new WaitForEndOfFrame();
		long stTime = GotchaUI.UtcNowMilliseconds;
		ShopInvenMgr.Instance.LoadShopInven();
		while (ShopInvenMgr.Instance.shopInven == null)
		{
			yield return new WaitForEndOfFrame();
		}
		while (!GlobalData.Instance().bLoadFishData)
		{
			yield return new WaitForEndOfFrame();
		}
		// With the nickname popup open this registers the new account (4020, with the nickname typed).
		RF2UI_Control.instance().facebook_json.SetJsonData(this.nickInputPopup.activeSelf ? 4020 : 4022, true, new RF2Facebook_Json.OnServerReturn(this.OnGameLoginComplete));
		yield break;
	}

	/// <summary>
	/// On any ret other than 1 a message is shown and the login buttons return so the player can
	/// try again.
	/// </summary>
	private void OnCheckAccount(string wwwdata)
	{
		Result_4021 result_ = JsonReader.Deserialize<Result_4021>(wwwdata);
		if (result_.ret == 1)
		{
			if (result_.data.nickChangeAble == 1)
			{
				GameMain.Instance().IsTempNickName = true;
			}
			else
			{
				GameMain.Instance().IsTempNickName = false;
			}
			// An id with no account yet (user index 0) chooses its nickname first; NickRegistBtn then logs in.
			if (result_.data.userindex == 0)
				this.OpenNickInputPopup();
			else
				base.StartCoroutine(this.LoginGame());
		}
		else
		{
			PopupManager.Instance().ShowPopup(PopupWindowUI.WindowType.PW_SHORT, PopupWindowUI.ButtonType.PB_OK, 31);
			MonoSingleton<KakaoManager>.Instance.bCheckLogin = false;
			this.ActiveLoginBtn();
			// Back to step 8, so Update reacts to the player's next login attempt.
			GlobalData.Instance().ServerStateStep = 8;
		}
	}

	/// <summary>
	/// A confirmed guest login hides the buttons and starts a Kakao guest session; declining leaves
	/// the buttons up.
	/// </summary>
	public void OnClickGuestPopup(bool bYes)
	{
		if (bYes)
		{
			this.Login_Btn_grp.SetActive(false);
			// Step 7 logs in as this guest again on the next start.
			EncryptedPlayerPrefs.SetInt("EXIST_GUEST_LOGIN", 1);
			MonoSingleton<KakaoManager>.Instance.LoginGuest();
		}
	}

	/// <summary>
	/// Dispatches on the clicked object's name; unknown names do nothing.
	/// </summary>
	public void OnClickBtn_Login(GameObject go)
	{
		switch (go.name)
		{
		case "2_negative_btn":
			this.mPlayState = 0;
			this.Login_Popup.SetActive(false);
			break;
		// Only popup mode 3 (guest) acts, checking the account as id "-1"; mode 4 just closes the
		// popup.
		case "2_positive_btn":
			this.Login_Popup.SetActive(false);
			if (this.mPlayState == 3)
			{
				GetGlobalData().FACEBOOKID = "-1";
				this.Login_Btn_grp.SetActive(false);
				RF2UI_Control.instance().facebook_json.SetJsonData(4021, true, new RF2Facebook_Json.OnServerReturn(this.OnCheckAccount));
				this.mPlayState = 1;
			}
			break;
		case "Play_Btn":
			this.mPlayState = 3;
			this.Login_Popup.SetActive(true);
			this.keepGuestPopup.SetActive(true);
            this.Login_tween.ResetToBeginning();
            this.Login_tween.PlayForward();
            this.Login_text.text = RF2UI_Control.instance().m_SourceTextData.Get_Login_Guest();
			break;
		case "PlayWithFaceBook_Btn":
			this.mPlayState = 4;
			this.Login_Popup.SetActive(true);
			this.keepGuestPopup.SetActive(true);
            this.Login_tween.ResetToBeginning();
            this.Login_tween.PlayForward();
            this.Login_text.text = RF2UI_Control.instance().m_SourceTextData.Get_Login_Facebook();
			break;
		// A rejected nickname leaves the popup open with its error label; the block panel is
		// cleared only if it was up.
		case "NickRegistBtn":
			if (!this.IsBadWord(this.nickInput.value))
			{
				base.StartCoroutine(this.LoginGame());
			}
			else if (RF2UI_Control.instance().blockPanel.activeSelf)
			{
                RF2UI_Control.instance().blockPanel.SetActive(false);
			}
			break;
		case "GooglePlusBtn":
			MonoSingleton<SocialMgr>.Instance.LoginCameCenter(true);
			break;
		case "CloseNickBtn":
			this.CloseNickProcess();
			break;
		case "Guest_Btn":
		{
			string localString = RF2UI_Control.instance().m_UI_SystemFont.GetLocalString(33);
			RF2UI_Control.instance().popup_control.ShowPopupWithReturn(RF2UI_Popup_Control.PopupType.PB_YESNO, localString, new RF2UI_Popup_Control.OnPopupReturn(this.OnClickGuestPopup));
			break;
		}
		case "Kakao_Btn":
			this.Login_Btn_grp.SetActive(false);
            MonoSingleton<KakaoManager>.Instance.LoginKakao();
			break;
		// Connects first if needed, then step 20 makes Update wait for the connection;
		// GameCenter_Btn does the same with step 21.
		case "GooglePlus_Btn":
			if (!MonoSingleton<SocialMgr>.Instance.IsGameCenterConnect())
			{
				MonoSingleton<SocialMgr>.Instance.LoginCameCenter(false);
			}
            this.SendAdbrixClickLogin(2);
			GlobalData.Instance().ServerStateStep = 20;
			break;
		case "GameCenter_Btn":
            this.SendAdbrixClickLogin(3);
            if (!MonoSingleton<SocialMgr>.Instance.IsGameCenterConnect())
			{
				MonoSingleton<SocialMgr>.Instance.LoginCameCenter(false);
			}
			GlobalData.Instance().ServerStateStep = 21;
			break;
		}
	}

	/// <summary>
	/// Handles the 4020 and 4022 replies alike. ret 2 means the nickname is taken: input is freed
	/// and the error shows for 1.5 seconds while the popup stays open. ret 1 loads the account;
	/// anything else shows popup 31.
	/// </summary>
	private void OnGameLoginComplete(string wwwdata)
	{
		RF2Facebook_Json rF2Facebook_Json = RF2UI_Control.instance().facebook_json;
		rF2Facebook_Json.result_Json_4020 = JsonReader.Deserialize<Result_4020>(wwwdata);
		if (rF2Facebook_Json.result_Json_4020.ret == 2)
		{
			RF2UI_Control.instance().blockPanel.SetActive(false);
			this.nickErrorMsg.text = RF2UI_Control.instance().m_SourceTextData.GetGotchaTime("DuplicateNick");
			this.nickErrorMsg.gameObject.SetActive(true);
			base.Invoke("NickErrorClose", 1.5f);
		}
		else
		{
			if (rF2Facebook_Json.result_Json_4020.ret == 1)
			{
				long utcNowMilliseconds = GotchaUI.UtcNowMilliseconds;
                MonoSingleton<Analytics.Adbrix>.Instance.AdbrixFirstTimeExperience("Login_Complete");
				// Each flag is true only when the server sent exactly 1.
				MonoSingleton<KakaoManager>.Instance.SetEnableOS((rF2Facebook_Json.result_Json_4020.data.aos != 1) ? false : true, (rF2Facebook_Json.result_Json_4020.data.ios != 1) ? false : true);
				RF2UI_Control.instance().MemberShipGrp.SetVip(rF2Facebook_Json.result_Json_4020.data.vipUse == 1, rF2Facebook_Json.result_Json_4020.data.vipEndTime, rF2Facebook_Json.result_Json_4020.data.vipFreeEndTime);
				Player.Instance().VipRemainDays = rF2Facebook_Json.result_Json_4020.data.remainDay;
				// vipMax 7 gives 50 VIP energy and 30 gives 100; any other value leaves VipEnergy
				// as it was.
				if (rF2Facebook_Json.result_Json_4020.data.vipMax == 7)
				{
					Player.Instance().VipEnergy = 50;
				}
				else
				{
					if (rF2Facebook_Json.result_Json_4020.data.vipMax == 30)
					{
						Player.Instance().VipEnergy = 100;
					}
				}
				GlobalData.Instance().UserIndexID = rF2Facebook_Json.result_Json_4020.data.userindex;
				string userID = rF2Facebook_Json.result_Json_4020.data.userindex.ToString();
                MonoSingleton<Analytics.Adbrix>.Instance.UserID = userID;
                if (ShopInvenMgr.Instance != null)
                {
                    ShopInvenMgr.Instance.LoadShopInven();
                }
				SettingData.Instance().LoadData();
                SoundManager.Instance().SetVolume(SettingData.Instance().soundVolume);
                NGUITools.soundVolume = SettingData.Instance().soundVolume;
                Player player = Player.Instance();
				player.Reset();
                // Rank setup takes the level minus one, so userLv 1 is passed as 0.
                player.rankMan.SetCurRank4001(rF2Facebook_Json.result_Json_4020.data.userLv - 1, 0, 0);
                player.CurExp = rF2Facebook_Json.result_Json_4020.data.userExp;
                player.NextExp = rF2Facebook_Json.result_Json_4020.data.nextExp;
                player.TotalExp = rF2Facebook_Json.result_Json_4020.data.totalExp;
                player.Coins = (player.GetTempCoins = rF2Facebook_Json.result_Json_4020.data.SC);
                player.Bucks = (player.GetTempBucks = rF2Facebook_Json.result_Json_4020.data.coin);
				// The gauge arrives as a whole number out of 100: 75 becomes 0.75.
				player.SetTheHookBarValue = (float)rF2Facebook_Json.result_Json_4020.data.gauge / 100f;
				player.ChargeCount = rF2Facebook_Json.result_Json_4020.data.chargeCount;
				player.Energy = rF2Facebook_Json.result_Json_4020.data.energy;
				player.EnergyTime = rF2Facebook_Json.result_Json_4020.data.energyTime;
                rF2Facebook_Json.mFriendEvent.SetFriendship_Point(rF2Facebook_Json.result_Json_4020.data.fPoint);
				player.GotchaPoint = rF2Facebook_Json.result_Json_4020.data.token;
				if (rF2Facebook_Json.result_Json_4020.data.nickChangeAble == 1)
				{
					GameMain.Instance().IsTempNickName = true;
				}
				else
				{
					GameMain.Instance().IsTempNickName = false;
				}
				rF2Facebook_Json.Game_GetQuestList();
				rF2Facebook_Json.Energy_Sync();
				rF2Facebook_Json.GetDailyMissionList();
                RF2UI_Control.instance().resetShowDailyBonus();
                rF2Facebook_Json.GetChampTopRankerList();
				rF2Facebook_Json.GetNowPlayMission();
				// Marks the first install once; later logins find "1" and skip the write.
				string @string = PlayerPrefs.GetString("RF2FirstInstallCheck", "0");
				if (@string.Equals("0"))
				{
					PlayerPrefs.SetString("RF2FirstInstallCheck", "1");
					PlayerPrefs.Save();
				}
				player.LoadUseItemState(GlobalData.Instance().UserIndexID);
				Player.Instance().CheckEnergy = true;
				// The bad-word list is dropped, so a later nickname popup fetches it again.
				if (this.badwords != null)
				{
					this.badwords.Clear();
					this.badwords = null;
				}
				this.Login_Popup.SetActive(false);
				this.nickInputPopup.SetActive(false);
				GameMain.Instance().NICKNAME = rF2Facebook_Json.result_Json_4020.data.nickName;
				EncryptedPlayerPrefs.SetInt("ProfileOpen_ONOFF", (int)rF2Facebook_Json.result_Json_4020.data.profileShowFlag);
				this.GetMapList();
                RF2UI_Control.instance().rival_Manager.RequestRewardData();
                // Input stays blocked until WaitPackets sees the follow-up replies and changes
                // scene.
                base.StartCoroutine(this.WaitPackets());
                GlobalData.Instance().SaveLoginInfo();
                PackageShopMgr.Instance.SetPackageIcon();
                RF2UI_Control.instance().mTournamentDataMgr.RequestTournamentList(false);
                PlayerPrefs.SetInt("MSG_ONOFF", rF2Facebook_Json.result_Json_4020.data.message);
			}
			else
			{
				PopupManager.Instance().ShowPopup(PopupWindowUI.WindowType.PW_SHORT, PopupWindowUI.ButtonType.PB_OK, 31);
			}
		}
	}

	private void OnConnectGPGS(bool success)
	{
		MonoSingleton<SocialMgr>.Instance.bLaunchGPGS = false;
		MonoSingleton<SocialMgr>.Instance.bFinishConnectGPGS = true;
	}

	/// <summary>
	/// Groups each word, lowercased, by its first character: "abc" goes under "a". Every word needs
	/// at least one character, or Substring throws. On a ret other than 1 the list stays null and
	/// the popup does not open.
	/// </summary>
	public void OnBadWordList(string wwwdata)
	{
		Result_2001 result_ = JsonReader.Deserialize<Result_2001>(wwwdata);
		if (result_.ret == 1)
		{
            this.badwords = new Dictionary<string, List<string>>();
			for (int i = 0; i < result_.data.WordList.Count; i++)
			{
				string text = result_.data.WordList[i].word.ToLower();
				string text2 = text.Substring(0, 1);
				string item = text;
				if (this.badwords.ContainsKey(text2))
				{
                    this.badwords[text2].Add(item);
				}
				else
				{
                    this.badwords.Add(text2, new List<string>());
                    this.badwords[text2].Add(item);
				}
			}
			this.OpenNickInputPopup();
		}
	}

	/// <summary>
	/// Opening takes two passes when the list is missing: the 2001 request's callback builds the
	/// list and calls back here.
	/// </summary>
	private void OpenNickInputPopup()
	{
		if (this.badwords == null)
		{
			RF2UI_Control.instance().facebook_json.SetJsonData(2001, false, new RF2Facebook_Json.OnServerReturn(this.OnBadWordList));
			return;
		}
		RF2UI_Control.instance().blockPanel.SetActive(false);
		this.keepGuestPopup.SetActive(false);
		this.Login_Popup.SetActive(true);
        this.Login_tween.ResetToBeginning();
        this.Login_tween.PlayForward();
		this.nickInputPopup.SetActive(true);
		MonoSingleton<Analytics.Adbrix>.Instance.AdbrixFirstTimeExperience("NickName_Popup");
	}

	private void NickErrorClose()
	{
		this.nickErrorMsg.gameObject.SetActive(false);
	}

	/// <summary>
	/// Returns true and shows a message for 1.5 seconds when the nickname is empty, shorter than 2
	/// or longer than 10 characters, holds anything but ASCII letters, digits or Hangul syllables,
	/// or contains a listed word. badwords must already be loaded.
	/// </summary>
	public bool IsBadWord(string value)
	{
		value = value.ToLower();
		if (string.IsNullOrEmpty(this.nickInput.value))
		{
			this.nickErrorMsg.text = RF2UI_Control.instance().m_SourceTextData.GetGotchaTime("InputNick");
			this.nickErrorMsg.gameObject.SetActive(true);
			base.Invoke("NickErrorClose", 1.5f);
			return true;
		}
		if (value.Length < 2 || value.Length > 10)
		{
			this.nickErrorMsg.text = RF2UI_Control.instance().m_SourceTextData.GetGotchaTime("ErrorNick");
			this.nickErrorMsg.gameObject.SetActive(true);
			base.Invoke("NickErrorClose", 1.5f);
			return true;
		}
		if (Regex.IsMatch(value, "[^a-zA-Z0-9가-힣]"))
		{
			this.nickErrorMsg.text = RF2UI_Control.instance().m_SourceTextData.GetGotchaTime("SpecialNick");
			this.nickErrorMsg.gameObject.SetActive(true);
			base.Invoke("NickErrorClose", 1.5f);
			return true;
		}
		// Only words filed under a character of the nickname are tested, each against the whole
		// name: "xabc" with the word "ab" filed under "a" matches at index 1.
		for (int i = 0; i < value.Length; i++)
		{
			string key = value.Substring(i, 1);
			if (this.badwords.ContainsKey(key))
			{
                List<string> list = this.badwords[key];
				for (int j = 0; j < list.Count; j++)
				{
					if (value.Contains(list[j]))
					{
						this.nickErrorMsg.text = RF2UI_Control.instance().m_SourceTextData.GetGotchaTime("BadNick");
						this.nickErrorMsg.gameObject.SetActive(true);
						base.Invoke("NickErrorClose", 1.5f);
						return true;
					}
				}
			}
		}
		int num = -1;
        int length = value.Length;
        int index = 0;
		while (index < length)
		{
            char c = value[index];
			if (c >= '가' && c <= '\uD7AF')
			{
				if (num == -1)
				{
					num = index + 1;
				}
				else
				{
					int num2 = index - num;
					if (num2 == 0)
					{
						num = index + 1;
					}
					else
					{
						value = value.Remove(num, num2);
						num = -1;
						length = value.Length;
						index = -1;
					}
				}
			}
			index++;
		}
		return false;
	}

	/// <summary>
	/// Removes any leftover MapCamera object and fetches the player's friend texture only on the
	/// first entry, then changes scene to MapSelect.
	/// </summary>
	private void StartUI()
	{
		if (GameObject.FindGameObjectWithTag("MapCamera") != null)
		{
			UnityEngine.Object.Destroy(GameObject.FindGameObjectWithTag("MapCamera"));
		}
		GlobalData.Instance().CheckStart = true;
		if (!GlobalData.Instance().IsCheckBucksSync_MainUI)
		{
			GlobalData.Instance().IsCheckBucksSync_MainUI = true;
            RF2UI_Control.instance().GetFaceBookFriendsTextureMy();
		}
		GameMain.Instance().ChangeScene(GameMain.SceneNum.MapSelect);
	}

	public void EndUI()
	{
	}

	/// <summary>
	/// Sends request 5017 with no callback.
	/// </summary>
	private void GetMapList()
	{
		RF2UI_Control.instance().facebook_json.SetJsonData(5017, false, null);
	}

	/// <summary>
	/// Polls once per frame for the 2040 reply, then the daily album check, then rival setup, in
	/// that order, before freeing input and starting the map UI; if one never arrives the screen
	/// stays blocked.
	/// </summary>
	private IEnumerator WaitPackets()
	{
		do
		{
			yield return null;
		}
		while (RF2UI_Control.instance().facebook_json.result_Json_2040 == null);
		do
		{
			yield return null;
		}
		while (!DailyAlbum.Instance.isCheckDailyAlbum);
        do
        {
            yield return null;
        }
        while (!RF2UI_Control.instance().rival_Manager.IsInitRival);
		RF2UI_Control.instance().blockPanel.SetActive(false);
		this.StartUI();
		yield break;
	}

	public void CheckUnLoadResource()
	{
		base.StartCoroutine(this.UnloadResources());
	}

	/// <summary>
	/// Waits for the end of the frame, releases NGUI draw calls, unloads unused assets and then
	/// runs the garbage collector.
	/// </summary>
	private IEnumerator UnloadResources()
	{
		yield return new WaitForEndOfFrame();
		UIDrawCall.ReleaseAll();
		yield return Resources.UnloadUnusedAssets();
		GC.Collect();
		yield break;
	}

    /// <summary>
    /// Names the login button for analytics by index 0 to 3: 2 sends "GooglePlus" and 3 sends
    /// "GameCenter", and any other index throws.
    /// </summary>
    private void SendAdbrixClickLogin(int num)
    {
        string[] array = { "Guest", "FaceBook", "GooglePlus", "GameCenter" };
        MonoSingleton<Analytics.Adbrix>.Instance.AdbrixFirstTimeExperience("Click_Login_Button",array[num]);
    }
}
