/*
 * Fills one row of the draw list with a rod or a line. The row shows the name, stars, max level
 * and max strength, then either the current level and value when the item is owned or the base
 * value when it is not, the draw ratio when one is known, and a model of the item. Rods show power
 * and hide the tension icon, and lines do the reverse.
 */
using UnityEngine;

public class GotchaListItem : MonoBehaviour
{
	public GameObject root;
	public UILabel labName;
	public UISprite[] sprStar;
	public UILabel labLevelTxt;
	public UILabel labMaxLvValue;
	public UILabel labCurLvValue;
	public UILabel labMaxStrTenValue;
	public UILabel labCurStrTenValue;
	public UILabel labBaseStrTenValue;
	public UILabel labRatioValue;
	public Transform trans_RodPos;
	public Transform trans_LinePos;
	public GameObject goIconPower;
	public GameObject goIconTension;
	public GameObject goExistGrp;
	public GameObject goNewGrp;
	
	private void SetStar(int starCount)
	{
		for(int i = 0; i < sprStar.Length; i++)
		{
			sprStar[i].gameObject.SetActive( i < starCount );
		}
	}

	public void SetRodData(RodData mRodData)
	{
		// A positive longIndex counts as owned; 0 or below shows the not-owned group.
		bool	bExist 	= (mRodData.longIndex > 0) ? true : false;
		goIconTension.SetActive(false);
		
		labName.text	= mRodData.RodName_lang;		
		SetStar(mRodData.RodGrade);
		labLevelTxt.text = RF2UI_Control.instance().m_UI_SystemFont.GetFishTank(1);
		labMaxLvValue.text 	= mRodData.maxLevel.ToString();
		// Levels are zero-based here: a maxLevel of 10 reads level index 9 for the max value, and
		// an UpgradeLevel of 0 is shown as level 1 below.
		labMaxStrTenValue.text = mRodData.getPowerByLevel( (int)mRodData.maxLevel - 1 ).ToString();
		
		if( bExist )
		{
			goNewGrp.SetActive(false);
			goExistGrp.SetActive(true);
			
			labCurLvValue.text = ( mRodData.UpgradeLevel +1 ).ToString();
			labCurStrTenValue.text = mRodData.power.ToString();
		}
		else
		{
			goNewGrp.SetActive(true);
			goExistGrp.SetActive(false);
			
			labBaseStrTenValue.text 	= mRodData.getPowerByLevel(0).ToString();
		}

		// A null ratio hides the label; otherwise a value such as "3.5" is shown as "3.5 %".
		string strRatio = RF2UI_Control.instance().m_UI_SystemFont.GetGotchaRatio((int)mRodData.id);
		if(strRatio != null)
		{
			labRatioValue.text = strRatio + " %";
			labRatioValue.gameObject.SetActive(true);
		}
		else
		{
			labRatioValue.gameObject.SetActive(false);
		}
		
		// Old models are destroyed first, so repeated calls on a reused row don't stack models
		// under the spot.
		ClearChild(trans_RodPos);
		GameObject prefabRod = AssetBundleMgr.LoadABPrefab( "Assets/AB_Prefab/Rod_prefab/", mRodData.abPrefabPath );
		// Rod models get TempAniFramePause; line models below do not.
		prefabRod.AddComponent<TempAniFramePause>();
		prefabRod.transform.parent = trans_RodPos;
		prefabRod.transform.localPosition 	= Vector3.zero;
		prefabRod.transform.localRotation 	= Quaternion.identity;
		prefabRod.transform.localScale		= Vector3.one;		
		// The layer is set on the model and on all of its children to match the spot.
		GlobalData.Instance().SetLayerRecursively(prefabRod,trans_RodPos.gameObject.layer);
	}
	
	public void SetLineData(LineData mLineData)
	{
		bool	bExist 	= (mLineData.longIndex > 0) ? true : false;
		goIconPower.SetActive(false);
		
		labName.text	= mLineData.LineName_lang;		
		SetStar(mLineData.LineGrade);
		labLevelTxt.text = RF2UI_Control.instance().m_UI_SystemFont.GetFishTank(1);
		labMaxLvValue.text 	= mLineData.maxLevel.ToString();
		// Same index rule as for rods: maxLevel - 1 gives the max tension.
		labMaxStrTenValue.text = mLineData.getTensionByLevel( (int)mLineData.maxLevel - 1 ).ToString();
		
		if( bExist )
		{
			goNewGrp.SetActive(false);
			goExistGrp.SetActive(true);
			
			labCurLvValue.text = ( mLineData.UpgradeLevel +1 ).ToString();
			labCurStrTenValue.text = mLineData.tension.ToString();
		}
		else
		{
			goNewGrp.SetActive(true);
			goExistGrp.SetActive(false);
			
			labBaseStrTenValue.text 	= mLineData.getTensionByLevel(0).ToString();
		}
		
		string strRatio = RF2UI_Control.instance().m_UI_SystemFont.GetGotchaRatio((int)mLineData.id);
		
		if(strRatio != null)
		{
			labRatioValue.text = strRatio + " %";
			labRatioValue.gameObject.SetActive(true);
		}
		else
		{
			labRatioValue.gameObject.SetActive(false);
		}
		
		
		ClearChild(trans_LinePos);
		GameObject prefabLine = AssetBundleMgr.LoadABPrefab( "Assets/AB_Prefab/Fishline_prefab/", mLineData.abPrefabPath );
		prefabLine.transform.parent = trans_LinePos;
		prefabLine.transform.localPosition 	= Vector3.zero;
		prefabLine.transform.localRotation 	= Quaternion.identity;
		prefabLine.transform.localScale		= Vector3.one;		
		GlobalData.Instance().SetLayerRecursively(prefabLine,trans_LinePos.gameObject.layer);		
	}

	/// <summary>
	/// Re-reads childCount after each destroy of child 0, so the loop ends only if the destroy call
	/// detaches the child at once.
	/// </summary>
	public static void ClearChild(Transform trans)
	{
		while(trans.childCount > 0)
			NGUITools.Destroy(trans.GetChild(0).gameObject);
	}
}
