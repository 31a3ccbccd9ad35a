using System;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// One lure: its catalog row (Data/ItemData/Lure) and how many the player holds. A lure adds its
/// bonuses to the rod, line and reel, and targetPercentNew holds the cumulative chance (in %) of
/// each fish power band, 100 marking the end.
/// </summary>
public class LureData : IComparable<LureData>
{
	public int id;
	public int index;
	public int rank;
	public int limitBuy;
	public int coins;
	public int bucks;
	public int mainTarget;			// fish grade the lure aims at
	public float targetPercent;
	public int powerPlus;
	public int tensionPlus;
	public float flickActionPlus;
	public float flickTimePlus;
	public float reelPerfPlus;
	public float expGetPlus;
	public string abPrefabPath;
	public ObscuredInt[] targetPercentNew;
	public string description;
	public Vector3 lPosition;		// pose of the model in the item popups
	public float lRotation;
	public float lScale;

	public long longIndex;
	public int Quantity;			// lures held
	public int Sales;

	public string LureName_lang
	{
		get { return RF2UI_Control.instance().m_UI_SystemFont.GetLureName(id); }
	}

	public int LureGrade
	{
		get { return int.Parse(RF2UI_Control.instance().m_UI_SystemFont.GetLureGrade(id)); }
	}

	public int LureGradeStar
	{
		get { return int.Parse(RF2UI_Control.instance().m_UI_SystemFont.GetLureGradeStar(id)); }
	}

	public int CompareTo(LureData other)
	{
		return index.CompareTo(other.index);
	}
}
