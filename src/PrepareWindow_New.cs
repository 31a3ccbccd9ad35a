/*
 * Drives the preparation screen with two layouts. The normal layout restores saved item-use flags
 * and shows map info by map parity, the item slots, the focus, the energy cost, a tip and the
 * focus tail. The rival layout saves the item-use flags, flips the top picture, fills the rival
 * labels held in RivalPrepareGrp and refreshes the slots. For a friend battle with a positive end
 * time, Update counts down every frame and masks the enter button once time runs out. Focus,
 * buying and count refresh work as in the buy window: the focused index picks the text and the
 * tail position.
 */
using UnityEngine;
using System;

/// <summary>
/// Serializable lets Unity save these fields and edit them as one group in the owning component's
/// Inspector.
/// </summary>
[Serializable]
public class RivalPrepareGrp
{
    public UILabel labMapName;
    public UILabel labPrepareTip;

    public UILabel labGoTxt;
    public UILabel labRuleTxt;
    public UILabel labRuleName;
    public UILabel labRuleValue;
    public UILabel labBattleInfoTxt;
    public UILabel labFriendBattleInfoTxt;


    public GameObject goOnlyRivalBattle;

    public GameObject goExpRivalInfo;
    public GameObject goExpFriendInfo;
}

public class PrepareWindow_New : MonoBehaviour
{

    //일반모드
    public UISprite sprMapBg;
    public UILabel labMapName;
    public GameObject goMapModeSun;
    public GameObject goMapModeMoon;

    public PrepareItem[] ItemSlot;

    public UILabel labPrepareTip;
    public UILabel labItemName;
    public UILabel labItemDesc;
    public UILabel labItemPrice;

    int m_iFocusIndex = 0;
    int m_iSpendEnergy = 0;
    int m_iEnergyCode = -1;
    public UILabel labSpendEnergy;
    public GameObject goFocusTail;
    public GameObject goEmergencyInfo;
    public Transform TrBuyBtn;
    public GameObject goFishFocus;

    //메인퀘스트 내용
    public GameObject goSubQuestSun;
    public GameObject goSubQuestMoon;

    public UILabel labGoTxt;



    //라이벌 배틀
    bool m_bTimerOn = false;
    bool m_bIsFriendBattle = false;//친구 대전이냐 아니냐 체크
    public GameObject goRivalBattle; //라이벌대전 호출
    public GameObject goNoRivalBattle;//일반대전 호출
    public GameObject upPicture;//윗그림 회전 시킬 목적
    public RivalPrepareGrp rivalPrepareGrp;  //라이벌 관련 UILabel
    public UILabel labRemainFriendBattle;
    public GameObject goMaskEnterBtn;
    /// <summary>
    /// End time of the friend battle, compared against GotchaUI.UtcNowMilliseconds; 0 or less means
    /// no countdown.
    /// </summary>
    long m_lFirendBattleEndTime = 0;


    void OnEnable()
    {
        RF2UI_Control.instance().facebook_json.Energy_Sync();
    }

    /// <summary>
    /// Each frame while the timer runs, this rewrites the remaining-time label. Once the current
    /// time reaches the end time, it stops the timer and shows the mask over the enter button; only
    /// ShowPrepareWindow hides the mask again.
    /// </summary>
    void Update()
    {
        if (m_bTimerOn)
        {
            long currentServerTime = GotchaUI.UtcNowMilliseconds;
            labRemainFriendBattle.text = GlobalData.Instance().GetRemainTime(m_lFirendBattleEndTime, true);
            if (currentServerTime >= m_lFirendBattleEndTime)  //시간 다되면 타이머 off 및 버튼 막기
            {
                m_bTimerOn = false;
                goMaskEnterBtn.SetActive(true);
            }

        }
    }



