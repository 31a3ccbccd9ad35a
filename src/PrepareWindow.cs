/*
 * Drives a preparation screen with three regular item slots and two special items that appear as
 * separate sprites. Regular items use focus indices 0–2 and special items use 3 and 4, so the
 * special sprite index is the focus minus 3. ShowPrepareWindow resets the layout, sets the map
 * visuals from the parity of the map index, refreshes the slots, focuses slot 0, works out the
 * energy cost and picks a tip. The focus tail stays hidden until FinishOpen places and shows it.
 * Purchases send the focused index to RF2UI_Control, and UpdateItemCount refreshes the counts
 * afterwards.
 */
using UnityEngine;

public class PrepareWindow : MonoBehaviour
{
    public UISprite sprMapBg;
    public UISprite sprMapName;
    public UISprite sprMapMode;

    public PrepareItem[] ItemSlot;
    public UISprite[] sprItemSpecial;

    public UILabel labPrepareTip;
    public UILabel labItemName;
    public UILabel labItemDesc;
    public UILabel labItemPrice;

    int m_iFocusIndex = 0;
    /// <summary>
    /// Two labels for the quick item counts, filled straight from Player rather than through slots.
    /// </summary>
    public UILabel[] labSpecialItemCount;

    int m_iSpendEnergy = 0;
    public UILabel labSpendEnergy;
    /// <summary>
    /// Key into RF2UI_Control.spendEnergy, chosen by SetSpendEnergy.
    /// </summary>
    int m_iEnergyCode = -1;

    public GameObject goFocusTail;

    public GameObject tweenNormalItem;
    public GameObject tweenSpecialItem;
    public GameObject tweenMapInfo;
    public GameObject tweenGirl;
    public GameObject tweenItemInfo;

    public GameObject goDeactiveNormal;
    public GameObject goActiveSpecial;
    public GameObject[] goNormalIndicate;
    public GameObject[] goSpecialIndicate;


    public GameObject goEmergencyInfo;

    public Transform TrBuyBtn;
    public GameObject goFishFocus;

    void OnEnable()
    {
        // Each enable asks facebook_json to sync energy.
        RF2UI_Control.instance().facebook_json.Energy_Sync();
    }

   

    public void ShowPrepareWindow()   
    {
        // Panels return to fixed starting positions, and the item info returns to 0.3 vertical
        // scale, every time the window is shown.
        tweenNormalItem.transform.localPosition = new Vector3(-600, 66, 0);
        tweenSpecialItem.transform.localPosition = new Vector3(400, 65, 0);
        
        tweenMapInfo.transform.localPosition = new Vector3(400, 229, 0);
        tweenGirl.transform.localPosition = new Vector3(480, -195, 0);
        tweenItemInfo.transform.localScale = new Vector3(1, 0.3f, 1);
        // The tail stays hidden until FinishOpen positions and shows it.
        goFocusTail.SetActive(false);

        // Sprite names are built from the map index: map 3 gives "stage_3" and "map_name3".
        sprMapBg.spriteName = "stage_" + RF2UI_Control.instance().selectMapControl.MapIndex;
        sprMapName.spriteName = "map_name" + RF2UI_Control.instance().selectMapControl.MapIndex;

        // An odd map index shows the sun icon and an even one shows the moon icon.
        if (RF2UI_Control.instance().selectMapControl.MapIndex % 2 == 1)
        {
            sprMapMode.spriteName = "sun_con";
        }
        else
        {
            sprMapMode.spriteName = "moon_con";
        }

        for (int i = 0; i < ItemSlot.Length; i++)
        {
            ItemSlot[i].SetItem(i);
        }
        SetItemFocus(0);
        labSpecialItemCount[0].text = Player.Instance().QuickItemCount417.ToString();
        labSpecialItemCount[1].text = Player.Instance().QuickItemCount418.ToString();

        SetSpendEnergy();

        // The int overload of Random.Range excludes 6, so the tip key is 100 to 105.
        int nTipIndex = Random.Range(0, 6);
        labPrepareTip.text = RF2UI_Control.instance().m_UI_SystemFont.GetReady_Prepare(100 + nTipIndex);
        goFishFocus.SetActive(false);
    }

