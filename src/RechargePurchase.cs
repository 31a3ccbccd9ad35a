/*
 * Runs a shop panel with tabs for bucks, coins, energy, rods and lines. Opening the panel sends a
 * store-list request; SetShopList reads that reply, fills the three currency tabs, then asks for
 * the gear list, whose reply is handled by OnReceiveGearShop. That handler fills the rod and line
 * tabs, switches to the tab stored in m_iOpenTabID and shows the panel. Bucks purchases go through
 * a yes/no popup, then OnYes sends the request and PurchaseComplete reads the reply. currentTab
 * and m_iOpenTabID are shared by these steps, and goBlock stays up while a request is pending.
 */
using UnityEngine;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;

public class RechargePurchase : MonoBehaviour
{
	// Store product numbers (IAPManager.PID_KIND) of the membership passes.
	public static class Id { public const int CHARGEBUCKS_30 = 5, CHARGEBUCKS_7 = 6; }

    /// <summary>
    /// Needs at least five entries, because ChangeLang_RechargePurchase writes indexes 0 to 4.
    /// </summary>
    public UILabel[] labLoacalize;

	public GameObject Recharge_Panel;

	public GameObject deactive_Bucks;
	public GameObject deactive_Coins;
	public GameObject deactive_energy;
    public GameObject deactive_rod;
    public GameObject deactive_line;
    
	public GameObject Grp_Bucks;
	public GameObject Grp_Coins;
	public GameObject Grp_Energy;
	public GameObject Grp_Rod;
    public GameObject Grp_Line;
    
	public Transform transformBucks;
	public Transform transformCoin;
	public Transform transformEnergy;
	public Transform transformRod;
	public Transform transformLine;
    
	public GameObject goBlock;
    
	/// <summary>
	/// storeVer, eventFlag and the two energy counts are copied from each store-list reply whose
	/// ret is 1 or -1.
	/// </summary>
	public int storeVer = 0;
	public int eventFlag = 0;
	public int energyBuyCount = 0;
	public int energyMaxBuyCount = 0;

	/// <summary>
	/// The tab shown now; -1 while the panel is opening, which SetTapGrp treats as no tab.
	/// m_iOpenTabID is the tab to switch to once the gear-list reply arrives.
	/// </summary>
	int currentTab = 0;
    int m_iOpenTabID = 0;

	public bool bEndGetList = false;
	/// <summary>
	/// True while a bucks-purchase confirmation popup is open; it blocks a second purchase popup
	/// and is the only state in which OnYes acts.
	/// </summary>
	bool bPopup = false;
    
    public string msBuyName = string.Empty;
	public string msBuyChargeCode = string.Empty;
	public string msBuyReceiptdata = string.Empty;
	public string Signdata = string.Empty;
	public string msBuyCurrencyCode = string.Empty;
	public string msBuyPriceLocal = string.Empty;
	public string msBuyProductID = string.Empty;
    
	/// <summary>
	/// Kept from PurchaseItemByBucks so that PurchaseComplete knows which tab and product the reply
	/// belongs to.
	/// </summary>
	public int Purchase_productID = 0;
	public int Purchase_tapID = 0;

	public BucksShopData membershipData_30;
	public BucksShopData membershipData_7;

	/// <summary>
	/// Read by PurchaseCashItemComplete; this class never assigns these fields itself.
	/// </summary>
	public int miBuyProductID;
	public int miBuyTabID;
	public int miBuyPrice;
	public PACKAGE_TYPE mBuyPackageType;

	public EquipRodGrp equipRod_grp;
	public EquipLineGrp equipLine_grp;

	public UILabel labTimerRod;
	public UILabel labTimerLine;

	/// <summary>
	/// Seconds left before the next gear-list refresh retry once the reset time has passed.
	/// </summary>
	float refreshGearWaitTime = 0f;

	/// <summary>
	/// Set in Awake; Json_5024 reads buyGearIndex through it, so the component must be awake before
	/// that request object is built.
	/// </summary>
	static RechargePurchase instance;
	public static RechargePurchase Instance
	{
		get
		{
			return instance;
		}
	}
    
	public bool IsActive
	{
		get { return Recharge_Panel.activeSelf; }
	}
    
