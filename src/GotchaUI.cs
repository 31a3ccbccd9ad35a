/*
 * Runs the gacha draw screen. Awake hides the window and sends sync request 5016; OnGotchaSync
 * then fills prices, grade ranges and list buttons, and only after that shows the window. A
 * draw-button click goes to OnGotcha, which stores the chosen type and free flag in shared fields
 * and checks the player's currency. It then either opens a confirm popup, whose answer comes back
 * through AfterReallyPopup, or calls RequestGotcha, which sends request 5022. Free draws try to
 * show an ad first and resume in AfterShowAd. GotchaResult and BonusGotchaResult parse reply JSON,
 * update the player's currencies and pass the pack to the result UI.
 */
using System;
using JsonFx.Json;
using UnityEngine;

public class GotchaUI : MonoBehaviour
{
    [HideInInspector]
    public const int GotchaGaPoint = 100;

    public GameObject window;
    public Transform trBackBtn;
    public GameObject specialGotchaBtn;
    public GameObject normalGotchaBtn;
    public UILabel presentPointLabel;
    public GotchaResultUI result;
    public UILabel normalPriceLabel;
    public UILabel specialPriceLabel;
    public UILabel special5PriceLabel;
    public UILabel normalRingPriceLabel;
    public UILabel specialRingPriceLabel;
    public UILabel presentPointPriceLabel;
    public UILabel gotchaTitle;
    public UILabel special5Title;
    public UILabel specialTitle;
    public UILabel normalTitle;
    public UILabel specialRingTitle;
    public UILabel normalRingTitle;
    public UILabel presentPointTitle;
    public UILabel[] rodLureLineLabels;
    public UIPanel Panel_Scroll_View;
    public UILabel[] labMinGradeStar;
    public UILabel[] labMaxGRadeStar;
    /// <summary>
    /// Button that started a free draw. It is set only on the free paths, so FreeGotcha and
    /// AfterShowAd expect a free button to have been clicked first. Its collider stays disabled
    /// while the ad or request is pending.
    /// </summary>
    private GameObject ClickedGo;
    public GameObject[] goListBtn;
    /// <summary>
    /// Millisecond offset added to local UTC time by UtcNowMilliseconds. It is static, so every
    /// caller shares it.
    /// </summary>
    public static long TimeGap;

    [HideInInspector]
    public GOTCHA_TYPE currentGotchaType;
    [HideInInspector]
    public int m_bIsFree;

    /// <summary>
    /// Time-format strings, filled by SetLocalStrings from the gotcha text table.
    /// </summary>
    private string dayHourMin;
    private string hourMin;
    private string min;
    private string sec;
    /// <summary>
    /// True while a PopupManager yes/no popup opened here is showing. Update polls the popup's
    /// answer only while this is set, and CheckBackKey ignores the back key while it is set.
    /// </summary>
    private bool bPopup;
    /// <summary>
    /// True only between OpenResultByMail and OpenResult, which passes it to the result UI and then
    /// clears it.
    /// </summary>
    private bool isMail;

    [HideInInspector]
    public bool waitPacket;

    private int m_iNormalPrice;
    private int m_iSpecialPrice;
    private int m_iSpecial5Price;
    private int m_iNormalRingPrice;
    private int m_iSpecialRingPrice;
    private int m_iPresentPointPrice;
    /// <summary>
    /// Records that the friend panel was closed to show this screen, so OnDestroy can reopen it.
    /// </summary>
    private bool fromFriendWindow;
    private int m_iMinSpecialGrade;
    private int m_iMaxSpecialGrade;
    private int m_iMinNormalGrade;
    private int m_iMaxNormalGrade;
    /// <summary>
    /// The list popup currently open. There is at most one, because OpenGotchaList destroys the old
    /// one before loading a new one.
    /// </summary>
    private GameObject goGotchaListPopup;

    /// <summary>
    /// Static so OpenGotchaUI can set it before the instance exists. OnGotchaSync reads it.
    /// </summary>
    private static bool m_bIsShowSpecialPack = false;

