/*
 * Shows the two ways to put the caught fish into the aquarium, a normal grow and an energy grow,
 * and sends the one the player picks. SetInfo reads the current fish and experience from GameData,
 * fills the time and price labels, and caches the request fields. SendAddFishToAqua checks the
 * aquarium slot state and either raises a yes/no popup, whose answer comes back through
 * OnClickPoup, or posts request 9002 with OnCompeteToAqua as the reply handler. GetToAquaPacket
 * packs the cached fields into a Json_9002, so SetInfo has to run before a grow button is pressed.
 */
using UnityEngine;
using System.Collections;

public class FishTankToAquaPanel : MonoBehaviour
{

    /// <summary>
    /// Energy cost of an energy grow. SetInfo copies it into m_iEnergyCount, which feeds both the
    /// button label and the energy check in SendAddFishToAqua.
    /// </summary>
    public const int GROW_ENERGY = 5;
    /// <summary>
    /// Records which yes/no popup SendAddFishToAqua raised, so OnClickPoup knows what a Yes means.
    /// NONE means no such popup is pending.
    /// </summary>
    public enum POPUP_ID
    {
        NONE = 0,
        OPEN_SLOT = 129,
        GOTO_AQUA = 130,
    };

    public Camera PanelCamera;

    public UILabel labTitle;
    public GameObject goMaxNormalGold;
    public GameObject goMaxNormalGem;
    public UILabel labNormal_PreodTxt;
    public UILabel labNormal_GrowTime_Value;
    public UILabel labNormal_PriceTxt;
    public UILabel labNormal_BasePrcie_Value;
    public UILabel labNormal_MaxPrcie_Value;
    public UILabel labNormal_BtnTxt;

    public GameObject goMaxEnergyGold;
    public GameObject goMaxEnergyGem;
    public UILabel labEnergy_PreodTxt;
    public UILabel labEnergy_GrowTime_Value;
    public UILabel labEnergy_PriceTxt;
    public UILabel labEnergy_BasePrcie_Value;
    public UILabel labEnergy_MaxPrcie_Value;
    public UILabel labEnergy_BtnTxt;

    public Transform trNormalGrow;
    public Transform trEnergyGrow;


    /// <summary>
    /// Energy needed for the energy grow. SetInfo resets it to GROW_ENERGY each time it runs.
    /// </summary>
    int m_iEnergyCount = 0;

    /// <summary>
    /// Request fields filled by SetInfo, with the grow type filled by SendAddFishToAqua, and read
    /// back by GetToAquaPacket. They keep the last fish shown until SetInfo runs again.
    /// </summary>
    int send_f_id;
    int send_f_grade;
    int send_f_grow_type;
    int send_f_base_price;
    string send_f_base_we;
    int send_f_base_exp;

    POPUP_ID popupKind = POPUP_ID.NONE;

    /// <summary>
    /// Sets the fixed captions once from the aqua text table. The energy button caption is set in
    /// SetInfo instead because it includes the energy cost.
    /// </summary>
    void Awake()
    {
        labTitle.text = RF2UI_Control.instance().m_UI_SystemFont.GetAqua(9);
        labNormal_PreodTxt.text = RF2UI_Control.instance().m_UI_SystemFont.GetAqua(7);
        labNormal_PriceTxt.text = RF2UI_Control.instance().m_UI_SystemFont.GetAqua(8);
        labNormal_BtnTxt.text = RF2UI_Control.instance().m_UI_SystemFont.GetAqua(10);

        labEnergy_PreodTxt.text = RF2UI_Control.instance().m_UI_SystemFont.GetAqua(7);
        labEnergy_PriceTxt.text = RF2UI_Control.instance().m_UI_SystemFont.GetAqua(8);
    }

	// Use this for initialization
	void Start ()
    {
	}
	
