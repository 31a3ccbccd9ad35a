/*
 * Groups the UI references each popup needs into holder classes with no behavior of their own, so
 * a component that keeps them as fields can fill them in the Unity inspector and then show, tween
 * and fill each panel through them. All but Class_QuestShowLIst carry the Serializable attribute,
 * and most hold a Root object, many also a TweenScale. Class_QuestShowLIst is built in code
 * instead and keeps three integers for one quest entry.
 */
using UnityEngine;


///-----------------------------
/// 0. General Popup Panel
///-----------------------------
[System.Serializable]
public class Class_Popup_General_Panel
{
    public GameObject Root;
    public TweenScale Tween_scale_panel;
    public UILabel text_Label;
    public UILabel text_Label_Center;
    public GameObject[] btn_grp;

    // 배우기 팝업용,
    public UILabel text_Label2;
    public UILabel text_Label2_EA;
    public UILabel text_Label2_Price;
    /// <summary>
    /// Because this class is serialized, these initializers only apply when the object is first
    /// created; values saved in the scene or prefab replace them afterwards.
    /// </summary>
    public int Multiple_BuyCount = 0;
	public int Multiple_BuyCost = 0;
	public bool isCoin = false;

	// 프리미엄 쿠폰 전용
	public GameObject goPlusRpoint;
	public UILabel labPlusRPoint;
	public GameObject goPlusRpPointGrp;
	
	// 유니버셜 전용
	public GameObject goSpendBucksOrCoin;
	public UILabel labSpendBucksOrCoin;
	public GameObject goSpendBucksIcon;
	public GameObject goSpendCoinIcon;
	public GameObject goSpendRingIcon;

	/// <summary>
	/// Unlike the UI references around it, this is a plain counter kept on the panel. It starts at
	/// zero unless saved data overrides it.
	/// </summary>
	public int mIPlusRpoint = 0;
}

///-----------------------------
/// 1. Exit Popup Panel
///-----------------------------
[System.Serializable]
public class Class_Popup_EXIT_Panel
{
	public GameObject Root;
	public TweenScale Tween_scale_panel;
	public UILabel text_Label;
}

///------------------------------------
///
///		Tournement PopUp Parts
///
///------------------------------------
[System.Serializable]
public class Class_Popup_TournementReward_Panel
{
	public GameObject Root;
	public TweenScale Tween_scale_panel;
}

[System.Serializable]
public class Class_Popup_TournementRanking_Panel
{
	public GameObject Root;
	public TweenScale Tween_scale_panel;
}

///-----------------------------
/// 2. Upgrade Popup Panel
///-----------------------------
[System.Serializable]
public class Class_Popup_Upgrade_Panel
{
	public GameObject Root;
	public TweenScale Tween_scale_panel;
	
	public GameObject Bucks_Sprite_gob;
	public GameObject Coins_Sprite_gob;
	public UILabel Bucks_value;
	public UILabel Coins_value;
	
	public UILabel text_Label_1;
	public UILabel text_Label_2;
	public UILabel text_Label_3;
	
	public GameObject Upgade_ani;
	public iTween_FishTankUpgrade m_iTween_FishTankUpgrade;
	
	/// <summary>
	/// These two arrays are independent. Nothing here keeps their lengths equal, so code that
	/// indexes both with one index must keep them matched.
	/// </summary>
	public GameObject[] grade_icon_grp;
	public GameObject[] fishTank_grp;
}

///----------------------------
/// 3. Present Box Popup Panel
///----------------------------
[System.Serializable]
public class Class_Popup_Present_Panel
{
	public GameObject Root;
	public TweenScale Tween_scale_panel;
	
	public TweenAlpha Tween_alpha_FlatCircle_Sprite;
	public TweenScale Tween_scale_FlatCircle_Sprite;
	
	public UILabel text_Label_1;
	public UILabel text_Label_2;
	public UILabel text_Label_3;

	/// <summary>
	/// Each reward object and its value label only pair up by index if both arrays are filled in
	/// the same order with the same length.
	/// </summary>
	public GameObject[] Reward_grp;
	public UILabel[] Reward_Value;
}

///-----------------------------
/// 4. Ranking Up Popup Panel
/// 만랩 성공
///-----------------------------
[System.Serializable]
public class Class_Popup_RankUp_Panel
{
	public GameObject Root;
	
	public UILabel labCurrentLV;

	public GameObject Trophy_higherRank;
	public UILabel RankLV_higher_Label;

	public GameObject goAddLimit;
	public GameObject goAddPower;
	public GameObject goAddTesion;
	public GameObject goAddEnergy; // 배고픔 추가
	public UILabel labAddLimitValue;
	public UILabel labAddPowerValue;
	public UILabel labAddTensionValue;
	public UILabel labAddEnergyValue; // 배고픔 추가
	public UILabel labEnergyValue; // 배고픔 최대치

	public GameObject goAddBucks;
	public UILabel labAddBucksValue;
}

///-----------------------------------------
/// 5. Sell Fish Popup Panel
/// 능력치가 높은 물고기를 판매할 때
///-----------------------------------------
[System.Serializable]
public class Class_Popup_SellFish_Panel
{
	public GameObject Root;
	public TweenScale Tween_scale_panel;

	/// <summary>
	/// Labels and buttons are kept as arrays rather than named fields, so their meaning rests
	/// entirely on the order set in the inspector.
	/// </summary>
	public UILabel[] text_Label;
	public GameObject[] btn_grp;
}

///-----------------------------------------
/// 6. Pause Popup Panel
///-----------------------------------------
[System.Serializable]
public class Class_Popup_Pause_Panel
{
	public GameObject Root;
	public TweenScale Tween_scale_panel;

	public UILabel[] CoinBucks_Label;
}


///-----------------------------------------
/// 7. Popup_030_Quest
///-----------------------------------------
[System.Serializable]
public class Class_Popup_030_Queset_Panel
{
	public GameObject Root;
}

[System.Serializable]
public class Class_Popup_googlePlay
{
	public GameObject Root;
}

[System.Serializable]
public class Class_Popup_GotchaPoint_Panel
{
	public GameObject Root;
	public UILabel labPointInfo;
	public UILabel labHowTxt;
	public UILabel labHow;
	public UILabel labPointTxt;
	public UILabel labPointVaule;
}

/// <summary>
/// Has no Serializable attribute, so Unity does not show or save it in the inspector. Its values
/// come only from the constructor or the public setters.
/// </summary>
public class Class_QuestShowLIst
{
	public int showKind{get; set;}
	public int m_mapIndex{get; set;}
	public int m_mapMode{get; set;}


	/// <summary>
	/// Copies the arguments into the properties without checks, so any int, negative included, is
	/// kept as given. For example, (1, 3, 0) gives showKind 1, m_mapIndex 3 and m_mapMode 0.
	/// </summary>
	public Class_QuestShowLIst(int GetShowKind,int GetMapIndex,int GetmapMode)
	{
		showKind = GetShowKind;
		m_mapIndex =GetMapIndex;
		m_mapMode = GetmapMode;



	}

}