    public void ShowPrepareWindow()
    {
        Player player = Player.Instance();
        int nMapIndex = RF2UI_Control.instance().selectMapControl.MapIndex;
        bool isHalloweenStage = false;
        // The timer, mask and countdown label are reset before branching, so nothing from an
        // earlier friend battle carries over to either layout.
        m_bTimerOn = false;
        goMaskEnterBtn.SetActive(false);
        labRemainFriendBattle.gameObject.SetActive(false);
        // Rival path returns early, so energy cost and tips are not refreshed for it.
        if (RF2UI_Control.instance().rival_Manager.IsRivalBattle)
        {
            player.SaveUseItem();//유저가 기존에 아이템 사용중 플래그가 있었다면, 임시 저장
            m_bIsFriendBattle = RF2UI_Control.instance().rival_Manager.IsFriendBattle;
            ShowRivalBattle();
            // Slots are refreshed after the flags are saved, so SetItem reads the flags as they
            // are after SaveUseItem. Focus is not reset on this path, so ShowRivalBattle places
            // the tail at whatever m_iFocusIndex held last.
            for (int i = 0; i < ItemSlot.Length; i++)
            {
                ItemSlot[i].SetItem(i);
            }
            return;
        }
        // Restoring happens before the slots are refreshed, so SetItem sees the restored flags.
        player.RestoreUseItem();//기존에 사용중인 아이템 임시 저장 상태 다시 재 개방

        // Undoes the horizontal flip that the rival layout applies.
        upPicture.transform.localScale = Vector3.one;
        labGoTxt.text = RF2UI_Control.instance().m_UI_SystemFont.GetReady_Prepare(1);
        goRivalBattle.SetActive(false);
        goNoRivalBattle.SetActive(true);   
        sprMapBg.spriteName = "stage_" + nMapIndex;
        labMapName.text = RF2UI_Control.instance().m_SourceTextData.Get_MapNameOrg(nMapIndex);

        // An odd map index shows the sun icon and sun quest, and an even index shows the moon
        // ones.
        if (RF2UI_Control.instance().selectMapControl.MapIndex % 2 == 1)
        {
            goMapModeSun.SetActive(true);
            goMapModeMoon.SetActive(false);
            goSubQuestSun.SetActive(true);
            goSubQuestMoon.SetActive(false);
        }
        else
        {
            goMapModeSun.SetActive(false);
            goMapModeMoon.SetActive(true);
            goSubQuestSun.SetActive(false);
            goSubQuestMoon.SetActive(true);
            isHalloweenStage = true;

        }

        for (int i = 0; i < ItemSlot.Length; i++)
        {
            ItemSlot[i].SetItem(i);
        }
        SetItemFocus(0);



        SetSpendEnergy();

        // The type is qualified because System is also imported and has its own Random; the int
        // bounds give tip keys 100 to 105.
        int nTipIndex = UnityEngine.Random.Range(0, 6);
        labPrepareTip.text = RF2UI_Control.instance().m_UI_SystemFont.GetReady_Prepare(100 + nTipIndex);
        goFishFocus.SetActive(false);

        


        SetFocusTailPos();

        goFocusTail.SetActive(true);

    }

  /// <summary>
  /// Mirrors the top picture by setting its x scale to -1 and uses a fixed "stage_200" background.
  /// The rule value replaces "#" with the rival manager's battleUseEnergy, so a value of 3 replaces
  /// every "#" with "3".
  /// </summary>
  public void ShowRivalBattle()
    {
        upPicture.transform.localScale = new Vector3(-1.0f, 1.0f, 1.0f);
        goRivalBattle.SetActive(true);
        goNoRivalBattle.SetActive(false);
        int nMapIndex = RF2UI_Control.instance().selectMapControl.MapIndex;
        sprMapBg.spriteName = "stage_" + 200;

        rivalPrepareGrp.labGoTxt.text = RF2UI_Control.instance().m_UI_SystemFont.GetRival(18);
        rivalPrepareGrp.labMapName.text = RF2UI_Control.instance().m_UI_SystemFont.GetRival(19);
        rivalPrepareGrp.labPrepareTip.text = RF2UI_Control.instance().m_UI_SystemFont.GetRival(37);
        rivalPrepareGrp.labRuleTxt.text = RF2UI_Control.instance().m_UI_SystemFont.GetRival(31);
        rivalPrepareGrp.labRuleName.text = RF2UI_Control.instance().m_UI_SystemFont.GetRival(32);
        rivalPrepareGrp.labRuleValue.text = RF2UI_Control.instance().m_UI_SystemFont.GetRival(33).Replace("#", RF2UI_Control.instance().rival_Manager.battleUseEnergy.ToString());

        // A rival battle shows the rival info and no countdown; a friend battle shows the friend
        // info and starts the countdown only when the end time is positive.
        if (!m_bIsFriendBattle)
        {
            rivalPrepareGrp.labBattleInfoTxt.text = RF2UI_Control.instance().m_UI_SystemFont.GetRival(34);
            rivalPrepareGrp.goExpRivalInfo.SetActive(true);
            rivalPrepareGrp.goExpFriendInfo.SetActive(false);
            rivalPrepareGrp.goOnlyRivalBattle.SetActive(true);
            labRemainFriendBattle.gameObject.SetActive(false);
            m_bTimerOn = false;
        }
        else
        {
            rivalPrepareGrp.labFriendBattleInfoTxt.text = RF2UI_Control.instance().m_UI_SystemFont.GetLocalString(40);

            rivalPrepareGrp.goExpRivalInfo.SetActive(false);
            rivalPrepareGrp.goExpFriendInfo.SetActive(true);
            rivalPrepareGrp.goOnlyRivalBattle.SetActive(false);

            m_lFirendBattleEndTime = RF2UI_Control.instance().rival_Manager.friendBattleEndTime;
            if (m_lFirendBattleEndTime > 0)
            {
                labRemainFriendBattle.text = GlobalData.Instance().GetRemainTime(m_lFirendBattleEndTime, true);
                labRemainFriendBattle.gameObject.SetActive(true);
                m_bTimerOn = true;
            }
            else
            {
                labRemainFriendBattle.gameObject.SetActive(false);
                m_bTimerOn = false;
            }
        }
        goFishFocus.SetActive(false);

        SetFocusTailPos();
        goFocusTail.SetActive(true);
    }




