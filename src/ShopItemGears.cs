/*
 * Shows one rod or line entry of the gear shop. SetRod or SetLine stores the item and index, fills
 * the labels from the player's inventory data and instantiates the gear's prefab under rodPos or
 * linePos. OnClickBuy checks the local point balance, then sends request 5024. OnReceiveBuyResult
 * applies the server's coin, buy count and price, adds the gear to the inventory and opens a
 * popup. Update then polls the PopupManager until the popup returns, and AfterPopup either
 * refreshes this entry with an animated bar or reloads the whole gear shop.
 */
using UnityEngine;
using JsonFx.Json;

public class ShopItemGears : MonoBehaviour
{
	private bool m_bIsRod;
	private int m_iIndex;

	public UILabel labName;
	public UISprite[] sprStar;
	public UIProgressBar countBar;
	public UILabel  labCount;
	public UILabel  labAmountTxt;
	public UILabel  labPrice;
	public UILabel  labBuyCount;
	public GameObject goBuyBtn;
	public GameObject goSoldOutBtn;
	public GameObject goComplete;
	public UILabel  labSoldOutTxt;
	public Transform rodPos;
	public Transform linePos;

	public UILabel labMaxValue;
	public UILabel labCurValue;

	public GameObject goBgRod;
	public GameObject goBgLine;
	public GameObject goIconPow;
	public GameObject goIconTen;

	private GearItem mItemData;

	/// <summary>
	/// bPopup makes Update poll the popup; m_iAfterPopup selects what AfterPopup does: 0 nothing, 1
	/// refresh this entry, 2 reload the gear shop.
	/// </summary>
	private bool bPopup;
	private int m_iAfterPopup;

	/// <summary>
	/// Grade of the gear last shown, used only to pick the analytics grade label after a purchase.
	/// </summary>
	private int m_iGrade;

	void Update(){
		if( bPopup )
		{
			int iCheckPopupReturn = PopupManager.Instance().CheckResult();
			// Return codes 1 and 2 are handled alike: polling stops and AfterPopup runs once.
			if(iCheckPopupReturn == 1) //close
			{
				bPopup = false;
				AfterPopup();
			}else if( iCheckPopupReturn == 2 ){
				bPopup = false;
				AfterPopup();
			}
		}
	}

	void AfterPopup()
	{
		if( m_iAfterPopup == 1 ){
			UpdateInfo();
		}else if( m_iAfterPopup == 2 ){
			RechargePurchase.Instance.RefreshGearShop();
		}
	}

	public void SetRod(int index, GearItem itemData)
	{
		m_iIndex = index;
		mItemData = itemData;

		m_bIsRod = true;

		// The index and item are stored first because SetRodInfo, CreateRodPrf and the buy
		// handlers read them.
		SetRodInfo(false);
		CreateRodPrf();
	}

