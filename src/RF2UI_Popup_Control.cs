using UnityEngine;
using System.Collections;

/// <summary>
/// The shared popups of the UI: the general message popup (OK, Yes/No or none) whose answer goes
/// back to the screen that asked, the reward and present popups, the purchase, repair, sell and
/// "really?" questions, the battle pause window, the windows opened from prefabs, and the back-key
/// checks for each of them.
/// </summary>
public class RF2UI_Popup_Control : MonoBehaviour
{
	public enum PopupType
	{
		PB_NONE = 0,
		PB_OK,
		PB_YESNO,
	}

	public enum TitleType
	{
		NONE = 0,
	}

	// Popup message ids by meaning.
	public enum PopupMSG
	{
		POPUP_MSG_FAILED_CONNETION_MARBLEEVENT = 32,
	}

	// Reward popup icons.
	public enum ENERGY
	{
		FreeEnergy = 7,
	}

	public delegate void OnPopupReturn(bool bYes);

	// What Yes on the general popup does when it was opened as a question of this class.
	enum ConfirmKind
	{
		NONE,
		BUY_RECHARGE,
		BUY_EQUIPMENT,
		REPAIR_ALL,
		SELL_AQUA,
	}

	public Class_Popup_General_Panel Popup_General_Panel = new Class_Popup_General_Panel();
	public Class_Popup_EXIT_Panel Popup_Exit_Panel = new Class_Popup_EXIT_Panel();
	public Class_Popup_Pause_Panel Popup_Pause_Panel = new Class_Popup_Pause_Panel();
	public Class_Popup_Present_Panel Popup_Present_Panel = new Class_Popup_Present_Panel();
	public Class_Popup_030_Queset_Panel Popup_030_Queset_Panel = new Class_Popup_030_Queset_Panel();
	public Class_Popup_TournementReward_Panel Popup_TournementReward_Panel = new Class_Popup_TournementReward_Panel();
	public Class_Popup_TournementRanking_Panel Popup_TournementRanking_Panel = new Class_Popup_TournementRanking_Panel();
	public Class_Popup_googlePlay Popup_googlePlay = new Class_Popup_googlePlay();
	public Class_Popup_GotchaPoint_Panel Popup_GotchaPoint_Panel = new Class_Popup_GotchaPoint_Panel();

	public GameObject Popup_Back;				// dims the screen behind a popup
	public UISprite Popup_Back_Sprite;
	public GameObject PopupPoint;				// where prefab popups are placed
	public GameObject Popup_Account;			// carries AccountMgr
	public GameObject ComingSoonPopup;
	public Popup_Reward Popup_Reward;
	public GameObject[] Popup_Reward_Icon = new GameObject[0];	// by SetRewardPopupIcon kind
	public PopupManager mPopupManager;
	public StageInfoPopup stageInfoPopup;
	public QuestPopup questPopup;
	public Friend_Equip friendEquipPopup;
	public OpenMapPopup popup_openMap_Panel;
	public MembershipPopup popup_Membership;
	public ItemPurchasePopup popup_ItemPurchase;
	public UIAtlas Localize_01_UI;
	public UIAtlas Localize_02_UI;

	// Set only while such a popup is open.
	[System.NonSerialized] public GameObject popup_sellAquaFish;
	[System.NonSerialized] public GameObject TempRankUp_frefab;
	[System.NonSerialized] public GameObject LostLure;

	[HideInInspector] public int m_iPopupState = 0;			// failed-battle popup steps (cSystemFailed)
	[HideInInspector] public int m_iPopupState_Battle = 0;	// why the battle failed: 1 line, 2 tension
	[HideInInspector] public int pause_show_state = 0;		// 1: paused in the middle of a fight
	[HideInInspector] public bool bRankUpBlock = false;
	[HideInInspector] public bool IsCheckQuest = false;
	[HideInInspector] public bool bLack_Coins = false;
	[HideInInspector] public bool bLack_Bucks = false;
	[HideInInspector] public int m_iPopupComplete = -1;		// which completion message the next reply shows
	[HideInInspector] public int m_iPlusGotchaPoint = 0;	// rings the shown upgrade gives

