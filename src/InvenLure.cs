/*
 * Drives the inventory panel for lures. ChangeLureSelectItem loads the lure at a list index and
 * shows its name, grade stars, lowest and highest target grade with the chance of the highest,
 * owned count, buy prices with a coin or bucks button, and up to two bonus lines. Owned and
 * not-owned lures use different groups, and a not-owned lure is locked while the last main quest
 * ID is below its rank. The selected lure and index are cached for the getters, and EquipLure
 * starts an equip animation group that later refreshes leave in place.
 */
using UnityEngine;

public class InvenLure : MonoBehaviour
{
	//============================================================
	// public variables
	//==
	public UILabel[] labLocaliizeText;
	public UILabel labLureName;
	public UILabel labItemIndex;
	public UILabel labOwnedValue;
	public UILabel labMaxRatio;
	public UILabel labBonusValue;
	public UILabel labBuyCount;
	public UILabel labCostCoin;
	public UILabel labCostBucks;
			
	public UISprite	sprMinGrade;
	public UISprite	sprMaxGrade;
	public UISprite	sprTargetMaxGrade;
	
	public UISprite[] sprStar;
	
	public GameObject goEquipGrp;
	public GameObject goEquippedGrp;
	public GameObject goButtonCoin;
	public GameObject goButtonBucks;
	
	public UILabel labBuyCount_NoExist;
	public UILabel labCostCoin_NoExist;
	public UILabel labCostBucks_NoExist;
	public GameObject goButtonCoin_NoExist;
	public GameObject goButtonBucks_NoExist;

	public GameObject		goExistGrp;
	public GameObject		goNoneExistGrp;
	public GameObject		goLockByLevelGrp;	
	public UILabel			labUnlockLevel;
	
	public GameObject 	BuyNoExistGrp;
	//============================================================
	// private variables
	//==
	private int				m_iSelectedIndex;
	/// <summary>
	/// Lure last shown by ChangeLureSelectItem; it stays null until some index has yielded data.
	/// </summary>
	private LureData		selectedLureData;

	public GameObject iTween_Equip_grp;

	//============================================================
	// standard functions
	//============================================================
	void OnEnable()
	{
		ChangeLang_ShopLure();
	}

	//============================================================
	// custom functions
	//============================================================
	public void ChangeLang_ShopLure()
	{
		// Texts are set by fixed key, so labLocaliizeText needs at least 11 entries in this order.
		labLocaliizeText[0].text = RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip(10);
		labLocaliizeText[1].text = RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip(11);
		labLocaliizeText[2].text = RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip(15);
		labLocaliizeText[3].text = RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip(14);
		labLocaliizeText[4].text = RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip(27);
		labLocaliizeText[5].text = RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip(6);
		labLocaliizeText[6].text = RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip(5);
		labLocaliizeText[7].text = RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip(33);
		labLocaliizeText[8].text = RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip(9);
		labLocaliizeText[9].text = RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip(13);
		labLocaliizeText[10].text = RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip(34);
	}	
	
