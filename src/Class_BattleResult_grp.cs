using UnityEngine;

/// <summary>
/// Class_BattleResult_grp.
/// </summary>
[System.Serializable]
public class Class_BattleResult_grp {
	/// <summary>
	/// The result panel grp.
	/// </summary>
	public GameObject[] Result_Panel_grp;
	
	/// <summary>
	/// The name of the fish_ label.
	/// </summary>
	public UILabel FishName_Label;
	/// <summary>
	/// The name of the fish_ label2.
	/// </summary>
	public UILabel FishName_Label2;
	/// <summary>
	/// The new fish_icon.
	/// </summary>
	public GameObject NewFish_icon;
	
	/// <summary>
	/// The new record_icon.
	/// </summary>
	public GameObject NewRecord_icon;
	/// <summary>
	/// The new fish_ bucks_value.
	/// </summary>
	public UILabel NewFish_Bucks_value;
	/// <summary>
	/// The new record_ coins_value.
	/// </summary>
	public UILabel NewRecord_Coins_value;
	/// <summary>
	/// The fish point.
	/// </summary>
	public GameObject FishPoint;
	/// <summary>
	/// The best weight_value.
	/// </summary>
	public UILabel BestWeight_value;
	/// <summary>
	/// The weight_value.
	/// </summary>
	public UILabel Weight_value;
	/// <summary>
	/// The weight_ lbs_label.
	/// </summary>
	public UILabel Weight_lbs_label;
	
	/// <summary>
	/// The grade_grp.
	/// </summary>
	public GameObject[] Grade_grp;

	/// <summary>
	/// The catch item_ label.
	/// </summary>
	public UILabel CatchItem_Label;
	/// <summary>
	/// The catch item_ info_ label.
	/// </summary>
	public UILabel CatchItem_Info_Label;
	
	/// <summary>
	/// The go_ get_ sprite.
	/// </summary>
	public GameObject GO_Get_Sprite;
	/// <summary>
	/// The get_ buck_value.
	/// </summary>
	public UILabel Get_Buck_value;
	
	/// <summary>
	/// The catch item_ fish point.
	/// </summary>
	public GameObject CatchItem_FishPoint;
	
	/// <summary>
	/// The clean sea_ sprite.
	/// </summary>
	public GameObject CleanSea_Sprite;
	/// <summary>
	/// The clean sea_ coin_ value.
	/// </summary>
	public UILabel CleanSea_Coin_Value;
	/// <summary>
	/// The i tween_ result_fish.
	/// </summary>
	public iTween_Result_Fish iTween_Result_fish;
	/// <summary>
	/// The i tween_ result_item.
	/// </summary>
	public iTween_Result iTween_Result_item;

	/// <summary>
	/// The exp_ value.
	/// </summary>
	public UILabel Exp_Value;
	/// <summary>
	/// The time_ value.
	/// </summary>
	public UILabel Time_Value;
	/// <summary>
	/// The exp_ bar_ slider.
	/// </summary>
	public UISlider Exp_Bar_Slider;
	/// <summary>
	/// The exp_ lv.
	/// </summary>
	public UILabel Exp_Lv;

	/// <summary>
	/// The high score_grp.
	/// </summary>
	public GameObject[] HighScore_grp;
	/// <summary>
	/// The high score root game object.
	/// </summary>
	public GameObject HighScore_Root;
	/// <summary>
	/// The high score_ grid.
	/// </summary>
	public GameObject HighScore_Grid;
	/// <summary>
	/// The high score_ my crown.
	/// </summary>
	public GameObject HighScore_MyCrown;
	/// <summary>
	/// The high score_ my crown icon.
	/// </summary>
	public GameObject[] HighScore_MyCrownIcon;
	
	/// <summary>
	/// The exp_sprite.
	/// </summary>
	public Transform Exp_sprite;

	/// <summary>
	/// The error message_ label.
	/// </summary>
	public UILabel ErrorMsg_Label;

	/// <summary>
	/// The tournament_ rank.
	/// </summary>
	public GameObject Tournament_Rank;

	/// <summary>
	/// The replay_watch_btn.
	/// </summary>
	public GameObject Replay_watch_btn;

	/// <summary>
	/// The Aqua button.
	/// </summary>
	public GameObject Aqua_btn;
	/// <summary>
	/// The button_ price_ label.
	/// </summary>
	public UILabel Btn_Price_Label;
	/// <summary>
	/// The front panel.
	/// </summary>
	public GameObject FrontPanel;
	/// <summary>
	/// The tr release button.
	/// </summary>
	public Transform TrReleaseBtn;
	/// <summary>
	/// The tr catch button.
	/// </summary>
	public Transform TrCatchBtn;
	
	/// <summary>
	/// The block collider.
	/// </summary>
	public GameObject BlockCollider;

	// 월드 랭킹 data
	public GameObject GoWorldRank;
	/// <summary>
	/// Rank movement is shown through two separate arrow objects; which one is active is decided
	/// outside this holder, so both need to be assigned in the inspector.
	/// </summary>
	public UILabel World_Rank;
	public GameObject World_Rank_up;
	public GameObject World_Rank_down;

    // 라이벌 랭킹 data
    public GameObject GoRivalRank;

	// 탱크 fulls
	public GameObject goTankFull;
	/// <summary>
	/// Sprite on the tank button that is changed to show a tank grade; the field holds only the
	/// reference, not the grade itself.
	/// </summary>
	public UISprite sprBtnTankGrade;

	/// <summary>
	/// The rival and friend rank tabs each come as an active/inactive pair of objects; for each
	/// tab, the pair should be toggled together so exactly one of the two is shown.
	/// </summary>
	public GameObject TapRivalRankDeActive;
	public GameObject TapRivalRankActive;
	public GameObject TapFriendRankDeActive;
	public GameObject TapFriendRankActive;

	/// <summary>
	/// Like every field here, this is filled by Unity serialization from the inspector, so an
	/// unassigned reference stays null until runtime code touches it.
	/// </summary>
	public GameObject Btn_Share;

	// 오늘의 물고기 신기록
	public NewFishPopup GoNewFishPopup;

	/// <summary>
	/// Sprite reference only; which sprite name it shows is set elsewhere.
	/// </summary>
	public UISprite BingoTicketSprite;
}