	int m_iGeneralMsg = -1;
	OnPopupReturn m_PopupReturn = null;
	ConfirmKind m_eConfirm = ConfirmKind.NONE;

	int m_iConfirmCode = 0;
	int m_iConfirmPrice = 0;
	bool m_bConfirmBucks = true;

	int m_iRewardIcon = 0;
	bool m_bRewardEffect = true;
	int m_iBuyGetEffectKind = -1;

	UILabel m_labRewardValue;
	Setting_Phone_Panel m_SettingPanel = null;

	void Awake()
	{
		// The panels are made here where the scene leaves them out, and every popup starts hidden.
		Popup_General_Panel.Root = NeedPanel(Popup_General_Panel.Root, "Popup_General_Panel");
		Transform root = Popup_General_Panel.Root.transform;
		if (Popup_General_Panel.text_Label == null)
			Popup_General_Panel.text_Label = NeedLabel(root, "text_Label");
		if (Popup_General_Panel.btn_grp == null || Popup_General_Panel.btn_grp.Length < 3)
			Popup_General_Panel.btn_grp = new GameObject[] { NeedButton(root, "2_negative_btn"), NeedButton(root, "2_positive_btn"), NeedButton(root, "3_positive_btn_ok") };

		Popup_Exit_Panel.Root = NeedPanel(Popup_Exit_Panel.Root, "Popup_Exit_Panel");
		if (Popup_Exit_Panel.text_Label == null)
			Popup_Exit_Panel.text_Label = NeedLabel(Popup_Exit_Panel.Root.transform, "text_Label");

		Popup_Pause_Panel.Root = NeedPanel(Popup_Pause_Panel.Root, "Popup_Pause_Panel");
		Popup_Present_Panel.Root = NeedPanel(Popup_Present_Panel.Root, "Popup_Present_Panel");
		if (Popup_Present_Panel.text_Label_1 == null)
			Popup_Present_Panel.text_Label_1 = NeedLabel(Popup_Present_Panel.Root.transform, "text_Label_1");
		Popup_030_Queset_Panel.Root = NeedPanel(Popup_030_Queset_Panel.Root, "Popup_030_Queset_Panel");
		Popup_TournementReward_Panel.Root = NeedPanel(Popup_TournementReward_Panel.Root, "Popup_TournementReward_Panel");
		Popup_TournementRanking_Panel.Root = NeedPanel(Popup_TournementRanking_Panel.Root, "Popup_TournementRanking_Panel");
		Popup_googlePlay.Root = NeedPanel(Popup_googlePlay.Root, "Popup_googlePlay");
		Popup_GotchaPoint_Panel.Root = NeedPanel(Popup_GotchaPoint_Panel.Root, "Popup_GotchaPoint_Panel");
		if (Popup_GotchaPoint_Panel.labPointVaule == null)
			Popup_GotchaPoint_Panel.labPointVaule = NeedLabel(Popup_GotchaPoint_Panel.Root.transform, "labPointVaule");

		// RF2UI_Control finds the reward button by this path.
		Transform win = NeedChild(Popup_Reward.transform, "Win_ani").transform;
		NeedButton(NeedChild(win, "Btn_grp").transform, "620_positive_btn");
		m_labRewardValue = NeedLabel(win, "Reward_Value");
		if (Popup_Reward.UI_FontText == null)
			Popup_Reward.UI_FontText = new UILabel[] { NeedLabel(win, "Reward_Title") };

		Popup_Back.SetActive(false);
		Popup_Account.SetActive(false);
		ComingSoonPopup.SetActive(false);
		Popup_Reward.gameObject.SetActive(false);
		popup_openMap_Panel.gameObject.SetActive(false);
		popup_Membership.gameObject.SetActive(false);
		popup_ItemPurchase.gameObject.SetActive(false);
		friendEquipPopup.gameObject.SetActive(false);
		stageInfoPopup.gameObject.SetActive(false);
		questPopup.gameObject.SetActive(false);
	}

	GameObject NeedPanel(GameObject panelRoot, string name)
	{
		if (panelRoot == null)
			panelRoot = NeedChild(transform, name);
		panelRoot.SetActive(false);
		return panelRoot;
	}

