/*
 * Popup for choosing how many of one item to buy. ShowPopup resets the count, shows the icon for
 * the item kind and opens with a scale tween. Every plus and minus handler goes through
 * CheckCount, which keeps count, price and labels in step. OnClickPurchase sends the kind and
 * count on, then hides the popup.
 */
using UnityEngine;


public class ItemPurchasePopup : MonoBehaviour
{

	public UILabel labTitle;
	public UILabel labInfo;
	public UILabel labCountValue10;
	public UILabel labCountValue1;
	public UILabel labPrice;

	public GameObject[] goItemIcon;
	
	public GameObject goBuyButton;
	public GameObject goMask;

	//----- local valiables
	int m_iItemKind;
	
	int m_iItemCount;
	int m_iPricePerOne;
	int m_iPrice;
    public GameObject goIconNormal;
    public GameObject goIconSpecial;
    public TweenScale Tween_scale_panel;
	
	
	void SetCountLabel()
	{
		// Splits the count into two digit labels; 123 would show 12 in the tens label and 3 in the
		// ones.
		int valueOfTen = m_iItemCount/10;
		int valueOfOne = m_iItemCount%10;
		
		labCountValue10.text = valueOfTen.ToString();
		labCountValue1.text = valueOfOne.ToString();
		labPrice.text = m_iPrice.ToString();
	}
	
	//--- Show Popup
	public void ShowPopup(int itemKind, int price)
	{
		m_iItemKind = itemKind; 
		
		
		goMask.SetActive(false);

		
		m_iPricePerOne = price;
		// Count starts at zero so the CheckCount(1) below makes it 1, provided that check passes.
		m_iItemCount = 0;
		
		labTitle.text = RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip(9);
		labInfo.text = RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip(30);
		
		for(int i =0; i < goItemIcon.Length; i++)
		{
			if(i == itemKind)
			{
				goItemIcon[i].SetActive(true);
			}
			else
			{
				goItemIcon[i].SetActive(false);
			}
		}

        // Kinds 0 to 2 show the normal icon, higher kinds the special one.
        if (itemKind < 3)
        {
            goIconNormal.SetActive(true);
            goIconSpecial.SetActive(false);
        }
        else
        {
            goIconNormal.SetActive(false);
            goIconSpecial.SetActive(true);
        }

		CheckCount(1);
		
		gameObject.SetActive(true);

        if (!Tween_scale_panel.gameObject.activeSelf)
            Tween_scale_panel.gameObject.SetActive(true);

        Tween_scale_panel.ResetToBeginning();
        Tween_scale_panel.PlayForward();
		
		goBuyButton.GetComponent<Collider>().enabled= true;
	}
	
	//---- Buy Item
	public void OnClickPurchase()
	{
		// The collider stays off until the next ShowPopup, so the buy request goes out once per
		// opening.
		goBuyButton.GetComponent<Collider>().enabled= false;
		
		//---- Buy Item
		RF2UI_Control.instance().facebook_json.Equip_Buy_Coin_Enegry_Item(2, RF2UI_Control.instance().GetPrepareItemNindex(m_iItemKind), m_iItemCount);
		
		gameObject.SetActive(false);
	}
	
	public void CheckCount(int amount)
	{
		int checkCount = m_iItemCount + amount;
		int checkPrice = checkCount * m_iPricePerOne;
		
		// Results of zero or below are ignored, and state only changes when
		// Change_Bucks(-checkPrice) returns true; at price 50 and count 3, -10 is ignored while
		// +10 gives 13 and 650.
		if(checkCount > 0)
		{
			// --- Check Price
			if(Player.Instance().Change_Bucks(-checkPrice))
			{
				m_iItemCount = checkCount;
				m_iPrice = checkPrice;
				SetCountLabel();
			}
		}
	}
	
	public void OnClickPlus10()
	{
		CheckCount(10);
	}
	
	public void OnClickPlus1()
	{
		CheckCount(1);
	}
	
	public void OnClickMinus10()
	{
		CheckCount(-10);
	}
	
	public void OnClickMinus1()
	{
		CheckCount(-1);
	}
	
	public void OnClickClose()
	{
		gameObject.SetActive(false);
	}
	
	public bool CheckBackKey()
	{
		// Returns true only when this call closed an open popup.
		if(gameObject.activeSelf == true)
		{
			gameObject.SetActive(false);
			return true;
		}
		
		return false;
	}
	
}