    public enum GOTCHA_TYPE
    {
        /// <summary>
        /// NONE means no draw is pending. AfterShowAd resets the type to NONE when the ad is not
        /// finished.
        /// </summary>
        NONE = 0,
        NORMAL = 1004100,
        NORMAL10 = 1004001,
        SPECIAL = 1004102,
        SPECIAL5 = 1004103,
        PRESENTPOINT = 1004004,
        NORMALRING = 1004104,
        SPECIALRING = 1004105,
    }

    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so it is null whenever the screen is not loaded.
    /// </summary>
    public static GotchaUI Instance { get; private set; }

    /// <summary>
    /// Milliseconds since the Unix epoch, plus TimeGap. For example, 1000 ms after the epoch with
    /// TimeGap 500 gives 1500.
    /// </summary>
    public static long UtcNowMilliseconds
    {
        get
        {
            DateTime epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            return (long)((DateTime.UtcNow - epoch).TotalMilliseconds + TimeGap);
        }
    }

    /// <summary>
    /// Fills the titles and format strings from the text tables. Every label in rodLureLineLabels
    /// gets the same "RodLine" text.
    /// </summary>
    public void SetLocalStrings()
    {
        RF2UI_Control control = RF2UI_Control.instance();
        dayHourMin = control.m_SourceTextData.GetGotchaTime("Dhm");
        hourMin = control.m_SourceTextData.GetGotchaTime("Hm");
        min = control.m_SourceTextData.GetGotchaTime("M");
        sec = control.m_SourceTextData.GetGotchaTime("S");
        gotchaTitle.text = control.m_SourceTextData.GetGotchaTime("GotchaTitle");
        special5Title.text = control.m_SourceTextData.GetGotchaTime("Special5Title");
        specialTitle.text = control.m_SourceTextData.GetGotchaTime("SpecialTitle");
        normalTitle.text = control.m_SourceTextData.GetGotchaTime("NormalTitle");
        presentPointTitle.text = control.m_SourceTextData.GetGotchaTime("PresentPointTitle");
        normalRingTitle.text = control.m_UI_SystemFont.GetLocalString(12);
        specialRingTitle.text = control.m_UI_SystemFont.GetLocalString(11);
        foreach (UILabel label in rodLureLineLabels)
        {
            label.text = control.m_SourceTextData.GetGotchaTime("RodLine");
        }
    }

    /// <summary>
    /// Instance is set first so other code can find the screen. The window and result stay hidden
    /// until the 5016 reply reaches OnGotchaSync.
    /// </summary>
    private void Awake()
    {
        Instance = this;
        currentGotchaType = GOTCHA_TYPE.NONE;
        bPopup = false;
        window.SetActive(false);
        result.CloseResult(true);
        isMail = false;
        RF2UI_Control.instance().m_UI_SystemFont.SetGotchaRatio();
        SetLocalStrings();
        result.rodUpgradeFX.transform.parent.gameObject.SetActive(true);
        RF2UI_Control.instance().facebook_json.SetJsonData(5016, true, OnGotchaSync);
    }