	static GameObject NeedChild(Transform parent, string name)
	{
		Transform child = parent.Find(name);
		if (child == null)
		{
			child = new GameObject(name).transform;
			child.parent = parent;
			child.localPosition = Vector3.zero;
			child.localScale = Vector3.one;
		}
		return child.gameObject;
	}

	static UILabel NeedLabel(Transform parent, string name)
	{
		GameObject go = NeedChild(parent, name);
		UILabel label = go.GetComponent<UILabel>();
		return label != null ? label : go.AddComponent<UILabel>();
	}

	static GameObject NeedButton(Transform parent, string name)
	{
		GameObject go = NeedChild(parent, name);
		if (go.GetComponent<BoxCollider>() == null)
			go.AddComponent<BoxCollider>();
		return go;
	}

	#region General popup
	/// <summary>
	/// Shows message msgNum of the popup table. A Yes/No message without a callback is answered
	/// by AnswerByMessage.
	/// </summary>
	public void ShowGeneralPopup(int msgNum, PopupType type = PopupType.PB_OK, OnPopupReturn popupReturn = null)
	{
		// The open-slot question carries the slot counts and price.
		string msg = msgNum == 10129 ? AquariumUI.Instance.GetOpenSlotPoupMsg() : mPopupManager.GetPopupMessage(msgNum);
		OpenGeneralPopup(msgNum, type, msg, popupReturn);
	}

	public void ShowGeneralPopup(PopupMSG msg, PopupType type)
	{
		ShowGeneralPopup((int)msg, type);
	}

	public void ShowGeneralPopup(PopupType type, string msg, TitleType title = TitleType.NONE, OnPopupReturn popupReturn = null)
	{
		OpenGeneralPopup(-1, type, msg, popupReturn);
	}

	public void ShowPopupWithReturn(PopupType type, string msg, OnPopupReturn popupReturn = null)
	{
		OpenGeneralPopup(-1, type, msg, popupReturn);
	}

	void OpenGeneralPopup(int msgNum, PopupType type, string msg, OnPopupReturn popupReturn)
	{
		m_iGeneralMsg = msgNum;
		m_eConfirm = ConfirmKind.NONE;
		m_PopupReturn = popupReturn;
		// A question given as text goes back to the screen that asks such questions.
		if (popupReturn == null && msgNum < 0 && type == PopupType.PB_YESNO)
			m_PopupReturn = GetScreenReturn();

		Popup_General_Panel.text_Label.text = msg;
		GameObject[] btns = Popup_General_Panel.btn_grp;
		btns[0].SetActive(type == PopupType.PB_YESNO);
		btns[1].SetActive(type == PopupType.PB_YESNO);
		btns[2].SetActive(type == PopupType.PB_OK);
		for (int i = 0; i < 3; i++)
			btns[i].GetComponent<BoxCollider>().enabled = true;

		Popup_Back.SetActive(true);
		Popup_General_Panel.Root.SetActive(true);
	}

	// The store's bucks purchase, and the paused time-attack or rival contest, ask by text.
	OnPopupReturn GetScreenReturn()
	{
		if (RechargePurchase.Instance != null && RechargePurchase.Instance.IsActive)
			return RechargePurchase.Instance.OnYes;
		if (GameMain.Instance().CurrentScene == GameMain.SceneNum.Battle && BattleUI.Instance() != null)
		{
			if (RF2UI_Control.instance().timeAttack_Manager.IsTimeAttackBattle)
				return BattleUI.Instance().timeAttackBattleUI.OnClickPopup;
			if (RF2UI_Control.instance().rival_Manager.IsRivalBattle)
				return BattleUI.Instance().rivalBattleUI.OnClickPopup;
		}
		return null;
	}

	/// <summary>
	/// The buttons of the general popup, or of the quit popup when it is the one open:
	/// "2_positive_btn" and "3_positive_btn_ok" answer yes, "2_negative_btn" answers no.
	/// </summary>
	public void OnClickBTN(GameObject go)
	{
		if (Popup_Exit_Panel.Root.activeSelf && !Popup_General_Panel.Root.activeSelf)
		{
			if (go.name == "2_positive_btn")
				Application.Quit();
			else
				CloseExitPopup();
			return;
		}
		SetPopup_KeyPressEvent(go.name);
	}