	void Awake()
	{
		instance = this;
		Recharge_Panel.SetActive(false);
	}
    
    void Update()
    {
	    // The countdown runs only on the rod and line tabs. After resetTime, the first frame
	    // refreshes, and further refreshes come at most every 20 seconds until a reply with a
	    // later resetTime arrives.
	    if((currentTab == 16) || (currentTab == 17))
	    {
		    if(gearShopInfo != null)
		    {
			    string strT = GlobalData.Instance().getReminTimeHHMMSS(gearShopInfo.data.resetTime);
			    labTimerRod.text = strT;
			    labTimerLine.text = strT;

			    long utc = GotchaUI.UtcNowMilliseconds;
			    if(utc > gearShopInfo.data.resetTime)
			    {
				    if(refreshGearWaitTime > 0)
				    {
						refreshGearWaitTime -= UnityEngine.Time.deltaTime;
				    }
				    else
				    {
					    refreshGearWaitTime = 20f;
					    RefreshGearShop();
				    }
			    }
		    }
	    }
    }

	public void ChangeLang_RechargePurchase()
	{
		labLoacalize[0].text = RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip(9);
		labLoacalize[1].text = RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip(35); //#35
		labLoacalize[2].text = RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip(35); //#35
		labLoacalize[3].text = RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip(38);
		labLoacalize[4].text = RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip(38);

		this.storeVer = 0;
	}

	public void OpenRecharge(int openTab)
	{
		// A closed panel is fully reset and reloaded from the server; an open one just switches
		// tabs.
		if(!Recharge_Panel.activeSelf)
		{
			CloseRecharge();

            m_iOpenTabID = openTab;
			// -1 matches no branch in SetTapGrp, so the first ChangeTab hides nothing.
			currentTab = -1;
			bPopup = false;

			goBlock.gameObject.SetActive(false);

			StartCoroutine( GetShopList() );
		}
		else
		{
			ChangeTab(openTab);
		}
	}

	public void CloseRecharge()
	{
		Recharge_Panel.SetActive(false);

		SetTapGrp(10, false);
		SetTapGrp(11, false);
		SetTapGrp(14, false);
		SetTapGrp(16, false);
		SetTapGrp(17, false);
	}

	/// <summary>
	/// Each tab pairs a content group with its inactive tab button, shown in opposite states. Any
	/// tab number outside 10, 11, 14, 16 and 17 does nothing.
	/// </summary>
	public void SetTapGrp(int tabID, bool bActive)
	{
		if(tabID == 10)
		{
			Grp_Bucks.SetActive(bActive);
			deactive_Bucks.SetActive(!bActive);
		}
		else if(tabID == 11)
		{
			Grp_Coins.SetActive(bActive);
			deactive_Coins.SetActive(!bActive);
		}
		else if(tabID == 14)
		{
			Grp_Energy.SetActive(bActive);
			deactive_energy.SetActive(!bActive);
			// The energy limit labels are refreshed only when the tab is shown.
			if( bActive ) SetRemainEnergyBuyCount();
		}
        else if (tabID == 16)
        {
            deactive_rod.SetActive(!bActive);
            Grp_Rod.SetActive(bActive);
            // The rod and line tabs rebuild their equipped-item view on both show and hide.
            SetEquipInfoRod();
        }
        else if (tabID == 17)
        {
            deactive_line.SetActive(!bActive);
            Grp_Line.SetActive(bActive);
            SetEquipInfoLine();
        }
	}

    void BucksBuyDone()
    {
        if (Player.Instance().ChargeCount == 0)
        {
            Player.Instance().ChargeCount = 1;
        }

        // Every bucks item is told about the purchase, and each child must carry a BucksShopItem.
        for (int i = 0, count = transformBucks.childCount; i < count; i++)
        {
            transformBucks.GetChild(i).GetComponent<BucksShopItem>().SetFirstEvent();
        }
    }

	void SetRemainEnergyBuyCount()
	{
		int count = transformEnergy.childCount;
		// Example: energyMaxBuyCount 5 and energyBuyCount 2 give a remaining count of 3 on each
		// energy item.
		int remain = energyMaxBuyCount - energyBuyCount;
		for(int i=0; i<count; i++)
		{
			transformEnergy.GetChild(i).GetComponent<BucksShopItem>().SetTodayRemain(remain);
		}
	}