    /// <summary>
    /// Shows the screen once the 5016 sync reply arrives: it stores prices and grade ranges from
    /// the reply, then updates the labels.
    /// </summary>
    private void OnGotchaSync(string wwwdata)
    {
        Result_5016 sync = JsonReader.Deserialize<Result_5016>(wwwdata);
        Result_4008 storeInfo = RF2UI_Control.instance().facebook_json.result_Json_4008;

        Player.Instance().GotchaPoint = sync.data.token;
        m_iNormalPrice = sync.data.no_bucks;
        m_iSpecialPrice = sync.data.ad_bucks;
        // The five-draw price is derived, not sent by the server. For example, ad_bucks 30 gives
        // 150.
        m_iSpecial5Price = m_iSpecialPrice * 5;
        m_iNormalRingPrice = sync.data.no_token;
        m_iSpecialRingPrice = sync.data.ad_token;
        m_iMinSpecialGrade = sync.data.a_type1;
        m_iMaxSpecialGrade = sync.data.a_type2;
        m_iMinNormalGrade = sync.data.n_type1;
        m_iMaxNormalGrade = sync.data.n_type2;

        normalPriceLabel.text = m_iNormalPrice.ToString();
        specialPriceLabel.text = m_iSpecialPrice.ToString();
        special5PriceLabel.text = m_iSpecial5Price.ToString();
        normalRingPriceLabel.text = m_iNormalRingPrice.ToString();
        specialRingPriceLabel.text = m_iSpecialRingPrice.ToString();

        // The present-point price is element 1 of the sales-price array for item 1004004.
        m_iPresentPointPrice = storeInfo.GetStoreInfo_Sales_Price(1004004)[1];
        presentPointPriceLabel.text = m_iPresentPointPrice.ToString();

        for (int i = 0; i < labMinGradeStar.Length; i++)
        {
            // Labels at indices 0, 1 and 3 show the special grade range, and every other index
            // shows the normal range.
            bool isSpecial = i == 0 || i == 1 || i == 3;
            labMinGradeStar[i].text = (isSpecial ? m_iMinSpecialGrade : m_iMinNormalGrade).ToString();
        }
        for (int i = 0; i < labMaxGRadeStar.Length; i++)
        {
            bool isSpecial = i == 0 || i == 1 || i == 3;
            labMaxGRadeStar[i].text = (isSpecial ? m_iMaxSpecialGrade : m_iMaxNormalGrade).ToString();
        }

        // Only list_on equal to 1 shows the list buttons; any other value hides all of them.
        bool showList = sync.data.list_on == 1;
        foreach (GameObject listBtn in goListBtn)
        {
            listBtn.SetActive(showList);
        }

        if (NGUITools.GetActive(Friend_Panel.Instance.mainWindow))
        {
            fromFriendWindow = true;
            Friend_Panel.Instance.CloseFriendPanel();
        }

        RF2UI_Control.instance().SetOffBackground();
        // In the battle scene, UI root group 0 is switched on and BattleUI is told that the gotcha
        // screen is opening.
        if (GameMain.Instance().CurrentScene == GameMain.SceneNum.Battle)
        {
            RF2UI_Control.instance().Root_grp[0].SetActive(true);
            BattleUI.Instance().OpenGotcha();
        }

        // The window opens only after every label above has been filled.
        window.SetActive(true);
        SetPresentPoint();

        if (m_bIsShowSpecialPack)
        {
            RF2UI_Control.instance().ShowSpecialPack(false, "Gotcha");
        }
    }

    /// <summary>
    /// During tutorial 4, the tutorial moves to its next step after a 0.4 second wait.
    /// </summary>
    private void Start()
    {
        if (TutorialMgr.Instance().IsPlayingTutorial(4))
        {
            TutorialMgr.Instance().NextTutorialWithWait(0.4f);
        }
    }

    /// <summary>
    /// Cleanup runs here because CloseGotchaUI destroys the whole object. It refreshes the red dot
    /// with the current time, hands control back through BackFromGotchaAqua, and reopens the friend
    /// panel if it was closed on open.
    /// </summary>
    private void OnDestroy()
    {
        Instance = null;
        if (ReddotManager.Instance != null)
        {
            ReddotManager.Instance.SetRedDot(UtcNowMilliseconds);
        }
        if (GameMain.Instance() != null && RF2UI_Control.instance() != null)
        {
            RF2UI_Control.instance().BackFromGotchaAqua();
        }
        if (fromFriendWindow)
        {
            fromFriendWindow = false;
            Friend_Panel.Instance.OpenFriendPanel();
        }
    }

    /// <summary>
    /// Stores the special-pack flag for OnGotchaSync, then asks RF2UI_Control to load the screen.
    /// </summary>
    public static void OpenGotchaUI(bool bShowSpecialPack)
    {
        m_bIsShowSpecialPack = bShowSpecialPack;
        RF2UI_Control.instance().LoadGotcha();
    }

    public void CloseGotchaUI()
    {
        // Destroying the object triggers OnDestroy. After that, the next notice is shown if the
        // notice queue has not ended.
        NGUITools.Destroy(gameObject);
        if (!NoticeMgr.Instance().bEndNotice)
        {
            NoticeMgr.Instance().nextNotice();
        }
    }

    public void SetPresentPoint()
    {
        // Shows the player's FriendPoint value in the present-point label.
        presentPointLabel.text = Player.Instance().FriendPoint.ToString();
    }

    public void OnClickInfo(GameObject go)
    {
        if (go.name == "10_Info_btn")
        {
            RF2UI_Control.instance().popup_control.ShowGeneralPopup(10123, RF2UI_Popup_Control.PopupType.PB_OK);
        }
    }