	public void SetPopup_KeyPressEvent(string btnName)
	{
		switch (btnName)
		{
		case "2_positive_btn":
		case "3_positive_btn_ok":
			AnswerGeneralPopup(true);
			break;
		case "2_negative_btn":
			AnswerGeneralPopup(false);
			break;
		}
	}

	void AnswerGeneralPopup(bool bYes)
	{
		if (!Popup_General_Panel.Root.activeSelf)
			return;
		Popup_General_Panel.Root.SetActive(false);
		Popup_Back.SetActive(false);
		popup_sellAquaFish = null;

		int msgNum = m_iGeneralMsg;
		OnPopupReturn popupReturn = m_PopupReturn;
		ConfirmKind confirm = m_eConfirm;
		m_iGeneralMsg = -1;
		m_PopupReturn = null;
		m_eConfirm = ConfirmKind.NONE;

		// A popup opened through PopupManager is answered through its CheckResult.
		if (mPopupManager.Enabled)
			mPopupManager.result = (int)(bYes ? PopupWindowUI.PopupResult.PR_YES : PopupWindowUI.PopupResult.PR_NO);
		else if (popupReturn != null)
			popupReturn(bYes);
		else if (confirm != ConfirmKind.NONE)
		{
			if (bYes)
				DoConfirm(confirm);
		}
		else
			AnswerByMessage(msgNum, bYes);
	}

	// The numbered messages whose answer does something.
	void AnswerByMessage(int msgNum, bool bYes)
	{
		RF2UI_Control ui = RF2UI_Control.instance();
		switch (msgNum)
		{
		case 40:	// purchase done
			ShowBuyGetEffect();
			return;
		case 10126:	// a new account was made
		case 10127:	// replace this device's account?
			Popup_Account.GetComponent<AccountMgr>().OnPopupYes(bYes);
			return;
		case 10129:	// open one more aquarium slot?
		case 10130:	// the aquarium is full: go there?
			ui.goGoToAqua.GetComponent<FishTankToAquaPanel>().OnClickPoup(bYes);
			return;
		}
		if (!bYes)
			return;
		switch (msgNum)
		{
		case 4:		// not enough bucks: buy some?
			ui.ShowRechargeBucks();
			break;
		case 27:	// not enough coins
			ui.ShowRechargeCoin();
			break;
		case 71:	// not enough energy
			ui.ShowRechargeEnergy();
			break;
		case 9:		// the rod is worn out: repair it?
			ShopInvenMgr.Instance.ShowMyInven(ItemType.ROD);
			break;
		case 28:	// the line is worn out
			ShopInvenMgr.Instance.ShowMyInven(ItemType.LINE);
			break;
		case 81:	// quit the game?
			Application.Quit();
			break;
		case 10122:	// renew the daily album with bucks?
			DailyAlbum.Instance.RenewBucks();
			break;
		}
	}

	void ShowConfirm(ConfirmKind kind, RF2UI_Popup_Contents.E_CONTENT content, OnPopupReturn popupReturn, params object[] values)
	{
		string msg = string.Format(mPopupManager.GetPopupMessage((int)content), values);
		OpenGeneralPopup((int)content, PopupType.PB_YESNO, msg, popupReturn);
		m_eConfirm = kind;
	}

	void DoConfirm(ConfirmKind kind)
	{
		RF2Facebook_Json facebook = RF2UI_Control.instance().facebook_json;
		switch (kind)
		{
		case ConfirmKind.BUY_RECHARGE:
			// 1000600+: coins, 1000610+: energy, 1000700+: consumable items, all paid in bucks.
			int buyKind = m_iConfirmCode >= 1000700 ? 2 : (m_iConfirmCode >= 1000610 ? 1 : 0);
			facebook.Equip_Buy_Coin_Enegry_Item(buyKind, m_iConfirmCode, 1);
			break;
		case ConfirmKind.BUY_EQUIPMENT:
			// Kind 3: gear by code, 1000000+id in bucks or the id in coins, 1000400+ reels,
			// 1000500+ tackle boxes.
			facebook.Equip_Buy_Coin_Enegry_Item(3, m_iConfirmCode, 1);
			break;
		case ConfirmKind.REPAIR_ALL:
			// Gear 99: every equipped piece.
			SoundManager.Instance().PlaySnd(SoundManager.eSoundIndex.Repair, false);
			facebook.Equip_Repair(99, 0, 0);
			break;
		case ConfirmKind.SELL_AQUA:
			AquariumUI.Instance.SellAllFish();
			break;
		}
	}
	#endregion

