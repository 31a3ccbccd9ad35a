using UnityEngine;

/// <summary>
/// Sell popup of the gear inventory (prefab Popup2/SellEquipment): the rod, line or lure with its
/// count and price; lures go by 50 up to what is held. Yes sends the sale through ShopInven, and
/// after the reply the popup shows it is sold until OK.
/// </summary>
public class SellEquipment_Panel : MonoBehaviour
{
	public UILabel labName;
	public UILabel labCount;
	public UILabel labPrice;
	public GameObject goCountGrp;	// +/- buttons, lures only
	public GameObject goSellGrp;	// yes / no before the sale
	public GameObject goDoneGrp;	// OK after the sale

	const int LURE_UNIT = 50;

	int m_iType;
	int m_iPrice;
	int m_iCount;
	int m_iMaxCount;
	bool m_bDone;

	/// <summary>
	/// type 0 rod, 1 line, 2 lure; price is per piece for rods and lines and per 50 lures.
	/// </summary>
	public void SetSellEquipment(int type, int id, int price, int maxCount)
	{
		UI_SystemFont font = RF2UI_Control.instance().m_UI_SystemFont;
		m_iType = type;
		m_iPrice = price;
		m_iMaxCount = maxCount;
		m_iCount = type == 2 ? LURE_UNIT : 1;
		m_bDone = false;

		if (type == 0) labName.text = font.GetRodName(id);
		else if (type == 1) labName.text = font.GetLineName(id);
		else labName.text = font.GetLureName(id);

		goCountGrp.SetActive(type == 2);
		goSellGrp.SetActive(true);
		goDoneGrp.SetActive(false);
		ShowCount();
	}

	void ShowCount()
	{
		labCount.text = m_iCount.ToString();
		labPrice.text = (m_iType == 2 ? m_iPrice * (m_iCount / LURE_UNIT) : m_iPrice).ToString();
	}

	public void SetSellDone()
	{
		m_bDone = true;
		goSellGrp.SetActive(false);
		goCountGrp.SetActive(false);
		goDoneGrp.SetActive(true);
	}

	public void OnClickBtn(GameObject go)
	{
		switch (go.name)
		{
			case "2_positive_btn":
				if (m_bDone)
					ShopInven.Instance.CompleteSell();
				else
					ShopInven.Instance.SendSellItem(m_iCount);
				break;
			case "2_negative_btn":
				if (m_bDone)
					ShopInven.Instance.CompleteSell();
				else
					ShopInven.Instance.DestorySellPopup();
				break;
			case "2_plus_btn":
				if (m_iCount + LURE_UNIT <= m_iMaxCount)
					m_iCount += LURE_UNIT;
				ShowCount();
				break;
			case "2_minus_btn":
				if (m_iCount - LURE_UNIT >= LURE_UNIT)
					m_iCount -= LURE_UNIT;
				ShowCount();
				break;
		}
	}
}
