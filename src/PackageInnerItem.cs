/*
 * Builds the content of one package preview entry for a rod, a line, a lure or a consumable item.
 * Each gear setter looks up the data in the player inventory, loads the model from the asset
 * bundle under the group's anchor, applies the anchor's layer to it, then fills the name, grade
 * icon, a five-slot star row and one or two stat labels. The serializable group classes only hold
 * the inspector-assigned widgets each setter writes into.
 */
using UnityEngine;

[System.Serializable]
public class Class_RodItem_grp{
	public	GameObject		rodPos;
	public	UILabel			labStrengthTxt;
	public	UILabel			labStrengthValue;
	public	UILabel			labName;
	public	UISprite		sprGrade;
	public	UISprite[]		sprGradeStar;
}

[System.Serializable]
public class Class_LureItem_grp{
	public	GameObject		lurePos;
	public	UILabel			labBonusTxt;
	public	UILabel			labBonusValue;
	public	UILabel			labName;
	public	UISprite		sprGrade;
	public	UISprite[]		sprGradeStar;
	public	UISprite		sprTargetGrade;
	public	UILabel			labTargetRatio;
	public	UILabel			labCount;
}

[System.Serializable]
public class Class_LineItem_grp{
	public	GameObject		linePos;
	public	UILabel			labTenTxt;
	public	UILabel			labTenValue;
	public	UILabel			labName;
	public	UISprite		sprGrade;
	public	UISprite[]		sprGradeStar;
	public	UILabel			labDisTxt;
	public	UILabel			labDisValue;
}

[System.Serializable]
public class Class_ItemItem_grp{
	public	UILabel			labName;
	public	UILabel			labCount;
	public	GameObject[]	ItemIcon;
}

public class PackageInnerItem : MonoBehaviour {
	public Class_RodItem_grp		Rod_grp;
	public Class_LureItem_grp		Lure_grp;
	public Class_LineItem_grp		Line_grp;
	public Class_ItemItem_grp		Item_grp;

	public void SetRod(int rodID){
		RodData tmpRod = Player.Instance().Inventory.GetRodDataFromID(rodID);		
		GameObject rodObject = AssetBundleMgr.LoadABPrefab("Assets/AB_Prefab/Rod_prefab/" , tmpRod.abPrefabPath);		
        rodObject.AddComponent<TempAniFramePause>();
		rodObject.transform.parent = Rod_grp.rodPos.transform;
		rodObject.transform.localPosition = Vector3.zero;
		rodObject.transform.localScale = Vector3.one;
		rodObject.transform.localRotation = Quaternion.identity;
		GlobalData.Instance().SetLayerRecursively(rodObject , Rod_grp.rodPos.layer);
		
		Rod_grp.sprGrade.spriteName = GlobalData.Instance().getGradeSmallIconName(tmpRod.RodGrade);
		Rod_grp.labName.text = tmpRod.RodName_lang;
		
		// RodGradeStar is in tenths of a star: 35 gives fullcount 3 and halfcount 3 + 5/5 = 4, so
		// three full stars and one half; 34 gives halfcount 3 and no half star, since integer
		// division drops the remainder.
		int star = tmpRod.RodGradeStar;
        int fullcount = star / 10;
        int halfcount = fullcount + (star - 10 * fullcount) / 5;
		
		// Every slot is hidden first, so slots past halfcount stay off; sprGradeStar needs at
		// least five elements, and a value above 50 still shows only five stars.
		for(int i = 0 ; i < 5 ; i++){
			Rod_grp.sprGradeStar[i].gameObject.SetActive(false);
			if(i < fullcount)			{
                Rod_grp.sprGradeStar[i].spriteName = "shop_star_full";
				Rod_grp.sprGradeStar[i].gameObject.SetActive(true);
			}
			else if(i < halfcount)			{
                Rod_grp.sprGradeStar[i].spriteName = "shop_star_half";
				Rod_grp.sprGradeStar[i].gameObject.SetActive(true);
			}
		}

		Rod_grp.labStrengthTxt.text = RF2UI_Control.instance().m_SourceTextData.Get_STR();
		Rod_grp.labStrengthValue.text = tmpRod.power.ToString();
	}
	