	#region Purchases
	void SetConfirmValue(int code, int price, bool bBucks)
	{
		m_iConfirmCode = code;
		m_iConfirmPrice = price;
		m_bConfirmBucks = bBucks;
	}

	public void SetRechargeValue_Coin(int code, int price)			{ SetConfirmValue(code, price, true); }
	public void SetRechargeValue_Energy(int code, int price)		{ SetConfirmValue(code, price, true); }
	public void SetRechargeValue_Consumables(int code, int price)	{ SetConfirmValue(code, price, true); }

	/// <summary>
	/// Asks to buy what the last SetRechargeValue_* named; Yes sends the purchase.
	/// </summary>
	public void ShowBucksSyncPopup(int code, PopupType type)
	{
		m_iConfirmCode = code;
		ShowConfirm(ConfirmKind.BUY_RECHARGE, RF2UI_Popup_Contents.E_CONTENT.BUY_BUCKS, null, m_iConfirmPrice);
	}

	public void SetRodPurchaseValue(RodData rd, int price, int index)			{ SetConfirmValue(0, price, true); }
	public void SetRodPurchaseValue_Coin(RodData rd, int price, int index)		{ SetConfirmValue(0, price, false); }
	public void SetLinePurchaseValue(LineData ld, int price, int index)		{ SetConfirmValue(0, price, true); }
	public void SetLinePurchaseValue_Coin(LineData ld, int price, int index)	{ SetConfirmValue(0, price, false); }
	public void SetLurePurchaseValue(LureData ld, int price, int index)		{ SetConfirmValue(0, price, true); }
	public void SetLurePurchaseValue_Coin(LureData ld, int price, int index)	{ SetConfirmValue(0, price, false); }
	public void SetReelPurchaseValue(int price, int index)						{ SetConfirmValue(0, price, true); }
	public void SetTackleBoxPurchaseValue(int code, int price)					{ SetConfirmValue(code, price, true); }

	/// <summary>
	/// Asks to buy the gear the last Set*PurchaseValue priced; code says which gear.
	/// </summary>
	public void ClickEquipmentButton(int code)
	{
		m_iConfirmCode = code;
		ShowConfirm(ConfirmKind.BUY_EQUIPMENT, m_bConfirmBucks ? RF2UI_Popup_Contents.E_CONTENT.BUY_BUCKS : RF2UI_Popup_Contents.E_CONTENT.BUY_COINS, null, m_iConfirmPrice);
	}

	public void ShowItemPurchasePopup(int itemKind, int nindex, int price)
	{
		popup_ItemPurchase.ShowPopup(itemKind, price);
	}

	/// <summary>
	/// Adds bucks the store gave outside a purchase reply.
	/// </summary>
	public void BaseBucksSync(int bucks)
	{
		Player.Instance().GetTempBucks = (int)Player.Instance().Bucks + bucks;
	}

	public void ShowTrialPay_earned(int bucks)
	{
		string msg = string.Format(mPopupManager.GetPopupMessage((int)RF2UI_Popup_Contents.E_CONTENT.TRIALPAY_EARNED), bucks);
		ShowGeneralPopup(PopupType.PB_OK, msg);
	}

	/// <summary>
	/// 0 bucks, 1 coins, 2 energy: the counter that the OK of the next "purchase done" message
	/// flies to.
	/// </summary>
	public void SetBuyGetEffectKind(int kind)
	{
		m_iBuyGetEffectKind = kind;
	}

