/*
 * Keeps in memory the catalogs of rods, lines, lures, items and reels, and tracks which entry of
 * each kind is held and which is equipped. InitInventory, or Reset, which clears the lists first,
 * fills them. Rods, lines and lures come from a downloaded JSON string when one is set and from a
 * local text asset otherwise; items always come from the local asset, and reels come from child
 * components of a UI object. Later calls mark an entry held by giving it a positive longIndex and
 * adjust its counts, and each equip call stores both a list position and an id. The Sort methods
 * reorder the lists, so each one afterwards looks up the equipped position again from the stored
 * id.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;
using JsonFx.Json;

public class Inventory {

	/// <summary>
	/// Caps on how many rod and line records the loaders keep; after 25 entries the loop breaks and
	/// the rest of the source dictionary is ignored. Lures have no such cap.
	/// </summary>
	public const int MaxRod = 25;
	public const int MaxLine = 25;
	 
	/// <summary>
	/// Each list holds one entry per catalog record, whether or not the player holds it. Held
	/// entries are the ones with a positive longIndex, which is what the IsExist methods test.
	/// </summary>
	List<RodData> rodList;
	List<LineData> lineList;
	List<LureData> lureList;
	List<ItemData> itemList;
	List<ReelData> reelList;

	/// <summary>
	/// Each Index field is a position in the matching list, and -1 means nothing is equipped; the
	/// matching ID field holds the entry's id so the position can be found again after sorting.
	/// InitInventory resets only the Index fields, so an ID can outlive a cleared list.
	/// </summary>
	public int m_iEquipRodIndex;
	public int m_iEquipRodID;

	public int m_iEquipLineIndex;
	public int m_iEquipLineID;
	
	public int m_iEquipLureIndex;
	public int m_iEquipLureID;

	public int m_iEquipReelIndex;
	public int m_iEquipReelID;

	/// <summary>
	/// Cached results of CheckCanUpgrade, read back through GetCanUpgradeRod and GetCanUpgradeLine;
	/// they stay stale until CheckCanUpgrade runs again.
	/// </summary>
	public bool m_bCanUpgradeRod = false;
	public bool m_bCanUpgradeLine = false;

	/// <summary>
	/// Shop entries are added during loading only when this is false and ShopInvenMgr.Instance
	/// exists.
	/// </summary>
	private bool unLoadAsset = true;
	
	public Inventory()
	{
		rodList = new List<RodData>();
		lineList = new List<LineData>();
		lureList = new List<LureData>();
		itemList = new List<ItemData>();
		reelList = new List<ReelData>();
	}

	/// <summary>
	/// Appends every record to the lists and clears the equip positions. The loaders add without
	/// clearing, so a second call without Reset would put duplicate entries in every list.
	/// </summary>
	public void InitInventory()
	{
		loadRodPrefebs();
		loadLinePrefebs();
		loadLurePrefebs();
		loadItemPrefebs();
		loadReelData();

		m_iEquipRodIndex = -1;
		m_iEquipLineIndex = -1;
		m_iEquipLureIndex = -1;
		m_iEquipReelIndex = -1;
	}

	/// <summary>
	/// The lists must be cleared before InitInventory runs again, because the loaders only append.
	/// </summary>
	public void Reset()
	{
		rodList.Clear();
		lineList.Clear();
		lureList.Clear();
		itemList.Clear();
		reelList.Clear();

		m_iEquipRodIndex = -1;
		m_iEquipLineIndex = -1;
		m_iEquipLureIndex = -1;
		m_iEquipReelIndex = -1;

		InitInventory();
	}

	void loadRodPrefebs()
	{
		Dictionary<string, object> rodDic = null;
		// A null or empty downloaded string falls back to the local "Data/ItemData/Rod" asset, so
		// downloaded data overrides the local data only when it is present.
		string jsonRod = GlobalData.Instance().downDataRod;

		if (jsonRod == null || string.IsNullOrEmpty(jsonRod))
		{
			rodDic = FileIO.Instance().loadJsonDataTxt("Data/ItemData/Rod");
		}
		else
		{
			// If the JSON is not an object, the "as" cast yields null and the foreach below throws
			// a NullReferenceException.
			rodDic = JsonReader.Deserialize(jsonRod) as Dictionary<string, object>;
		}

		int index = 0;
		foreach (KeyValuePair<string, object> entry in rodDic)
		{
			// Each value is a positional array and arrayIndex walks it in a fixed order of 12
			// fields after the key, which becomes the id. A shorter array throws
			// ArgumentOutOfRangeException, and a non-numeric field throws from Convert or
			// float.Parse.
			List<object> list = new List<object>((IEnumerable<object>)entry.Value);
			int arrayIndex = 0;

			RodData newData = new RodData();
			newData.id				= Convert.ToInt32(entry.Key);
			newData.index			= Convert.ToInt32(list[arrayIndex++]);
			newData.rank			= Convert.ToInt32(list[arrayIndex++]);
			newData.maxLevel		= Convert.ToInt32(list[arrayIndex++]);
			newData.limitBuy		= Convert.ToInt32(list[arrayIndex++]);
			newData.coins			= Convert.ToInt32(list[arrayIndex++]);
			newData.bucks			= Convert.ToInt32(list[arrayIndex++]);
			newData.duration		= float.Parse(list[arrayIndex++].ToString());
			newData.powerBase		= Convert.ToInt32(list[arrayIndex++]);
			newData.powerOffset		= float.Parse(list[arrayIndex++].ToString());
			// Power starts at its base value, and durations start full. longIndex 0 marks the rod
			// as not held until AddRodByID or SetRodData sets it.
			newData.power			= newData.powerBase;
			newData.abPrefabPath	= list[arrayIndex++].ToString();
			newData.repairMaxPrice	= float.Parse(list[arrayIndex++].ToString());
			newData.upgradeBasePrice= Convert.ToInt32(list[arrayIndex++]);
			
			newData.longIndex	= 0;
			newData.CurCount	= 0;
			newData.CurDuration = newData.duration;
            newData.CurMaxDuration = newData.duration;

			rodList.Add(newData);
			if(!unLoadAsset && ShopInvenMgr.Instance != null)
				ShopInvenMgr.Instance.shopInven.AddRodItem(newData, index);
			index++;
			// The cap is checked after the add, so exactly MaxRod entries are kept at most, taken
			// in dictionary enumeration order.
			if (index >= MaxRod)
				break;
		}
	}

	void loadLinePrefebs()
	{
		Dictionary<string, object> lineDic = null;
		string jsonLine = GlobalData.Instance().downDataLine;

		if (jsonLine == null || string.IsNullOrEmpty(jsonLine))
		{
			lineDic = FileIO.Instance().loadJsonDataTxt("Data/ItemData/Line");
		}
		else
		{
			lineDic = JsonReader.Deserialize(jsonLine) as Dictionary<string, object>;
		}

		int index = 0;
		foreach (KeyValuePair<string, object> entry in lineDic)
		{
			// Line records have 16 positional fields after the key, read in the same way as rods
			// and with the same fallback to the local asset.
			List<object> list = new List<object>((IEnumerable<object>)entry.Value);
			int arrayIndex = 0;

			LineData newData = new LineData();
			newData.id				= Convert.ToInt32(entry.Key);
			newData.index			= Convert.ToInt32(list[arrayIndex++]);
			newData.rank			= Convert.ToInt32(list[arrayIndex++]);
			newData.maxLevel		= Convert.ToInt32(list[arrayIndex++]);
			newData.limitBuy		= Convert.ToInt32(list[arrayIndex++]);
			newData.coins			= Convert.ToInt32(list[arrayIndex++]);
			newData.bucks			= Convert.ToInt32(list[arrayIndex++]);
			newData.duration		= float.Parse(list[arrayIndex++].ToString());
			newData.tensionBase		= Convert.ToInt32(list[arrayIndex++]);
			newData.tensionOffset	= Convert.ToInt32(list[arrayIndex++]);
			newData.tension			= newData.tensionBase;
			newData.abPrefabPath	= list[arrayIndex++].ToString();
			newData.minDistance		= float.Parse(list[arrayIndex++].ToString());
			newData.maxDistance		= float.Parse(list[arrayIndex++].ToString());
			newData.lineSnapDistance= float.Parse(list[arrayIndex++].ToString());
			newData.gearRatio		= float.Parse(list[arrayIndex++].ToString());
			newData.repairMaxPrice	= float.Parse(list[arrayIndex++].ToString());
			newData.upgradeBasePrice= Convert.ToInt32(list[arrayIndex++]);
			newData.CurCount = 0;

			newData.longIndex		= 0;
			newData.CurDuration = newData.duration;
			newData.CurMaxDuration = newData.duration;

			lineList.Add(newData);
			if(!unLoadAsset && ShopInvenMgr.Instance != null)			
				ShopInvenMgr.Instance.shopInven.AddLineItem(newData, index);
			index++;
			if (index >= MaxLine)
				break;
		}
	}

	void loadLurePrefebs()
	{
		Dictionary<string, object> lureDic = null;
		string jsonLure = GlobalData.Instance().downDataLure;

		if (jsonLure == null || string.IsNullOrEmpty(jsonLure))
		{
			lureDic = FileIO.Instance().loadJsonDataTxt("Data/ItemData/Lure");
		}
		else
		{
			lureDic = JsonReader.Deserialize(jsonLure) as Dictionary<string, object>;
		}

		int index = 0;
		foreach (KeyValuePair<string, object> entry in lureDic)
		{
			// Lure records are longer: 14 scalar fields, then 10 integers for targetPercentNew, a
			// description, three floats for a position, and a rotation and a scale, which makes 30
			// in all. Quantity starts at 0 and no cap applies.
			List<object> list = new List<object>((IEnumerable<object>)entry.Value);
			int arrayIndex = 0;
			
			LureData newData = new LureData();
			newData.id				= Convert.ToInt32(entry.Key);
			newData.index			= Convert.ToInt32(list[arrayIndex++]);
			newData.rank			= Convert.ToInt32(list[arrayIndex++]);
			newData.limitBuy		= Convert.ToInt32(list[arrayIndex++]);
			newData.coins			= Convert.ToInt32(list[arrayIndex++]);
			newData.bucks			= (int)Convert.ToInt32(list[arrayIndex++]);
			newData.mainTarget		= (int)Convert.ToInt32(list[arrayIndex++]);
			newData.targetPercent   = float.Parse(list[arrayIndex++].ToString());
			newData.powerPlus		= (int)Convert.ToInt32(list[arrayIndex++]);
			newData.tensionPlus		= (int)Convert.ToInt32(list[arrayIndex++]);
			newData.flickActionPlus = float.Parse(list[arrayIndex++].ToString());
			newData.flickTimePlus	= float.Parse(list[arrayIndex++].ToString());
			newData.reelPerfPlus	= float.Parse(list[arrayIndex++].ToString());
			newData.expGetPlus		= float.Parse(list[arrayIndex++].ToString());
			newData.abPrefabPath	= list[arrayIndex++].ToString();

			newData.targetPercentNew = new ObscuredInt[10];
			for (int i = 0; i < 10; i++)
			{				
				newData.targetPercentNew[i]	= Convert.ToInt32(list[arrayIndex++]);
			}

			newData.description = list[arrayIndex++].ToString();

			// The three consecutive floats become the x, y and z of lPosition, so their order in
			// the record matters.
			float fX = float.Parse(list[arrayIndex++].ToString());
			float fY = float.Parse(list[arrayIndex++].ToString());
			float fZ = float.Parse(list[arrayIndex++].ToString());
			newData.lPosition = new Vector3(fX, fY, fZ);

			newData.lRotation = float.Parse(list[arrayIndex++].ToString());
			newData.lScale = float.Parse(list[arrayIndex++].ToString());

			newData.Quantity = 0;
			newData.longIndex = 0;

			lureList.Add(newData);
			if(!unLoadAsset && ShopInvenMgr.Instance != null)							
				ShopInvenMgr.Instance.shopInven.AddLureItem(newData, index);
			index++;
		}
	}

	void loadItemPrefebs()
	{
		Dictionary<string, object> listDic = null;

		// Items are always read from the local asset; there is no downloaded override for them.
		listDic = FileIO.Instance().loadJsonDataTxt("Data/ItemData/Item");
		
		foreach (KeyValuePair<string, object> entry in listDic)
		{
			
			// Each item record holds 6 positional fields: index, name, coins, bucks, quantity and
			// prefab name.
			List<object> list = new List<object>((IEnumerable<object>)entry.Value);
			int index = 0;
			
			ItemData newData = new ItemData();
			newData.id = Convert.ToInt32(entry.Key);

			newData.index = Convert.ToInt32(list[index++]);
			newData.itemname = list[index++].ToString();
			newData.coins = Convert.ToInt32(list[index++]);
			newData.bucks = Convert.ToInt32(list[index++]);
			newData.quantity = Convert.ToInt32(list[index++]);
			newData.prefabName = list[index++].ToString();		
						
			// The literal string "null" in the data means no prefab. The name and path then become
			// empty; otherwise the path is "prefabs/Item_prefab/" followed by the name, for
			// example "prefabs/Item_prefab/Box".
			if (!newData.prefabName.Equals("null"))
				newData.prefabPath = "prefabs/Item_prefab/" + newData.prefabName;
			else
			{
				newData.prefabName = string.Empty;
				newData.prefabPath = string.Empty;
			}

			itemList.Add(newData);
		}
	}

	/// <summary>
	/// Equips each kind only where exactly one entry of that kind is held; kinds with none or
	/// several held entries keep their current equip state.
	/// </summary>
	public void EquipDefalult()
	{
		EquipRodOnlyOne();
		EquipLineOnlyOne();
		EquipLureOnlyOne();
		EquipReelOnlyOne();
	}

	void loadReelData()
	{
		int count = 0;
		// Reels are not read from JSON. Each child of the mReelData transform supplies its
		// ReelData component, and the id is 800 plus the child's position, so the third child gets
		// id 802. The count passed to the shop equals that position.
		for (int childCnt = RF2UI_Control.instance().mReelData.transform.childCount, index = 0; index < childCnt; ++index)
		{
			ReelData loadData = RF2UI_Control.instance().mReelData.transform.GetChild(index).GetComponent<ReelData>();
			loadData.id = 800 + index;
			reelList.Add(loadData);
			if(!unLoadAsset && ShopInvenMgr.Instance != null)							
				ShopInvenMgr.Instance.shopInven.AddReelItem(count);
			count++;
		}
	}

	/// <summary>
	/// Recomputes both cached flags. Each scan stops at the first entry whose CurCount has reached
	/// the count GetNextCount gives for its current UpgradeLevel. The rod flag is cleared before
	/// its scan, so an empty list leaves it false.
	/// </summary>
	public bool CheckCanUpgrade()
	{
		int count = rodList.Count;
		m_bCanUpgradeRod = false;
		m_bCanUpgradeLine = false;
		for(int i = 0; i < count; ++i)
		{
			if(rodList[i].CurCount >= rodList[i].GetNextCount(rodList[i].UpgradeLevel))
			{
				m_bCanUpgradeRod = true;
				break;
			}
		}

		count = lineList.Count;
		for(int i = 0; i < count; ++i)
		{
			if(lineList[i].CurCount >= lineList[i].GetNextCount(lineList[i].UpgradeLevel))
			{
				m_bCanUpgradeLine = true;
				break;
			}
		}

		return (m_bCanUpgradeRod || m_bCanUpgradeLine);
	}

	public bool GetCanUpgradeRod()
	{
		return m_bCanUpgradeRod;
	}

	public bool GetCanUpgradeLine()
	{
		return m_bCanUpgradeLine;
	}

	/// <summary>
	/// Computes the same test as the rod part of CheckCanUpgrade but leaves the cached flags
	/// untouched.
	/// </summary>
	public bool CheckCanUpgradeRod()
	{
		int count = rodList.Count;
		for(int i = 0; i < count; ++i)
		{
			if(rodList[i].CurCount >= rodList[i].GetNextCount(rodList[i].UpgradeLevel))
			{
				return true;
			}
		}
		return false;
	}
	
	public bool CheckCanUpgradeLine()
	{
		int count = lineList.Count;
		for(int i = 0; i < count; ++i)
		{
			if(lineList[i].CurCount >= lineList[i].GetNextCount(lineList[i].UpgradeLevel))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// An entry counts as present only if it is both in the catalog and held, meaning its longIndex
	/// is positive.
	/// </summary>
	public bool IsExistRod(int rodID)
	{
		int index = rodList.FindIndex(x => x.id == rodID);
		if(index >= 0 && rodList[index].longIndex > 0)
		{
			return true;
		}else
		{
			return false;
		}
	}
	
	/// <summary>
	/// An unknown id gives 0, the same as a known rod with no extra copies.
	/// </summary>
	public int GetRodCurCountByID(int rodID)
	{
		int index = rodList.FindIndex(x => x.id == rodID);
		if(index >= 0)
		{
			return rodList[index].CurCount;
		}else
		{
			return 0;
		}
	}
	
	/// <summary>
	/// For a rod already held, the full count is added. On first acquisition the longIndex is
	/// stored and only count-1 is added, so the first copy becomes the held rod itself. For
	/// example, 3 copies of an unheld rod leave CurCount 2 higher, while 3 more of a held rod add
	/// 3. Unknown ids are ignored.
	/// </summary>
	public void AddRodByID(int rodID, long lIndex, int count)
	{
		int index = rodList.FindIndex(x => x.id == rodID);		
		if(index >= 0)
		{
			if(rodList[index].longIndex > 0)
			{
				rodList[index].CurCount += count;
			}else
			{
				rodList[index].longIndex = lIndex;
				rodList[index].CurCount += count-1;
			}
		}
	}
	
	public int GetRodListCount()
	{
		return rodList.Count;
	}	
	
	/// <summary>
	/// Overwrites the stored state outright, unlike AddRodByID, which accumulates; unknown ids are
	/// ignored.
	/// </summary>
	public void SetRodData(int rodID, long rIndex, int upgradeLevel, float curDuration, int curCount)
	{
		int index = rodList.FindIndex(x => x.id == rodID);		
		if(index >= 0)
		{
			rodList[index].longIndex = rIndex;			
			rodList[index].UpgradeLevel = upgradeLevel;
			rodList[index].SetUpgradeLevel(upgradeLevel);
			rodList[index].CurDuration = curDuration;
			rodList[index].CurCount = curCount;
		}
	}

	/// <summary>
	/// Unknown ids leave the current equip state unchanged.
	/// </summary>
	public void EquipRodByID(int rodID)
	{
		int index = rodList.FindIndex(x => x.id == rodID);

		if (index >= 0)
		{
			m_iEquipRodIndex = index;
			m_iEquipRodID = rodID;
		}
	}

	/// <summary>
	/// Equips the first rod whose longIndex matches and takes its id from the list.
	/// </summary>
	public void EquipRodByLongIndex(long rIndex)
	{
		int index = rodList.FindIndex(x => x.longIndex == rIndex);

		if (index >= 0)
		{
			m_iEquipRodIndex = index;
			m_iEquipRodID = rodList[m_iEquipRodIndex].id;
		}
	}	
	
	/// <summary>
	/// With held flags [unheld, held, unheld], match ends at 1 and cnt at 1, so rod position 1 is
	/// equipped. With two held rods, cnt is 2 and nothing changes.
	/// </summary>
	public void EquipRodOnlyOne()
	{
		int cnt = 0;
		int match = 0;
		
		for(int i = 0; i < rodList.Count; ++i)
		{
			if(rodList[i].longIndex > 0)
			{
				match = i;
				cnt++;
			}
		}
		
		if(cnt == 1)
		{
			m_iEquipRodIndex = match;
			m_iEquipRodID = rodList[m_iEquipRodIndex].id;		
		}
	}
	
	/// <summary>
	/// Assumes the stored position is still valid for the current list; after reordering, only the
	/// Sort methods refresh it.
	/// </summary>
	public RodData GetEquipRodData()
	{
		if (m_iEquipRodIndex < 0)
			return null;

		return rodList[m_iEquipRodIndex];
	}
	
	/// <summary>
	/// Returns null only for positions past the end.
	/// </summary>
	public RodData GetRodDataFromIndex(int index)
	{
		if (rodList.Count <= index)
			return null;

		return rodList[index];
	}
	
	public RodData GetRodDataFromID(int rodID)
	{
		int index = rodList.FindIndex(x => x.id == rodID);
		if (index >= 0)
		{
			return rodList[index];
		}
		else
		{
			return null;
		}
	}

	/// <summary>
	/// Reorders in place so held rods come first and each group is ascending by id. Each outer pass
	/// swaps the smallest remaining rod into position i. For example, ids [3 unheld, 1 held, 2
	/// held] become [1, 2, 3].
	/// </summary>
	public void SortRod()
	{
		int count = rodList.Count;
		
		for (int i = 0; i < count; ++i)
		{
			for (int j = i+1; j < count; ++j)
			{
				// A held rod always moves ahead of an unheld one. When i is held and j is unheld,
				// neither branch swaps, because that order is already correct.
				if(rodList[i].longIndex == 0 && rodList[j].longIndex > 0)
				{
					RodData temp = rodList[i];
					rodList[i] = rodList[j];
					rodList[j] = temp;
				}else if((rodList[i].longIndex == 0 && rodList[j].longIndex == 0) 
				         || (rodList[i].longIndex > 0 && rodList[j].longIndex > 0))
				{
					if(rodList[i].id > rodList[j].id)
					{
						RodData temp = rodList[i];
						rodList[i] = rodList[j];
						rodList[j] = temp;						
					}					
				}
			}
		}
		
		// The list order has changed, so the equipped position is found again from the id. The
		// check is skipped when no positive id is stored.
		if(m_iEquipRodID > 0)
		{
			m_iEquipRodIndex = rodList.FindIndex(x => x.id == m_iEquipRodID);
		}
	}

	public int GetRodIndexFromID(int rodID)
	{
		return rodList.FindIndex(x => x.id == rodID);
	}

	public bool IsExistLine(int lineID)
	{
		int index = lineList.FindIndex(x => x.id == lineID);
		if(index >= 0 && lineList[index].longIndex > 0)
		{
			return true;
		}else
		{
			return false;
		}
	}
	
	public int GetLineCurCountByID(int lineID)
	{
		int index = lineList.FindIndex(x => x.id == lineID);
		if(index >= 0)
		{
			return lineList[index].CurCount;
		}else
		{
			return 0;
		}
	}
	
	/// <summary>
	/// Follows the same rule as AddRodByID: first acquisition stores lIndex and adds count-1, and
	/// later additions add the full count.
	/// </summary>
	public void AddLineByID(int lineID, long lIndex, int count)
	{
		int index = lineList.FindIndex(x => x.id == lineID);		
		if(index >= 0)
		{
			if(lineList[index].longIndex > 0)
			{
				lineList[index].CurCount += count;
			}else
			{
				lineList[index].longIndex = lIndex;
				lineList[index].CurCount += count-1;
			}
		}
	}
	
	public int GetLineListCount()
	{
		return lineList.Count;
	}	
	
	public void SetLineData(int lineID, long rIndex, int upgradeLevel, float curDuration, int curCount)
	{
		int index = lineList.FindIndex(x => x.id == lineID);		
		if(index >= 0)
		{
			lineList[index].longIndex = rIndex;			
			lineList[index].UpgradeLevel = upgradeLevel;
			lineList[index].SetUpgradeLevel(upgradeLevel);
			lineList[index].CurDuration = curDuration;
			lineList[index].CurCount = curCount;
		}
	}

	public void EquipLineByID(int lineID)
	{
		int index = lineList.FindIndex(x => x.id == lineID);

		if (index >= 0)
		{
			m_iEquipLineIndex = index;
			m_iEquipLineID = lineID;
		}
	}

	/// <summary>
	/// Equips the first line whose longIndex matches and takes its id from the list.
	/// </summary>
	public void EquipLineByLongIndex(long rIndex)
	{
		int index = lineList.FindIndex(x => x.longIndex == rIndex);

		if (index >= 0)
		{
			m_iEquipLineIndex = index;
			m_iEquipLineID = lineList[m_iEquipLineIndex].id;
		}
	}		

	/// <summary>
	/// Equips only when exactly one line is held, tracing the same way as EquipRodOnlyOne.
	/// </summary>
	public void EquipLineOnlyOne()
	{
		int cnt = 0;
		int match = 0;
		
		for(int i = 0; i < lineList.Count; ++i)
		{
			if(lineList[i].longIndex > 0)
			{
				match = i;
				cnt++;
			}
		}
		
		if(cnt == 1)
		{
			m_iEquipLineIndex = match;
			m_iEquipLineID = lineList[m_iEquipLineIndex].id;		
		}
	}
	
	public LineData GetEquipLineData()
	{
		if (m_iEquipLineIndex < 0)
			return null;
		
		return lineList[m_iEquipLineIndex];
	}
	
	public LineData GetLineDataFromIndex(int index)
	{
		if (lineList.Count <= index)
			return null;

		return lineList[index];
	}
	
	public LineData GetLineDataFromID(int lineID)
	{
		int index = lineList.FindIndex(x => x.id == lineID);
		if (index >= 0)
		{
			return lineList[index];
		}
		else
		{
			return null;
		}		
	}
	
	public int GetLineIndexFromID(int lineID)
	{
		return lineList.FindIndex(x => x.id == lineID);
	}
	
	/// <summary>
	/// Orders lines in the same way as SortRod: held first, then ascending id. It then refreshes
	/// the equipped position from the id.
	/// </summary>
	public void SortLine()
	{
		int count = lineList.Count;
		
		for (int i = 0; i < count; ++i)
		{
			for (int j = i+1; j < count; ++j)
			{
				if(lineList[i].longIndex == 0 && lineList[j].longIndex > 0)
				{
					LineData temp = lineList[i];
					lineList[i] = lineList[j];
					lineList[j] = temp;
				}else if((lineList[i].longIndex == 0 && lineList[j].longIndex == 0) 
				         || (lineList[i].longIndex > 0 && lineList[j].longIndex > 0))
				{
					if(lineList[i].id > lineList[j].id)
					{
						LineData temp = lineList[i];
						lineList[i] = lineList[j];
						lineList[j] = temp;						
					}					
				}
			}
		}
		
		if(m_iEquipLineID > 0)
		{
			m_iEquipLineIndex = lineList.FindIndex(x => x.id == m_iEquipLineID);
		}
	}

	public bool IsExistLure(int lureID)
	{
		int index = lureList.FindIndex(x => x.id == lureID);
		if(index >= 0 && lureList[index].longIndex > 0)
		{
			return true;
		}else
		{
			return false;
		}
	}

	/// <summary>
	/// Unlike rods and lines, the whole count goes into Quantity, so Quantity 2 plus 3 gives 5. The
	/// longIndex is stored only if the lure was not yet held.
	/// </summary>
	public void AddLureByID(int lureID, long lIndex, int count)
	{
		int index = lureList.FindIndex(x => x.id == lureID);
		if (index >= 0)
		{
			lureList[index].Quantity += count;
			if (lureList[index].longIndex == 0)
			{
				lureList[index].longIndex = lIndex;
			}
		}
	}

	public int GetLureListCount()
	{
		return lureList.Count;
	}
	
	/// <summary>
	/// Overwrites both the held marker and the quantity; unknown ids are ignored.
	/// </summary>
	public void SetLureData(int lureID, long rIndex, int curCount)
	{
		int index = lureList.FindIndex(x => x.id == lureID);		
		if(index >= 0)
		{
			lureList[index].longIndex = rIndex;
			lureList[index].Quantity = curCount;
		}		
	}

    public void SetLureCount(int lureID, int count)
    {
        int index = lureList.FindIndex(x => x.id == lureID);
        if (index >= 0)
        {
            lureList[index].Quantity = count;
        }
    }

    /// <summary>
    /// Finds the lure by its longIndex rather than its id and sets the quantity outright.
    /// </summary>
    public void SetLureCountByLongIndex(long lIndex, int count)
    {
        int index = lureList.FindIndex(x => x.longIndex == lIndex);
        if (index >= 0)
        {
            lureList[index].Quantity = count;
        }
    }

	/// <summary>
	/// Unknown ids leave the current equip state unchanged.
	/// </summary>
	public void EquipLureByID(int lureID)
	{
		int index = lureList.FindIndex(x => x.id == lureID);

		if (index >= 0)
		{
			m_iEquipLureIndex = index;
			m_iEquipLureID = lureID;
		}
	}
	
	public void EquipLureByLongIndex(long rIndex)
	{
		int index = lureList.FindIndex(x => x.longIndex == rIndex);
		
		if (index >= 0)
		{
			m_iEquipLureIndex = index;
			m_iEquipLureID = lureList[m_iEquipLureIndex].id;
		}
	}		
	
	public void EquipLureOnlyOne()
	{
		int cnt = 0;
		int match = 0;
		
		for(int i = 0; i < lureList.Count; ++i)
		{
			if(lureList[i].longIndex > 0)
			{
				match = i;
				cnt++;
			}
		}
		
		if(cnt == 1)
		{
			m_iEquipLureIndex = match;
			m_iEquipLureID = lureList[m_iEquipLureIndex].id;		
		}
	}

	public LureData GetEquipLureData()
	{
		if (m_iEquipLureIndex < 0)
			return null;
		
		return lureList[m_iEquipLureIndex];
	}

	public LureData GeLureDataFromIndex(int index)
	{
		if (lureList.Count <= index)
			return null;

		return lureList[index];
	}

	public bool IsEquippedLure()
	{
		// Checks the equipped id and index before indexing by m_iEquipLureIndex; a negative index
		// means nothing is equipped.
		if (m_iEquipLureID < 0 || m_iEquipLureIndex < 0 || lureList[m_iEquipLureIndex].Quantity <= 0)
			return false;
		return true;
	}
	
	/// <summary>
	/// An unknown id gives 0, the same as a lure with none left.
	/// </summary>
	public int GetRemainLureCount(int lureID)  
	{ 
		int index = lureList.FindIndex(x => x.id == lureID);
		if (index >= 0)
		{
			return lureList[index].Quantity;
		}else
		{
			return 0;
		}
	}

	public LureData GetLureDataFromIndex(int index)
	{
		if (lureList.Count <= index)
			return null;

		return lureList[index];
	}

	public LureData GetLureDataFromID(int lureID)
	{
		int index = lureList.FindIndex(x => x.id == lureID);
		if (index >= 0)
		{
			return lureList[index];
		}
		else
		{
			return null;
		}
	}

	public int GetLureIndexFromID(int lureID)
	{
		return lureList.FindIndex(x => x.id == lureID);
	}

	/// <summary>
	/// Orders lures held first, like rods and lines, but within each group by the index field from
	/// the data, not by id.
	/// </summary>
	public void SortLure()
	{
		int count = lureList.Count;
		
		for (int i = 0; i < count; ++i)
		{
			for (int j = i+1; j < count; ++j)
			{
				if(lureList[i].longIndex == 0 && lureList[j].longIndex > 0)
				{
					LureData temp = lureList[i];
					lureList[i] = lureList[j];
					lureList[j] = temp;
				}else if((lureList[i].longIndex == 0 && lureList[j].longIndex == 0) 
				         || (lureList[i].longIndex > 0 && lureList[j].longIndex > 0))
				{
					if(lureList[i].index > lureList[j].index)
					{
						LureData temp = lureList[i];
						lureList[i] = lureList[j];
						lureList[j] = temp;						
					}					
				}
			}
		}
		
		if(m_iEquipLureID > 0)
		{
			m_iEquipLureIndex = lureList.FindIndex(x => x.id == m_iEquipLureID);
		}
	}

	/// <summary>
	/// Returns null when no item has the id.
	/// </summary>
	public ItemData GetItemDataFromID(int id)
	{
		ItemData data = itemList.Find(ld => ld.id == id);
		if (data == null) return null;
		return data;
	}

	/// <summary>
	/// Unknown ids are ignored. After adding, items 408, 409 and 410 push their new quantity to the
	/// ExpUp, TimeUp and CoinUp buff icons; other ids update no icon.
	/// </summary>
	public void AddItemByID(int itemID, int count)
	{
		int index = itemList.FindIndex(x => x.id == itemID);
		if (index >= 0)
		{
			itemList[index].Quantity +=  count ;
			if( itemID == 408 )
			{
				RF2UI_Control.instance().BuffIconView_Grp[(int)BuffIconView.BuffKind.ExpUp].SetCount(itemList[index].Quantity);
			}
			else if( itemID == 409 )
			{
				RF2UI_Control.instance().BuffIconView_Grp[(int)BuffIconView.BuffKind.TimeUp].SetCount(itemList[index].Quantity);
			}
			else if( itemID == 410 )
			{
				RF2UI_Control.instance().BuffIconView_Grp[(int)BuffIconView.BuffKind.CoinUp].SetCount(itemList[index].Quantity);
			}
		}
	}

	/// <summary>
	/// The quantity is clamped at 0 and the remainder is returned, so removing 5 from 2 leaves 0.
	/// An unknown id also returns 0.
	/// </summary>
	public int RemoveItemByID(int itemID, int count)
	{
		int index = itemList.FindIndex(x => x.id == itemID);
		if (index >= 0)
		{
			itemList[index].Quantity -= count;
			if (itemList[index].Quantity < 0)
				itemList[index].Quantity = 0;

			return itemList[index].Quantity;
		}

		return 0;
	}

	/// <summary>
	/// Sets the quantity outright without updating any buff icon, unlike AddItemByID.
	/// </summary>
	public void SetItemData(int itemID, int count)
	{
		int index = itemList.FindIndex(x => x.id == itemID);
		if (index >= 0)
		{
			itemList[index].Quantity =  count;
		}
	}

	/// <summary>
	/// Returns 0 for an unknown id.
	/// </summary>
	public int GetItemCountFromID(int id)
	{
		ItemData data = itemList.Find(ld => ld.id == id);
		if (data == null) return 0;

		return data.Quantity;
	}

	/// <summary>
	/// A reel is present only if it is in the list and its longIndex is positive.
	/// </summary>
	public bool IsExistReel(int reelID)
	{
		int index = reelList.FindIndex(x => x.id == reelID);
		if(index >= 0 && reelList[index].longIndex > 0)
		{
			return true;
		}else
		{
			return false;
		}
	}
	
	/// <summary>
	/// Only stores the longIndex; reels carry no count. Unknown ids are ignored.
	/// </summary>
	public void AddReelByID(int reelID, long lIndex)
	{
		int index = reelList.FindIndex(x => x.id == reelID);		
		if(index >= 0)
		{			
			reelList[index].longIndex = lIndex;
		}
	}
		
	public void SetReelData(int reelID, long rIndex)
	{
		int index = reelList.FindIndex(x => x.id == reelID);		
		if(index >= 0)
		{
			reelList[index].longIndex = rIndex;
		}
	}
	
	public int GetReelListCount()
	{
		return 2;
	}	
	
	/// <summary>
	/// Unknown ids leave the current equip state unchanged.
	/// </summary>
	public void EquipReelByID(int reelID)
	{
		int index = reelList.FindIndex(x => x.id == reelID);
		
		if (index >= 0)
		{
			m_iEquipReelIndex = index;
			m_iEquipReelID = reelID;
		}
	}
	
	/// <summary>
	/// Equips the first reel whose longIndex matches and takes its id from the list.
	/// </summary>
	public void EquipReelByLongIndex(long rIndex)
	{
		int index = reelList.FindIndex(x => x.longIndex == rIndex);
		
		if (index >= 0)
		{
			m_iEquipReelIndex = index;
			m_iEquipReelID = reelList[m_iEquipReelIndex].id;
		}
	}	
	
	/// <summary>
	/// Equips only when exactly one reel is held, tracing the same way as EquipRodOnlyOne.
	/// </summary>
	public void EquipReelOnlyOne()
	{
		int cnt = 0;
		int match = 0;
		
		for(int i = 0; i < reelList.Count; ++i)
		{
			if(reelList[i].longIndex > 0)
			{
				match = i;
				cnt++;
			}
		}
		
		if(cnt == 1)
		{
			m_iEquipReelIndex = match;
			m_iEquipReelID = reelList[m_iEquipReelIndex].id;		
		}
	}
	
	/// <summary>
	/// Reels are never sorted here, so the stored position stays aligned with the child order
	/// loaded at startup.
	/// </summary>
	public ReelData GetEquipReelData()
	{
		if (m_iEquipReelIndex < 0)
			return null;
		
		return reelList[m_iEquipReelIndex];
	}
	
	public ReelData GetReelDataFromID(int reelID)
	{
		int index = reelList.FindIndex(x => x.id == reelID);
		if (index >= 0)
		{
			return reelList[index];
		}
		else
		{
			return null;
		}
	}
	
	/// <summary>
	/// Returns null only for positions past the end of the reel list.
	/// </summary>
	public ReelData GetReelDataFromIndex(int index)
	{
		if (reelList.Count <= index)
			return null;

		return reelList[index];
	}		
}
