/*
 * Holds a map's settings and, on Awake, may spawn the battle cast-spot prefab under the map,
 * offset by a per-map triple from spotPosition; it also plays the map's audio at the music volume
 * on Start.
 */
using UnityEngine;

public class MapSetting : MonoBehaviour {
	
	public int mapIndex;
	public float minDistance;
	public float maxDistance;
	public float gearRatio;
	public float lineSnapDistance;
	public Material lowWaterPrefeb;
	GameObject castSpot = null;
	
	// Object Data
	Vector3 pos;

	int[] spotArray;
	/// <summary>
	/// Twelve x, y, z triples, added to the spawned spot's first child local position.
	/// </summary>
	int[] spotPosition = new int[] {28, 00, 482,
									00, 00, 00,
									28, 00, 482,
									28, 00, 482,
									28, 00, 54,
									00, 00, 00,
									28, 00, 54,
									28, 00, 482,
									28, 00, 54,
									28, 00, 54,
									28, 00, 54,
									28, 00, 482,};
	
	void Awake () {
		
		castSpot = null;
		MakeCastingSpot ();
		
	}
	
	public GameObject getCastSpotMgr()
	{
		return castSpot;
	}
	
	public void MakeCastingSpot()
	{
		// Repeat calls do nothing once a spot exists; getCastSpotMgr returns null until then, and
		// stays null if the conditions below fail.
		if ( castSpot != null ) return;
		//spot position
		int spotIdx = (mapIndex - 101) / 2;
		if ( spotIdx >= spotPosition.Length / 3 )
			spotIdx = spotPosition.Length / 3 - 1;

        if (!RF2UI_Control.instance().NoUIBattle)
        {
            if (TutorialMgr.Instance().isEndTutorial(13) || TutorialMgr.Instance().IsPlayingTutorial(13) || RF2UI_Control.instance().mainQuest_Mamanger.lastQuestID > 1012)
            {
                //spot prefab load
                castSpot = AssetBundleMgr.LoadABPrefab("Assets/AB_Prefab/Battle/", "UI_CastSpot_new");
                Vector3 vSpotPosition = castSpot.transform.GetChild(0).localPosition;
                castSpot.transform.GetChild(0).localPosition = new Vector3(vSpotPosition.x + spotPosition[(spotIdx * 3)], vSpotPosition.y + spotPosition[(spotIdx * 3) + 1], vSpotPosition.z + spotPosition[(spotIdx * 3) + 2]);
                castSpot.name = "CastSpot";
                castSpot.transform.parent = this.transform;
            }
           
        }
        
	}
	
	
	
	
	void Start () {	// at first look
		
		PlaySound();
		
	}
	
	public void PlaySound(){
		if ( SettingData.Instance() != null )
		{
			this.GetComponent<AudioSource>().volume = SettingData.Instance().musicVolume;
			this.GetComponent<AudioSource>().Play();
		}
	}
	
	public void StopSound(){
		if ( SettingData.Instance() != null )
		{
			this.GetComponent<AudioSource>().Stop();
		}
	}
	
	
}
