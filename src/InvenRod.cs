/*
 * Drives a rod detail panel. ChangeRodSelectItem looks up a rod in the player's inventory by
 * index, then fills the name, stars, power comparison, durability, repair price and upgrade
 * progress widgets. It also caches the selection, the repair and upgrade costs, whether an upgrade
 * is allowed, and the counts to show after an upgrade. The getters, StartUpgradeAni and
 * OnClickUpgrade read those cached fields, so a selection must be made before they are useful.
 * EquipRod activates iTween_Equip_grp, and while that group stays active ChangeRodSelectItem
 * leaves the equip and equipped groups untouched.
 */
using UnityEngine;
using System;

public class InvenRod : MonoBehaviour
{
    /// <summary>
    /// ChangeLang_InvenRod writes indices 0 to 14, so this array needs at least 15 labels in that
    /// order.
    /// </summary>
    public UILabel[] labLocaliizeText;//systemfont
	
	public UILabel labRodName;
	public UILabel labItemIndex;
	
	public UILabel labDur;
	public UILabel labCompareValue;
	
	public UILabel labLevelCount;
	public UILabel labCurStr;
	public UILabel labMaxLevelCount;
	public UILabel labMaxStrValue;
	public UILabel labCurrentLv;
	public UILabel labNextLv;
	public UILabel labStrCurrnt;
	public UILabel labStrNext;
	
	public GameObject goRepairGrp;
	public UILabel labRepairPriceValue;
	public UILabel labUpgradePriceValue;
	
	//PB_Equip_Exist
	public GameObject goExistGrp;
	
	//PB_Equip_NotExist
	public GameObject goNoneExistGrp;
	
	public GameObject goEquipGrp;
	public GameObject goEquippedGrp;
	
	public GameObject goLockByLevelGrp;
	public GameObject goImpossibleBuyGrp;
	public UILabel labUnlockLevel;
	
	public GameObject upgradeBtn;
	public UIProgressBar countBar;
	public UILabel labCount;
	/// <summary>
	/// One star is shown per grade point; a grade of zero or less hides every star.
	/// </summary>
	public UISprite[] sprStar;   // 0~4
	
	//업그레이드 가능 여부 지시 애니메이션
	public UISprite sprAmountBg;
	public GameObject goUpgrgaeBtnFocus;
	public GameObject goCanUpgrade;
    public UILabel labPlusGotchaPoint;
	
	/// <summary>
	/// Starts at 0, so selecting index 0 first only refreshes when force_change is true.
	/// </summary>
	int m_iSelectedIndex;
	RodData selectedRodData;
	
	int m_iCostCoin_Upgrade;
	
	/// <summary>
	/// Count left over after the next upgrade, and the count needed for the level after it. A zero
	/// next count tells StartUpgradeAni there is no further level.
	/// </summary>
	int m_iAfterCurCount;
	int m_iAfterNextCount;
	/// <summary>
	/// Set on each owned-rod refresh and read by OnClickUpgrade, together with
	/// m_strImpossibleUpgrade as the popup text.
	/// </summary>
	bool m_bIsCanUpgrade;
	string m_strImpossibleUpgrade;

	int m_iCostCoin_Repair;
	
	void OnEnable()
	{
        // Runs on every enable, so a language switch made while the panel was hidden shows up on
        // the next open.
        ChangeLang_InvenRod();
    }
    