    /// <summary>
    /// Sends 5022 with no callback, and re-enables the clicked button right after sending.
    /// </summary>
    private void FreeGotcha()
    {
        waitPacket = true;
        if (currentGotchaType == GOTCHA_TYPE.SPECIAL)
        {
            MonoSingleton<Analytics.Adbrix>.Instance.AdbrixRetention("Gotcha", "SPECIAL_FREE");
        }
        else if (currentGotchaType == GOTCHA_TYPE.NORMAL)
        {
            MonoSingleton<Analytics.Adbrix>.Instance.AdbrixRetention("Gotcha", "NORMAL_FREE");
        }
        RF2UI_Control.instance().facebook_json.SetJsonData(5022, true, null);
        ClickedGo.GetComponent<Collider>().enabled = true;
    }

    /// <summary>
    /// Disables the clicked button's collider to block repeat taps. If an ad is ready, it shows the
    /// ad and the flow continues in AfterShowAd; otherwise the free draw is requested at once.
    /// </summary>
    public void ClickFreeCotcha()
    {
        ClickedGo.GetComponent<Collider>().enabled = false;
        if (MonoSingleton<Analytics.AdManager>.Instance.GetIsReady(true))
        {
            MonoSingleton<Analytics.AdManager>.Instance.ShowAd(1);
        }
        else
        {
            FreeGotcha();
        }
    }

    /// <summary>
    /// If the ad was not completed, no request is sent: the button is re-enabled and the type goes
    /// back to NONE.
    /// </summary>
    public void AfterShowAd(bool bComplete)
    {
        if (bComplete)
        {
            FreeGotcha();
        }
        else
        {
            ClickedGo.GetComponent<Collider>().enabled = true;
            currentGotchaType = GOTCHA_TYPE.NONE;
        }
    }

