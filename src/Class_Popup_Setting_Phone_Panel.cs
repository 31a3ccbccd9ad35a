/*
 * Groups the settings popup's scene references (panel root, opening scale tween, volume sliders,
 * option toggles and account buttons) so they serialize and are assigned together in the
 * Inspector.
 */
using UnityEngine;

///-----------------------------
/// Setting Popup Panel (Setting_Phone_Panel)
///-----------------------------
[System.Serializable]
public class Class_Popup_Setting_Phone_Panel
{
	public GameObject Root;
	public TweenScale Tween_scale_panel;

	public UISlider[] SoundControl;	// 0 music, 1 sound
	public UIToggle vibrationToggle;
	public UIToggle notiToggle;
	public UIToggle msgToggle;

	public GameObject GuestLogin;
	public GameObject KakaoLogin;
	public GameObject profileSetBtn;
	public GameObject couponBtn;
}
