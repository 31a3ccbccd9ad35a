using UnityEngine;

/// <summary>
/// The daily special offer's picture (prefab special_package_item): tapping it buys, with the close
/// and "not again today" buttons; their messages go to SpecialPackageMgr.
/// </summary>
public class SpecialPackageItem : MonoBehaviour
{
	public UITexture mTexture;
	public TweenScale Tween_scale_panel;
	public GameObject goNoMoreCheck;	// check mark of "not again today"
	public GameObject goMegaMark;		// badge of the mega pack

	public UIButtonMessage btnBuy;
	public UIButtonMessage btnClose;
	public UIButtonMessage btnNoMoreToday;

	public void InitItem(GameObject target, bool isMega)
	{
		SetButton(btnBuy, target, "OnClickBuy");
		SetButton(btnClose, target, "OnClickClose");
		SetButton(btnNoMoreToday, target, "OnClickNoMoreToday");
		goMegaMark.SetActive(isMega);
	}

	void SetButton(UIButtonMessage btn, GameObject target, string functionName)
	{
		btn.target = target;
		btn.functionName = functionName;
	}

	public void SetNoMoreTodayCheck(bool isCheck)
	{
		goNoMoreCheck.SetActive(isCheck);
	}
}