    /// <summary>
    /// Dispatches on the clicked object's name. Paid draw buttons set the type and fall through to
    /// the checks below. Free, utility and list buttons return early. The normal button counts as
    /// free during tutorial 4.
    /// </summary>
    public void OnGotcha(GameObject go)
    {
        switch (go.name)
        {
            case "SpecialGotchaBtn5":
                m_bIsFree = 0;
                currentGotchaType = GOTCHA_TYPE.SPECIAL5;
                break;
            case "SpecialGotchaBtn":
                m_bIsFree = 0;
                currentGotchaType = GOTCHA_TYPE.SPECIAL;
                break;
            case "SpecialGotchaBtn_Free":
            case "SpecialGotchaBtn_Free_NoAd":
                ClickedGo = go;
                m_bIsFree = 1;
                currentGotchaType = GOTCHA_TYPE.SPECIAL;
                ClickFreeCotcha();
                return;
            case "NormalGotchaBtn":
                m_bIsFree = TutorialMgr.Instance().IsPlayingTutorial(4) ? 1 : 0;
                currentGotchaType = GOTCHA_TYPE.NORMAL;
                break;
            case "NormalGotchaBtn_Free":
            case "NormalGotchaBtn_Free_NoAd":
                ClickedGo = go;
                m_bIsFree = 1;
                currentGotchaType = GOTCHA_TYPE.NORMAL;
                ClickFreeCotcha();
                return;
            case "SpecialRingGotchaBtn":
                m_bIsFree = 0;
                currentGotchaType = GOTCHA_TYPE.SPECIALRING;
                break;
            case "NormalRingGotchaBtn":
                m_bIsFree = 0;
                currentGotchaType = GOTCHA_TYPE.NORMALRING;
                break;
            case "NormalGotchaBtn10":
                m_bIsFree = 0;
                currentGotchaType = GOTCHA_TYPE.NORMAL10;
                break;
            case "PPGotchaBtn":
                m_bIsFree = 0;
                currentGotchaType = GOTCHA_TYPE.PRESENTPOINT;
                break;
            case "GotchaBackBtn":
                CloseGotchaUI();
                return;
            case "OpenPPPopupBtn":
                RF2UI_Control.instance().ShowFriendPointPopup();
                return;
            case "OpenGPPopupBtn":
                RF2UI_Control.instance().popup_control.ShowGotchaPointPopup();
                return;
            case "Special5GotchaList":
                OpenGotchaList(0, 2);
                return;
            case "SpecialGotchaList":
                OpenGotchaList(0, 1);
                return;
            case "NormalGotchaList":
                OpenGotchaList(2, 0);
                return;
            case "SpecialRingList":
                OpenGotchaList(0, 4);
                return;
            case "NormalRingList":
                OpenGotchaList(2, 3);
                return;
        }

        // Ring draws are paid in GotchaPoint. With too few points, popup 10133 is shown; otherwise
        // a confirm popup opens with the price.
        if (currentGotchaType == GOTCHA_TYPE.NORMALRING)
        {
            if (Player.Instance().GotchaPoint < m_iNormalRingPrice)
            {
                RF2UI_Control.instance().popup_control.ShowGeneralPopup(10133, RF2UI_Popup_Control.PopupType.PB_OK);
            }
            else
            {
                RF2UI_Control.instance().popup_control.OpenReallyPopup(2, m_iNormalRingPrice, 2);
            }
            return;
        }

        if (currentGotchaType == GOTCHA_TYPE.SPECIALRING)
        {
            if (Player.Instance().GotchaPoint < m_iSpecialRingPrice)
            {
                RF2UI_Control.instance().popup_control.ShowGeneralPopup(10133, RF2UI_Popup_Control.PopupType.PB_OK);
            }
            else
            {
                RF2UI_Control.instance().popup_control.OpenReallyPopup(2, m_iSpecialRingPrice, 2);
            }
            return;
        }

        // Paid normal draws cost Bucks. A free normal draw (the tutorial case) skips this block
        // and reaches RequestGotcha below.
        if (currentGotchaType == GOTCHA_TYPE.NORMAL && m_bIsFree == 0)
        {
            if (Player.Instance().Bucks < m_iNormalPrice)
            {
                ShowNotEnoughBucksPopup();
            }
            else
            {
                RF2UI_Control.instance().popup_control.OpenReallyPopup(1, m_iNormalPrice, 2);
            }
            return;
        }

        // A special draw with m_bIsFree set to 1 returns here without sending anything.
        if (currentGotchaType == GOTCHA_TYPE.SPECIAL)
        {
            if (m_bIsFree == 0 && Player.Instance().Bucks < m_iSpecialPrice)
            {
                ShowNotEnoughBucksPopup();
            }
            else if (m_bIsFree == 0)
            {
                RF2UI_Control.instance().popup_control.OpenReallyPopup(1, m_iSpecialPrice, 2);
            }
            return;
        }

        if (currentGotchaType == GOTCHA_TYPE.SPECIAL5)
        {
            if (Player.Instance().Bucks < m_iSpecial5Price)
            {
                ShowNotEnoughBucksPopup();
            }
            else
            {
                RF2UI_Control.instance().popup_control.OpenReallyPopup(1, m_iSpecial5Price, 2);
            }
            return;
        }

        // Types with no check above, such as NORMAL10 and PRESENTPOINT, are requested at once
        // without a confirm popup.
        RequestGotcha();
    }

    /// <summary>
    /// Sets bPopup so that Update polls the yes/no answer.
    /// </summary>
    private void ShowNotEnoughBucksPopup()
    {
        PopupManager.Instance().ShowPopup(PopupWindowUI.WindowType.PW_SHORT, PopupWindowUI.ButtonType.PB_YESNO, 4);
        bPopup = true;
    }

    /// <summary>
    /// Logs an analytics tag for the current type and sends 5022. NORMAL10 has no tag.
    /// </summary>
    private void RequestGotcha()
    {
        waitPacket = true;
        switch (currentGotchaType)
        {
            case GOTCHA_TYPE.SPECIAL:
                MonoSingleton<Analytics.Adbrix>.Instance.AdbrixRetention("Gotcha", "SPECIAL");
                break;
            case GOTCHA_TYPE.SPECIAL5:
                MonoSingleton<Analytics.Adbrix>.Instance.AdbrixRetention("Gotcha", "SPECIAL5");
                break;
            case GOTCHA_TYPE.NORMAL:
                MonoSingleton<Analytics.Adbrix>.Instance.AdbrixRetention("Gotcha", "NORMAL");
                break;
            case GOTCHA_TYPE.PRESENTPOINT:
                MonoSingleton<Analytics.Adbrix>.Instance.AdbrixRetention("Gotcha", "PRESENTPOINT");
                break;
            case GOTCHA_TYPE.NORMALRING:
                MonoSingleton<Analytics.Adbrix>.Instance.AdbrixRetention("Gotcha", "NORMAL_RING");
                break;
            case GOTCHA_TYPE.SPECIALRING:
                MonoSingleton<Analytics.Adbrix>.Instance.AdbrixRetention("Gotcha", "SPECIAL_RING");
                break;
        }
        RF2UI_Control.instance().facebook_json.SetJsonData(5022, true, null);
    }

