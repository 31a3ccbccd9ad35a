/*
 * Drives the inventory panel for fishing lines. ChangeLineSelectItem loads the line at a list
 * index from the player's inventory and fills labels for its name, grade stars, tension, snap
 * distance, comparison with the equipped line, durability, repair and upgrade cost, and upgrade
 * progress. It caches the selected line, the costs, an upgrade flag with its refusal text and the
 * counts left after an upgrade. The getters, StartUpgradeAni and OnClickUpgrade read that cache,
 * so ChangeLineSelectItem must run first for the current line. Update flips between the tension
 * and distance value groups every three seconds.
 */
using UnityEngine;

public class InvenLine : MonoBehaviour	{

	//============================================================
	// public variables
	//==
	public UILabel[] labLocaliizeText;
	public UILabel 		labLineName;
	public UILabel 		labItemIndex;
		
	public UILabel 		labDur;			
	public UILabel 		labCompareValue;
	public UILabel 		labCompareDistanceValue; 
	public UILabel		labLvCurrentDisValue;
	public UILabel		labLvMaxDistanceValue;	

	public UILabel		labCurrentDistance;
	public UILabel		labNextDistance;
	
	public UILabel 		labLevelCount;
	public UILabel		labCurTen;
	public UILabel		labMaxLevelCount;
	public UILabel		labMaxTensingValue;

	public UILabel		labMaxDistance;
	public UILabel		labCurrentLv;
	public UILabel		labNextLv;
	public UILabel		labTenCurrnt;
	public UILabel		labTenNext;
	
	public GameObject	goRepairGrp;
	public UILabel		labRepairPriceValue;
	
	public UILabel 		labUpgradePriceValue;

	public GameObject	goExistGrp;
	public GameObject	goNoneExistGrp;
	public GameObject	goLockByLevelGrp;	
	public GameObject	goImpossibleBuyGrp;
	public UILabel		labUnlockLevel;
	
	public GameObject 	upgradeBtn;

	public UIProgressBar	countBar;
	public UILabel			labCount;

	public UISprite[]		sprStar;
	public UISprite			sprAmountBg;
	public GameObject		goUpgrgaeBtnFocus;
	
	public GameObject		goCanUpgrade;
	public UILabel 			labPlusGotchaPoint;
	
	public GameObject		goEquipGrp;
	public GameObject		goEquippedGrp;
	
	//============================================================
	// private variables
	//==
	private int				m_iSelectedIndex;
	/// <summary>
	/// Line last shown by ChangeLineSelectItem, returned by getSelectLine; it stays null until some
	/// index has yielded data.
	/// </summary>
	private LineData		selectedLineData;
	
	/// <summary>
	/// Set only while an owned line is shown, so a not-owned line leaves the previous repair cost
	/// in place.
	/// </summary>
	private int				m_iCostCoin_Repair;
	/// <summary>
	/// Set only for an owned line below its top level; other cases keep the previous value.
	/// </summary>
	private int				m_iCostCoin_Upgrade;
	
	/// <summary>
	/// Count left after spending the current level's requirement; StartUpgradeAni shows it after an
	/// upgrade.
	/// </summary>
	private int				m_iAfterCurCount;
	/// <summary>
	/// Requirement of the level after the next one, or 0 when the next upgrade reaches the top
	/// level.
	/// </summary>
	private int				m_iAfterNextCount;
	
	private	bool			m_bIsCanUpgrade;
	private string			m_strImpossibleUpgrade;

	public	GameObject[]	goTensionValues;
	public	GameObject[]	goDistanceValues;
	/// <summary>
	/// 0 shows the tension groups and 1 shows the distance groups.
	/// </summary>
	private	int				m_iToggleKind;
	private	float			m_fToggleTimer;	

	/// <summary>
	/// While this group is active, ChangeLineSelectItem leaves the equip and equipped groups
	/// untouched so a running equip animation is not overwritten. It is hidden when the selection
	/// moves to another index.
	/// </summary>
	public GameObject iTween_Equip_grp;

	//============================================================
	// standard functions
	//============================================================
	void OnEnable()
	{
		ChangeLang_InvenLine();
	}
	