	public void ChangeLureSelectItem( int idx, bool force_change )
	{		
		// The index starts at 0, so showing index 0 for the first time needs force_change.
		if( m_iSelectedIndex != idx || force_change )
		{
			if (m_iSelectedIndex != idx)
			{
				iTween_Equip_grp.SetActive(false);
			}

			Player playerData = Player.Instance();
			bool	isEquippedThisLure					= false;
			bool	isExistThisLure						= false;
			
			LureData lure_data = playerData.Inventory.GetLureDataFromIndex(idx);
			
			// Missing data returns before any state or label changes.
			if(lure_data == null) return;
			
			ShopInven.Instance.SetLock( 0, 0 );	//default
			
			//set data by item index
			m_iSelectedIndex = idx;

			// A positive longIndex marks an owned lure, and equipped is matched by id.
			if(lure_data.longIndex > 0)
			{
				if(playerData.Inventory.m_iEquipLureID == (int)lure_data.id)
				{
					isEquippedThisLure = true;
				}
			
				isExistThisLure = true;
			}

			// 보유개수가 0이면 표시용으로 강제셋팅
			if(playerData.Inventory.GetLureListCount() == 0) {
				lure_data.Quantity = 0;
			}			

			selectedLureData = lure_data;
			
			labLureName.text = lure_data.LureName_lang;

			int grade = lure_data.LureGrade;
			
			for(int i=0;i<sprStar.Length;i++)
			{				
				sprStar[i].gameObject.SetActive(i<grade);
			}

			// probList[k] is the rise of the cumulative table from entry k+2 to k+3, so the table
			// needs at least three entries or the allocation throws.
			int[] probList = new int[(int)lure_data.targetPercentNew.Length-3];
	
			for(int i=3; i<lure_data.targetPercentNew.Length; i++) {
				probList[i-3] = (int)lure_data.targetPercentNew[i] - (int)lure_data.targetPercentNew[i-1];
			}
			
			int minGrade = -1;
			int maxGrade = -1;
			int probVal = 0;
			int internalIndex = -1;
			// Scans from both ends at once: the first nonzero entry from the front gives minGrade,
			// and the first from the back gives maxGrade and its share. For example, cumulative
			// entries 0, 0, 70, 100 from index 2 give [0, 70, 30], so min 1, max 2 and 30%.
			for(int i=0; i<probList.Length; i++) {
				internalIndex = probList.Length -1 - i;
				if(probList[i] > 0 && minGrade == -1) {
					minGrade = i;
				}
			
				if(probList[internalIndex] > 0 && maxGrade == -1) {
					maxGrade = internalIndex;
					probVal = probList[internalIndex];
				}
			}
			
			// A single nonzero grade shows 100%. If every entry is zero, both grades stay -1 and
			// are passed to the icon lookup as such.
			if(minGrade == maxGrade) {
				probVal = 100;
			}
			
			sprMinGrade.spriteName	= GlobalData.Instance().getGradeSmallIconName(minGrade);
			sprMaxGrade.spriteName	= GlobalData.Instance().getGradeSmallIconName(maxGrade);
			sprTargetMaxGrade.spriteName	= GlobalData.Instance().getGradeSmallIconName(maxGrade);
			
			labMaxRatio.text = probVal.ToString() + "%";
			
			// The position is one-based, e.g. index 0 of 8 lures shows "1/8".
			labItemIndex.text = ( m_iSelectedIndex + 1 ) + "/" + playerData.Inventory.GetLureListCount();
		
			if( isExistThisLure )
			{
				goExistGrp.SetActive(true);
				goNoneExistGrp.SetActive(false);
				
				if(lure_data.Quantity > 0)
				{
					labOwnedValue.text = lure_data.Quantity.ToString() + " " + RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip(31);
				}
				else
				{
					labOwnedValue.text = "0 " +  RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip(31);
				}

				// The buy label always shows a fixed batch of 50 with the unit text.
				labBuyCount.text = "50 " + RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip(31);
				labCostCoin.text = lure_data.coins.ToString();
				labCostBucks.text = lure_data.bucks.ToString();	
				
				// IsBucksBuyLure picks which of the two price buttons is visible.
				bool  flg = ShopInvenMgr.Instance.IsBucksBuyLure((int)lure_data.id);
				if(flg == true)
				{
					goButtonCoin.SetActive(false);
					goButtonBucks.SetActive(true);
				}
				else
				{
					goButtonBucks.SetActive(false);
					goButtonCoin.SetActive(true);
				}                
					
				// Skipped while the equip animation group is active, so a refresh right after
				// EquipLure keeps the animation.
				if(!iTween_Equip_grp.activeSelf)
				{
					if(isEquippedThisLure)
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
			else
			{
				goExistGrp.SetActive(false);
				goNoneExistGrp.SetActive(true);

				// Compares the last main quest ID against the lure's rank and passes the rank
				// unchanged with lock code 1.
				if(RF2UI_Control.instance().mainQuest_Mamanger.lastQuestID < (int)lure_data.rank)
				{
					ShopInven.Instance.SetLock( 1, (int)lure_data.rank );
					
					goLockByLevelGrp.SetActive(true);
					BuyNoExistGrp.SetActive(false);
				}
				else
				{
					goLockByLevelGrp.SetActive(false);
					
					BuyNoExistGrp.SetActive(true);
					
					labBuyCount_NoExist.text = "50 " + RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip(31);

					labCostCoin_NoExist.text = lure_data.coins.ToString();
					labCostBucks_NoExist.text = lure_data.bucks.ToString();	
					
					bool  flg = ShopInvenMgr.Instance.IsBucksBuyLure((int)lure_data.id);
					
					if(flg == true)
					{
						goButtonCoin_NoExist.SetActive(false);
						goButtonBucks_NoExist.SetActive(true);
					}
					else
					{
						goButtonBucks_NoExist.SetActive(false);
						goButtonCoin_NoExist.SetActive(true);
					} 					
				}					
			}

			int count = 0;			
			// One slot exists for each bonus kind checked below; at most two lines are shown.
			string[] tempString = new string[6];
			// Bonuses are collected in this fixed order, and only the first two found reach the
			// label.
			if((int)lure_data.powerPlus > 0) {
				tempString[count] = RF2UI_Control.instance().m_UI_SystemFont.GetPlayerInfo(4) + " +" + lure_data.powerPlus.ToString();
				count ++;
			}
			
			if((int)lure_data.tensionPlus > 0) {
				tempString[count] = RF2UI_Control.instance().m_UI_SystemFont.GetPlayerInfo(5) + " +" + lure_data.tensionPlus.ToString();
				count ++;
			}
			
			if((float)lure_data.flickActionPlus > 0) {
				// flickActionPlus is truncated to a whole number.
				tempString[count] = RF2UI_Control.instance().m_SourceTextData.Get_ICOSTH() + " +" + ((int)((float)lure_data.flickActionPlus)).ToString();
				count ++;
			}
			
			if((float)lure_data.flickTimePlus > 0) {
				tempString[count] = RF2UI_Control.instance().m_SourceTextData.Get_SetTheHookTime()+ " +" + lure_data.flickTimePlus.ToString();
				count ++;
			}
			
			if((float)lure_data.reelPerfPlus > 0) {
				// Fractions become rounded percents, e.g. 0.15 shows "+15%".
				tempString[count] = RF2UI_Control.instance().m_SourceTextData.Get_IRP() + " +" + Mathf.RoundToInt((float)lure_data.reelPerfPlus*100.0f) + "%";
				count ++;
			}
			
			if((float)lure_data.expGetPlus > 0) {
				tempString[count] = RF2UI_Control.instance().m_SourceTextData.Get_ItemGet() + " +" + Mathf.RoundToInt((float)lure_data.expGetPlus*100.0f) + "%";
				count ++;
			}
			
			if(count == 0)
			{
				// With no positive bonus a fallback text is shown.
				labBonusValue.text = RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip(32);
			}
			else if(count == 1)
			{
				labBonusValue.text = tempString[0];
			}
			else
			{
				labBonusValue.text = tempString[0] + "\n" +  tempString[1];
			}	
			
			//add GotchaPoint
			ShopInven.Instance.labGotchaPoint.text = playerData.GotchaPoint.ToString();
		}
	}
	
	public LureData getSelectLure()
	{
		return selectedLureData;
	}
	
	public int getSelectIndex()
	{
		return m_iSelectedIndex;
	}

	public void EquipLure()
	{
		goEquipGrp.SetActive(false);
		goEquippedGrp.SetActive(true);	
		iTween_Equip_grp.SetActive(true);
	}
}