    /// <summary>
    /// A tournament uses code 3; otherwise an odd map uses 1 and an even map uses 2. The code is
    /// saved on selectMapControl and indexes spendEnergy, so a cost of 4 shows as "-4".
    /// </summary>
    public void SetSpendEnergy()
    {
        m_iEnergyCode = 0;
        if (RF2UI_Control.instance().m_bIsTournament)
        {
            m_iEnergyCode = 3;
        }
        else if (RF2UI_Control.instance().selectMapControl.MapIndex % 2 == 1)
        {
            m_iEnergyCode = 1;
        }
        else
        {
            m_iEnergyCode = 2;
        }
        RF2UI_Control.instance().selectMapControl.SpendEnergyCode = m_iEnergyCode;
        m_iSpendEnergy = RF2UI_Control.instance().spendEnergy[m_iEnergyCode];
        labSpendEnergy.text = "-" + m_iSpendEnergy.ToString();
    }
     
    public void SetItemFocus(int index)
    {
        m_iFocusIndex = index;
        for ( int i = 0; i < ItemSlot.Length; i++)
        {
            if (i == m_iFocusIndex)
            {
                ItemSlot[i].SetFocus(true);
            }
            else
            {
                ItemSlot[i].SetFocus(false);
            }
        }
       

        // Slots 0–2 show the item with ID 408 plus the index and its price from
        // GetPrepareItemBucks. Indices 3 and 4 show quick item texts, and an index above 4 keeps
        // the old labels but still shows the emergency info.
        if (m_iFocusIndex < 3)
        {
            labItemDesc.text = RF2UI_Control.instance().Get_Consumables_Info(408 + m_iFocusIndex);
            labItemName.text = RF2UI_Control.instance().m_UI_SystemFont.GetConsumName(408 + m_iFocusIndex);
            labItemPrice.text = RF2UI_Control.instance().GetPrepareItemBucks(m_iFocusIndex).ToString();
            
            goEmergencyInfo.SetActive(false);
        }
        else
        {
            if (m_iFocusIndex == 3)
            {
                labItemName.text = RF2UI_Control.instance().m_UI_SystemFont.GetReady_Prepare(7);
                labItemDesc.text = RF2UI_Control.instance().m_UI_SystemFont.GetReady_Prepare(8);
                labItemPrice.text = Player.Instance().QuickItemPrice417.ToString();
            }
            else if( m_iFocusIndex == 4 )
            {
                labItemName.text = RF2UI_Control.instance().m_UI_SystemFont.GetReady_Prepare(9);
                labItemDesc.text = RF2UI_Control.instance().m_UI_SystemFont.GetReady_Prepare(10);
                labItemPrice.text = Player.Instance().QuickItemPrice418.ToString();
            }
           
            goEmergencyInfo.SetActive(true);
        }
        SetFocusTailPos();
    }
    public void OnClickBuyItem()// 버튼 쪽에서 부르는 거임
    {
        RF2UI_Control.instance().Purchase_PrepareItem(m_iFocusIndex);
    }
    /// <summary>
    /// Refreshes every slot's count, then calls UseItemAfterBuy on a focused regular slot, which
    /// can only switch that item on.
    /// </summary>
    public void UpdateItemCount()
    {
        for (int i = 0; i < ItemSlot.Length; i++)
        {
            ItemSlot[i].UpDateItemCount();
        }

        if (m_iFocusIndex < 3)
        {
            ItemSlot[m_iFocusIndex].UseItemAfterBuy();
        }
    }

    /// <summary>
    /// Copies only the focused slot's local x onto the tail; m_iFocusIndex must be below
    /// ItemSlot.Length.
    /// </summary>
    void SetFocusTailPos() {

        Vector3 vtPos = goFocusTail.transform.localPosition;
        Vector3 vtItem = Vector3.zero;


        vtItem = ItemSlot[m_iFocusIndex].transform.localPosition;

        vtPos.x = vtItem.x;
        
        goFocusTail.transform.localPosition = vtPos;
    }

}
