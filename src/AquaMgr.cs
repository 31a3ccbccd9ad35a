/*
 * Keeps the wandering aquarium fish, one entry per slot position. MakeAquaFish creates the list on
 * first use, loads an AquaFish container prefab under this object and has its AquariumFish load
 * the model. RemoveAquaFish and ExitAqua destroy the fish again.
 */
using UnityEngine;
using System.Collections.Generic;

public class AquaMgr: MonoBehaviour 
{
	public List<AquaFish> aqua_fish_list;
	public AquaMgr()
    {
    }
 	public void MakeAquaFish(int position, int fishID)
	{
		if(aqua_fish_list == null)
		{
			aqua_fish_list = new List<AquaFish>();
			aqua_fish_list.Clear();
		}

		AquaFish tempData = new AquaFish();
		tempData.slotPosition = position;  

		tempData.goAquaFish = AssetBundleMgr.LoadABPrefab("Assets/AB_Prefab/Aqua/", "AquaFish");
		aqua_fish_list.Add(tempData);
		tempData.goAquaFish.transform.parent = transform;
		AquariumFish aquaFishScr = tempData.goAquaFish.GetComponent<AquariumFish>();
		aquaFishScr.MakeAquaFish(fishID);
	}

	public void ExitAqua()
	{
		if(aqua_fish_list != null)
		{
			int totalCountAquaFish = aqua_fish_list.Count;
			for(int i = totalCountAquaFish - 1; i >= 0; i --)
			{
				DestroyImmediate(aqua_fish_list[i].goAquaFish);
				aqua_fish_list[i].goAquaFish = null;
			}
			aqua_fish_list.Clear();
		}
	}

	public void RemoveAquaFish(int position)
	{
		// Expects MakeAquaFish to have created the list already. Because the search runs from the
		// end, only the most recently added entry for a position is removed, and
		// AquariumFish.RemoveFish destroys the object only when its target exists.
		int totalCountAquaFish = aqua_fish_list.Count;
		for(int i = totalCountAquaFish - 1; i >= 0; i --)
		{
			if(aqua_fish_list[i].slotPosition == position)
			{
				aqua_fish_list[i].goAquaFish.GetComponent<AquariumFish>().RemoveFish();
				aqua_fish_list[i].goAquaFish = null;
				aqua_fish_list.RemoveAt(i);
				break;
			}
		}
	}
}
