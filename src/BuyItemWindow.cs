/*
 * Runs a purchase window over a row of PrepareItem slots. Opening it localizes the static labels,
 * refreshes every slot by its array position, focuses slot 0 and shows a random tip. The focused
 * index sets the name, description and price labels and the x position of a tail marker. Slots 0–2
 * read item data by ID 408 plus the index; slots 3 and 4 read quick item prices from Player.
 * Buying sends the focused index to RF2UI_Control, and UpdateItemCount then refreshes counts and
 * can switch on a focused regular item.
 */
using UnityEngine;

public class BuyItemWindow : MonoBehaviour
{

    public PrepareItem[] ItemSlot;

    public GameObject goFocusTail;
    public UILabel labItemBuyTip;
    public UILabel labItemName;
    public UILabel labItemDesc;
    public UILabel labItemPrice;
    public GameObject goEmergencyInfo;

    public Transform TrBuyBtn;
    public Transform TrBuyPlusBtn;

    /// <summary>
    /// Index of the focused slot; SetItemFocus and SetFocusTailPos use it to index ItemSlot.
    /// </summary>
    int m_iFocusIndex = 0;

    public UILabel[] UI_FontText;
    /// <summary>
    /// UI_FontText needs at least four labels: the first three take prepare-table keys 3 to 5 and
    /// the fourth takes a store-table key.
    /// </summary>
    void ChangeLocalize()
    {
        UI_FontText[0].text = RF2UI_Control.instance().m_UI_SystemFont.GetReady_Prepare(3);
        UI_FontText[1].text = RF2UI_Control.instance().m_UI_SystemFont.GetReady_Prepare(4);
        UI_FontText[2].text = RF2UI_Control.instance().m_UI_SystemFont.GetReady_Prepare(5);
        UI_FontText[3].text = RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip(9);
    }
    public void ShowBuyItemWindow()
    {
        ChangeLocalize();

        int nMapIndex = RF2UI_Control.instance().selectMapControl.MapIndex;

        for (int i = 0; i < ItemSlot.Length; i++)
        {
            // The slot index equals the array position, so slot i shows the item for index i.
            ItemSlot[i].SetItem(i);
        }
        SetItemFocus(0);
       

        // Random.Range with int bounds excludes the upper bound, so the tip key runs from 100 to
        // 105.
        int nTipIndex = Random.Range(0, 6);
        labItemBuyTip.text = RF2UI_Control.instance().m_UI_SystemFont.GetReady_Prepare(100 + nTipIndex);

        SetFocusTailPos();

        goFocusTail.SetActive(true);
        gameObject.SetActive(true);
    }

    public void SetItemFocus(int index)
    {
        m_iFocusIndex = index;
        for (int i = 0; i < ItemSlot.Length; i++)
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
        

        // Slots 0–2 are regular items: for example, slot 1 shows ID 409 and the price from
        // GetPrepareItemBucks(1). Indices 3 and 4 show quick item texts and prices. A higher index
        // leaves these labels unchanged but still shows the emergency info.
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
            else if (m_iFocusIndex == 4)
            {
                labItemName.text = RF2UI_Control.instance().m_UI_SystemFont.GetReady_Prepare(9);
                labItemDesc.text = RF2UI_Control.instance().m_UI_SystemFont.GetReady_Prepare(10);
                labItemPrice.text = Player.Instance().QuickItemPrice418.ToString();
            }
            goEmergencyInfo.SetActive(true);
        }

        SetFocusTailPos();

    }

    /// <summary>
    /// Moves only the tail's x onto the focused slot and keeps its y and z; m_iFocusIndex must be
    /// below ItemSlot.Length.
    /// </summary>
    void SetFocusTailPos() {

        Vector3 vtPos = goFocusTail.transform.localPosition;
        Vector3 vtItem = Vector3.zero;


        vtItem = ItemSlot[m_iFocusIndex].transform.localPosition;

        vtPos.x = vtItem.x;
        
        goFocusTail.transform.localPosition = vtPos;
    }


    public void OnClickBuyItem()// 버튼 쪽에서 부르는 거임
    {
        RF2UI_Control.instance().Purchase_PrepareItem(m_iFocusIndex);
    }
    /// <summary>
    /// Refreshes the count on every slot, then calls UseItemAfterBuy on a focused regular slot.
    /// That call switches the item on only if it is off and its count is now above zero.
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

    public void OnClickClose()
    {
       
        gameObject.SetActive(false);    
        RF2UI_Control.instance().SetBuffIcon(-1,true);
    }

    /// <summary>
    /// Returns true when the window was open and the back key closed it; returns false when it was
    /// already hidden, so the caller can handle the key.
    /// </summary>
    public bool CheckBackKey()
    {
        if (gameObject.activeSelf)
        {
            OnClickClose();
            return true;
        }
        return false;
    }
}
