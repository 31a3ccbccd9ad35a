/*
 * Drives one item slot in a preparation or buy window. Slots 0–2 are inventory items with ID 408
 * plus the index, and their in-use flags live on Player, where clicks toggle them and report each
 * change through ChangeUseItemState. Slots 3 and 4 only display the quick item counts held by
 * Player. SetItem initializes a slot, UpDateItemCount refreshes its count, and OnClickItem toggles
 * the slot and then moves focus through whichever owning window is assigned.
 */
using UnityEngine;

public class PrepareItem : MonoBehaviour
{

    /// <summary>
    /// When set, OnClickUse returns at once, so a click only moves focus.
    /// </summary>
    public bool bIsSpecialItem;
    public GameObject goFocus;
    public GameObject goUse;
    

    public UILabel labItemCount;

    

    bool m_bIsFocus = false;
    /// <summary>
    /// Mirrors the Player use flag for slots 0–2; it stays false for slots 3 and 4.
    /// </summary>
    public bool m_bIsUseItem = false;
    int m_iItemIndex;
    int m_iItemCount = 0;

    public PrepareWindow_New prepareWindow;
    public BuyItemWindow buyItemWindow;

    /// <summary>
    /// goFocus is set on every call, even when the state did not change.
    /// </summary>
    public void SetFocus(bool isFocus)
    {
        if (m_bIsFocus != isFocus)
        {
            m_bIsFocus = isFocus;
        }
        goFocus.gameObject.SetActive(m_bIsFocus);
    }

    public void OnClickUse()
    {
        if (bIsSpecialItem) return;

        Player player = Player.Instance();
        // Each regular slot toggles its own Player flag. Turning it on needs a count above zero,
        // while any click on an active item turns it off: count 0 and off stays off, and count 2
        // and on becomes off. Indices 3 and 4 match no case and only re-apply goUse.
        switch (m_iItemIndex)
        {
            case 0:
                //** 리얼 사운드 효과음 사용 
                if (player.UseReelItem == false && m_iItemCount > 0)
                {
                    player.UseReelItem = true;
                }
                else
                {
                    player.UseReelItem = false;
                }
                m_bIsUseItem = player.UseReelItem;
                // Reports the new state with the user ID and the slot index.
                player.ChangeUseItemState(GlobalData.Instance().UserIndexID, m_iItemIndex, player.UseReelItem);
                break;
            case 1:
                //** 페로몬 사용 
                if (player.UsePeromon == false && m_iItemCount > 0)
                {
                    player.UsePeromon = true;
                }
                else
                {
                    player.UsePeromon = false;
                }
                m_bIsUseItem = player.UsePeromon;
                player.ChangeUseItemState(GlobalData.Instance().UserIndexID, m_iItemIndex, player.UsePeromon);
                break;
            case 2:
                //** 럭키 채비 사용 
                if (player.UseLuckyItem == false && m_iItemCount > 0)
                {
                    player.UseLuckyItem = true;
                }
                else
                {
                    player.UseLuckyItem = false;
                }
                m_bIsUseItem = player.UseLuckyItem;
                player.ChangeUseItemState(GlobalData.Instance().UserIndexID, m_iItemIndex, player.UseLuckyItem);
                break;
        }
        SetItemUse();
    }
    public void SetItemUse()
    {
        if (goUse != null)
        {
            goUse.gameObject.SetActive(m_bIsUseItem);
        }
    }

    /// <summary>
    /// Count and use flag are reset first, so an index with no inventory entry ends with count 0.
    /// </summary>
    public void SetItem(int index)
    {
        Player player = Player.Instance();

        m_iItemCount = 0;
        m_iItemIndex = index;
        m_bIsUseItem = false;

        if (index < 3)
        {
            //** 보통 아이템 개수 
            ItemData item = player.Inventory.GetItemDataFromID(408 + m_iItemIndex);
            if (item != null)
            {
                m_iItemCount = item.Quantity;
            }
            // An item flagged as in use but with count 0 is switched off and the change is
            // reported, so the slot never shows an active item that has none left.
            if (index == 0)
            {
                if (player.UseReelItem == true)
                {
                    if (m_iItemCount == 0)
                    {
                        player.UseReelItem = false;
                        player.ChangeUseItemState(GlobalData.Instance().UserIndexID, m_iItemIndex, player.UseReelItem);
                    }
                }
                m_bIsUseItem = player.UseReelItem;
            }
            else if (index == 1)
            {
                if (player.UsePeromon == true)
                {
                    if (m_iItemCount == 0)
                    {
                        player.UsePeromon = false;
                        player.ChangeUseItemState(GlobalData.Instance().UserIndexID, m_iItemIndex, player.UsePeromon);
                    }
                }
                m_bIsUseItem = player.UsePeromon;
            }
            else if (index == 2)
            {
                if (player.UseLuckyItem == true)
                {

                    if (m_iItemCount == 0)
                    {
                        player.UseLuckyItem = false;
                        player.ChangeUseItemState(GlobalData.Instance().UserIndexID, m_iItemIndex, player.UseLuckyItem);
                    }
                }
                m_bIsUseItem = player.UseLuckyItem;
            }
        }
        else if (m_iItemIndex == 3)
        {
            // Quick item counts come from Player and are cast to int for the label.
            m_iItemCount = (int)player.QuickItemCount417;
        }
        else if (m_iItemIndex == 4)
        {
            m_iItemCount = (int)player.QuickItemCount418;
        }

        labItemCount.text = m_iItemCount.ToString();
        SetItemUse();
    }


    /// <summary>
    /// Toggle first, then move the focus of the window the slot is in.
    /// </summary>
    public void OnClickItem()
    {
        OnClickUse();
        if (m_bIsFocus == false)
        {
            // An unfocused slot asks its owning window to focus it; prepareWindow takes priority,
            // and buyItemWindow must be set when prepareWindow is not.
            if (prepareWindow != null) prepareWindow.SetItemFocus(m_iItemIndex);
            else buyItemWindow.SetItemFocus(m_iItemIndex);
        }
    }

    /// <summary>
    /// Unlike SetItem, this keeps the previous count when the inventory has no entry, and it leaves
    /// the use flags untouched.
    /// </summary>
    public void UpDateItemCount()
    {
        Player player = Player.Instance();
        if (m_iItemIndex < 3)
        {
            //** 보통 아이템 개수 
            ItemData item = player.Inventory.GetItemDataFromID(408 + m_iItemIndex);
            if (item != null)
            {
                m_iItemCount = item.Quantity;
            }
        }
        else if (m_iItemIndex == 3)
        {
            m_iItemCount = (int)player.QuickItemCount417;
        }
        else if (m_iItemIndex == 4)
        {
            m_iItemCount = (int)player.QuickItemCount418;
        }

        labItemCount.text = m_iItemCount.ToString();
    }

    /// <summary>
    /// Can switch an item on but never off; OnClickUse still refuses to switch it on when the count
    /// is zero.
    /// </summary>
    public void UseItemAfterBuy()
    {
        if (m_bIsUseItem == false)
        {
            OnClickUse();
        }
    }
}
