using System;

/// <summary>
/// One rod: its catalog row (Data/ItemData/Rod) and the player's state for it (server index,
/// upgrade level, spare pieces, durability). Power grows by powerOffset per upgrade level; the name
/// and grade come from the localized rod name table.
/// </summary>
public class RodData : IComparable<RodData>
{
	public int id;
	public int index;
	public int rank;				// player rank needed to buy it
	public int maxLevel;
	public int limitBuy;
	public int coins;
	public int bucks;
	public float duration;
	public int powerBase;
	public float powerOffset;
	public int power;				// power at the current upgrade level
	public string abPrefabPath;
	public float repairMaxPrice;
	public int upgradeBasePrice;

	public long longIndex;			// server index, 0 while not owned
	public int CurCount;			// spare pieces kept for upgrades
	public int UpgradeLevel;		// zero-based
	public float CurDuration;
	public float CurMaxDuration;
	public int PartNumber;

	public string RodName_lang
	{
		get { return RF2UI_Control.instance().m_UI_SystemFont.GetRodName(id); }
	}

	public int RodGrade
	{
		get { return int.Parse(RF2UI_Control.instance().m_UI_SystemFont.GetRodGrade(id)); }
	}

	// In tenths of a star, e.g. 35 is three and a half stars.
	public int RodGradeStar
	{
		get { return int.Parse(RF2UI_Control.instance().m_UI_SystemFont.GetRodGradeStar(id)); }
	}

	public int getPowerByLevel(int lv)
	{
		return (int)(powerBase + powerOffset * lv);
	}

	public void SetUpgradeLevel(int lv)
	{
		UpgradeLevel = lv;
		power = getPowerByLevel(lv);
	}

	// Spare pieces needed to go from level lv to the next: 2, 4, 6...
	public int GetNextCount(int lv)
	{
		return (lv + 1) * 2;
	}

	// Spends the pieces for the next level and raises the level; nothing happens at the top level.
	public void Upgrade()
	{
		if (UpgradeLevel >= maxLevel - 1)
			return;
		CurCount -= GetNextCount(UpgradeLevel);
		SetUpgradeLevel(UpgradeLevel + 1);
	}

	// Shop order.
	public int CompareTo(RodData other)
	{
		return index.CompareTo(other.index);
	}
}