    public  void ChangeLang_InvenRod()
    {
        // Slots 2, 4 and 6 share one lookup, and slots 3 and 5 share another; the slot order must
        // match the labels wired in the scene.
        labLocaliizeText[0].text = RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip(8);//"업그레이드 수량 :";
        labLocaliizeText[1].text = RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip(7);//"장착된 대낚시 : \n";
        labLocaliizeText[2].text = RF2UI_Control.instance().m_SourceTextData.Get_STR();//"공격력";
        labLocaliizeText[3].text = RF2UI_Control.instance().m_UI_SystemFont.GetFishTank(1);//"내구성";
        labLocaliizeText[4].text = RF2UI_Control.instance().m_SourceTextData.Get_STR();//"공격력";
        labLocaliizeText[5].text = RF2UI_Control.instance().m_UI_SystemFont.GetFishTank(1);//"내구성";
        labLocaliizeText[6].text = RF2UI_Control.instance().m_SourceTextData.Get_STR();//"공격력";
        labLocaliizeText[7].text = RF2UI_Control.instance().m_UI_SystemFont.GetRepair();//"수리하기";
        labLocaliizeText[8].text = RF2UI_Control.instance().m_UI_SystemFont.GetPopup_Message(3);//"업그레이드";
        labLocaliizeText[9].text = RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip(6);//"보유 대낚시";
        labLocaliizeText[10].text = RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip(5);//"장착",
        labLocaliizeText[11].text = RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip(13);//"언락 까지 남은횟수";
        labLocaliizeText[12].text = RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip(21);//"티어 잠금 해제 시 아이템 구입 가능";
        labLocaliizeText[13].text = RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip(10);//"레벨";
        labLocaliizeText[14].text = RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip(34);//파워

    }
    
