/*
 * Shows a window of day-by-day rewards: Awake registers the instance, fills the localized titles
 * and button labels, and names each item's reward by its index. The back key first closes the
 * reward popup, is then swallowed while aniDone is false, and otherwise destroys the window, as
 * ConfirmBtn does.
 */
using UnityEngine;

public class SpecialDaily : MonoBehaviour
{
    public SpecialDailyItem[]   items;
    public SpecialDailyItem     rewardPopup;

    public UILabel          popupTitle;
    public UILabel          rewardPopupTitle;
    public UILabel          info;
    public UILabel          checkYourMailbox;
    public UILabel[]        confirmBtnLabels;

    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so Instance is null whenever no window exists.
    /// </summary>
    static SpecialDaily instance;

    /// <summary>
    /// Cleared here and by SpecialDailyItem.EnableChecker; while it is false, OnBackKey swallows
    /// the key without closing.
    /// </summary>
    [HideInInspector]
    public bool     aniDone;

    public static SpecialDaily Instance
    {
        get
        {
            return instance;
        }
    }

    void Awake()
    {
        instance = this;
        aniDone = false;
        info.text = RF2UI_Control.instance().m_UI_SystemFont.GetSpecialDaily(2);
        popupTitle.text = RF2UI_Control.instance().m_UI_SystemFont.GetSpecialDaily(3);
        rewardPopupTitle.text = RF2UI_Control.instance().m_UI_SystemFont.GetSpecialDaily(4);
        checkYourMailbox.text = RF2UI_Control.instance().m_UI_SystemFont.GetSpecialDaily(5);

        for (int i = 0; i < confirmBtnLabels.Length; ++i )
        {
            confirmBtnLabels[i].text = RF2UI_Control.instance().m_UI_SystemFont.GetSpecialDaily(6);
        }

        string reward = string.Empty;

        // Names are chosen by position, so the order of the items array fixes which reward each
        // item shows; indexes past 6 reuse the last string.
        for(int i = 0 ; i < items.Length; ++i)
        {
            if (i == 0)
                reward = RF2UI_Control.instance().m_UI_SystemFont.GetPlayerInfo(15); // Bucks
            else if (i == 1)
                reward = string.Format(RF2UI_Control.instance().m_UI_SystemFont.GetConsumName(419), "3"); //UR Captain
            else if (i == 2)
                reward = RF2UI_Control.instance().m_UI_SystemFont.GetPlayerInfo(14); //Tokens
            else if (i == 3)
                reward = RF2UI_Control.instance().m_UI_SystemFont.GetPlayerInfo(13); //Coins
            else if (i == 4)
                reward = RF2UI_Control.instance().m_UI_SystemFont.GetRodName(109); //OMR Nyx
            else if (i == 5)
                reward = RF2UI_Control.instance().m_UI_SystemFont.GetLineName(209); // 8lb Spider Line
            else if (i == 6)
                reward = RF2UI_Control.instance().m_UI_SystemFont.GetLureName(343); // Notbad Minnow

            items[i].rewardName.text = reward;
        }
    }


    void OnDestroy()
    {
        instance = null;
    }

    public void OpenRewardPopup()
    {

    }

    public void CloseRewardPopup()
    {
        rewardPopup.gameObject.SetActive(false);
    }

    /// <summary>
    /// Every branch returns true, so this window always consumes the back key.
    /// </summary>
    public bool OnBackKey()
    {
        if(NGUITools.GetActive(rewardPopup.gameObject))
        {
            CloseRewardPopup();
            return true;
        }

        if(!aniDone )
            return true;

        NGUITools.Destroy(gameObject);
        return true;
    }

    void OnBtn(GameObject btn)
    {
        switch( btn.name )
        {
            case "PopupXBtn":   CloseRewardPopup();     break;
            case "ConfirmBtn":  NGUITools.Destroy(gameObject); break;
        }
    }
}
