/*
 * Shows and hides an extra-options menu by turning a mask and a button group on or off together,
 * and routes clicks by the clicked object's name. The menu starts hidden and is hidden again on
 * disable or on a mask click. Each action button hides the menu after acting.
 */
using UnityEngine;

public class EtcButton2 : MonoBehaviour {

    public GameObject goMask;
    public GameObject goButtons;

	void Awake()
	{
        ShowMenu(false);
	}

	void OnDisable()
	{
        ShowMenu(false);
	}

    public void OnClickMask()
    {
        ShowMenu(false);
    }

    void ShowMenu(bool isOn)
    {
        goMask.SetActive(isOn);
        goButtons.SetActive(isOn);
    }

    public void OnClickEtc(GameObject go)
    {
        switch (go.name)
        {

            case "147_Option_btn":
                // Settings will not open while the recharge purchase is active, and the menu stays
                // open.
                if (RechargePurchase.Instance.IsActive)
                {
                    return;
                }
                RF2UI_Control.instance().popup_control.ShowSetting();
                ShowMenu(false);
                break;
            case "149_Attend_btn":
                RF2UI_Control.instance().ShowDailyBonus(false);
                ShowMenu(false);
                break;
            case "150_Event_btn":
                NoticeMgr.Instance().ReStartNotice();
                ShowMenu(false);
                break;
            case "197_etc_btn":
                // The mask's own active state stands for the menu state, so this flips both.
                ShowMenu(!goMask.activeSelf);
                break;
        }
    }
}