	/// <summary>
	/// Refreshes the panel only for a new index unless force_change is set, for example to redraw
	/// the same rod after an upgrade.
	/// </summary>
	public void ChangeRodSelectItem(int idx, bool force_change)
	{
		if( m_iSelectedIndex != idx || force_change )
		{
			// A forced refresh of the same rod keeps the equip animation group running; only a
			// different rod hides it.
			if( m_iSelectedIndex != idx )
			{
				iTween_Equip_grp.SetActive(false);
			}
			
			Player player = Player.Instance();

			bool isEquipped = false;
			bool isExist = false;

			RodData tempData = player.Inventory.GetRodDataFromIndex(idx);

			// Returns before m_iSelectedIndex changes, so an unknown index keeps the previous
			// selection and widgets.
			if (tempData == null )
			{
				return;
			}

			ShopInven.Instance.SetLock(0,0);

			m_iSelectedIndex = idx;

			// A positive longIndex marks an owned rod. Equipped status is decided by comparing ids
			// with the inventory's equipped rod id.
			if( tempData.longIndex > 0 )	// exist rod data
			{
				if( player.Inventory.m_iEquipRodID == tempData.id)
				{
					isEquipped = true;
				}

				isExist = true;
			}

			selectedRodData = tempData;

			// set component
			labRodName.text = tempData.RodName_lang;
			int grade = tempData.RodGrade;

			for(int i = 0; i < sprStar.Length; i++)
			{
				sprStar[i].gameObject.SetActive(i < grade);
			}

			// Shown 1-based, so idx 2 in a list of 10 reads "3/10".
			labItemIndex.text = (m_iSelectedIndex + 1) + "/" + player.Inventory.GetRodListCount();					
				
			ShopInven.Instance.labGotchaPoint.text  = player.GotchaPoint.ToString();

			// UpgradeLevel is 0-based, so level 0 displays as 1.
			labLevelCount.text = (tempData.UpgradeLevel + 1).ToString();
			labCurStr.text = tempData.power.ToString();

			// labComparValue는 현재 장착중인 대낚시와 비교하여 개연성이 올라갔는지 내려갔는지
			// 표시하는 라벨입니다.
			//
			labMaxLevelCount.text = tempData.maxLevel.ToString();
			// The last 0-based level is maxLevel - 1, so maxLevel 5 shows the power of level 4.
			labMaxStrValue.text = tempData.getPowerByLevel(((int)tempData.maxLevel)-1).ToString();

			// Power of 120 against an equipped 100 gives "+20" in the gain color, and 80 gives
			// "-20", where the minus sign comes from the int itself.
			int comparPower = (int)tempData.power - (int)player.Inventory.GetEquipRodData().power;

			if (comparPower == 0)
			{
				labCompareValue.text = "+0";
			}
			else if (comparPower > 0)
			{
				labCompareValue.text = "[00D900]" + "+" + comparPower + "[-]";
			}
			else
			{
				labCompareValue.text =  "[FF0000]" + comparPower + "[-]" ;
			}

			int repairPrice = 0;

			if( !isExist )	// not exist
			{
				goExistGrp.SetActive(false);
				goNoneExistGrp.SetActive(true);

				labDur.text = tempData.CurMaxDuration.ToString();

				// level check
				if(player.Rank < (int)tempData.rank)
				{
					// Lock mode 1 receives the rod's rank plus one; mode 2 applies when the
					// player's rank already meets it.
					ShopInven.Instance.SetLock(1, (int)tempData.rank + 1);
				}
				else
				{
					ShopInven.Instance.SetLock(2,0);
				}

				countBar.value = 0;
				labCount.text = "0";

				sprAmountBg.GetComponent<TweenAlpha>().enabled = false;
				sprAmountBg.alpha = 1.0f;

			}
			else
			{
				goNoneExistGrp.SetActive(false);
				goExistGrp.SetActive(true);

				// 내구도
				labDur.text = "[FF0000]" + ((int)tempData.CurDuration).ToString() + "[-]/" + ((int)tempData.CurMaxDuration).ToString();

				// 수리 가격
				if( tempData.CurMaxDuration != tempData.CurDuration)
				{					
					repairPrice = ShopInven.Instance.GetRepairPrice(tempData.repairMaxPrice, tempData.CurDuration, tempData.CurMaxDuration);					
					goRepairGrp.SetActive(true);
				}
				else
				{
					repairPrice = 0;
					goRepairGrp.SetActive(false);
				}

				m_iCostCoin_Repair = repairPrice;
				labRepairPriceValue.text = repairPrice.ToString();				


				// 대낚시 업글
				if( tempData.UpgradeLevel >= (int)tempData.maxLevel-1 )
				{
					m_bIsCanUpgrade = false;
					m_strImpossibleUpgrade = RF2UI_Control.instance().m_UI_SystemFont.GetImpossibleUpgrade(1);//"최고단계 도달";

					countBar.value = 0f;
					labCount.text = tempData.CurCount.ToString();

					int curStr = tempData.getPowerByLevel(tempData.UpgradeLevel);

					labCurrentLv.text = (tempData.UpgradeLevel + 1).ToString();
					labStrCurrnt.text = curStr.ToString();
					
					// hide upgrade button
					sprAmountBg.GetComponent<TweenAlpha>().enabled = false;
					sprAmountBg.alpha = 1.0f;
					goCanUpgrade.SetActive(false);
				}
				else
				{
					int nextCount = tempData.GetNextCount(tempData.UpgradeLevel);
					// With 3 of 5 the bar shows 0.6; a surplus such as 7 of 5 gives a ratio above
					// 1.
					float barValue = (float)tempData.CurCount / (float)nextCount;
					countBar.value = barValue;
					labCount.text = tempData.CurCount + " / " + nextCount;
					// With 7 owned and 5 needed, 2 remain after upgrading. When the next level is
					// the last one, the after-next count is set to 0.
					m_iAfterCurCount = tempData.CurCount - nextCount;
					if( tempData.UpgradeLevel >= (int)tempData.maxLevel-2 )
					{
						m_iAfterNextCount = 0;
					}
					else
					{
						m_iAfterNextCount = tempData.GetNextCount(tempData.UpgradeLevel + 1);
					}

					repairPrice = 0;

					labCurrentLv.text = (tempData.UpgradeLevel + 1).ToString();
					labNextLv.text = (tempData.UpgradeLevel + 2).ToString();


					int curStr = tempData.getPowerByLevel(tempData.UpgradeLevel);
					int nextStr = tempData.getPowerByLevel(tempData.UpgradeLevel+1);

					labStrCurrnt.text = curStr.ToString();
					labStrNext.text = nextStr.ToString();

					// repairPrice is reused here to hold the upgrade price.
					repairPrice = ShopInven.Instance.GetUpgradePriceRod(tempData);
					labUpgradePriceValue.text = (repairPrice).ToString();
					m_iCostCoin_Upgrade = repairPrice;

					// Re-enables the button's collider and sprite tint on every upgradable
					// refresh.
					upgradeBtn.GetComponent<Collider>().enabled = true;
					upgradeBtn.GetComponent<UISprite>().color = Color.white;
					if(tempData.CurCount >= nextCount)
					{
						m_bIsCanUpgrade = true;
						sprAmountBg.GetComponent<TweenAlpha>().enabled = true;
						sprAmountBg.alpha = 1.0f;
						goUpgrgaeBtnFocus.SetActive(true);
					}
					else
					{

						m_bIsCanUpgrade = false;
						// "@" becomes the required count and "#" the current count.
						m_strImpossibleUpgrade = RF2UI_Control.instance().m_UI_SystemFont.GetImpossibleUpgrade(0);//"강화수량 부족. 강화수량 @개 필요  (현재강화수량 #개)";
						m_strImpossibleUpgrade = m_strImpossibleUpgrade.Replace("@", nextCount.ToString());
						m_strImpossibleUpgrade = m_strImpossibleUpgrade.Replace("#", tempData.CurCount.ToString());
						
						sprAmountBg.GetComponent<TweenAlpha>().enabled = false;
						sprAmountBg.alpha = 1.0f;
						goUpgrgaeBtnFocus.SetActive(false);
					}

                    // Reward is (level + 1) * (10 + 5 * grade); grade 2 at level 3 gives 4 * 20 =
                    // 80.
                    int curAdd = 10 + 5 * tempData.RodGrade;
                    int defaultAdd = (tempData.UpgradeLevel+1) * curAdd;


                    labPlusGotchaPoint.text = "+" + defaultAdd;
					goCanUpgrade.SetActive(true);
                    RF2UI_Control.instance().popup_control.SetPlusGotchaPointByUpgrade(defaultAdd);
				}
				#region EquipPanel

				// While the equip animation group is active, the groups EquipRod already set are
				// left alone so a refresh does not reset them mid-animation.
				if( !iTween_Equip_grp.activeSelf)
				{
					if (isEquipped)  //already equip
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
				#endregion
			}
		}
	}
	
	public RodData getSelectRod()
	{
		return selectedRodData;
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

    public GameObject iTween_Equip_grp;
	/// <summary>
	/// Shows the equipped state and starts the animation group, which stays active until a
	/// different rod is selected.
	/// </summary>
	public void EquipRod()
	{
		goEquipGrp.SetActive(false);
		goEquippedGrp.SetActive(true);

		iTween_Equip_grp.SetActive(true);
	}

	/// <summary>
	/// Animates the bar from its current value to the cached post-upgrade ratio. For example, 2
	/// left of 10 needed gives 0.2; ratios are capped at 1, and a zero next count means the target
	/// is 0 with a plain count label.
	/// </summary>
	public void StartUpgradeAni()
	{
		float m_v2ValueStart = countBar.value;
		float m_fAfterValue = 0f;

		if( m_iAfterNextCount == 0 )
		{
			m_fAfterValue = 0;
			labCount.text = m_iAfterCurCount.ToString();
		}
		else
		{
			m_fAfterValue = (float)m_iAfterCurCount / (float)m_iAfterNextCount;

			if(m_fAfterValue >1f)
			{
				m_fAfterValue = 1f;
			}
			labCount.text = m_iAfterCurCount.ToString() + " / " + m_iAfterNextCount.ToString();
		}

		if(m_v2ValueStart != m_fAfterValue)
		{

			// The value travels in the y of a Vector2, and iTween calls ChangeBarValue by name on
			// each update; no tween runs when start and target are equal.
			iTween.ValueTo(gameObject,iTween.Hash("from", new Vector2(0,m_v2ValueStart), "to", new Vector2(0,m_fAfterValue), "time", 0.4f, "delay", 0.1f, "onupdate", "ChangeBarValue"));
		}
	}

	/// <summary>
	/// Called only by iTween through the "onupdate" name string, so renaming it breaks the bar
	/// animation.
	/// </summary>
	private void ChangeBarValue(Vector2 barValue)
	{
		countBar.value = barValue.y;
	}

	public void OnClickUpgrade()
	{		
		// Shows the reason cached by the last selection, such as a short count or the final level,
		// instead of upgrading.
		if(!m_bIsCanUpgrade)
		{
			RF2UI_Control.instance().popup_control.ShowGeneralPopup(RF2UI_Popup_Control.PopupType.PB_OK ,m_strImpossibleUpgrade);
			return;
		}

		ShopInven.Instance.OnClickUpgradeRod();
	}
}
