/*
 * Attaches the scene's map object, found by the MapObject tag, under this manager at its position
 * once it exists, then hands its map index to GameData and its cast spot to BattleUI. Start tries
 * once, Update retries each frame until it succeeds, and IsBeginEnd reports whether it has.
 */
using UnityEngine;

public class MapManager : MonoBehaviour {
	Vector3 pos;
	public MapSetting mapSetting = null;
	bool begin = false;
	private static MapManager inst = null;
	
	public static MapManager Instance()
	{
		// The instance is found by scene search on first use and then cached.
		if ( inst == null )
			inst = FindObjectOfType(typeof(MapManager)) as MapManager;
		return inst;
	}

	// Use this for initialization
	void Start () {
		GameObject o = GameObject.FindGameObjectWithTag( "MapObject");
		if ( o == null ) {
			return;
		}
		Begin (o);
	}
	void Update () {
		if ( begin == false ) {
			GameObject o = GameObject.FindGameObjectWithTag( "MapObject");
			if ( o == null ) {
				return;
			}
			Begin (o);
		}
	}
	void Begin(GameObject o)
	{
		//set position
		o.transform.position = (this.transform.position);
		o.transform.parent = this.transform;
		
		mapSetting = o.GetComponent<MapSetting>();
		GameData gameData = GameData.Instance();
		gameData.SetMapData( mapSetting.mapIndex );

        if(BattleUI.Instance() != null) BattleUI.Instance ().castSpot = mapSetting.getCastSpotMgr();
        
		begin = true;
	}
	public bool IsBeginEnd()
	{
		return begin;
	}
}