	public void ChangeTab(int tabID)
	{
        // Tab 15 only opens the membership popup; currentTab and the visible group stay as they
        // were.
        if (tabID == 15)
        {
            RF2UI_Control.instance().popup_control.OpenMembershipPopup();
		}
		else
		{
			SetTapGrp(currentTab, false);

			currentTab = tabID;
        
			SetTapGrp(currentTab, true);
		}
	}

	public void OnClickTab(GameObject go)
	{
		// Tab buttons are matched by GameObject name, so renaming one in the scene disconnects it.
		switch (go.name )
		{
		case "185_0_Bucks_deActive":
			ChangeTab(10);
			break;
		case "185_1_Coins_deActive":
			ChangeTab(11);
			break;
            
		case "185_2_Energy_deActive":
			ChangeTab(14);
			break;
            
		case "185_0_Rod_deActive":
			ChangeTab(16);
			break;
            
		case "185_0_Line_deActive":
			ChangeTab(17);
			break;
		}
	}

	public string GetCashPrice(int index)
	{
		string strPrice = string.Empty;
		// index is cast directly to the store product enum, so it must be a valid product number.
		strPrice = MonoSingleton<IAPManager>.Instance.GetPrice((IAPManager.PID_KIND)index);

		return strPrice;
	}

	public void OnYes(bool bYes)
	{
		if(bPopup)
		{
			// On yes the screen is blocked until PurchaseComplete hides goBlock again; on no the
			// popup simply closes.
			if(bYes)
			{
				this.goBlock.SetActive(true);

                RF2Facebook_Json facebook = RF2UI_Control.instance().facebook_json;
				facebook.SetJsonData(6017, false, null);
			}

			bPopup = false;
		}
	}

	public void PurchaseItemByBucks(int productID, int tapID, int price)
	{
		if(bPopup) return;

		// The bucks are checked before the confirmation popup opens; OnYes sends request 6017 only
		// on "yes", and its reply brings the new totals.
		if( Player.Instance().Change_Bucks(-price) )
		{
			Purchase_productID = productID;
			Purchase_tapID = tapID;
			string strBuy = RF2UI_Control.instance().m_SourceTextData.Get_Purchase();
			RF2UI_Control.instance().popup_control.ShowGeneralPopup(RF2UI_Popup_Control.PopupType.PB_YESNO, strBuy, 0);
            bPopup = true;
		}
		else
		{
			// When Change_Bucks returns false, a different popup (message 04) is shown and no
			// purchase state is stored.
			RF2UI_Control.instance().popup_control.ShowGeneralPopup(04, RF2UI_Popup_Control.PopupType.PB_YESNO);
		}
	}

	IEnumerator GetShopList()
	{
		RF2UI_Control.instance().blockPanel.SetActive(true);

		bEndGetList = false;
        RF2Facebook_Json facebook = RF2UI_Control.instance().facebook_json;

		// Waits one frame at a time until no other network request holds the lock, then sends the
		// store-list request.
		while(facebook.getNetworkLocks())
		{
			yield return null;
		}
        facebook.SetJsonData(ServerRequest.REQ_6015_INAPP_STORE_LIST);

		// For tab 15 the panel is not shown here; OnReceiveGearShop also skips showing it.
		if(m_iOpenTabID != 15)
		{
			Recharge_Panel.SetActive(true);
			RF2UI_Control.instance().ShowSpecialPack(false, "InAppShop");
		}
	}

	public static void ClearChild(Transform trans)
	{
		// The loop ends only if each destroy call removes child 0 from trans at once; otherwise
		// childCount never drops.
		while(trans.childCount > 0)
		{
			NGUITools.Destroy(trans.GetChild(0).gameObject);
		}
	}
    
