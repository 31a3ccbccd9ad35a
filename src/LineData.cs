using System;

/// <summary>
/// One fishing line: its catalog row (Data/ItemData/Line) and the player's state for it. Tension
/// grows by tensionOffset and the snap distance by one metre per upgrade level; the cast range and
/// gear ratio come from the catalog.
/// </summary>
public class LineData : IComparable<LineData>
{
	public int id;
	public int index;
	public int rank;
	public int maxLevel;
	public int limitBuy;
	public int coins;
	public int bucks;
	public float duration;
	public int tensionBase;
	public int tensionOffset;
	public int tension;				// tension at the current upgrade level
	public string abPrefabPath;
	public float minDistance;		// cast range
	public float maxDistance;
	public float lineSnapDistance;	// snap distance at level 0
	public float gearRatio;
	public float repairMaxPrice;
	public int upgradeBasePrice;

	public long longIndex;
	public int CurCount;
	public int UpgradeLevel;
	public float CurDuration;
	public float CurMaxDuration;
	public int PartNumber;

	public string LineName_lang
	{
		get { return RF2UI_Control.instance().m_UI_SystemFont.GetLineName(id); }
	}

	public int LineGrade
	{
		get { return int.Parse(RF2UI_Control.instance().m_UI_SystemFont.GetLineGrade(id)); }
	}

	public int LineGradeStar
	{
		get { return int.Parse(RF2UI_Control.instance().m_UI_SystemFont.GetLineGradeStar(id)); }
	}

	public float SnapDistance
	{
		get { return getSnapDistanceByLv(UpgradeLevel); }
	}

	public int getTensionByLevel(int lv)
	{
		return (int)(tensionBase + (float)tensionOffset * lv);
	}

	public float getSnapDistanceByLv(int lv)
	{
		return lineSnapDistance + lv;
	}

	public void SetUpgradeLevel(int lv)
	{
		UpgradeLevel = lv;
		tension = getTensionByLevel(lv);
	}

	public int GetNextCount(int lv)
	{
		return (lv + 1) * 2;
	}

	public void Upgrade()
	{
		if (UpgradeLevel >= maxLevel - 1)
			return;
		CurCount -= GetNextCount(UpgradeLevel);
		SetUpgradeLevel(UpgradeLevel + 1);
	}

	public int CompareTo(LineData other)
	{
		return index.CompareTo(other.index);
	}
}