	public void SetRodInfo(bool bIsBarAni)
	{
		int gearIndex =mItemData.eIndex;

		bool bIsComplete  = false;
		labAmountTxt.text = RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip((int)STORE_EQUIP_NUM.AMOUNTOFHAVE);  //STORE_EQUIP_NUM
		labSoldOutTxt.text = RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip((int)STORE_EQUIP_NUM.SOLDOUTTXT);  //STORE_EQUIP_NUM
		
		bool isExist = Player.Instance().Inventory.IsExistRod(gearIndex);
		RodData data = Player.Instance().Inventory.GetRodDataFromID(gearIndex);
		
		m_iGrade = data.RodGrade;
		labName.text = data.RodName_lang;

		int iGrade = data.RodGrade;
		for( int i=0 ; i<sprStar.Length ; i++ ){
			sprStar[i].gameObject.SetActive(i < iGrade);
		}	

		float fAmount = 0f;
		// The bar fill is the owned count over the count needed at the current upgrade level, so 3
		// of 5 gives 0.6 and "3 / 5"; a gear not owned shows an empty bar and "0".
		if( isExist ){
			int iMaxCount = data.GetNextCount( data.UpgradeLevel );
			fAmount = (float)data.CurCount / (float)iMaxCount;
			labCount.text = data.CurCount + " / " + iMaxCount;
			// Complete from level index maxLevel - 1 on, so with maxLevel 5 the gear completes at
			// UpgradeLevel 4.
			if( data.UpgradeLevel >= data.maxLevel-1 ){
				bIsComplete = true;
			}
		}else{
			fAmount = 0f;
			labCount.text = "0";
		}
		
		if( bIsBarAni == false ){
			countBar.value = fAmount;
		}else{
			// iTween animates the y of a Vector2 from the current bar value to the new one over
			// 0.4 s after a 0.1 s delay, calling ChangeBarValue by name, so that method must keep
			// its name.
			iTween.ValueTo(gameObject, iTween.Hash("from", new Vector2(0f, countBar.value), "to", new Vector2(0f, fAmount), 
			                                       "time", 0.4f, "delay", 0.1f,
			                                       "onupdate", "ChangeBarValue"));
		}

		///<price> 
		labPrice.text =  string.Empty + mItemData.price;
		// Shows the number the next purchase would be: 2 bought of 5 allowed reads "3 / 5".
		labBuyCount.text = (mItemData.buy_count+1) + " / " + RechargePurchase.Instance.gearShopInfo.data.s_equip_buy_max;

		labCurValue.text = data.power + string.Empty;
		// Current power next to the power at the top level index, maxLevel - 1.
		labMaxValue.text = data.getPowerByLevel(data.maxLevel-1)+ string.Empty;
		///</price>

		///<button>
		if( bIsComplete ){
			// A completed gear shows the complete mark even when the buy limit is also reached.
			goComplete.SetActive(true);
			goBuyBtn.SetActive(false);
			goSoldOutBtn.SetActive(false);
		}else {
			if( mItemData.buy_count >= RechargePurchase.Instance.gearShopInfo.data.s_equip_buy_max ){
				goBuyBtn.SetActive(false);
				goSoldOutBtn.SetActive(true);
				goComplete.SetActive(false);
			}else{
				goBuyBtn.SetActive(true);
				goSoldOutBtn.SetActive(false);
				goComplete.SetActive(false);
			}
		}
		///</button>

		///<set icon bg>
		goBgRod.SetActive(true);
		goIconPow.SetActive(true);

		goBgLine.SetActive(false);
		goIconTen.SetActive(false);
		///</set icon bg>
	}

	public void CreateRodPrf()
	{
		int gearIndex = mItemData.eIndex;
		RodData curRodData = Player.Instance().Inventory.GetRodDataFromID(gearIndex);
		
		// The prefab is placed under rodPos with a zeroed local transform and gets rodPos's layer
		// on every child, so it draws with the rest of the entry.
		GameObject newObj = AssetBundleMgr.LoadABPrefab("Assets/AB_Prefab/Rod_prefab/", curRodData.abPrefabPath);
		newObj.AddComponent<TempAniFramePause>();
		newObj.transform.parent = rodPos;
		newObj.transform.localPosition = Vector3.zero;
		newObj.transform.localRotation = Quaternion.identity;
		newObj.transform.localScale = Vector3.one;
		GlobalData.Instance().SetLayerRecursively(newObj, rodPos.gameObject.layer);
	}

	/// <summary>
	/// Works like SetRod for fishing lines, showing tension instead of power and the line
	/// background and icon.
	/// </summary>
	public void SetLine(int index, GearItem itemData)
	{
		m_iIndex = index;
		mItemData = itemData;
		
		m_bIsRod = false;
		
		SetLineInfo(false);
		CreateLinePrf();
	}
	
