/*
 * Owns the package shop popup and the menu buttons that open it, reachable through the static
 * Instance set in Awake. Opening always destroys any existing popup, shows the block panel, loads
 * and parents a fresh popup and passes it the pack type. That type is kept so a purchase refresh
 * can reopen the same tab. Package pictures live in a static dictionary shared across instances.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PackageShopMgr : MonoBehaviour {

	public static PackageShopMgr		Instance{ get; private set;}

	public PackageShopUI				packageShopUI;
	public Transform[]					trBtnPosition;
	public GameObject[]					goPackageBtn;
	public UILabel[]					labPackageName;
	public int							FreeStatus;
	public bool 						m_bMaskRefresh		= false;
	public UIPanel						PopupPos;
	
	public UISprite						sprBoxTop;
	public Color[]                      boxColors;

	private PACKAGESHOP_TYPE 			currentPackType = PACKAGESHOP_TYPE.ITEM_PACK;
	private static Dictionary<string, Texture2D> packagePics = new Dictionary<string, Texture2D>();
	
	
	private void Awake()
	{
		Instance 		= this;
	}
	 
	public void OnClickPackageBtn(GameObject go)	{
		// Dispatch is by the button GameObject's name, so renaming a button in the scene stops it
		// from responding; the special package button does nothing.
		switch (go.name) {
		case "197_free_bucks_btn":
			RF2UI_Control.instance().ShowOfferwall();
			break;
		case "197_package1_btn":
			StartCoroutine (OpenPackageShop (PACKAGESHOP_TYPE.ITEM_PACK));
			break;
		case "197_package2_btn":
			StartCoroutine (OpenPackageShop (PACKAGESHOP_TYPE.GEAR_PACK));
			break;
		case "197_special_package_btn":
			break;
		}
	}
	
	private void RemovePackageShop()
	{
		if(packageShopUI != null)
		{
			Destroy(packageShopUI.gameObject);
			packageShopUI = null;
		}
	}

	public IEnumerator OpenPackageShop(PACKAGESHOP_TYPE openType) {
		RemovePackageShop();
		RF2UI_Control.instance().blockPanel.SetActive(true);
		ResourceRequest request = AssetBundleMgr.LoadResourceAsync("Assets/AB_Prefab/UI/", "PackageShop_Popup");
		// Waits for the asynchronous load; request.asset must be the popup prefab, with a
		// PackageShopUI on its root.
		yield return request;
		GameObject goPackageShop = Instantiate(request.asset) as GameObject;
		goPackageShop.transform.parent = RF2UI_Control.instance().UI_Root_prefab_Popup.transform;
		goPackageShop.transform.localScale = Vector3.one;
		goPackageShop.transform.localPosition = Vector3.zero;
		packageShopUI = goPackageShop.GetComponent<PackageShopUI>();
		currentPackType = openType;
		packageShopUI.OpenPackageShop(currentPackType);
	}
	
	public void ClosePackageShop()
	{
		RemovePackageShop();		
	}

	public bool IsActive()
	{
		return (packageShopUI != null)?true:false;
	}
	
	public void SetPackageIcon()	{
		int posCount = 0;
		
		goPackageBtn[0].SetActive(false);		
		goPackageBtn[1].SetActive(true);
		goPackageBtn[1].transform.parent = trBtnPosition[posCount];
		goPackageBtn[1].transform.localPosition = Vector3.zero;
		
		posCount ++;

		goPackageBtn[2].SetActive(true);
		goPackageBtn[2].transform.parent = trBtnPosition[posCount];
		goPackageBtn[2].transform.localPosition = Vector3.zero;
		
		posCount ++;
		
		goPackageBtn[3].SetActive(false);
		
		SetSpecialStoreName();
		
	}
	
	public void SetSpecialStoreName()	{
		int level = Player.Instance().Rank;
		// Rank is rounded down to a block of five: rank 7 gives 6 and Lv 6~10, rank 10 gives Lv
		// 11~15, rank 4 gives Lv 1~5.
		int spLevel = (level / 5) * 5 + 1;
		labPackageName[3].text = "Lv " + spLevel.ToString() + "~" + (spLevel + 4).ToString();
		for(int i=0; i<3 ; i++)		{
			labPackageName[i].text = RF2UI_Control.instance().m_UI_SystemFont.GetSpecialStore(i);
		}
	}
	
	public static void AddPackagePics(string fid, Texture2D tex)	{
		// Adding an existing key replaces its texture; missing keys read back as null.
		if(packagePics.ContainsKey(fid)){
			packagePics[fid] = tex;
		}else{
			packagePics.Add(fid, tex);
		}
	}
	
	public static Texture2D GetPackagePics(string fid)	{
		if(packagePics.ContainsKey(fid))		{
			return packagePics[fid];
		} else {
			return null;
		}
	}	
	
	public static void ClearPackagePics()	{
		packagePics.Clear();
	}
	
	public void EndBuy(bool bSucc)	{
		// Needs an open popup; packageShopUI is null otherwise.
		packageShopUI.EndBuy(bSucc);
	}

	public bool IsPossRefresh(){ 
		// Refresh is refused while the mask flag is set, while the GetItemUI result is showing, or
		// while the general popup is open.
		if(m_bMaskRefresh) {
			return false;
		}
        else if(GetItemUI.Instance != null && GetItemUI.Instance.result.gameObject.activeSelf)
        {
            return false;
        }
        else if (RF2UI_Control.instance().popup_control.Popup_General_Panel.Root.activeSelf == true )
        {
            return false;
        }
        return true;
	}

	public void ReFreshShop(PACKAGESHOP_TYPE packageType){
		RemovePackageShop();	
		StartCoroutine (OpenPackageShop(packageType));
	}

	public bool CheckBackKey()	{
		// Returns true whenever the popup exists, consuming the back key, but only closes it when
		// the block panel is inactive.
		if(packageShopUI != null)		{			
			if(!RF2UI_Control.instance().blockPanel.activeSelf)			{
				RemovePackageShop();		
			}		
			return true;
		}			
		return false;
	}
	public void ReFreshByBuy()	{
		if (packageShopUI != null) {
			ReFreshShop (currentPackType);
		}
	}
	public void OpenPackageShopByLevelUp ()
	{
	}

	public void OpenPackageShopByRaod ()
	{
		StartCoroutine (OpenPackageShop (PACKAGESHOP_TYPE.GEAR_PACK));
	}
}