	void ShowBuyGetEffect()
	{
		RF2UI_Control ui = RF2UI_Control.instance();
		Vector3 pos = Popup_General_Panel.Root.transform.position;
		switch (m_iBuyGetEffectKind)
		{
		case 0: ui.VFX_GetReward_Bucks.ShowEffect(pos); break;
		case 1: ui.VFX_GetReward_Coin.ShowEffect(pos); break;
		case 2: ui.VFX_GetReward_Energy.ShowEffect(pos); break;
		}
		m_iBuyGetEffectKind = -1;
	}

	public void OpenMembershipPopup()
	{
		popup_Membership.OpenPopup();
	}

	/// <summary>
	/// "Really spend?" for a gacha draw (kind 2) or a time-attack reset (kind 0); currency 1 is
	/// bucks, 2 rings. The answer goes to that screen's AfterReallyPopup.
	/// </summary>
	public void OpenReallyPopup(int currency, int price, int kind)
	{
		OnPopupReturn popupReturn;
		if (kind == 2)
			popupReturn = GotchaUI.Instance.AfterReallyPopup;
		else
			popupReturn = TimeAttackPopup.Instance.AfterReallyPopup;
		RF2UI_Popup_Contents.E_CONTENT content = currency == 2 ? RF2UI_Popup_Contents.E_CONTENT.REALLY_RING : RF2UI_Popup_Contents.E_CONTENT.REALLY_BUCKS;
		ShowConfirm(ConfirmKind.NONE, content, popupReturn, price);
	}

	/// <summary>
	/// The rival contest's paid retry.
	/// </summary>
	public void OpenReallyPopup(PopupWhatString what, int price, PopupBtnTypes btnType)
	{
		ShowConfirm(ConfirmKind.NONE, RF2UI_Popup_Contents.E_CONTENT.REALLY_BUCKS, BattleUI.Instance().rivalBattleUI.OnCliclRetryYes, price);
	}
	#endregion

	#region Repair, sell, completion
	public void SetAllRepairValue_Coin(int rodID, int lineID, int cost)
	{
		SetConfirmValue(0, cost, false);
	}

	public void ShowRepairPopup(int gear, int coin)
	{
		ShowConfirm(ConfirmKind.REPAIR_ALL, RF2UI_Popup_Contents.E_CONTENT.REPAIR_ALL, null, coin);
	}

	// The repair question is the general popup, which the back key closes before this check.
	public bool checkRepairBackKey()
	{
		return false;
	}

	public void OpenSellAquaPopup(int coins, int gems)
	{
		ShowConfirm(ConfirmKind.SELL_AQUA, RF2UI_Popup_Contents.E_CONTENT.SELL_AQUA_ALL, null, coins, gems);
		popup_sellAquaFish = Popup_General_Panel.Root;
	}

	public void CloseSellAuqaFishPopup()
	{
		AnswerGeneralPopup(false);
	}

	public void SetPopupComplete(int kind)
	{
		m_iPopupComplete = kind;
	}

	public void SetPlusGotchaPointByUpgrade(int point)
	{
		m_iPlusGotchaPoint = point;
	}
	#endregion

	#region Reward popup
	/// <summary>
	/// 0 coins, 1 bucks, 7 energy, 11 quest coins; other kinds show no effect.
	/// </summary>
	public void SetRewardPopupIcon(int kind)
	{
		m_iRewardIcon = kind;
		for (int i = 0; i < Popup_Reward_Icon.Length; i++)
			Popup_Reward_Icon[i].SetActive(i == kind);
	}

	public void SetRewardPopup_Value(string value)
	{
		m_labRewardValue.text = value;
	}

	/// <summary>
	/// bEffect: OK sends the reward flying to its counter.
	/// </summary>
	public void ShowRewardPopup(bool bEffect = true)
	{
		m_bRewardEffect = bEffect;
		RewardButton().GetComponent<BoxCollider>().enabled = true;
		Popup_Back.SetActive(true);
		Popup_Reward.gameObject.SetActive(true);
	}

	GameObject RewardButton()
	{
		return Popup_Reward.transform.Find("Win_ani").Find("Btn_grp").Find("620_positive_btn").gameObject;
	}

