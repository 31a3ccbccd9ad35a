using UnityEngine;

/// <summary>
/// Class_PlayerInfo_grp.
/// </summary>
[System.Serializable]
public class Class_PlayerInfo_grp{
	/// <summary>
	/// The trophy_grp.
	/// </summary>
	public GameObject[] Trophy_grp;
	
	/// <summary>
	/// The user rank_ label.
	/// </summary>
	public UILabel Rank_Label;
	/// <summary>
	/// The user rank lv_ label.
	/// </summary>
	public UILabel RankLV_Label;
	/// <summary>
	/// The player strength_indictator
	/// </summary>
	public UILabel playerSTR;
	/// <summary>
	/// The player tension_indicator
	/// </summary>
	public UILabel playerTEN;
	/// <summary>
	/// The player name.
	/// </summary>
	public UILabel playerName;

	
	/// <summary>
	/// The player_ exp_ bar.
	/// </summary>
	public UISprite Player_Exp_bar;
	/// <summary>
	/// The EX p_ value.
	/// </summary>
	public UILabel EXP_Value;
	/// <summary>
	/// The total EX p_ value.
	/// </summary>
	public UILabel TotalEXP_Value;
}