    public void SetShopList(string wwwdata)
	{ //Interactable_6015
		RF2UI_Control.instance().blockPanel.SetActive(false);

		Result_6015 result = JsonFx.Json.JsonReader.Deserialize<Result_6015>(wwwdata);

		// ret 0 stops here, so no gear-list request follows and the panel is not switched or shown
		// by this path.
		if(result.ret == 0)
		{
			return;
		}
		else if(result.ret == 1 || result.ret == -1)
		{
			storeVer = result.data.storeVer;
			eventFlag = result.data.eventFlag;
			energyBuyCount = result.data.energyBuyCount;
			energyMaxBuyCount = result.data.energyBuyCountMax;

			if(result.ret == 1)	//ret == -1은 갱신할 화폐아이템 상점 리스트 없음
			{
				ClearChild(transformBucks);
				ClearChild(transformCoin);
				ClearChild(transformEnergy);

				float x=0f;
				float y=0f;
				// Tab-10 entries are only kept as membership data and get no item. Other entries
				// are placed on a two-column grid by orderNum.
				for(int i=0, count = result.data.bucksStoreList.Count; i<count; i++)
				{
					int tapID = result.data.bucksStoreList[i].tabID;
                    if (tapID == 10)
                    {
                        if (result.data.bucksStoreList[i].productID == 6)
                        {
                            membershipData_30 = result.data.bucksStoreList[i];
                        }
                        else if (result.data.bucksStoreList[i].productID == 7)
                        {
                            membershipData_7 = result.data.bucksStoreList[i];
                        }
                        continue;
                    }

					int subFrame = result.data.bucksStoreList[i].subFrameSize;
					int orderNum = result.data.bucksStoreList[i].orderNum;

					if(tapID == 3)
					{
						// Energy items always use the subFrame 3 prefab at the origin.
						x = 0;
						y = 0;
						subFrame = 3;
					}
					else
					{
						// Integer division makes two items per row. Example: orderNum 3 gives y =
						// 210 - 288 * 1 = -78, and with subFrame 1, x = -142 + 284 * 1 = 142, the
						// right column.
						y = 210 - 288 * (orderNum/2);
					
						if(subFrame == 1)
						{
							x = -142 + 284 * (orderNum%2);
						}
						else if(subFrame == 2)
						{
							x = 0;
						}
					}

					// For subFrame values other than 1 or 2, x keeps the previous item's value. A
					// tabID other than 1 to 3 leaves the item under no shop tab.
					GameObject itemObj = AssetBundleMgr.LoadABPrefab("Assets/AB_Prefab/prefabs/ShopItem/", "bShop_Item" + subFrame);
					if(tapID == 1)
					{
						itemObj.transform.parent = transformBucks;
					}
					else if(tapID == 2)
					{
						itemObj.transform.parent = transformCoin;
					}
					else if(tapID == 3)
					{
						itemObj.transform.parent = transformEnergy;
					}
					itemObj.transform.localPosition = new Vector3(x, y, 0);
					itemObj.transform.localRotation = Quaternion.identity;
					itemObj.transform.localScale = Vector3.one;
					
					itemObj.transform.GetComponent<BucksShopItem>().SetInfo(result.data.bucksStoreList[i]);
				}
			}
            
			RF2UI_Control.instance().facebook_json.SetJsonData(ServerRequest.REQ_5023_GEAR_SHOP_LIST, true, OnReceiveGearShop);// @2017_7_29
		}
	}

	public Result_5023 gearShopInfo = null;

