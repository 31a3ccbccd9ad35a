using UnityEngine;

/// <summary>
/// Class_SelectMap_grp_.
/// </summary>
[System.Serializable]
public class Class_SelectMap_grp{
	/// <summary>
	/// The nor_ map.
	/// </summary>
	public GameObject[] Nor_Map;
	/// <summary>
	/// The EX _ map.
	/// </summary>
	public GameObject[] Ex_Map;
	/// <summary>
	/// The nor_gauge_bar.
	/// </summary>
	public UISprite[] Nor_gauge_bar;
	/// <summary>
	/// The nor_ complete_ label.
	/// </summary>
	public UILabel[] Nor_Complete_Label;
	/// <summary>
	/// The nor_ rank_ label.
	/// </summary>
	public UILabel[] Nor_Rank_Label;

	/// <summary>
	/// The EX gague_bar.
	/// </summary>
	public UISprite[] Ex_gague_bar;
	/// <summary>
	/// The EX _ complete_ label.
	/// </summary>
	public UILabel[] Ex_Complete_Label;
	/// <summary>
	/// The EX _ rank_ label.
	/// </summary>
	public UILabel[] Ex_Rank_Label;


	/// <summary>
	/// The mode change_ particle.
	/// </summary>
	public ParticleSystem ModeChange_Particle;
	/// <summary>
	/// The mode change_ no r_ ma p_ t.
	/// </summary>
	public TweenPosition[] ModeChange_NorMap_TP;
	/// <summary>
	/// The mode change_ E x_ ma p_ t.
	/// </summary>
	public TweenPosition[] ModeChange_ExMap_TP;
	/// <summary>
	/// The mode change_ no r_ ma p_ t.
	/// </summary>
	public TweenScale[] ModeChange_NorMap_TS;
	/// <summary>
	/// The mode change_ E x_ ma p_ t.
	/// </summary>
	public TweenScale[] ModeChange_ExMap_TS;
	/// <summary>
	/// The mode change_ no r_ ma p_ t.
	/// </summary>
	public TweenColor[] ModeChange_NorMap_TC;
	/// <summary>
	/// The mode change_ E x_ ma p_ t.
	/// </summary>
	public TweenColor[] ModeChange_ExMap_TC;

	/// <summary>
	/// The unlock rank_grp.
	/// </summary>
	public GameObject UnlockRank_grp;
	/// <summary>
	/// The unlock rank_ label.
	/// </summary>
	public UILabel UnlockRank_Label;
	/// <summary>
	/// The unlock rank_ sprite.
	/// </summary>
	public UISprite UnlockRank_Sprite;

}

/// <summary>
/// Holds only a flat map array, unlike the older holder that splits maps into normal and Ex arrays;
/// the two layouts are not interchangeable.
/// </summary>
[System.Serializable]
public class Class_SelectMap_grp_new{
	/// <summary>
	/// The map.
	/// </summary>
	public GameObject[] Map;

}
