/*
 * Shows one fish in the map album: its name, a rare badge and a loaded 3D model placed by the
 * fish's album position, rotation and scale, with a material picked by whether the fish was
 * caught.
 */
using UnityEngine;

public class MapFishItem : MonoBehaviour {
    public UILabel labFishName;
    public UISprite sprRareIcon;
    public Transform FishPoint;
    private bool m_bIsCatch;
    
    void Start() {

    }

    public void SetInfo(int fishID, bool isCatch)
    {

        RawFishData fish = GlobalData.Instance().GetFishLoadPathFromID(fishID);
        m_bIsCatch = isCatch;
        labFishName.text = fish.Fishname;

        if (!RF2UI_Control.instance().IsRareFish(fishID))
            sprRareIcon.gameObject.SetActive(false); 
        else 
            sprRareIcon.gameObject.SetActive(true);


        // m_bIsCatch is set above before this call because loadFish reads it to pick the material.
        loadFish(fish);
    }

    public void loadFish(RawFishData fishData) {
		// fish loading

        Transform fish = AssetBundleMgr.LoadABPrefab("Assets/AB_Prefab/Fish_prefab/", fishData.prefabPath).transform;

		// for albumview
		fish.GetChild (0).gameObject.GetComponent<Rigidbody>().useGravity = false;	// non-Gravity

		fish.parent= FishPoint;
		fish.localPosition = fishData.fishAlbumPosition;
		fish.localEulerAngles = fishData.fishAlbumRotation;
		// Album scale is shrunk to 60%, so (1, 1, 1) becomes (0.6, 0.6, 0.6).
		Vector3 v = fishData.fishAlbumScale;
		v *= 0.6f;
		fish.localScale = v;
		if ( this.m_bIsCatch == true ) 
			fish.gameObject.GetComponent<FishMaterial>().SetMatrialType( 0 );
		else
			fish.gameObject.GetComponent<FishMaterial>().SetMatrialType( 2 );


		// Unity layers are not inherited by children, so every descendant is set to FishPoint's
		// layer.
		SetLayerRecursively(fish.gameObject, this.FishPoint.gameObject.layer);
		fish.gameObject.SetActive(true);
	}

	
	void SetLayerRecursively(GameObject obj, int newLayer)
	{
		if (null == obj)
		{
			return;
		}
		
		obj.layer = newLayer;
		
		foreach (Transform child in obj.transform)
		{
			if (null == child)
			{
				continue;
			}
			SetLayerRecursively(child.gameObject, newLayer);
		}
	}
}