	/// <summary>
	/// Stores the gear reply in gearShopInfo, which Update reads for the reset timer. Even when ret
	/// is 0, the old lists stay and the tab is still switched and the panel shown.
	/// </summary>
	private void OnReceiveGearShop(string wwwdata)
	{
		if(this.gearShopInfo != null)	gearShopInfo = null;
		gearShopInfo = JsonFx.Json.JsonReader.Deserialize< Result_5023 >(wwwdata);
		
		if(gearShopInfo.ret != 0)
		{
	        ClearChild(transformRod);
	        ClearChild(transformLine);

	        int count = gearShopInfo.data.equip_list.Count;
	        int count_rod = 0;
	        int count_line = 0;
	        float y = 0;
	        for (int i = 0; i < count; i++)
	        {
	            // eIndex below 200 goes to the rod list, 200 to 299 to the line list, and 300 or
	            // more is skipped. Each list stacks 272 units apart; for example the third rod
	            // sits at 166 - 272 * 2 = -378.
	            if (gearShopInfo.data.equip_list[i].eIndex < 200)
	            {
	                y = 166 - 272 * count_rod;
	                GameObject itemObj = AssetBundleMgr.LoadABPrefab("Assets/AB_Prefab/prefabs/ShopItem/", "bShop_Item_gear_new");
	                itemObj.transform.parent = transformRod;
	                itemObj.transform.localPosition = new Vector3(0, y, 0);
	                itemObj.transform.localRotation = Quaternion.identity;
	                itemObj.transform.localScale = Vector3.one;

	                // i is the position in the full equip_list, not in the rod or line list.
	                itemObj.transform.GetComponent<ShopItemGears>().SetRod(i, gearShopInfo.data.equip_list[i]);
	                count_rod++;
	            }
	            else if (gearShopInfo.data.equip_list[i].eIndex < 300)
	            {
	                y = 166 - 272 * count_line;
	                GameObject itemObj = AssetBundleMgr.LoadABPrefab("Assets/AB_Prefab/prefabs/ShopItem/", "bShop_Item_gear_new");
	                itemObj.transform.parent = transformLine;
	                itemObj.transform.localPosition = new Vector3(0, y, 0);
	                itemObj.transform.localRotation = Quaternion.identity;
	                itemObj.transform.localScale = Vector3.one;

	                itemObj.transform.GetComponent<ShopItemGears>().SetLine(i, gearShopInfo.data.equip_list[i]);
	                count_line++;
	            }
	        }

	        long utc = GotchaUI.UtcNowMilliseconds;
	        // With a reset time still ahead, a zero wait makes Update refresh on the first frame
	        // after it expires.
	        if(utc < gearShopInfo.data.resetTime)
	        {
			    refreshGearWaitTime = 0;
		    }
		}

        ChangeTab(m_iOpenTabID);
		if (m_iOpenTabID != 15) 
		{
			Recharge_Panel.SetActive(true);
		}
		goBlock.SetActive (false);
		
		TutorialMgr.Instance().StartTutorial(14);
	}
    
    public void PurchaseComplete(string wwwdata)
	{
		Result_6017 result = JsonFx.Json.JsonReader.Deserialize<Result_6017>(wwwdata);

        if (result.ret == 1)
        {
            // The energy items are relabelled only when the count really changed.
            if (energyBuyCount != result.data.energyBuyCount)
            {
                energyBuyCount = result.data.energyBuyCount;
                SetRemainEnergyBuyCount();
            }

            if (Purchase_tapID == 2)
            {
                RF2UI_Control.instance().popup_control.SetBuyGetEffectKind(1);
			    // Only coin products 8 to 12 are sent to analytics; other coin products get no
			    // event.
			    if (Purchase_productID == 8)
			    {
				    MonoSingleton<Analytics.Adbrix>.Instance.AdbrixRetention("BUY_Coin", "10000");
			    }
			    else if (Purchase_productID == 9)
			    {
				    MonoSingleton<Analytics.Adbrix>.Instance.AdbrixRetention("BUY_Coin", "20000");
			    }
			    else if (Purchase_productID == 10)
			    {
				    MonoSingleton<Analytics.Adbrix>.Instance.AdbrixRetention("BUY_Coin", "50000");
			    }
			    else if (Purchase_productID == 11)
			    {
				    MonoSingleton<Analytics.Adbrix>.Instance.AdbrixRetention("BUY_Coin", "70000");
			    }
			    else if (Purchase_productID == 12)
			    {
				    MonoSingleton<Analytics.Adbrix>.Instance.AdbrixRetention("BUY_Coin", "100000");
			    }
            }

            if (Purchase_tapID == 3)
            {
                RF2UI_Control.instance().popup_control.SetBuyGetEffectKind(2);
				MonoSingleton<Analytics.Adbrix>.Instance.AdbrixRetention("BUY_Energy", "100000");
            }

            // Totals come from the server reply and are not computed on the device.
            Player player = Player.Instance();
            player.GetTempCoins = result.data.myCoin;
            player.GetTempBucks = result.data.myBucks;
            player.Energy = result.data.myEnergy;

            RF2UI_Control.instance().popup_control.ShowGeneralPopup(40, RF2UI_Popup_Control.PopupType.PB_OK);

        }
		// 정상 구매 실패, 환불된 상태
		else if (result.ret == 0)
		{
			RF2UI_Control.instance().popup_control.ShowGeneralPopup(32, RF2UI_Popup_Control.PopupType.PB_OK);
		}
        else if (result.ret == 2)
        {
            RF2UI_Control.instance().popup_control.ShowGeneralPopup(32, RF2UI_Popup_Control.PopupType.PB_OK);
        }
        else if (result.ret == -1)
		{
            RF2UI_Control.instance().popup_control.ShowGeneralPopup(32, RF2UI_Popup_Control.PopupType.PB_OK);

            // ret -1 reloads the whole store list and reopens the tab that was shown when the
            // reply arrived.
            m_iOpenTabID = currentTab; // 타입 설정
            bPopup = false;
            StartCoroutine(GetShopList());
        }

        // Hidden for every ret value, including ones that match no branch above.
        goBlock.SetActive(false);
    }