	public void SetLure(int lureID , int count){
		// For the listed lure IDs the anchor is nudged before the model is attached; the shift is
		// added to the current localPosition, so each call on the same item adds it again.
		Vector3	tmpVec = Lure_grp.lurePos.transform.localPosition ;
        if(lureID == 301 || lureID == 307 || lureID == 312 || lureID == 320 || lureID == 326 )
        {
            tmpVec.x += 18;
            Lure_grp.lurePos.transform.localPosition = tmpVec;
        }
        else if(lureID == 347 || lureID == 348 || lureID == 333 || lureID == 336)
        {
            tmpVec.x += 12;
            Lure_grp.lurePos.transform.localPosition = tmpVec;
        }
        else if(lureID == 335 )
        {
            tmpVec.x += 45;
            tmpVec.y += 30;
            Lure_grp.lurePos.transform.localPosition = tmpVec;
        }

		LureData tmpLure = Player.Instance().Inventory.GetLureDataFromID(lureID);
		GameObject tmpLureObject = AssetBundleMgr.LoadABPrefab("Assets/AB_Prefab/Lure_prefab/" , tmpLure.abPrefabPath);
		tmpLureObject.transform.parent = Lure_grp.lurePos.transform;
		tmpLureObject.transform.localPosition = Vector3.zero;
		tmpLureObject.transform.localScale = Vector3.one;
		tmpLureObject.transform.localRotation = Quaternion.identity;
		GlobalData.Instance().SetLayerRecursively(tmpLureObject , Lure_grp.lurePos.layer);
			
		// The preview model is kept out of physics by removing its Rigidbody and CapsuleCollider,
		// and Destroy only takes effect at the end of the frame. The prefab must carry a
		// Rigidbody, or the useGravity line throws.
		tmpLureObject.GetComponent<Rigidbody>().useGravity = false;
		Destroy(tmpLureObject.GetComponent<Rigidbody>());
		Destroy(tmpLureObject.GetComponent<CapsuleCollider>());

        // Lure IDs above 336 must carry a VFX_LureParticle component; its _isBattle flag is turned
        // off for this preview.
        if (lureID > 336)
        {
            tmpLureObject.GetComponent<VFX_LureParticle>()._isBattle = false;
        }
	
		Lure_grp.labName.text = tmpLure.LureName_lang;
		Lure_grp.sprGrade.spriteName = GlobalData.Instance().getGradeSmallIconName(tmpLure.LureGrade);
		Lure_grp.labCount.text = "X " + count.ToString();
	
		int star = tmpLure.LureGradeStar;
        int fullcount = star / 10;
        int halfcount = fullcount + (star - 10 * fullcount) / 5;
        
		for(int i = 0 ; i < 5 ; i++){
			Lure_grp.sprGradeStar[i].gameObject.SetActive(false);
			if(i < fullcount)			{
                Lure_grp.sprGradeStar[i].spriteName = "shop_star_full";
				Lure_grp.sprGradeStar[i].gameObject.SetActive(true);
			}
			else if(i < halfcount)			{
                Lure_grp.sprGradeStar[i].spriteName = "shop_star_half";
				Lure_grp.sprGradeStar[i].gameObject.SetActive(true);
			}
		}

        // targetPercentNew is read as running totals from index 2: ttarget[k] is the step from
        // entry k+2 to entry k+3, each entry truncated to int first. The array needs at least
        // three entries, or the new array size is negative.
        int targetgrade = -1, target = -1, targetratio = 0, count1_ = 0;
        int[] ttarget = new int[tmpLure.targetPercentNew.Length - 3];
        int targetLength = ttarget.Length;

        for (int i = 3; i < tmpLure.targetPercentNew.Length; i++)
            ttarget[i - 3] = (int)tmpLure.targetPercentNew[i] - (int)tmpLure.targetPercentNew[i - 1];

        // One pass scans from both ends: targetgrade is the first index with a positive step,
        // target the last, and targetratio that last step. Example: totals 0, 60, 100 from index 2
        // give steps [60, 40], so targetgrade 0, target 1, ratio 40. With no positive step, target
        // stays -1 and ratio 0.
        for (int i = 0; i < targetLength ;i++ )
        {
            count1_ = targetLength - 1 - i;
            if (ttarget[i] > 0 && targetgrade == -1)
                targetgrade = i;
            if (ttarget[count1_] > 0 && target == -1)
            {
                target = count1_;
                targetratio = ttarget[count1_];
            }                
        }

        // A single positive step means the lure has one target grade, shown as 100%.
        if (targetgrade == target)
            targetratio = 100;

		Lure_grp.sprTargetGrade.spriteName = GlobalData.Instance().getGradeSmallIconName(target);
		Lure_grp.labTargetRatio.text = targetratio.ToString() + "%";

		// Only the first positive bonus in this order is shown: flick action, hook time, reel
		// performance, exp gain, power, tension. Reel and exp values are fractions, so 0.15 prints
		// as +15%.
		if(tmpLure.flickActionPlus > 0)		{
			Lure_grp.labBonusTxt.text = RF2UI_Control.instance().m_SourceTextData.Get_ICOSTH();
			Lure_grp.labBonusValue.text = "+" + ((int)tmpLure.flickActionPlus).ToString();
		}
		else if(tmpLure.flickTimePlus > 0)		{
			Lure_grp.labBonusTxt.text = RF2UI_Control.instance().m_SourceTextData.Get_SetTheHookTime();
			Lure_grp.labBonusValue.text = "+" + tmpLure.flickTimePlus.ToString();
		}
		else if(tmpLure.reelPerfPlus > 0)		{
			Lure_grp.labBonusTxt.text = RF2UI_Control.instance().m_SourceTextData.Get_IRP();
			Lure_grp.labBonusValue.text = "+" + Mathf.RoundToInt(tmpLure.reelPerfPlus * 100) + "%";
		}
		else if(tmpLure.expGetPlus > 0)		{
			Lure_grp.labBonusTxt.text = RF2UI_Control.instance().m_SourceTextData.Get_ItemGet(); 
			Lure_grp.labBonusValue.text = "+" + Mathf.RoundToInt(tmpLure.expGetPlus * 100) + "%";
		}
		else if(tmpLure.powerPlus > 0)		{
			Lure_grp.labBonusTxt.text = RF2UI_Control.instance().m_UI_SystemFont.GetPlayerInfo(4);
			Lure_grp.labBonusValue.text = "+" + tmpLure.powerPlus.ToString();
		}
		else if( tmpLure.tensionPlus > 0)		{
			Lure_grp.labBonusTxt.text = RF2UI_Control.instance().m_UI_SystemFont.GetPlayerInfo(5);
			Lure_grp.labBonusValue.text = "+" + tmpLure.tensionPlus.ToString();
		}else{
			Lure_grp.labBonusTxt.gameObject.SetActive(false);
			Lure_grp.labBonusValue.gameObject.SetActive(false);
		}
	}