	// Update is called once per frame
	void Update () {
		// With no tension objects the toggle never runs, and the distance objects keep the state
		// SetToggleGrp last gave them.
		if(goTensionValues.Length > 0)
		{
			m_fToggleTimer += Time.deltaTime;
			if(m_fToggleTimer >= 3.0f)
			{
				// XOR with 1 flips 0 to 1 and 1 to 0.
				m_iToggleKind = m_iToggleKind ^ 0x01;
				SetToggleGrp();
				// Reset to zero rather than reduced by three seconds, so the last frame's
				// overshoot is dropped.
				m_fToggleTimer = 0;
			}
		}
	}

	/// <summary>
	/// Shows every tension object and hides every distance object when the toggle is 0, and does
	/// the reverse when it is 1.
	/// </summary>
	void SetToggleGrp()
	{
		bool bTension = m_iToggleKind==0 ? true : false;
		int iCount = goTensionValues.Length;

		for(int i=0;i<iCount;i++)
		{
			goTensionValues[i].SetActive(bTension);
		}
		
		iCount = goDistanceValues.Length;		
		for(int i=0;i<iCount;i++)
		{
			goDistanceValues[i].SetActive(!bTension);
		}
	}
	//============================================================
	// custom functions
	//============================================================
	public void ChangeLang_InvenLine()
	{
		// Each slot takes a text by fixed key, so labLocaliizeText needs at least 16 entries in
		// this order.
		labLocaliizeText[0].text = RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip(8);
		labLocaliizeText[1].text = RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip(7);
		labLocaliizeText[2].text = RF2UI_Control.instance().m_SourceTextData.Get_TEN();
		labLocaliizeText[3].text = RF2UI_Control.instance().m_UI_SystemFont.GetFishTank (1);
		labLocaliizeText[4].text = RF2UI_Control.instance().m_SourceTextData.Get_TEN();
		labLocaliizeText[5].text = RF2UI_Control.instance().m_UI_SystemFont.GetBattle_Pause(4);
		labLocaliizeText[6].text = RF2UI_Control.instance().m_UI_SystemFont.GetRepair();
		labLocaliizeText[7].text = RF2UI_Control.instance().m_UI_SystemFont.GetPopup_Message(3);
		labLocaliizeText[8].text = RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip(6);
		labLocaliizeText[9].text = RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip(5);
		labLocaliizeText[10].text = RF2UI_Control.instance().m_UI_SystemFont.GetFishTank (1);
		labLocaliizeText[11].text = RF2UI_Control.instance().m_SourceTextData.Get_TEN();
		labLocaliizeText[12].text = RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip(13);
		labLocaliizeText[13].text = RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip(21);
		labLocaliizeText[14].text = RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip(10);
		labLocaliizeText[15].text = RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip(34);
	}
	