	public BucksShopData GetMembershipData(int kind)
    {
        // Any kind other than 0 returns the 7 entry, which may still be null if the last store
        // list had no such product.
        if(kind == 0)
        {
            return membershipData_30;
        }
        else
        {
            return membershipData_7;
        }
    }

    public void PurchaseCashItemComplete(string wwwdata)
    {
        Result_8001 result = JsonFx.Json.JsonReader.Deserialize<Result_8001>(wwwdata);
        if(result.ret == 1)
        {
            RF2UI_Control.instance().MemberShipGrp.SetVip(result.data.isMember == 1, result.data.memberEndTime, result.data.memberFreeEndTime);
            Player.Instance().VipRemainDays = result.data.remainDay;
            // vipMax 7 sets VipEnergy to 50 and 30 sets it to 100; any other value leaves
            // VipEnergy as it was.
            if (result.data.vipMax == 7)
            {
                Player.Instance().VipEnergy = 50;
            }
            else if (result.data.vipMax == 30)
            {
                Player.Instance().VipEnergy = 100;
            }

			// Products below 6 update GetTempBucks and the bucks items; the rest set Bucks
			// directly and update the membership popup.
			if(miBuyProductID < 6)
			{
				Player.Instance().GetTempBucks = result.data.bucks;
				RF2UI_Control.instance().popup_control.SetBuyGetEffectKind(0);
				BucksBuyDone();
			}
			else
			{
				Player.Instance().Bucks = result.data.bucks;
				RF2UI_Control.instance().popup_control.popup_Membership.ChangePopupAfterBuy();
			}

            RF2UI_Control.instance().popup_control.ShowGeneralPopup(40, RF2UI_Popup_Control.PopupType.PB_OK);
			MonoSingleton<Analytics.Adbrix>.Instance.AdbrixPurchase(miBuyProductID, PACKAGE_TYPE.PACK_NONE);
        }
        else
        {
            RF2UI_Control.instance().popup_control.ShowGeneralPopup(32, RF2UI_Popup_Control.PopupType.PB_OK);
        }
    }

	#region Equip info