	public void SetLineInfo(bool bIsBarAni)
	{
		int gearIndex =mItemData.eIndex;

		bool bIsComplete  = false;
		labAmountTxt.text = RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip((int)STORE_EQUIP_NUM.AMOUNTOFHAVE);  //STORE_EQUIP_NUM
		labSoldOutTxt.text = RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip((int)STORE_EQUIP_NUM.SOLDOUTTXT);  //STORE_EQUIP_NUM
		
		bool isExist = Player.Instance().Inventory.IsExistLine(gearIndex);
		LineData data = Player.Instance().Inventory.GetLineDataFromID(gearIndex);
		
		m_iGrade = data.LineGrade;
		labName.text = data.LineName_lang;
		
		int iGrade = data.LineGrade;
		for( int i=0 ; i<sprStar.Length ; i++ ){
			sprStar[i].gameObject.SetActive(i < iGrade);
		}	


		float fAmount = 0f;
		if( isExist ){
			int iMaxCount = data.GetNextCount( data.UpgradeLevel );
			fAmount = (float)data.CurCount / (float)iMaxCount;
			countBar.value = fAmount;
			labCount.text = data.CurCount + " / " + iMaxCount;
			if( data.UpgradeLevel >= data.maxLevel-1 ){
				bIsComplete = true;
			}
		}else{
			fAmount = 0f;
			labCount.text = "0";
		}
		
		if( bIsBarAni == false ){
			countBar.value = fAmount;
		}else{
			iTween.ValueTo(gameObject, iTween.Hash("from", new Vector2(0f, countBar.value), "to", new Vector2(0f, fAmount), 
			                                       "time", 0.4f, "delay", 0.1f,
			                                       "onupdate", "ChangeBarValue"));
		}

		///<price> 
		labPrice.text =   string.Empty + mItemData.price;
		labBuyCount.text = (mItemData.buy_count+1) + " / " + RechargePurchase.Instance.gearShopInfo.data.s_equip_buy_max;
		
		labCurValue.text = data.tension + string.Empty;
		labMaxValue.text = data.getTensionByLevel(data.maxLevel-1)+ string.Empty;
		///</price>
		
		///<button>
		if( bIsComplete ){
			goComplete.SetActive(true);
			goBuyBtn.SetActive(false);
			goSoldOutBtn.SetActive(false);
		}else {
			if( mItemData.buy_count >= RechargePurchase.Instance.gearShopInfo.data.s_equip_buy_max ){
				goBuyBtn.SetActive(false);
				goSoldOutBtn.SetActive(true);
				goComplete.SetActive(false);
			}else{
				goBuyBtn.SetActive(true);
				goSoldOutBtn.SetActive(false);
				goComplete.SetActive(false);
			}
		}
		///</button>

		///<set icon bg>
		goBgRod.SetActive(false);
		goIconPow.SetActive(false);
		
		goBgLine.SetActive(true);
		goIconTen.SetActive(true);
		///</set icon bg>
	}
	
	public void CreateLinePrf()
	{
		int gearIndex = mItemData.eIndex;
		LineData curLineInfo = Player.Instance().Inventory.GetLineDataFromID(gearIndex);

		GameObject newObj = AssetBundleMgr.LoadABPrefab("Assets/AB_Prefab/Fishline_prefab/", curLineInfo.abPrefabPath);
		newObj.transform.parent = linePos;
		newObj.transform.localPosition = Vector3.zero;
		newObj.transform.localRotation = Quaternion.identity;
		newObj.transform.localScale = Vector3.one;
		GlobalData.Instance().SetLayerRecursively(newObj, linePos.gameObject.layer);
	}

	/// <summary>
	/// Runs after a successful purchase and re-reads the inventory with an animated bar.
	/// </summary>
	public void UpdateInfo()
	{
		if( m_bIsRod )
			SetRodInfo( true );
		else
			SetLineInfo( true );
	}

	void ChangeBarValue( Vector2 barValue )
	{
		countBar.value = barValue.y;
	}
	