	/// <summary>
	/// Clears any pending popup kind, caches the fish fields, and fills both grow options with
	/// their time, base price and max price.
	/// </summary>
	public void SetInfo()
    {
        popupKind = POPUP_ID.NONE;

        FishData fish_data = null;

        fish_data = GameData.Instance().fishData;
        float fSize = fish_data.Size;
        int iExpPoint = GameData.Instance().ExpPoint;

        send_f_id = (int)fish_data.id;
        send_f_grade = (int)fish_data.level;
        // Weight is sent as text with two decimals, so a size of 3.456 becomes "3.46".
        send_f_base_we = string.Format("{0:f2}", fSize);
        send_f_base_exp = iExpPoint;
        // Experience is clamped to 10..200, so 5 becomes 10 and 250 becomes 200. The clamped value
        // also sets the non-rare grow times below.
        if (send_f_base_exp < 10)
        {
            send_f_base_exp = 10;
        }
        else if (send_f_base_exp > 200)
        {
            send_f_base_exp = 200;
        }

        send_f_base_price = 0;
        int max_normal_price = 0;
        int max_Energy_price = 0;

        send_f_base_price = RF2UI_Control.instance().GetFishPrice((int)fish_data.id, fish_data.priceRatio, fSize);

        // Max prices are 1.5x the base for a normal grow and 2x for an energy grow, rounded to an
        // int. A base of 90 gives 135 and 180.
        max_normal_price = Mathf.RoundToInt(send_f_base_price * 1.5f);
        max_Energy_price = Mathf.RoundToInt(send_f_base_price * 2f);

        // Time
        string hour = RF2UI_Control.instance().m_SourceTextData.Get_TimeName(1);
        string min = RF2UI_Control.instance().m_SourceTextData.Get_TimeName(2);
        string sec = RF2UI_Control.instance().m_SourceTextData.Get_TimeName(3);

        int iSecond_Normal = 0;
        // A rare fish always takes 4 hours on a normal grow. Other fish take one minute per
        // experience point, so exp 30 gives 1800 s.
        if (RF2UI_Control.instance().IsRareFish((int)send_f_id))
        {
            iSecond_Normal = 4 * 3600;
        }
        else
        {
            iSecond_Normal = send_f_base_exp * 60;
        }
        // Splits seconds into hours, minutes and seconds, shown with their unit names, e.g.
        // 14400 seconds gives 4, 00, 00.
        int iBaseNormalH = iSecond_Normal / 3600;
        int iBaseNormalM = (iSecond_Normal % 3600) / 60;
        int iBaseNormalS = (iSecond_Normal % 60);

        string strNomalTime = string.Empty;
        // The hour part is shown only when it is nonzero, so 1800 s is shown as "30" min " 00"
        // sec.
        if (iBaseNormalH > 0)
        {
            strNomalTime = string.Format("{0}" + hour + " {1:D2}" + min + " {2:D2}" + sec, iBaseNormalH.ToString(), iBaseNormalM, iBaseNormalS);
        }
        else
        {
            strNomalTime = string.Format("{0:D2}" + min + " {1:D2}" + sec, iBaseNormalM, iBaseNormalS);
        }

        // A rare fish takes 90 minutes on an energy grow. Other fish take 20 s per experience
        // point, so exp 200 gives 4000 s, shown as 1 hour 06 min 40 sec.
        int iSecond_Energy = 0;
        if (RF2UI_Control.instance().IsRareFish((int)send_f_id))
        {
            iSecond_Energy = 90 * 60;
        }
        else
        {
            iSecond_Energy = send_f_base_exp * 20;
        }
        int iBaseEnergyH = iSecond_Energy / 3600;
        int iBaseEnergyM = (iSecond_Energy % 3600) / 60;
        int iBaseEnergyS = (iSecond_Energy % 60);
        string strEnergyTime = string.Empty;
        if (iBaseEnergyH > 0)
        {
            strEnergyTime = string.Format("{0}" + hour + " {1:D2}" + min + " {2:D2}" + sec, iBaseEnergyH.ToString(), iBaseEnergyM, iBaseEnergyS);
        }
        else
        {
            strEnergyTime = string.Format("{0:D2}" + min + " {1:D2}" + sec, iBaseEnergyM, iBaseEnergyS);
        }

        labNormal_GrowTime_Value.text = strNomalTime;
        labNormal_BasePrcie_Value.text = send_f_base_price.ToString();
        labNormal_MaxPrcie_Value.text = max_normal_price.ToString();

        labEnergy_GrowTime_Value.text = strEnergyTime;
        labEnergy_BasePrcie_Value.text = send_f_base_price.ToString();
        labEnergy_MaxPrcie_Value.text = max_Energy_price.ToString();

        // Rare fish show the gem icon beside their max prices, and all other fish show the gold
        // icon.
        if (RF2UI_Control.instance().IsRareFish((int)send_f_id))
        {
            goMaxNormalGold.SetActive(false);
            goMaxNormalGem.SetActive(true);

            goMaxEnergyGold.SetActive(false);
            goMaxEnergyGem.SetActive(true);
        }
        else
        {
            goMaxNormalGold.SetActive(true);
            goMaxNormalGem.SetActive(false);

            goMaxEnergyGold.SetActive(true);
            goMaxEnergyGem.SetActive(false);
        }

        m_iEnergyCount = GROW_ENERGY;
        labEnergy_BtnTxt.text = m_iEnergyCount.ToString() + "  " + RF2UI_Control.instance().m_UI_SystemFont.GetAqua(11);
        PanelCamera.gameObject.SetActive(false);

        // 튜토리얼 2인 상태이면 다음 튜토리얼 진행
        if (TutorialMgr.Instance().IsPlayingTutorial(2))
        {
            // While tutorial 2 is playing, the next tutorial step opens 0.6 s after the panel is
            // filled.
            StartCoroutine(NextTutorial2());
        }
    }
    IEnumerator NextTutorial2()
    {
        yield return new WaitForSeconds(0.6f);
        TutorialMgr.Instance().OpenToAqua();
    }

    /// <summary>
    /// Chooses the action by the clicked object's name. Normal grow sends type 0 and energy grow
    /// sends type 1; any other name is ignored.
    /// </summary>
    public void OnClickBtn(GameObject go)
    {
        switch (go.name)
        {
            case "30_back_btn":
                RF2UI_Control.instance().CloseFishTankToAqua();
                break;
            case "20_NormalGrowBtn":
                SendAddFishToAqua(0);
                break;
            case "20_EnergyGrowBtn":
                SendAddFishToAqua(1);
                break;
        }
    }