	public void SetEquipInfoRod()
    {
        RodData rodData = Player.Instance().Inventory.GetEquipRodData();
		equipRod_grp.labName.text = rodData.RodName_lang;

		// Shows the first nGrade stars; for example grade 3 lights stars 0 to 2, and a grade above
		// the array length lights all of them.
		int nGrade = rodData.RodGrade;
        for (int i = 0; i < equipRod_grp.sprStar.Length; i++)
        {
            equipRod_grp.sprStar[i].gameObject.SetActive(i < nGrade);
        }

        equipRod_grp.labLevelTxt.text = RF2UI_Control.instance().m_UI_SystemFont.GetFishTank(1); // Lv.
        equipRod_grp.labMaxLvValue.text = rodData.maxLevel.ToString();
        // The power table is indexed from zero, so maximum strength is read at maxLevel - 1. The
        // current level shown is UpgradeLevel + 1, so UpgradeLevel 0 reads as 1.
        equipRod_grp.labMaxStrValue.text = rodData.getPowerByLevel((int)rodData.maxLevel - 1).ToString();
        equipRod_grp.labCurLvValue.text = (rodData.UpgradeLevel + 1).ToString();
        equipRod_grp.labCurStrValue.text = rodData.power.ToString();
        // The old preview model is removed before a new one is loaded, so the slot holds one
        // model.
        ClearChild(equipRod_grp.trans_itemPos);
        GameObject lineObject = AssetBundleMgr.LoadABPrefab("Assets/AB_Prefab/Rod_prefab/", rodData.abPrefabPath);
        lineObject.AddComponent<TempAniFramePause>();
        lineObject.transform.parent = equipRod_grp.trans_itemPos;
        lineObject.transform.localPosition = Vector3.zero;
        lineObject.transform.localRotation = Quaternion.identity;
        lineObject.transform.localScale = Vector3.one;
        // The model takes the slot's layer, down through all its children, so the camera that
        // draws the slot also draws the model.
        GlobalData.Instance().SetLayerRecursively(lineObject, (int)equipRod_grp.trans_itemPos.gameObject.layer);

        equipRod_grp.root.SetActive(true);
    }

    public void SetEquipInfoLine()
    {
        LineData lineData = Player.Instance().Inventory.GetEquipLineData();

		equipLine_grp.labName.text = lineData.LineName_lang;
		int nGrade = lineData.LineGrade;
        for (int i = 0; i < equipLine_grp.sprStar.Length; i++)
        {
            equipLine_grp.sprStar[i].gameObject.SetActive(i < nGrade);
        }

        equipLine_grp.labLevelTxt.text = RF2UI_Control.instance().m_UI_SystemFont.GetFishTank(1); // Lv.

        equipLine_grp.labMaxLvValue.text = lineData.maxLevel.ToString();
        // Same zero-based indexing as the rod view: tension at maxLevel - 1, shown level
        // UpgradeLevel + 1.
        equipLine_grp.labMaxTenValue.text = lineData.getTensionByLevel((int)lineData.maxLevel - 1).ToString();
        equipLine_grp.labCurLvValue.text = (lineData.UpgradeLevel + 1).ToString();
        equipLine_grp.labCurTenValue.text = lineData.tension.ToString();

        ClearChild(equipLine_grp.trans_itemPos);
        GameObject lineObject = AssetBundleMgr.LoadABPrefab("Assets/AB_Prefab/Fishline_prefab/", lineData.abPrefabPath);
        lineObject.transform.parent = equipLine_grp.trans_itemPos;
        lineObject.transform.localPosition = Vector3.zero;
        lineObject.transform.localRotation = Quaternion.identity;
        lineObject.transform.localScale = Vector3.one;
        GlobalData.Instance().SetLayerRecursively(lineObject, (int)equipLine_grp.trans_itemPos.gameObject.layer);

        equipLine_grp.root.SetActive(true);
    }
    #endregion Equip info

    public void RefreshGearShop()
	{
		goBlock.SetActive(true);

		// The gear reply ends with ChangeTab(m_iOpenTabID), so saving currentTab here brings the
		// player back to the same tab.
		m_iOpenTabID = currentTab;
        RF2UI_Control.instance().facebook_json.SetJsonData(ServerRequest.REQ_5023_GEAR_SHOP_LIST, true, OnReceiveGearShop);// @2017_7_29
	}

	public int buyGearIndex = 0;
	public void OnClickGoGotcha()
	{
        RF2UI_Control.instance().GoGotchaFromStore();
	}
}

[System.Serializable]
public class Json_5024 : UnityJsonDataHeader
{
	public int bType;
	public Json_5024()
	{
		// Reads buyGearIndex when the object is built, so the index must be set beforehand.
		bType = RechargePurchase.Instance.buyGearIndex;
	}
}

[System.Serializable]
public class Result_5024 : Result_JsonBase
{
	public Result_5024_Inner data;

	[System.Serializable]
	public class Result_5024_Inner
	{
		public int myCoin;
		public int myBuyCount;
		public int equipPrice;
		public long equipIndex;
		public int equipCount;
		public int equipLv;
	}
}