	/// <summary>
	/// The reward popup's OK: the effect plays and Close_PopupReward closes it.
	/// </summary>
	public void OnClickReward_030(GameObject go)
	{
		int effect = -1;
		if (m_bRewardEffect)
		{
			switch (m_iRewardIcon)
			{
			case 0: case 11: effect = 0; break;
			case 1: case 2: effect = 1; break;	// 2: the daily missions' bucks (DailyMissionEvent's reward type 1)
			case 7: effect = 3; break;
			}
		}
		RF2UI_Control.instance().ShowEffectPopup(effect);
	}

	public IEnumerator Close_PopupReward()
	{
		yield return new WaitForSeconds(0.5f);
		Popup_Reward.gameObject.SetActive(false);
		Popup_Back.SetActive(false);
		RewardButton().GetComponent<BoxCollider>().enabled = true;
		// A bought package shows its next reward (as GetItemUI.CloseGetItem does after a gear).
		if (SpecialPackageMgr.Instance().IsGetAfterBuy())
			SpecialPackageMgr.Instance().GetPackageItem();
	}

	/// <summary>
	/// The present box caught in battle.
	/// </summary>
	public void ShowRewardWindow(int kind)
	{
		// Present_Panel fills its three lines itself; the panel made here has one.
		if (Popup_Present_Panel.text_Label_2 == null)
			Popup_Present_Panel.text_Label_1.text = mPopupManager.GetPopupMessage(22);
		Popup_Back.SetActive(true);
		Popup_Present_Panel.Root.SetActive(true);
	}

	public void OnClickPresent(GameObject go)
	{
		Popup_Present_Panel.Root.SetActive(false);
		Popup_Back.SetActive(false);
	}

	public bool IsPopupShow
	{
		get { return Popup_Present_Panel.Root.activeSelf || Popup_Reward.gameObject.activeSelf || Popup_General_Panel.Root.activeSelf; }
	}

	public void OnClickQuestRankUp(GameObject go)
	{
		Destroy(TempRankUp_frefab);
		TempRankUp_frefab = null;
		bRankUpBlock = false;
	}
	#endregion

	#region Battle pause
	public void ShowQuestInfoWindow_Pause(int kind)
	{
		Popup_Pause_Panel.Root.SetActive(true);
		ShowQuestInfoWindow_Pause_Update();
	}

	// Coins and bucks follow purchases made while paused.
	public void ShowQuestInfoWindow_Pause_Update()
	{
		UILabel[] labels = Popup_Pause_Panel.CoinBucks_Label;
		if (labels != null && labels.Length > 1)
		{
			labels[0].text = Player.Instance().Coins.ToString();
			labels[1].text = Player.Instance().Bucks.ToString();
		}
	}

	/// <summary>
	/// The pause window's buttons: go on, give up the fish (the lure is lost mid-fight), or
	/// leave for the map.
	/// </summary>
	public void OnClickQuestInfo(GameObject go)
	{
		switch (go.name)
		{
		case "Pause_Resume_btn":
			CheckBackKeyPause();
			break;
		case "Pause_GiveUp_btn":
			Popup_Pause_Panel.Root.SetActive(false);
			StateManager.Instance().ChangeState(pause_show_state == 1 ? eState.state_Failed : eState.state_Idle);
			break;
		case "Pause_Map_btn":
			Popup_Pause_Panel.Root.SetActive(false);
			GameMain.Instance().ChangeScene(GameMain.SceneNum.MapSelect);
			break;
		}
	}

	public bool CheckBackKeyPause()
	{
		if (!Popup_Pause_Panel.Root.activeSelf)
			return false;
		Popup_Pause_Panel.Root.SetActive(false);
		StateManager.Instance().ChangePrevState();
		return true;
	}
	#endregion

	#region Windows
	T OpenPrefabPopup<T>(string path, string name) where T : Component
	{
		GameObject go = AssetBundleMgr.LoadABPrefab(path, name);
		go.transform.parent = RF2UI_Control.instance().UI_Root_prefab_Popup.transform;
		go.transform.localPosition = PopupPoint.transform.localPosition;
		go.transform.localScale = Vector3.one;
		return go.GetComponent<T>();
	}

