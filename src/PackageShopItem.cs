/*
 * Drives one package card in the shop. SetItem must run first: it stores the listing, picks the
 * gear or the item layout, maps the price to a package type and a cash price string, and then
 * SetInfo enables buying while purchases remain. OnClickBuy locks the card and asks the shop UI to
 * buy; EndBuy unlocks it only after a failed purchase of this card.
 */
using UnityEngine;

[System.Serializable]
public class GearPackage_Grp
{
	public	GameObject				root;
	public	UILabel					labPrice;
	public	GameObject				buyBtn;
}

[System.Serializable]
public class ItemPackage_Grp
{
	public	GameObject				root;
	public	UILabel					labPrice_up1;
	public	UILabel					labPrice_up2;
	public	UILabel					labPrice_btn;
	public	UILabel					labRemainValue;
	public	GameObject				buyBtn;
}

public class PackageShopItem : MonoBehaviour {
	public UITexture			textureBg;
	public GearPackage_Grp		gearPackageGrp;
	public ItemPackage_Grp		itemPackageGrp;
	
	private int					m_iIndex = 0;
	private PACKAGE_TYPE		mPackType = PACKAGE_TYPE.PACK_NONE;
	
	private string				m_strPrice;

	public	UILabel				labRemainValue;
	public	UILabel				labPriceValue;
	
	public	bool				IsInfoItem	= false;
	public	UILabel				labPackageInfo;
	public 	UISprite[]			sprLines;

	private PackageListData		mPackageData;
	public 	Color[]				mColors;

	public void SetItem(int index, Texture2D texture, PackageListData data)
	{
		m_iIndex 					= index;
		mPackageData				= data;
		textureBg.mainTexture 		= texture;
		textureBg.MakePixelPerfect();
		
		mPackType					= PACKAGE_TYPE.PACK_NONE;

		// Both buy buttons start disabled; SetInfo enables one only when purchases remain.
		itemPackageGrp.buyBtn.GetComponent<Collider>().enabled = false;
		gearPackageGrp.buyBtn.GetComponent<Collider>().enabled = false;

		if(mPackageData.pType == 2)		{
			gearPackageGrp.root.SetActive(true);
			itemPackageGrp.root.SetActive(false);
			
			// Only an exact price of 110000 selects the larger gear type and cash price 8; any
			// other gear price falls to the 33000 type and cash price 7. Item packages follow the
			// same pattern with 11000.
			if (mPackageData.price == 110000)			{
				mPackType = PACKAGE_TYPE.PACK_GEAR_110000;
				m_strPrice = RechargePurchase.Instance.GetCashPrice(8);
			}
			else
			{
				mPackType = PACKAGE_TYPE.PACK_GEAR_33000;
				m_strPrice = RechargePurchase.Instance.GetCashPrice(7);
			}		

		}
		else		{
			gearPackageGrp.root.SetActive(false);
			itemPackageGrp.root.SetActive(true);
			
			if (mPackageData.price == 11000)			{
				mPackType = PACKAGE_TYPE.PACK_ITEM_11000;
				m_strPrice = RechargePurchase.Instance.GetCashPrice(9);
			}
			else
			{
				mPackType = PACKAGE_TYPE.PACK_ITEM_33000;
				m_strPrice = RechargePurchase.Instance.GetCashPrice(10);
			}
			
			// Type 3 shows the first upper price label and type 4 the second; any other item type
			// leaves both as they were.
			if(mPackageData.pType == 3)			{
				itemPackageGrp.labPrice_up1.gameObject.SetActive(true);
				itemPackageGrp.labPrice_up2.gameObject.SetActive(false);
			} else if(mPackageData.pType == 4) {
				itemPackageGrp.labPrice_up1.gameObject.SetActive(false);
				itemPackageGrp.labPrice_up2.gameObject.SetActive(true);
			}
		}		
		SetInfo();		
	}
	
	private void SetInfo()	{
		// remainCount is maxCount minus buyCount; zero or less replaces the price with system text
		// 36 and keeps the button off.
		int remainCount = (mPackageData.maxCount - mPackageData.buyCount);
		if(mPackageData.pType == 2) {
			if(remainCount > 0)			{
				gearPackageGrp.labPrice.text			= m_strPrice;			
				gearPackageGrp.buyBtn.GetComponent<Collider>().enabled	= true;
			} else {
				gearPackageGrp.labPrice.text = RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip(36);
				gearPackageGrp.buyBtn.GetComponent<Collider>().enabled	= false;
			}
		} else {
			itemPackageGrp.labPrice_btn.text		= m_strPrice;		
			itemPackageGrp.labPrice_up1.text		= m_strPrice;
			itemPackageGrp.labPrice_up2.text		= m_strPrice;
			
			if(remainCount > 0)	{
				itemPackageGrp.labPrice_btn.text		= m_strPrice;
				itemPackageGrp.buyBtn.GetComponent<Collider>().enabled	= true;
			} else {
				itemPackageGrp.labPrice_btn.text		= RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip(36);
				itemPackageGrp.buyBtn.GetComponent<Collider>().enabled	= false;
			}
			
			itemPackageGrp.labRemainValue.text 		= (mPackageData.maxCount - mPackageData.buyCount).ToString();
		}

	}
	
	public void OnClickBuy()	{
		int remainCount = (mPackageData.maxCount - mPackageData.buyCount);
		if(remainCount > 0)		{
			// Both colliders are turned off before the request, so repeated taps cannot send a
			// second purchase while one is pending.
			gearPackageGrp.buyBtn.GetComponent<Collider>().enabled = false;
			itemPackageGrp.buyBtn.GetComponent<Collider>().enabled = false;
			PackageShopMgr.Instance.packageShopUI.BuyPackage(m_iIndex , mPackType);
		}
		
	}
	
	public void EndBuy(int index, bool bSucc)	{
		// Every card may receive EndBuy; only the one whose index matches reacts, and after a
		// success its button stays disabled.
		if(m_iIndex == index)	{
			if(!bSucc)
			{
				if(mPackageData.pType == 2) {
					gearPackageGrp.buyBtn.GetComponent<Collider>().enabled = true;
				}	else 	{
					itemPackageGrp.buyBtn.GetComponent<Collider>().enabled = true;
				}
			}
		}
	}

}
