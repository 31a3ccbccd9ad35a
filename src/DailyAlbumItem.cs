/*
 * Fills one daily-album row for a fish. SetInfo looks up the fish table entry by id and sets the
 * name. It then shows either the cleared state with a grade icon or a Go button, and calls
 * loadFish to place the fish model under FishPoint. ChangeInfo reuses a row by clearing
 * FishPoint's children first, because loadFish only adds a model. OnClickGo works out which opened
 * map holds the fish and either sends the player there or shows a popup naming its maps.
 */
using UnityEngine;
using System.Collections;

public class DailyAlbumItem : MonoBehaviour {

	public UILabel labFishName;
	public UISprite sprRareIcon;
	public GameObject btnGo;
	public GameObject goClear;
	public GameObject doneTxtKr;
	public GameObject doneTxtElse;
	public UISprite sprGrade;
	public Transform FishPoint;
	
	/// <summary>
	/// Kept from SetInfo so that isPossGo and OnClickGo can look the fish up again.
	/// </summary>
	private int m_iFishID;
	private int m_iLayer;
	private bool m_bIsCatchBefore;

	public void SetInfo(int fishID, int grade, bool isCatch, bool bIsCatchBefore)
	{
		m_iFishID = fishID;
		m_bIsCatchBefore = bIsCatchBefore;
		
		
		RawFishData m_FishData = GlobalData.Instance().GetFishLoadPathFromID(fishID);
		
		labFishName.text = m_FishData.Fishname;
		
		sprRareIcon.gameObject.SetActive(false);
		
		if( isCatch )
		{
			btnGo.SetActive(false);
			goClear.SetActive(true);
			// Language index 0, which is KO in GlobalData.language, shows doneTxtKr; every other
			// language shares doneTxtElse.
			bool isKr = GlobalData.AppLanguage == 0 ? true : false;
			
			doneTxtKr.SetActive(isKr);
			doneTxtElse.SetActive(!isKr);
			
			sprGrade.spriteName = GlobalData.Instance().getGradeSmallIconName(grade);
		}
		else
		{
			btnGo.SetActive(true);
			
            // A disabled Go button is grayed in both the sprite and UIButtonColor's default color,
            // so the button's own color states keep it gray. Its collider is turned off so it
            // takes no clicks.
            if(isPossGo() == false)
            {
                btnGo.GetComponent<Collider>().enabled = false;
                btnGo.GetComponent<UISprite>().color = Color.gray;
                btnGo.GetComponent<UIButtonColor>().defaultColor = Color.gray;
            }
            else
            {
                btnGo.GetComponent<Collider>().enabled = true;
                btnGo.GetComponent<UISprite>().color = Color.white;
                btnGo.GetComponent<UIButtonColor>().defaultColor = Color.white;
            }

			goClear.SetActive(false);
		}


		loadFish(m_FishData, isCatch);
	}
	
	public void ChangeInfo(int fishID, int grade, bool isCatch, bool isCatchBefore)
	{
		GotchaResultUI.ClearChild( FishPoint );
		
		SetInfo( fishID, grade, isCatch, isCatchBefore );
	}
	
	public void loadFish(RawFishData fishData, bool isCatch)
	{
		GameObject obj = AssetBundleMgr.LoadABPrefab("Assets/AB_Prefab/Fish_prefab/", fishData.prefabPath);
		
		Transform theThing = obj.transform;
		// Gravity is turned off on the first child's Rigidbody so the model stays where it is
		// placed. The prefab needs a child with a Rigidbody.
		theThing.GetChild(0).gameObject.GetComponent<Rigidbody>().useGravity = false;
		
		theThing.parent = FishPoint;
		
		theThing.localPosition = fishData.fishAlbumPosition;
		theThing.localEulerAngles = fishData.fishAlbumRotation;
		// Scale is 60% of the table's album scale, so (1,1,1) becomes (0.6,0.6,0.6).
		Vector3 tempScale = fishData.fishAlbumScale;
		tempScale *= 0.6f;
		theThing.localScale = tempScale;
		
		if(isCatch) {
			theThing.gameObject.GetComponent<FishMaterial>().SetMatrialType(0);
		}
		else
		{	
			theThing.gameObject.GetComponent<FishMaterial>().SetMatrialType(2);
		}
		
		// The layer is read now and applied a frame later by SetLayer, once the new fish is active
		// under FishPoint.
		m_iLayer = FishPoint.gameObject.layer;
		
		theThing.gameObject.SetActive(true);
		StartCoroutine(SetLayer());
	}

	private IEnumerator SetLayer()
	{
		yield return new WaitForEndOfFrame();
		NGUITools.SetLayer(FishPoint.gameObject, m_iLayer);
	}

    bool isPossGo()
    {
        // Only in the Battle scene is a fish in the currently selected map denied the Go button.
        // In any other scene, Go is allowed.
        if(GameMain.Instance().CurrentScene == GameMain.SceneNum.Battle)
        {
			int currentMapIndex = RF2UI_Control.instance().selectMapControl.MapIndex;
			
            if (GlobalData.Instance().IsFishInMap(m_iFishID, currentMapIndex))
            {
                return false;
            }
        }
        
        return true;
    }
    
	public void OnClickGo()
	{
        FishData fishdata = GlobalData.Instance().GetFishDataFromID(m_iFishID);
		
		int map1 = 0;
        int map2 = 0;
        string temp1 = string.Empty;
        string temp2 = string.Empty;

        // A map counts for travel only if it is opened, but its name goes into the popup text
        // either way.
        if (fishdata.map1 > 0)
        {
            if (RF2UI_Control.instance().IsMapOpened(fishdata.map1))
                map1 = fishdata.map1;

            temp1 = RF2UI_Control.instance().m_SourceTextData.Get_MapName(fishdata.map1) + "\n";

        }

        if (fishdata.map2 > 0)
        {
            if (RF2UI_Control.instance().IsMapOpened(fishdata.map2))
                map2 = fishdata.map2;

            temp2 = RF2UI_Control.instance().m_SourceTextData.Get_MapName(fishdata.map2) + "\n";

        }
		
		int mapIdx = 0;
		
		// Picks the higher opened map id. If map1 3 and map2 5 are both opened, 5 is used; if only
		// map 3 is opened, map2 stays 0 and 3 is used.
		if(map1 == 0 && map2 == 0)
		{
			mapIdx = 0;
		}
        else if(map2 >= map1 )
        {
            mapIdx = map2;
        }
        else
        {
            mapIdx = map1;
        }

        // When no map is opened, the ##\n and $$\n markers in the local string are replaced by the
        // map names, or removed when that map is 0.
        if (mapIdx == 0)
        {
            string str = RF2UI_Control.instance().m_UI_SystemFont.GetLocalString(21 );
            str = str.Replace("##\n", temp1);
            str = str.Replace("$$\n", temp2);
            RF2UI_Control.instance().popup_control.ShowGeneralPopup(RF2UI_Popup_Control.PopupType.PB_OK, str, 0);
		}
        else
        {
            RF2UI_Control.instance().goDailyAlbumMap(mapIdx);  
        }		
	}
}