    /// <summary>
    /// Only a yes answer sends the request. A no answer keeps currentGotchaType as it was.
    /// </summary>
    public void AfterReallyPopup(bool bYes)
    {
        if (bYes)
        {
            RequestGotcha();
        }
    }

    /// <summary>
    /// Clears the special-pack flag so the screen loaded for mail does not show the pack.
    /// </summary>
    public static void GotchaByMail(int gotchaNumber, GotchaResultInner pack)
    {
        m_bIsShowSpecialPack = false;
        RF2UI_Control.instance().LoadGotchaByMail(gotchaNumber, pack);
    }

    /// <summary>
    /// Mail number 1000 becomes a free normal draw, and 1001 or 1002 a free special draw. Any other
    /// number keeps the previous type. The window stays hidden, so only the result shows.
    /// </summary>
    public void OpenResultByMail(int gotchaNumber, GotchaResultInner pack)
    {
        isMail = true;
        window.SetActive(false);
        if (gotchaNumber == 1000)
        {
            m_bIsFree = 1;
            currentGotchaType = GOTCHA_TYPE.NORMAL;
        }
        else if (gotchaNumber == 1001 || gotchaNumber == 1002)
        {
            m_bIsFree = 1;
            currentGotchaType = GOTCHA_TYPE.SPECIAL;
        }
        RF2UI_Control.instance().firend_Manager.CheckBackKeyInBox();
        OpenResult(pack);
    }

    /// <summary>
    /// isMail is cleared after use, so later results are treated as non-mail.
    /// </summary>
    public void OpenResult(GotchaResultInner pack)
    {
        result.OpenResult(pack, isMail);
        isMail = false;
    }

    /// <summary>
    /// ret 2 shows the shortfall popup for the current type; the normal-draw yes/no popup is polled
    /// by Update. ret 1 refreshes all currencies, the friendship point and the draw timers, then
    /// opens the result. Other ret values do nothing.
    /// </summary>
    public void GotchaResult(string wwwdata)
    {
        Result_5015 response = JsonReader.Deserialize<Result_5015>(wwwdata);
        if (response.ret == 2)
        {
            if (currentGotchaType == GOTCHA_TYPE.NORMAL || currentGotchaType == GOTCHA_TYPE.NORMAL10)
            {
                PopupManager.Instance().ShowPopup(PopupWindowUI.WindowType.PW_LONG, PopupWindowUI.ButtonType.PB_YESNO, 27);
                bPopup = true;
            }
            else if (currentGotchaType == GOTCHA_TYPE.SPECIAL || currentGotchaType == GOTCHA_TYPE.SPECIAL5)
            {
                ShowNotEnoughBucksPopup();
            }
            else if (currentGotchaType == GOTCHA_TYPE.PRESENTPOINT)
            {
                RF2UI_Control.instance().popup_control.ShowGeneralPopup(61, RF2UI_Popup_Control.PopupType.PB_OK);
            }
            else if (currentGotchaType == GOTCHA_TYPE.NORMALRING || currentGotchaType == GOTCHA_TYPE.SPECIALRING)
            {
                RF2UI_Control.instance().popup_control.ShowGeneralPopup(10133, RF2UI_Popup_Control.PopupType.PB_OK);
            }
        }
        else if (response.ret == 1)
        {
            Player player = Player.Instance();
            player.Bucks = response.data.bucks;
            player.Coins = response.data.SC;
            player.GaPoint = response.data.gaPoint;
            player.GotchaPoint = response.data.token;
            RF2UI_Control.instance().firend_Manager.SetFriendship_Point(response.data.pPoint);
            SetPresentPoint();
            ReddotManager.Instance.normalGotchaTime = response.data.t1000_time;
            ReddotManager.Instance.specialGotchaTime = response.data.t1001_time;
            RF2UI_Control.instance().SetGotchaAlram();
            OpenResult(response.data);
        }
    }