	public void ShowSetting()
	{
		if (m_SettingPanel == null)
			m_SettingPanel = OpenPrefabPopup<Setting_Phone_Panel>("Assets/AB_Prefab/Popup2/", "Setting_Phone_Panel");
		Popup_Back.SetActive(true);
	}

	/// <summary>
	/// 13: the settings window.
	/// </summary>
	public void DestoryPopup(int kind)
	{
		if (kind == 13 && m_SettingPanel != null)
		{
			Destroy(m_SettingPanel.gameObject);
			m_SettingPanel = null;
			Popup_Back.SetActive(false);
		}
	}

	public bool CheckSettingBackKey()
	{
		return m_SettingPanel != null && m_SettingPanel.CheckBackKey();
	}

	public void ChangeSettingLoginBtn()
	{
		if (m_SettingPanel != null)
			m_SettingPanel.SetLoginInOutBtn();
	}

	public void ShowAccountMgrPopup()
	{
		Popup_Account.GetComponent<AccountMgr>().OpnePopup();
	}

	public void ShowFriendEquip(string nickName, int userIndex)
	{
		friendEquipPopup.ShowUserEquip(nickName, userIndex);
	}

	public void OpenTimeAttackPopup()
	{
		if (TimeAttackPopup.Instance == null)
			OpenPrefabPopup<TimeAttackPopup>("Assets/AB_Prefab/Popup2/", "TimeAttackPopup");
	}

	public void ShowExitPopup()
	{
		Popup_Exit_Panel.text_Label.text = mPopupManager.GetPopupMessage(81);
		Popup_Exit_Panel.Root.SetActive(true);
	}

	public void CloseExitPopup()
	{
		Popup_Exit_Panel.Root.SetActive(false);
	}

	public void ShowGooglePlayPopUp()
	{
		Popup_googlePlay.Root.SetActive(true);
	}

	public bool CheckGooglePopupBackKey()
	{
		if (!Popup_googlePlay.Root.activeSelf)
			return false;
		Popup_googlePlay.Root.SetActive(false);
		RF2UI_Control.instance().isLoadGooglePopup = false;
		return true;
	}

	public void ShowGotchaPointPopup()
	{
		Popup_GotchaPoint_Panel.labPointVaule.text = Player.Instance().GotchaPoint.ToString();
		Popup_Back.SetActive(true);
		Popup_GotchaPoint_Panel.Root.SetActive(true);
	}

	public void CloseGotchPointPopup()
	{
		Popup_GotchaPoint_Panel.Root.SetActive(false);
		Popup_Back.SetActive(false);
	}

	public void CloseOpenMapPopup()
	{
		popup_openMap_Panel.gameObject.SetActive(false);
		Popup_Back.SetActive(false);
	}

	public void CloseComingSoonPopup()
	{
		ComingSoonPopup.SetActive(false);
	}

	public bool CheckBackKeyQuest_030()
	{
		if (!Popup_030_Queset_Panel.Root.activeSelf)
			return false;
		Popup_030_Queset_Panel.Root.SetActive(false);
		return true;
	}

	/// <summary>
	/// The back key closes an open spot album (RF2Facebook_Json opens it as a prefab instance).
	/// </summary>
	public bool CheckSpotAlbumBackKey()
	{
		MapFishInfo info = FindObjectOfType<MapFishInfo>();
		if (info == null)
			return false;
		info.ClickClose();
		return true;
	}

	// No code here opens a fish tank upgrade or fish sale question, so the back key passes on.
	public bool CheckBackKeyUpgradeFishTank()				{ return false; }
	public bool CheckBackKeySellFish()						{ return false; }
	public bool CheckBackKeySellFish_SelectMap()			{ return false; }
	public bool CheckBackKeySellFish_BattleMapAniPlay()		{ return false; }

	/// <summary>
	/// Points the localized sprites at the atlas of their kind again after a language change.
	/// </summary>
	public void SetLocalizeChange(int language)
	{
		csLocal2[] locals = FindObjectsOfType<csLocal2>();
		for (int i = 0; i < locals.Length; i++)
			locals[i].GetComponent<UISprite>().atlas = locals[i].localNum == 1 ? Localize_01_UI : Localize_02_UI;
	}
	#endregion
}
