using UnityEngine;
using System;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Serializable fish table row. Stats are obscured values so they are not stored as plain numbers
/// in memory.
/// </summary>
[Serializable]
public class RawFishData
{
	public ObscuredInt id;		//pk, fk, not null
	public ObscuredInt index;	//not null
	public ObscuredInt level;	//not null
	public ObscuredFloat str;	//not null
	public ObscuredFloat ccStr;	//not null
	public ObscuredFloat hp;	//not null
	public ObscuredFloat baseSize;	//not null
	public ObscuredFloat priceRatio;//not null
	public ObscuredFloat recover;	//not null
	public ObscuredFloat speed;	//not null
	public ObscuredFloat guard;	//not null
	public string prefabPath;	//not null	len:64
	private ObscuredFloat curSize;
	private ObscuredFloat curPower;
	public ObscuredInt dailyRType;
	public ObscuredInt dailyRVaule;
	/// <summary>
	/// Defaults to 0.4 until the table sets it.
	/// </summary>
	public ObscuredFloat scale = 0.4f;
	public ObscuredInt map1;
	public ObscuredInt map2;
	
	//minigame fishList
	public string name;					// len : 32
    public Vector3 preViewRotation;
    public Vector3 preViewScale;
    
    //daily album info
    public Vector3 fishAlbumPosition;
    public Vector3 fishAlbumRotation;
    public Vector3 fishAlbumScale;
	
	//property
	public string Fishname {
		get {
			// The name is looked up by id in the localised text, not taken from the name field.
			return RF2UI_Control.instance().m_UI_SystemFont.getFishName((int)id);
		}
	}
	
	public float Size {
		get {
			return curSize;
		}
		set {
			curSize = value;
		}
	}
	
	public float Power {
		get {
			return curPower;
		}
		set {
			curPower = value;
		}
	}

	//functions
	public void CloneData(FishData clone) {
		clone.id = id;
		clone.index = index;
		clone.level = level;
		clone.str  = str;
		clone.hp = hp;
		clone.baseSize = baseSize;
		clone.priceRatio = priceRatio;
		clone.recover  = recover;
		clone.speed = speed;
		clone.guard = guard;
		clone.scale = scale;
		clone.Size = curSize;
		clone.ccStr = ccStr;
		clone.prefabPath = prefabPath;
		clone.dailyRType = dailyRType;
		// The source field is spelled dailyRVaule and the target dailyRValue; a rename must change
		// both.
		clone.dailyRValue = dailyRVaule;
		clone.map1 = map1;
		clone.map2 = map2;
	}
	
	/// <summary>
	/// Unlike the FishData overload, this one also copies the album position, rotation and scale.
	/// </summary>
	public void CloneData(RawFishData clone) {
		clone.id = id;
		clone.index = index;
		clone.level = level;
		clone.str  = str;
		clone.hp = hp;
		clone.baseSize = baseSize;
		clone.priceRatio = priceRatio;
		clone.recover  = recover;
		clone.speed = speed;
		clone.guard = guard;
		clone.scale = scale;
		clone.Size = curSize;
		clone.ccStr = ccStr;
		clone.prefabPath = prefabPath;
		clone.dailyRType = dailyRType;
		clone.dailyRVaule = dailyRVaule;
		clone.map1 = map1;
		clone.map2 = map2;
        clone.fishAlbumPosition = fishAlbumPosition;
        clone.fishAlbumRotation = fishAlbumRotation;
        clone.fishAlbumScale = fishAlbumScale;
	}
}

public class MapFishList
{
	public ArrayList fishList;
}