    /// <summary>
    /// Only ret 1 is handled. It updates just GaPoint and the red dot before showing the result.
    /// </summary>
    public void BonusGotchaResult(string wwwdata)
    {
        Result_5019 response = JsonReader.Deserialize<Result_5019>(wwwdata);
        if (response.ret == 1)
        {
            Player player = Player.Instance();
            player.GaPoint = response.data.gaPoint;
            if (ReddotManager.Instance != null)
            {
                ReddotManager.Instance.SetRedDot(UtcNowMilliseconds);
            }
            SetPresentPoint();
            OpenResult(response.data);
        }
    }

    /// <summary>
    /// Polls the open popup. Answer 1 opens the recharge screen (coins for normal draws, bucks for
    /// special ones) and answer 2 just closes. Any other value keeps polling on the next frame.
    /// </summary>
    private void Update()
    {
        if (!bPopup)
        {
            return;
        }

        int popupResult = PopupManager.Instance().CheckResult();
        if (popupResult == 1)
        {
            if (currentGotchaType == GOTCHA_TYPE.NORMAL || currentGotchaType == GOTCHA_TYPE.NORMAL10)
            {
                RF2UI_Control.instance().ShowRechargeCoin();
            }
            else if (currentGotchaType == GOTCHA_TYPE.SPECIAL || currentGotchaType == GOTCHA_TYPE.SPECIAL5)
            {
                RF2UI_Control.instance().ShowRechargeBucks();
            }
            bPopup = false;
        }
        else if (popupResult == 2)
        {
            bPopup = false;
        }
    }

    /// <summary>
    /// Checks in priority order and returns true when the key was used. An open popup or a pending
    /// packet blocks the key. An open list popup is closed. An open result swallows the key.
    /// Otherwise an open window is closed.
    /// </summary>
    public bool CheckBackKey()
    {
        if (bPopup)
        {
            return false;
        }
        if (goGotchaListPopup != null)
        {
            goGotchaListPopup.GetComponent<GotchaList>().ClosePopup();
            return true;
        }
        if (NGUITools.GetActive(result.gameObject))
        {
            return true;
        }
        if (waitPacket)
        {
            return false;
        }
        if (NGUITools.GetActive(window))
        {
            CloseGotchaUI();
            return true;
        }
        return false;
    }

    public bool IsActive()
    {
        return NGUITools.GetActive(result.gameObject) || NGUITools.GetActive(window);
    }

    /// <summary>
    /// gKind 0 or 1 uses the special grades, 2 the normal grades and 4 a fixed range of 5 to 5; any
    /// other value leaves 0 to 0. For example, "NormalRingList" passes (2, 3): the normal grades
    /// with ratio kind 3.
    /// </summary>
    public void OpenGotchaList(int gKind, int ratioKind)
    {
        if (goGotchaListPopup != null)
        {
            Destroy(goGotchaListPopup);
            goGotchaListPopup = null;
        }

        RF2UI_Control.instance().m_UI_SystemFont.SetGotckaRatioKind(ratioKind);

        int minGrade = 0;
        int maxGrade = 0;
        if (gKind == 0 || gKind == 1)
        {
            minGrade = m_iMinSpecialGrade;
            maxGrade = m_iMaxSpecialGrade;
        }
        else if (gKind == 2)
        {
            minGrade = m_iMinNormalGrade;
            maxGrade = m_iMaxNormalGrade;
        }
        else if (gKind == 4)
        {
            minGrade = 5;
            maxGrade = 5;
        }

        goGotchaListPopup = AssetBundleMgr.LoadABPrefab("Assets/AB_Prefab/UI/", "GotchaListPopup");
        // The local transform is reset so the popup sits at this screen's origin with no rotation
        // and unit scale.
        goGotchaListPopup.transform.parent = transform;
        goGotchaListPopup.transform.localPosition = Vector3.zero;
        goGotchaListPopup.transform.localRotation = Quaternion.identity;
        goGotchaListPopup.transform.localScale = Vector3.one;
        goGotchaListPopup.GetComponent<GotchaList>().OpenPopup(minGrade, maxGrade);
    }
}
