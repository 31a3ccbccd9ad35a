/*
 * Drives the inventory panel for reels. ChangeReelSelectItem checks the index against the reel
 * count, then caches the selected reel and index. It shows the reel's name, position, bucks price
 * and one bonus line, and switches between owned and not-owned groups. A reel counts as equipped
 * when its index equals the inventory's equipped reel index. EquipReel activates the equip
 * animation group, and refreshes leave the equip groups alone while it is active.
 */
using UnityEngine;

public class InvenReel : MonoBehaviour
{
	//============================================================
	// public variables
	//==
	public UILabel[] labLocaliizeText;
	public UILabel labReelName;
	public UILabel labItemIndex;
	public UILabel labBonusValue;	
	
	public GameObject	goEquipGrp;
	public GameObject	goEquippedGrp;
	//============================================================
	// private variables
	//==
	private int			m_iSelectedIndex;
	private ReelData	selectedReelData;

	public GameObject iTween_Equip_grp;

	//============================================================
	// standard functions
	//============================================================
	void OnEnable()
	{
		ChangeLang_InvenReel();
	}

	//============================================================
	// custom functions
	//============================================================
	public void ChangeLang_InvenReel()
	{
		// Texts are set by fixed key, so labLocaliizeText needs at least five entries.
		labLocaliizeText[0].text = RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip(14);
		labLocaliizeText[1].text = RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip(6);
		labLocaliizeText[2].text = RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip(5);	
		labLocaliizeText[3].text = RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip(17);
		labLocaliizeText[4].text = RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip(9);	
	}	
	
	public GameObject goExistGrp;
	public GameObject goNoneExistGrp;
	public UILabel labCostCoin;
	
	public void ChangeReelSelectItem( int idx, bool force_change )
	{		
		// The index starts at 0, so showing index 0 for the first time needs force_change.
		if( m_iSelectedIndex != idx || force_change )
		{
			Player playerData = Player.Instance();
			
			int count = playerData.Inventory.GetReelListCount();
			// An index past the end returns before any state or label changes.
			if( idx >= count )return;
			
			ShopInven.Instance.SetLock( 0, 0 );	//default			
			
			//set data by item index
			m_iSelectedIndex = idx;
			
			ReelData reel_data = playerData.Inventory.GetReelDataFromIndex(idx);

			bool	isEquippedThisReel					= false;
			bool	isExistThisReel						= false;

			// A positive longIndex marks an owned reel.
			if((long)reel_data.longIndex > 0)
			{
				// equip check
				if( playerData.Inventory.m_iEquipReelIndex == idx )
				{
					isEquippedThisReel = true;
				}
			
				isExistThisReel = true;
			}

			selectedReelData = reel_data;
			
			labReelName.text = reel_data.ReelName_lang;
			// The position is one-based, e.g. index 2 of 5 reels shows "3/5".
			labItemIndex.text = (m_iSelectedIndex + 1) + "/" + count;

			// labCostCoin shows the reel's bucks price.
			labCostCoin.text = reel_data.bucks.ToString();
			
			// Reel id 800 shows no bonus text. Otherwise only the first positive bonus in this
			// order is shown, and with none the label keeps its previous text.
			if(reel_data.id == 800)
			{
				labBonusValue.text = string.Empty;
			}
			else if(reel_data.powerPlus > 0) {
				labBonusValue.text = RF2UI_Control.instance().m_UI_SystemFont.GetPlayerInfo(4) + " +" + reel_data.powerPlus.ToString();
			}
			else if(reel_data.tensionPlus > 0) {
				labBonusValue.text = RF2UI_Control.instance().m_UI_SystemFont.GetPlayerInfo(5) + " +" + reel_data.tensionPlus.ToString();
			}
			else if(reel_data.flickTimePlus > 0) {
				labBonusValue.text = RF2UI_Control.instance().m_SourceTextData.Get_SetTheHookTime()  + " +" + reel_data.flickTimePlus.ToString();
			}
			else if(reel_data.flickActionPlus > 0) {
				labBonusValue.text = RF2UI_Control.instance().m_SourceTextData.Get_ICOSTH() + " +" + ((int)reel_data.flickActionPlus).ToString();
			}
			else if(reel_data.reelPerfPlus > 0) {
				// Fractions become rounded percents, e.g. 0.1 shows "+10%".
				labBonusValue.text = RF2UI_Control.instance().m_SourceTextData.Get_IRP() + " +" + Mathf.RoundToInt(reel_data.reelPerfPlus*100.0f) + "%";
			}		
			else if(reel_data.expGetPlus > 0) {
				labBonusValue.text = RF2UI_Control.instance().m_SourceTextData.Get_ItemGet() + " +" + Mathf.RoundToInt(reel_data.expGetPlus*100.0f) + "%";
			}
			
			if( !isExistThisReel )
			{
				goExistGrp.SetActive(false);
				goNoneExistGrp.SetActive(true);
			}
			else
			{	
				goExistGrp.SetActive(true);
				goNoneExistGrp.SetActive(false);

				// Skipped while the equip animation group is active, so a refresh right after
				// EquipReel keeps the animation.
				if(!iTween_Equip_grp.activeSelf)
				{
					if(isEquippedThisReel)
					{
						goEquipGrp.SetActive(false);
						goEquippedGrp.SetActive(true);	
						goEquippedGrp.GetComponent<UIWidget>().alpha = 1.0f;
						goEquippedGrp.transform.localScale = Vector3.one;

					}
					else 
					{
						goEquipGrp.SetActive(true);
						goEquippedGrp.SetActive(false);
					}
				}
			}
			//add GotchaPoint
			ShopInven.Instance.labGotchaPoint.text = playerData.GotchaPoint.ToString();
		}
	}
	
	public int getEquippedIndex()
	{
		// Read live from the inventory on each call, not from the cached selection.
		return Player.Instance().Inventory.m_iEquipReelIndex;
	}
	
	public ReelData getSelectReel()
	{
		return selectedReelData;
	}
	
	public int getSelectIndex()
	{
		return m_iSelectedIndex;
	}

	/// <summary>
	/// Shows the equipped look at once and activates the animation group.
	/// </summary>
	public void EquipReel()
	{
		goEquipGrp.SetActive(false);
		goEquippedGrp.SetActive(true);	
		iTween_Equip_grp.SetActive(true);
	}
}