    /// <summary>
    /// Stores the grow type for the packet. While tutorial 2 plays, the type is forced to 2, which
    /// is not 0, so the request takes the energy branch below and needs enough energy.
    /// </summary>
    void SendAddFishToAqua(int grow_type)
    {
        send_f_grow_type = grow_type;

        if (TutorialMgr.Instance().IsPlayingTutorial(2))
        {
            send_f_grow_type = 2;
        }

        // A state of 1 or 2 raises a yes/no popup and sends nothing. Any other value goes on to
        // send the request.
        int iEmptySlot = AquariumUI.Instance.EmptySlotState();

        if (iEmptySlot == 1)
        {
            
            RF2UI_Control.instance().popup_control.ShowGeneralPopup(10129, RF2UI_Popup_Control.PopupType.PB_YESNO);
            popupKind = POPUP_ID.OPEN_SLOT;
        }
        else if (iEmptySlot == 2)
        {
            
            RF2UI_Control.instance().popup_control.ShowGeneralPopup(10130, RF2UI_Popup_Control.PopupType.PB_YESNO);
            popupKind = POPUP_ID.GOTO_AQUA;
        }
        else
        {
            if (send_f_grow_type == 0)
            {
                MonoSingleton<Analytics.Adbrix>.Instance.AdbrixRetention("FishToAqua", "Normal");
                RF2UI_Control.instance().facebook_json.SetJsonData(9002, true, OnCompeteToAqua);
            }
            else
            {
                // Sends only when the player has at least m_iEnergyCount energy. Otherwise popup
                // 71 opens without setting popupKind, so a Yes on it only clears popupKind in
                // OnClickPoup.
                if (Player.Instance().Energy >= m_iEnergyCount)
                {
                    MonoSingleton<Analytics.Adbrix>.Instance.AdbrixRetention("FishToAqua", "Energy");
                    RF2UI_Control.instance().facebook_json.SetJsonData(9002, true, OnCompeteToAqua);
                }
                else
                {                    
                    RF2UI_Control.instance().popup_control.ShowGeneralPopup(71, RF2UI_Popup_Control.PopupType.PB_YESNO);
                }
            }
        }
    }

    /// <summary>
    /// Builds the 9002 request from the cached fields. Its content therefore reflects the latest
    /// calls of SetInfo and SendAddFishToAqua.
    /// </summary>
    public Json_9002 GetToAquaPacket()
    {
        Json_9002 json = new Json_9002();
        json.f_id = send_f_id;
        json.f_grade = send_f_grade;
        json.f_grow_type = send_f_grow_type;
        json.f_base_price = send_f_base_price;
        json.f_base_we = send_f_base_we;
        json.f_base_exp = send_f_base_exp;

        return json;
    }

    /// <summary>
    /// A ret of 1 is a success: the server's energy value replaces the local one, the first entry
    /// of aqua_list is added to the aquarium, and the tutorial is advanced if it is running. Any
    /// other ret shows popup 32.
    /// </summary>
    void OnCompeteToAqua(string wwwdata)
    {
        Result_9002 json_data = JsonFx.Json.JsonReader.Deserialize<Result_9002>(wwwdata);
        if (json_data.ret == 1)
        {
            Player.Instance().Energy = json_data.data.energy;
            AquariumUI.Instance.AddFish(json_data.data.aqua_list[0]);
            RF2UI_Control.instance().SuccToAqua();

            if (TutorialMgr.Instance().IsPlayingTutorial(2))
            {
                TutorialMgr.Instance().EndFishToAqua();
            }
        }
        else
        {
            RF2UI_Control.instance().popup_control.ShowGeneralPopup( 32, RF2UI_Popup_Control.PopupType.PB_OK );
        }
    }

    /// <summary>
    /// Acts only on a Yes and only for the popup kinds this panel set. Every answer resets
    /// popupKind, so a later popup is not read as the earlier one.
    /// </summary>
    public void OnClickPoup(bool bYes)
    {
        if (bYes)
        {
            if (popupKind == POPUP_ID.OPEN_SLOT)
            {
                // Asks for the next slot after the current count, so with 3 slots it opens slot 4.
                int iMaxSlot = AquariumUI.Instance.GetCurrentSlotCount() + 1;
                AquariumUI.Instance.ClickOpenSlot(iMaxSlot, true);
            }
            else if (popupKind == POPUP_ID.GOTO_AQUA)
            {
                RF2UI_Control.instance().CloseFishTankToAqua();
                {
                    AquariumUI.Instance.OpenAquarium(2);
                }
            }
        }
        popupKind = POPUP_ID.NONE;

    }
    /// <summary>
    /// Re-runs the send with the last stored grow type, which repeats the slot and energy checks.
    /// </summary>
    public void OpenAquaComplete()
    {
        SendAddFishToAqua(send_f_grow_type);
    }

}
