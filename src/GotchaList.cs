/*
 * Builds a popup that lists every rod and line whose grade lies in a given range, one list item
 * per match in two grids, with tabs switching between the grids. OpenPopup fills the labels and
 * both grids, then opens the rod tab. ClosePopup destroys the whole popup, so each opening builds
 * a new one.
 */
using UnityEngine;

public class GotchaList : MonoBehaviour
{
	public UILabel labTitle;
	public UILabel labRod;
	public UILabel labLine;
	public GameObject goRodGrp;
	public GameObject goLineGrp;
	public UILabel labMinGrade;
	public UILabel labMaxGrade;
	public UIGrid mGridRod;
	public UIGrid mGridLine;
	
	private int m_iTapKind = 0;
	
	private void ChangeLang()
	{
		labTitle.text 		= RF2UI_Control.instance().m_SourceTextData.GetGotchaTime("GachaList");
		labRod.text			= RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip(0);
		labLine.text		= RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip(1);
	}
	
	/// <summary>
	/// Walks rod IDs from 100 + count - 1 down to 100, so with three rods it visits 102, 101 and
	/// 100. The counter i counts only matches and numbers the item names, e.g.
	/// gotchaListItem_Rod_00.
	/// </summary>
	public void MakeRod(int minGrade, int maxGrade)
	{
		Inventory pInv 	= Player.Instance().Inventory;
		int iRodCount	= pInv.GetRodListCount();
		int i 			= 0;
		
		mGridRod.enabled = true;
		for(int iCount = iRodCount-1; iCount >= 0; iCount--)
		{
			RodData pRod = pInv.GetRodDataFromID( 100+iCount );
			if(pRod.RodGrade >= minGrade && pRod.RodGrade <= maxGrade)
			{
				GameObject mGo 	= AssetBundleMgr.LoadABPrefab( "Assets/AB_Prefab/UI/", "Gotcha_Item_gear" );
				mGo.name 		= string.Format("gotchaListItem_Rod_{0:d2} ",i);
				mGo.transform.parent = mGridRod.transform;
				mGo.transform.localPosition 	= Vector3.zero;
				mGo.transform.localRotation 	= Quaternion.identity;
				mGo.transform.localScale		= Vector3.one;
				
				mGo.GetComponent<GotchaListItem>().SetRodData(pRod);
				i++;
			}
		}
		mGridRod.Reposition();
	}

	/// <summary>
	/// Same as MakeRod, over line IDs from 200 upward, visited in descending order.
	/// </summary>
	public void MakeLine(int minGrade, int maxGrade)
	{
		Inventory pInv 	= Player.Instance().Inventory;
		int iLineCount	= pInv.GetLineListCount();
		int i 			= 0;
		
		mGridLine.enabled    = true;
		for(int iCount = iLineCount-1; iCount >= 0; iCount--)
		{
			LineData pLine = pInv.GetLineDataFromID( 200+iCount );
			if(pLine.LineGrade >= minGrade && pLine.LineGrade <= maxGrade)
			{
				GameObject mGo 	= AssetBundleMgr.LoadABPrefab( "Assets/AB_Prefab/UI/", "Gotcha_Item_gear" );
				mGo.name 		= string.Format("gotchaListItem_Line_{0:d2} ",i);
				mGo.transform.parent = mGridLine.transform;
				mGo.transform.localPosition 	= Vector3.zero;
				mGo.transform.localRotation 	= Quaternion.identity;
				mGo.transform.localScale		= Vector3.one;
				
				mGo.GetComponent<GotchaListItem>().SetLineData(pLine);
				i++;
			}
		}
		mGridLine.Reposition();
	}
	
	/// <summary>
	/// A tab click acts only when the other tab is showing, as tracked by m_iTapKind, where 0 means
	/// rod and 1 means line.
	/// </summary>
	public void OnClickButton(GameObject go)
	{
		switch( go.name )
		{
			case "2_xBtn_popup" : ClosePopup(); break;
			case "3_Tab_Rod" 	: if( m_iTapKind == 1 ) 	OpenRod(); break;
			case "3_Tab_Line"	: if( m_iTapKind == 0 ) 	OpenLine(); break;
		}
	}

	public void OpenRod()
	{
		m_iTapKind = 0;
		
		goRodGrp.SetActive(true);
		goLineGrp.SetActive(false);
	}

	public void OpenLine()
	{
		m_iTapKind = 1;
		
		goRodGrp.SetActive(false);
		goLineGrp.SetActive(true);
	}

	public void OpenPopup(int minGrade, int maxGrade)
	{
		ChangeLang();
		
		labMinGrade.text    = minGrade.ToString();
		labMaxGrade.text    = maxGrade.ToString();
		
		// A single grade hides the min label, leaving one number shown. The label is never turned
		// back on, which holds because the popup is destroyed rather than reused.
		if(minGrade == maxGrade) labMinGrade.gameObject.SetActive(false);
		
		MakeRod(minGrade, maxGrade);
		MakeLine(minGrade, maxGrade);
		
		OpenRod();
	}
	
	public void ClosePopup()
	{
		DestroyImmediate(gameObject);
	}
}