	public void OnClickBuy()
	{	
		// The local balance check skips the request when the price cannot be met; the server's
		// reply still decides the outcome below.
		if(Player.Instance().GotchaPoint < mItemData.price){
			RF2UI_Control.instance().popup_control.ShowGeneralPopup(133, RF2UI_Popup_Control.PopupType.PB_OK);	
			return;
		}
		
		//결제 서버처리
		RechargePurchase.Instance.buyGearIndex = m_iIndex+1;
		// buyGearIndex is one more than this entry's index; the reply to request 5024 goes to
		// OnReceiveBuyResult.
		RF2UI_Control.instance().facebook_json.SetJsonData(5024, true, OnReceiveBuyResult);
	}

	void OnReceiveBuyResult( string wwwdata )
	{
		// Cleared first, so AfterPopup does nothing unless a branch below asks for a follow-up.
		m_iAfterPopup = 0;
		Result_5024 jsonData = JsonReader.Deserialize<Result_5024>(wwwdata);
		if( jsonData.ret == 1 ){
			// On success the server's coin balance, buy count and next price replace the local
			// values before the inventory is updated.
			Player.Instance().GotchaPoint = jsonData.data.myCoin;
			mItemData.buy_count = jsonData.data.myBuyCount;
			mItemData.price     = jsonData.data.equipPrice;

			PopupManager.Instance().ShowPopup( PopupWindowUI.WindowType.PW_LONG,
			                                   PopupWindowUI.ButtonType.PB_OK, 40 );			//구입하셨습니다.

			// The grade picks one of seven analytics labels and is clamped to the last one, so
			// grade 9 uses "SS_"; the event name carries the buy count the server returned.
			string[] strGradeAdbrix = new string[]{"E_", "D_", "C_", "B_", "A_", "S_", "SS_"};
			int iAdbrixGrade = m_iGrade;
			if( iAdbrixGrade >= strGradeAdbrix.Length ){
				iAdbrixGrade = strGradeAdbrix.Length-1;
			}
			
			if( m_bIsRod ){
				Player.Instance().Inventory.AddRodByID(mItemData.eIndex, jsonData.data.equipIndex, 1);
				
				MonoSingleton<Analytics.Adbrix>.Instance.AdbrixRetention( "BUY_ROD_"+ mItemData.buy_count, strGradeAdbrix[iAdbrixGrade] );
			}else{
				Player.Instance().Inventory.AddLineByID(mItemData.eIndex, jsonData.data.equipIndex, 1);
				
				MonoSingleton<Analytics.Adbrix>.Instance.AdbrixRetention( "BUY_LINE_"+ mItemData.buy_count, strGradeAdbrix[iAdbrixGrade] );
			}
			
			m_iAfterPopup = 1;
			bPopup = true;

		}else if( jsonData.ret == 0 ){
			RF2UI_Control.instance().popup_control.ShowGeneralPopup(32, RF2UI_Popup_Control.PopupType.PB_OK);	//서버 접속이 원활하지 않습니다.
		}else if( jsonData.ret == 2 ){
			RF2UI_Control.instance().popup_control.ShowGeneralPopup( 27, RF2UI_Popup_Control.PopupType.PB_YESNO);	//재화가 부족하다층전하러가겠나?
		}else if( jsonData.ret == 3 ){
			string strText = RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip((int)STORE_EQUIP_NUM.EQUIPMSG_2);
			// The "#" in the text is replaced with the purchase limit.
			strText = strText.Replace("#", RechargePurchase.Instance.gearShopInfo.data.s_equip_buy_max+"");
			RF2UI_Control.instance().popup_control.ShowGeneralPopup(RF2UI_Popup_Control.PopupType.PB_OK, strText, 0);
			//"구입 최대 횟수인 #건이 초과 되었습니다."	
		}else if( jsonData.ret == 4 ){
			string strText = RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip((int)STORE_EQUIP_NUM.EQUIPMSG_3);
			PopupManager.Instance().ShowPopup( PopupWindowUI.ButtonType.PB_OK,strText );			//모두 판매되었습니다.
			// After the sold-out popup closes, AfterPopup reloads the whole gear shop rather than
			// only this entry.
			m_iAfterPopup = 2;
			bPopup = true;
		}
	}

}
