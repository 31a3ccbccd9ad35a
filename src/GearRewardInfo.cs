/*
 * Shows one rod or line reward. It clears both anchor transforms, picks the item type from the ID
 * range, fills the name label and grade stars from inventory data, toggles the matching
 * background, and loads the item's prefab from an asset bundle under the right anchor.
 */
using UnityEngine;

public class GearRewardInfo : MonoBehaviour {

	public UILabel			labName;
	public UISprite			sprGrade;
	public UISprite[]		sprStar;
	public Transform		rodPos;
	public Transform		linePos;
	public GameObject 		goBgRod;
	public GameObject 		goBgLine;
	
	public void SetReward(int itemID)
	{
		GotchaResultUI.ClearChild(rodPos);
		GotchaResultUI.ClearChild(linePos);
		// IDs 100 to 199 are rods and 200 to 299 are lines. Example: 150 goes to SetRod and 250 to
		// SetLine. Any other ID leaves both anchors empty, with the earlier name and stars still
		// shown.
		if(itemID>=100 && itemID<200)
		{
			SetRod(itemID);
		}
		else if(itemID>=200 && itemID<300)
		{
			SetLine(itemID);
		}               
	}
	
	public void Close(){	
		GotchaResultUI.ClearChild(rodPos);
		GotchaResultUI.ClearChild(linePos);
	    gameObject.SetActive(false);
	}
	
	void SetRod(int rodID)
	{
		RodData data = Player.Instance().Inventory.GetRodDataFromID(rodID);
		labName.text = data.RodName_lang;
		SetGradeStar(data.RodGrade);
		goBgRod.SetActive(true);
		goBgLine.SetActive(false);
		CreateRodPrf(rodID);
	}
	
	public void CreateRodPrf(int rodID)
	{	
		RodData rdata = Player.Instance().Inventory.GetRodDataFromID(rodID);
		GameObject prefab_obj = AssetBundleMgr.LoadABPrefab("Assets/AB_Prefab/Rod_prefab/", rdata.abPrefabPath);
		prefab_obj.AddComponent<TempAniFramePause>();
		prefab_obj.transform.parent = rodPos;
		// Local transform values are reset after parenting so the prefab sits on the anchor at its
		// own size.
		prefab_obj.transform.localPosition = Vector3.zero;
		prefab_obj.transform.localRotation = Quaternion.identity;
		prefab_obj.transform.localScale = Vector3.one;
		// Applied to the whole hierarchy so every child takes the anchor's layer.
		GlobalData.Instance().SetLayerRecursively(prefab_obj, rodPos.gameObject.layer);
	}
	
	public void SetLine(int lineID)
	{
		LineData data = Player.Instance().Inventory.GetLineDataFromID(lineID);
		labName.text = data.LineName_lang;
		SetGradeStar(data.LineGrade);
		goBgRod.SetActive(false);
		goBgLine.SetActive(true);
		CreateLinePrf(lineID);
	}
	
	void SetGradeStar(int starCount)
	{
		for(int i=0; i<sprStar.Length; i++)
		{
			// Stars below the grade index are shown. Example: grade 3 with five sprites shows the
			// first three; a grade above the array length shows them all.
			sprStar[i].gameObject.SetActive(i<starCount);
		}
	}
	
	public void CreateLinePrf(int lineID)
	{
		LineData rdata = Player.Instance().Inventory.GetLineDataFromID(lineID);
		GameObject prefab_obj = AssetBundleMgr.LoadABPrefab("Assets/AB_Prefab/Fishline_prefab/", rdata.abPrefabPath);
		prefab_obj.transform.parent = linePos;
		prefab_obj.transform.localPosition = Vector3.zero;
		prefab_obj.transform.localRotation = Quaternion.identity;
		prefab_obj.transform.localScale = Vector3.one;    
		GlobalData.Instance().SetLayerRecursively(prefab_obj, linePos.gameObject.layer);
	}
}
