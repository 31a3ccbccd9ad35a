using UnityEngine;
using System.Collections.Generic;
using JsonFx.Json;

/// <summary>
/// Owns the gear inventory screen (ShopInven): builds its carousels from the gear catalog, opens it
/// on a tab and closes it, and keeps the store state the buy buttons and store requests read.
/// </summary>
public class ShopInvenMgr : MonoBehaviour
{
	private static ShopInvenMgr inst = null;
	public static ShopInvenMgr Instance
	{
		get
		{
			if (inst == null)
			{
				inst = FindObjectOfType(typeof(ShopInvenMgr)) as ShopInvenMgr;
				if (inst == null)
				{
					GameObject go = new GameObject("ShopInvenMgr");
					DontDestroyOnLoad(go);
					inst = go.AddComponent<ShopInvenMgr>();
				}
			}
			return inst;
		}
	}

	[System.NonSerialized] public ShopInven shopInven = null;	// loaded by LoadShopInven, not set by a scene

	/// <summary>
	/// Set while a repair or upgrade effect plays, so the screen cannot close under it.
	/// </summary>
	public bool ISCanNotCloseStore = false;

	// Gear the carousels start on when the screen opens (the equipped gear unless a caller picks one).
	public int selectShopRodID;
	public int selectShopLineID;
	public int selectShopLureID;

	// Sent with the store requests 6016 / 6018; a language change resets the version.
	public int storeVer = 0;
	public int eventFlag = 0;
	public int buyPackageID = 0;
	public List<PackageData> packageList = new List<PackageData>();

	// Gear of a bought package still to show, one GetItemUI popup at a time: {id, long index, count}.
	List<long[]> getItemList = new List<long[]>();

	public bool IsActive
	{
		get { return shopInven != null && shopInven.gameObject.activeSelf; }
	}

	/// <summary>
	/// Loads the screen once and (re)builds one carousel item per catalog rod, line, lure and reel.
	/// </summary>
	public void LoadShopInven()
	{
		if (shopInven == null)
		{
			GameObject go = AssetBundleMgr.LoadABPrefab("Assets/AB_Prefab/UI/", "ShopInven_Panel");
			go.transform.parent = RF2UI_Control.instance().UI_Root_prefab_Popup.transform;
			go.transform.localPosition = Vector3.zero;
			go.transform.localRotation = Quaternion.identity;
			go.transform.localScale = Vector3.one;
			shopInven = go.GetComponent<ShopInven>();
		}

		for (int i = 0; i < shopInven.Inven_Scroll_Grid.Length; ++i)
		{
			Transform grid = shopInven.Inven_Scroll_Grid[i].transform;
			while (grid.childCount > 0)
				NGUITools.DestroyImmediate(grid.GetChild(0).gameObject);
		}

		Inventory inven = Player.Instance().Inventory;
		for (int i = 0; i < inven.GetRodListCount(); ++i)
			shopInven.AddRodItem(inven.GetRodDataFromIndex(i), i);
		for (int i = 0; i < inven.GetLineListCount(); ++i)
			shopInven.AddLineItem(inven.GetLineDataFromIndex(i), i);
		for (int i = 0; i < inven.GetLureListCount(); ++i)
			shopInven.AddLureItem(inven.GetLureDataFromIndex(i), i);
		for (int i = 0; i < inven.GetReelListCount(); ++i)
			shopInven.AddReelItem(i);

		shopInven.gameObject.SetActive(false);
	}

	/// <summary>
	/// Opens the inventory on the tab of the gear kind, on the equipped gear.
	/// </summary>
	public void ShowMyInven(ItemType type)
	{
		ShowMyInven((int)type);
	}

	/// <summary>
	/// 0 rod, 1 line, 2 lure, 3 reel; anything else (100 = the inventory button) opens the rod tab.
	/// </summary>
	public void ShowMyInven(int kind)
	{
		Inventory inven = Player.Instance().Inventory;
		selectShopRodID = inven.m_iEquipRodID;
		selectShopLineID = inven.m_iEquipLineID;
		selectShopLureID = inven.m_iEquipLureID;
		ShowShop(kind);
	}

	/// <summary>
	/// Opens the screen on tab kind with the carousels on the selectShop*ID gear; kind 4 is the gacha.
	/// </summary>
	public void ShowShop(int kind)
	{
		if (kind == 4)
		{
			GotchaUI.OpenGotchaUI(false);
			return;
		}
		if (kind < 0 || kind > 3)
			kind = 0;

		if (shopInven == null)
			LoadShopInven();

		RF2UI_Control.instance().SetOffBackground();
		RF2UI_Control.instance().Root_Top_Menu_Shadow.SetActive(false);
		shopInven.gameObject.SetActive(true);
		shopInven.ChangeInvenTab(kind, true);
	}

	public void CloseAll()
	{
		if (!IsActive || ISCanNotCloseStore || !shopInven.IsPossClose())
			return;

		shopInven.CloseShopInven();
		RF2UI_Control.instance().CloseShopInven();
	}

	public void GoRecharge()
	{
		shopInven.GoRecharge();
	}

	public void BackFromRecharge()
	{
		shopInven.BackFromRecharge();
	}

	// Gear with no coin price is sold for bucks.
	public bool IsBucksBuyRod(int id)
	{
		return Player.Instance().Inventory.GetRodDataFromID(id).coins <= 0;
	}

	public bool IsBucksBuyLine(int id)
	{
		return Player.Instance().Inventory.GetLineDataFromID(id).coins <= 0;
	}

	public bool IsBucksBuyLure(int id)
	{
		return Player.Instance().Inventory.GetLureDataFromID(id).coins <= 0;
	}

	/// <summary>
	/// Buys a store package (request 6018 reads buyPackageID); its gear is then shown one by one.
	/// </summary>
	public void BuyStorePackage(int packageID)
	{
		buyPackageID = packageID;
		RF2UI_Control.instance().facebook_json.SetJsonData(6018, true, OnBuyStorePackage);
	}

	void OnBuyStorePackage(string wwwdata)
	{
		Result_6018 re = JsonReader.Deserialize<Result_6018>(wwwdata);
		if (re.ret != 1)
		{
			RF2UI_Control.instance().popup_control.ShowGeneralPopup(32, RF2UI_Popup_Control.PopupType.PB_OK);
			return;
		}

		Player player = Player.Instance();
		player.Bucks = re.data.myBucks;
		player.Coins = re.data.myCoin;

		getItemList.Clear();
		if (re.data.rod_id > 0) getItemList.Add(new long[] { re.data.rod_id, re.data.rod_index, 1 });
		if (re.data.line_id > 0) getItemList.Add(new long[] { re.data.line_id, re.data.line_index, 1 });
		if (re.data.lure_id > 0) getItemList.Add(new long[] { re.data.lure_id, re.data.lure_index, re.data.lure_count });
		NextGetItemPackage();
	}

	/// <summary>
	/// Shows the next gear of the bought package; GetItemUI calls back here when its popup closes.
	/// </summary>
	public void NextGetItemPackage()
	{
		if (getItemList.Count == 0)
		{
			if (IsActive)
				shopInven.ReflashItemInfo();
			return;
		}

		long[] item = getItemList[0];
		getItemList.RemoveAt(0);
		GetItemUI.Instance.GetItem((int)item[0], item[1], (int)item[2], true);
	}
}
