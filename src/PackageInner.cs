/*
 * Fills a scrolling grid with one preview entry per piece of gear in a package: rod, then line,
 * then lure, each only when its ID is positive. Each entry is a prefab loaded from the asset
 * bundle, parented under the grid and handed to PackageInnerItem to draw itself.
 */
using UnityEngine;

public class PackageInner : MonoBehaviour {
	public UIGrid				mGrid;
	
	public void SetInnerItem(PackageData pData)	{
		int i = 0;
		
		if(pData.rodID > 0)
		{
			GameObject item = AssetBundleMgr.LoadABPrefab("Assets/AB_Prefab/prefabs/ShopItem/" , "PackageInner_Item_Rod_New");		
			item.transform.parent = mGrid.transform;
			item.transform.localPosition = Vector3.zero;
			item.transform.localScale = Vector3.one;
			item.transform.localRotation = Quaternion.identity;
			item.GetComponent<PackageInnerItem>().SetRod(pData.rodID);		
			// i counts only the entries actually created, so names stay consecutive: a package
			// with no line gives Item_0 for the rod and Item_1 for the lure.
			item.name = "Item_" + i;
			i++;
		}
		
		if(pData.lineID > 0)
		{
			GameObject item = AssetBundleMgr.LoadABPrefab("Assets/AB_Prefab/prefabs/ShopItem/" , "PackageInner_Item_Line_New");		
			item.transform.parent = mGrid.transform;
			item.transform.localPosition = Vector3.zero;
			item.transform.localScale = Vector3.one;
			item.transform.localRotation = Quaternion.identity;
			item.GetComponent<PackageInnerItem>().SetLine(pData.lineID);		
			item.name = "Item_" + i;
			i++;
		}
		
		if(pData.lureID > 0)
		{		
			GameObject item = AssetBundleMgr.LoadABPrefab("Assets/AB_Prefab/prefabs/ShopItem/" , "PackageInner_Item_Lure_New");		
			item.transform.parent = mGrid.transform;
			item.transform.localPosition = Vector3.zero;
			item.transform.localScale = Vector3.one;
			item.transform.localRotation = Quaternion.identity;
			item.GetComponent<PackageInnerItem>().SetLure(pData.lureID, pData.lureCount);		
			item.name = "Item_" + i;
			i++;
		}	
		mGrid.Reposition();
		mGrid.transform.parent.GetComponent<UIScrollView>().ResetPosition();
	}
	
}
