using UnityEngine;

/// <summary>
/// Inspector-wired references for the tension gauge HUD; field names are kept as spelled because
/// serialized data is matched by field name.
/// </summary>
[System.Serializable]
public class Class_TensionGauge_grp{
	public UILabel Lable_Fish_HP;
	public UISprite Tension_gauge;
	public GameObject Tansion_redCircel;
	/// <summary>
	/// Grade marker objects for the hooked fish, presumably indexed by grade, so the inspector
	/// order has to follow the grade order.
	/// </summary>
	public GameObject[] FishGarde_grp;
	public UILabel Lable_Ft;
	public UILabel Lable_FishName;
	public UILabel Lable_Limit_Ft;
	/// <summary>
	/// Tween on the limit label; it animates color only and carries no limit value itself.
	/// </summary>
	public TweenColor Limit_TweenColor;
	
	/// <summary>
	/// The meter_grp.
	/// </summary>
	public GameObject Meter_grp;
	/// <summary>
	/// The label meter.
	/// </summary>
	public UILabel Label_Meter_Ft;
	
	/// <summary>
	/// The tension warning.
	/// </summary>
	public GameObject Tension_warning;
	/// <summary>
	/// The crazy indicator.
	/// </summary>
	public CrazyIndicate crazyIndicator;

	/// <summary>
	/// Help highlights: a general one plus one each for the tension and fever areas.
	/// </summary>
	public GameObject HelpFocus;
	public GameObject HelpFocus_Tension;
	public GameObject HelpFocus_Fever;
	
	/// <summary>
	/// The quick item slot.
	/// </summary>
	public BattleQuickItem	QuickItemSlot;
	
	/// <summary>
	/// The spr indicate fish.
	/// </summary>
	public UISprite[] SprIndicateFish;
	
	/// <summary>
	/// The go set the hook bar.
	/// </summary>
	public GameObject GoSetTheHookBar;
	
	/// <summary>
	/// The fever gauge.
	/// </summary>
	public FeverGauge FeverGauge;
	
	/// <summary>
	/// The fever gauge slider eff.
	/// </summary>
	public GameObject FeverGaugeSliderEff;
	
	/// <summary>
	/// The fever drag.
	/// </summary>
	public GameObject FeverDrag;
	
	/// <summary>
	/// The fever gauge full grp.
	/// </summary>
	public VFX_SetTheHook_GaugeFull FeverGaugeFullGrp;

	/// <summary>
	/// The go shake gauge.
	/// </summary>
	public GameObject goShakeGauge;
	
	/// <summary>
	/// The go move gauge.
	/// </summary>
	public GameObject goMoveGauge;
}