	public void ChangeLineSelectItem( int idx, bool force_change )
	{
		// m_iSelectedIndex starts at 0, so showing index 0 for the first time needs force_change.
		if( m_iSelectedIndex != idx || force_change )
		{
			if (m_iSelectedIndex != idx)
			{
				iTween_Equip_grp.SetActive(false);
			}

			Player playerData = Player.Instance();
			bool	isEquippedThisLine					= false;
			bool	isExistThisLine						= false;
			
			LineData line_data = playerData.Inventory.GetLineDataFromIndex(idx);
			
			// An index with no data returns before any state or label changes and also skips the
			// SetToggleGrp call at the end.
			if(line_data == null) return;
			
			// Resets the shop lock; the not-owned branch below may set it again.
			ShopInven.Instance.SetLock( 0, 0 );	//default
                        
			//set data by item index
			m_iSelectedIndex = idx;
			
			// A positive longIndex marks an owned line, and only owned lines can count as
			// equipped.
			if((long)line_data.longIndex > 0)
			{
				if(playerData.Inventory.m_iEquipLineID == (int)line_data.id)
				{
					isEquippedThisLine = true;
				}
			
				isExistThisLine = true;
			}
			
			selectedLineData = line_data;
			
			labLineName.text = line_data.LineName_lang;
		
			int grade = line_data.LineGrade;
			
			for(int i=0;i<sprStar.Length;i++)
			{
				sprStar[i].gameObject.SetActive(i<grade);
			}
			
			// The position is one-based, e.g. index 0 of 12 lines shows "1/12".
			labItemIndex.text = ( m_iSelectedIndex + 1 ) + "/" + playerData.Inventory.GetLineListCount();
			ShopInven.Instance.labGotchaPoint.text = playerData.GotchaPoint.ToString();

			//for detail
			labLevelCount.text = ( line_data.UpgradeLevel + 1 ).ToString();			
			labCurTen.text = line_data.tension.ToString();
			labMaxLevelCount.text = line_data.maxLevel.ToString();
			labMaxTensingValue.text = line_data.getTensionByLevel((int)line_data.maxLevel-1).ToString();			

			// {0:d3} pads the converted distance to three digits, e.g. 45 becomes "045", before
			// the unit text is added.
			labLvCurrentDisValue.text = string.Format("{0:d3} ", RF2UI_Control.instance().GetDistanceValue( Mathf.RoundToInt(line_data.SnapDistance) ) ) + RF2UI_Control.instance().m_SourceTextData.GetFt();
			labLvMaxDistanceValue.text = string.Format("{0:d3} ", RF2UI_Control.instance().GetDistanceValue( line_data.getSnapDistanceByLv((int)line_data.maxLevel-1) ) ) + RF2UI_Control.instance().m_SourceTextData.GetFt();
			
			labMaxDistance.text = string.Format( "{0:d3} ", RF2UI_Control.instance().GetDistanceValue( Mathf.RoundToInt(line_data.SnapDistance) ) )+ RF2UI_Control.instance().m_SourceTextData.GetFt();
			
			//compare value
			int compareVal = Mathf.RoundToInt( (float)line_data.tension - (float)playerData.Inventory.GetEquipLineData().tension );
			if(compareVal == 0)
			{
				labCompareValue.text = "+0";					
			}
			else if(compareVal > 0)
			{
				labCompareValue.text = "[00D900]+" + compareVal + "[-]";					
			}
			else
			{
				labCompareValue.text = "[FF0000]" + compareVal + "[-]";					
			}

			compareVal = Mathf.RoundToInt( line_data.SnapDistance - playerData.Inventory.GetEquipLineData().SnapDistance); 
			if(compareVal == 0)
			{
				labCompareDistanceValue.text = "+0";					
			}
			else if(compareVal > 0)
			{
				labCompareDistanceValue.text = "[00D900]+" + compareVal + "[-]";					
			}
			else
			{
				labCompareDistanceValue.text = "[FF0000]" + compareVal + "[-]";					
			}				
			
			int repairPrice = 0;
			
			if( !isExistThisLine )
			{
				goExistGrp.SetActive(false);
				goNoneExistGrp.SetActive(true);
				
				labDur.text = line_data.CurMaxDuration.ToString();
				
				// A player rank below the line's rank gives lock code 1 with rank + 1; any other
				// rank gives code 2.
				if( playerData.Rank < (int)line_data.rank )
					ShopInven.Instance.SetLock( 1, (int)line_data.rank + 1 );
				else
					ShopInven.Instance.SetLock( 2, 0 ); //impossible buy
	
				//bar			

				countBar.value = 0.0f;	
				// A not-owned line shows an empty bar and a steady amount background.
				labCount.text = "0";	
				
				sprAmountBg.GetComponent<TweenAlpha>().enabled = false;
				sprAmountBg.alpha = 1.0f;

			}
			else
			{	
				goNoneExistGrp.SetActive(false);
				goExistGrp.SetActive(true);
				
				labDur.text = "[FF0000]" + ((int)line_data.CurDuration).ToString() + "[-]/" + ((int)line_data.CurMaxDuration).ToString();

				// A repair price is computed and the repair group shown only when durability is
				// below its maximum.
				if(line_data.CurMaxDuration != line_data.CurDuration)
				{
					repairPrice = ShopInven.Instance.GetRepairPrice((float)line_data.repairMaxPrice, line_data.CurDuration, line_data.CurMaxDuration);
					goRepairGrp.SetActive(true);
				}
				else
				{
					repairPrice = 0;
					goRepairGrp.SetActive(false);
				}
				labRepairPriceValue.text = repairPrice.ToString();
				m_iCostCoin_Repair = repairPrice;

				//bar
				
				//가지고 있는 강화개수, 한계단계일 경우 강화불가능메시지.
				if(line_data.UpgradeLevel >= ((int)line_data.maxLevel-1))
				{
					// At the top level the upgrade is refused with message 1 and only the current
					// values are filled, so the next-level labels keep their previous text.
					m_bIsCanUpgrade = false;
					m_strImpossibleUpgrade = RF2UI_Control.instance().m_UI_SystemFont.GetImpossibleUpgrade(1);
					
					countBar.value = 0.0f;	
					labCount.text = line_data.CurCount.ToString();
					
					labCurrentLv.text = (line_data.UpgradeLevel + 1).ToString();
					
					// Computed as tensionBase + tensionOffset × UpgradeLevel and truncated, e.g.
					// base 20, offset 2.5 and level 3 give 27.
					int iTension = (int)((float)line_data.tensionBase + (float)line_data.tensionOffset * line_data.UpgradeLevel);
					labTenCurrnt.text = iTension.ToString();
					labCurrentDistance.text = string.Format("{0:d3} ", RF2UI_Control.instance().GetDistanceValue( line_data.SnapDistance ) ) + RF2UI_Control.instance().m_SourceTextData.GetFt();

					sprAmountBg.GetComponent<TweenAlpha>().enabled = false;
					sprAmountBg.alpha = 1.0f;
					goCanUpgrade.SetActive(false);
				}
				else
				{				
					//다음단계에 필요한 강화갯수 비교해서 upgrade 가능여부 판단. 
					int iNextCount = line_data.GetNextCount(line_data.UpgradeLevel);
					// Owned count over required count, e.g. 3 of 5 gives 0.6.
					float progressval = (float)(line_data.CurCount) / (float)iNextCount;
					countBar.value = progressval;
					labCount.text = line_data.CurCount + " / " + iNextCount;

					// For example, 7 owned with 5 required leaves 2; the result is negative when
					// too few are owned.
					m_iAfterCurCount = line_data.CurCount - iNextCount;
					
					// When the next upgrade reaches the top level there is no further requirement,
					// so 0 tells StartUpgradeAni to show a plain count.
					if(line_data.UpgradeLevel >= ((int)line_data.maxLevel-2))
					{
						m_iAfterNextCount = 0;
					}
					else
					{
						m_iAfterNextCount = line_data.GetNextCount(line_data.UpgradeLevel + 1);
					}
					
					// 가격
					repairPrice = 0;
					
					labCurrentLv.text = (line_data.UpgradeLevel + 1).ToString();
					labNextLv.text = (line_data.UpgradeLevel + 2).ToString();

					int iTension = line_data.getTensionByLevel( line_data.UpgradeLevel);
					int iNextTension = line_data.getTensionByLevel( line_data.UpgradeLevel + 1);

					labTenCurrnt.text = iTension.ToString();
					labTenNext.text = iNextTension.ToString();
					labCurrentDistance.text = string.Format("{0:d3} ", RF2UI_Control.instance().GetDistanceValue( line_data.SnapDistance ) ) + RF2UI_Control.instance().m_SourceTextData.GetFt();
					labNextDistance.text = string.Format("{0:d3} ", RF2UI_Control.instance().GetDistanceValue( line_data.getSnapDistanceByLv(line_data.UpgradeLevel + 1)) ) + RF2UI_Control.instance().m_SourceTextData.GetFt();

					
					// repairPrice is reused here to hold the upgrade price.
					repairPrice = ShopInven.Instance.GetUpgradePriceLine(line_data);
					labUpgradePriceValue.text = repairPrice.ToString();

					m_iCostCoin_Upgrade = repairPrice;
					
					upgradeBtn.GetComponent<Collider>().enabled = true;
					upgradeBtn.GetComponent<UISprite>().color = Color.white;				

					// Enough owned count allows the upgrade and turns on the pulsing background
					// and the button focus.
					if( line_data.CurCount >= iNextCount )
					{
						m_bIsCanUpgrade = true;
						sprAmountBg.GetComponent<TweenAlpha>().enabled = true;
						sprAmountBg.alpha = 1.0f;
						goUpgrgaeBtnFocus.SetActive(true);
					}
					else
					{
						m_bIsCanUpgrade = false;
						m_strImpossibleUpgrade = RF2UI_Control.instance().m_UI_SystemFont.GetImpossibleUpgrade(0);
						// The refusal text takes the required count in place of "@" and the owned
						// count in place of "#".
						m_strImpossibleUpgrade = m_strImpossibleUpgrade.Replace("@", iNextCount.ToString());
						m_strImpossibleUpgrade = m_strImpossibleUpgrade.Replace("#", line_data.CurCount.ToString());
						sprAmountBg.GetComponent<TweenAlpha>().enabled = false;
						sprAmountBg.alpha = 1.0f;
						goUpgrgaeBtnFocus.SetActive(false);
					}		
					
					// The reward is (UpgradeLevel + 1) × (10 + 5 × grade). For example, grade 3 at
					// level 2 gives 3 × 25 = 75, which is shown as "+75" and handed to the popup
					// control.
					int plusGotchaPoint = 10 + 5*line_data.LineGrade;
					plusGotchaPoint = (line_data.UpgradeLevel+1) * plusGotchaPoint;
					labPlusGotchaPoint.text = "+" + plusGotchaPoint.ToString();
					
					goCanUpgrade.SetActive(true);
					RF2UI_Control.instance().popup_control.SetPlusGotchaPointByUpgrade(plusGotchaPoint);
				}
				
				if(!iTween_Equip_grp.activeSelf)
				{
					if(isEquippedThisLine)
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
		}	

		// toggle setting
		SetToggleGrp();		
	}

	public LineData getSelectLine()
	{
		return selectedLineData;
	}
	
	public int getSelectIndex()
	{
		return m_iSelectedIndex;
	}
	
	public int getRepairCost()
	{
		return m_iCostCoin_Repair;
	}
	
	public int getUpgradeCost()
	{
		return m_iCostCoin_Upgrade;
	}

	/// <summary>
	/// Shows the equipped look at once and activates the animation group, so later refreshes of the
	/// same index keep it.
	/// </summary>
	public void EquipLine()
	{
		goEquipGrp.SetActive(false);
		goEquippedGrp.SetActive(true);	
		iTween_Equip_grp.SetActive(true);
	}
	
	/// <summary>
	/// Moves the bar from its value to the post-upgrade ratio using the cached counts, e.g. 2 left
	/// of 8 needed gives 0.25; ratios above 1 are capped at 1.
	/// </summary>
	public void StartUpgradeAni()
	{
		float curCountVal = countBar.value;
		float nextCountVal = 0;
		if(m_iAfterNextCount == 0)
		{
			nextCountVal = 0;
			labCount.text = m_iAfterCurCount.ToString();
		}
		else
		{
			nextCountVal = ((float)m_iAfterCurCount / (float)m_iAfterNextCount);
			if(nextCountVal > 1.0f)
				nextCountVal = 1.0f;
			labCount.text = m_iAfterCurCount.ToString() + " / " + m_iAfterNextCount.ToString();
		}
		
		if(curCountVal != nextCountVal)
		{
			// iTween animates a Vector2 whose y carries the bar value and calls ChangeBarValue by
			// name on each update, so that name must stay as written.
			iTween.ValueTo(this.gameObject, iTween.Hash("from", new Vector2(0.0f, curCountVal), "to", new Vector2(0.0f, nextCountVal)
															, "time", 0.4f, "delay", 0.1f, "onupdate", "ChangeBarValue"));
		}
	}
	
	void ChangeBarValue( Vector2 barValue )
	{
		countBar.value = barValue.y;
	}

	public void OnClickUpgrade()
	{
		// Uses the flag and text prepared by ChangeLineSelectItem, and leaves the actual upgrade
		// to ShopInven.
		if(!m_bIsCanUpgrade)
		{
			RF2UI_Control.instance().popup_control.ShowGeneralPopup( RF2UI_Popup_Control.PopupType.PB_OK, m_strImpossibleUpgrade, 0);			
		}
		else
		{
			ShopInven.Instance.OnClickUpgradeLine();
		}
	}
}