    /// <summary>
    /// A tournament always uses code 3; otherwise an odd map uses 1 and an even map uses 2. The
    /// code is stored on selectMapControl and indexes spendEnergy, which therefore needs at least
    /// four entries. The label shows the cost with a minus sign, so a cost of 5 shows as "-5".
    /// </summary>
    public void SetSpendEnergy() 
    {
        m_iEnergyCode = 0;
        if (RF2UI_Control.instance().m_bIsTournament)
        {
            m_iEnergyCode = 3;
        }
        else if(RF2UI_Control.instance().selectMapControl.MapIndex % 2 == 1)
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
        // Special sprite j is white only when j equals the focus minus 3: focus 4 whitens sprite
        // 1. A regular focus makes the target negative, so both sprites are gray.
        for (int j = 0; j < sprItemSpecial.Length; j++)
        {
            if (j == m_iFocusIndex - 3)
            {
                sprItemSpecial[j].color = Color.white;
            }
            else
            {
                sprItemSpecial[j].color = Color.gray;
            }
        }

        // The regular branch hides the two special-mode objects, turns the normal indicators off
        // and turns the special indicators on; the special branch does the reverse.
        if (m_iFocusIndex < 3)
        {
            goDeactiveNormal.SetActive(false);
            goActiveSpecial.SetActive(false);
            labItemDesc.text = RF2UI_Control.instance().Get_Consumables_Info(408 + m_iFocusIndex);
            labItemName.text = RF2UI_Control.instance().m_UI_SystemFont.GetConsumName(408 + m_iFocusIndex);
            labItemPrice.text = RF2UI_Control.instance().GetPrepareItemBucks(m_iFocusIndex).ToString();
            for (int i = 0; i < goNormalIndicate.Length; i++)
            {
                goNormalIndicate[i].SetActive(false);
            }
            for (int i = 0; i < goSpecialIndicate.Length; i++)
            {
                goSpecialIndicate[i].SetActive(true);
            }
            goEmergencyInfo.SetActive(false);
        }
        else
        {
            goDeactiveNormal.SetActive(true);
            goActiveSpecial.SetActive(true);
            if (m_iFocusIndex == 3)
            {
                labItemName.text = RF2UI_Control.instance().m_UI_SystemFont.GetReady_Prepare(7);
                labItemDesc.text = RF2UI_Control.instance().m_UI_SystemFont.GetReady_Prepare(8);
                labItemPrice.text = Player.Instance().QuickItemPrice417.ToString();
            }
            else
            {
                labItemName.text = RF2UI_Control.instance().m_UI_SystemFont.GetReady_Prepare(9);
                labItemDesc.text = RF2UI_Control.instance().m_UI_SystemFont.GetReady_Prepare(10);
                labItemPrice.text = Player.Instance().QuickItemPrice418.ToString();
            }
            for (int i = 0; i < goNormalIndicate.Length; i++)
            {
                goNormalIndicate[i].SetActive(true);
            }
            for (int i = 0; i < goSpecialIndicate.Length; i++)
            {
                goSpecialIndicate[i].SetActive(false);
            }
            goEmergencyInfo.SetActive(true);
        }
        SetFocusTailPos();
    }

    /// <summary>
    /// Clicking the special item that is already focused does nothing.
    /// </summary>
    public void OnClickSpecialItem0()
    {
        if (m_iFocusIndex != 3)
        {
            SetItemFocus(3);
        }
    }
    public void OnClickSpecialItem1()
    {
        if (m_iFocusIndex != 4)
        {
            SetItemFocus(4);
        }
    }

    public void OnClickBuyItem()// 버튼 쪽에서 부르는 거임
    {
        RF2UI_Control.instance().Purchase_PrepareItem(m_iFocusIndex);
    }
    public void UpdateItemCount()
    {
        // Refreshes a fixed three slots, so ItemSlot needs at least three entries; the special
        // counts come from Player on the next lines.
        for (int i = 0; i < 3; i++)
        {
            ItemSlot[i].UpDateItemCount();
        }

        labSpecialItemCount[0].text = Player.Instance().QuickItemCount417.ToString();
        labSpecialItemCount[1].text = Player.Instance().QuickItemCount418.ToString();
        if (m_iFocusIndex < 3 )
        {
            ItemSlot[m_iFocusIndex].UseItemAfterBuy();
        }
    }

    /// <summary>
    /// Places the tail on the current focus and makes it visible.
    /// </summary>
    public void FinishOpen()
    {
        SetFocusTailPos();
        goFocusTail.SetActive(true);
    }


    /// <summary>
    /// Uses world positions and copies only x, keeping the tail's y and z. A regular focus aligns
    /// with its slot, and a special focus aligns with sprItemSpecial[focus - 3].
    /// </summary>
    void SetFocusTailPos() {

        Vector3 vtPos = goFocusTail.transform.position;
        Vector3 vtItem = Vector3.zero;

        if (m_iFocusIndex < 3)
        {
            vtItem = ItemSlot[m_iFocusIndex].transform.position;
        }
        else {
            vtItem = sprItemSpecial[ m_iFocusIndex - 3 ].transform.position;
        }

        vtPos.x = vtItem.x;
        
        goFocusTail.transform.position = vtPos;
    }

}
