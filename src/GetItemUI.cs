/*
 * Singleton front for the item card: GetItem shows the backdrop and opens the result, and
 * CloseGetItem hides both, then moves on to the next package item or a pending special package.
 */
using UnityEngine;

public class GetItemUI : MonoBehaviour 
{
	public GameObject bgWindow;
	public GetItemResult result;
	private bool m_bIsBuyPackage = false;
	
	private static GetItemUI instance;
	public static GetItemUI Instance
	{
		get{ return instance; }
	}
	
	void Awake()
	{
		instance = this;
		
		bgWindow.SetActive(false);
		result.CloseResult();
	}
	
	public void GetItem(int itemID, long lIndex, int itemCount, bool isBuyPackage)
	{
		m_bIsBuyPackage = isBuyPackage;
		bgWindow.SetActive(true);
		
		result.OpenResult(itemID, lIndex, itemCount);		
		
	}
	
	public void CloseGetItem()
	{
		result.CloseResult();
		bgWindow.SetActive(false);

		if(m_bIsBuyPackage)
		{
			ShopInvenMgr.Instance.NextGetItemPackage();
		}
		else if(SpecialPackageMgr.Instance().IsGetAfterBuy())
		{
			SpecialPackageMgr.Instance().GetPackageItem();
		}
	}
	
	/// <summary>
	/// Returns true whenever the card is open, so the back key is used up, but closes the card only
	/// once the OK button is showing.
	/// </summary>
	public bool CheckBackKey()
	{	
		if(result.gameObject.activeSelf)
		{
			if(result.goButton.activeSelf)
			{
				CloseGetItem();
			}
			return true;
		}
		
		return false;
	}
}
