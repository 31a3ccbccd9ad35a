/*
 * Holds one fish's stats as a component, in ObscuredInt and ObscuredFloat fields, with the rolled
 * size and power kept in private fields behind Size and Power. CloneData copies these values onto
 * another FishData.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class FishData : MonoBehaviour {
	public ObscuredInt id;		//pk, fk, not null
	public ObscuredInt index;	//not null
	public ObscuredInt level;	//not null
	public ObscuredFloat str;	//not null
	public ObscuredFloat ccStr;	//not null
	public ObscuredFloat hp;	//not null
	public ObscuredFloat baseSize;	//not null
	public ObscuredFloat scale = 0.4f;	//not null
	public ObscuredFloat priceRatio;//not null
	public ObscuredFloat recover;	//not null
	public ObscuredFloat speed;	//not null
	public ObscuredFloat guard;	//not null
	public GameObject prefabObject;
	ObscuredFloat curSize;
	
	ObscuredFloat curPower;
	
	public ObscuredFloat fullHp;
	
	public ObscuredInt dailyRType;
	public ObscuredInt dailyRValue;
	
	public string prefabPath;	//not null	len:64
	
	public ObscuredInt map1;
	public ObscuredInt map2;
	
	/// <summary>
	/// The name is looked up by id through the UI text table on every read, so RF2UI_Control must
	/// exist.
	/// </summary>
	public string Fishname {
		get {
			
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
	
	/// <summary>
	/// Copies the stats, size, power, prefabObject and fullHp. It leaves prefabPath, map1, map2 and
	/// the daily fields as they are on the target.
	/// </summary>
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
		clone.Power = curPower;
		clone.ccStr = ccStr;
		clone.prefabObject = prefabObject;
		
		clone.fullHp = fullHp;
	}

}