	public void SetLine(int lineID){
		LineData tmpLine = Player.Instance().Inventory.GetLineDataFromID(lineID);
		GameObject tmpLineObject = AssetBundleMgr.LoadABPrefab("Assets/AB_Prefab/Fishline_prefab/" , tmpLine.abPrefabPath);
		tmpLineObject.transform.parent = Line_grp.linePos.transform;
		tmpLineObject.transform.localPosition = Vector3.zero;
		tmpLineObject.transform.localScale = Vector3.one;
		tmpLineObject.transform.localRotation = Quaternion.identity;
		GlobalData.Instance().SetLayerRecursively(tmpLineObject , Line_grp.linePos.layer);
			
		// The line model's Animation component is removed so the model does not animate.
		Destroy(tmpLineObject.GetComponent<Animation>());

		Line_grp.labName.text = tmpLine.LineName_lang;
		Line_grp.sprGrade.spriteName = GlobalData.Instance().getGradeSmallIconName(tmpLine.LineGrade);
		
		int star = tmpLine.LineGradeStar;
        int fullcount = star / 10;
        int halfcount = fullcount + (star - 10 * fullcount) / 5;
        
		for(int i = 0 ; i < 5 ; i++){
			Line_grp.sprGradeStar[i].gameObject.SetActive(false);
			if(i < fullcount)			{
                Line_grp.sprGradeStar[i].spriteName = "shop_star_full";
				Line_grp.sprGradeStar[i].gameObject.SetActive(true);
			}
			else if(i < halfcount)			{
                Line_grp.sprGradeStar[i].spriteName = "shop_star_half";
				Line_grp.sprGradeStar[i].gameObject.SetActive(true);
			}
		}
		
		Line_grp.labTenTxt.text = RF2UI_Control.instance().m_SourceTextData.Get_TEN();
		Line_grp.labTenValue.text = tmpLine.tension.ToString();
		
		Line_grp.labDisTxt.text 	= RF2UI_Control.instance().m_UI_SystemFont.GetBattle_Pause(4);
		// The snap distance is rounded, converted by GetDistanceValue and padded to three digits,
		// so 45 prints as "045 " before the feet label.
		Line_grp.labDisValue.text = string.Format("{0:d3} " , RF2UI_Control.instance().GetDistanceValue(Mathf.RoundToInt(tmpLine.lineSnapDistance))) + RF2UI_Control.instance().m_SourceTextData.GetFt();
	}
	
	/// <summary>
	/// Shows only the icon at index itemNum among the first three and hides the rest; an itemNum
	/// outside 0 to 2 hides all three. The name text comes from GetConsumName at 408 plus itemNum.
	/// </summary>
	public void SetItem(int itemNum , int count){		for(int i=0; i<3 ;i++){			if(i == itemNum){	            Item_grp.ItemIcon[i].SetActive(true);		}else{	            Item_grp.ItemIcon[i].SetActive(false);		}		}           	Item_grp.labName.text 	= RF2UI_Control.instance().m_UI_SystemFont.GetConsumName(408 + itemNum);		Item_grp.labCount.text 	= "X " + count.ToString();	}
}
