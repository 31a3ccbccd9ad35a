/*
 * Drives an inventory screen with four gear tabs (rods, lines, lures, reels), each a horizontally
 * scrolling grid of item previews whose scroll position selects the item shown. ChangeInvenTab
 * lays out the grids, picks a target index and starts WaitAndPrintKind, which springs the panel
 * there and calls ChangedScrollBarValue to turn the scroll offset back into a selection index for
 * the tab's Inven* component. Button handlers equip, repair, upgrade, buy or sell the selected
 * item, storing gear kind and ID in fields that EndUpgradeEff, EndRepairEff and the sell flow read
 * later. Selling runs OpenSellPopup, SendSellItem, OnSellComplete and then CompleteSell, with
 * bWaitNet and Sell_Panel deciding whether IsPossClose lets the screen close.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

using JsonFx.Json;

public class ShopInven : MonoBehaviour
{
    private static ShopInven sInstance = null;

    /// <summary>
    /// Lazily finds the scene's ShopInven on first access and caches it; returns null if none can
    /// be found.
    /// </summary>
    public static ShopInven Instance
    {
        get
        {
            if( sInstance == null )
            {
                sInstance = FindObjectOfType(typeof(ShopInven)) as ShopInven;
            }

            return sInstance;
        }
    }

    /// <summary>
    /// Needs at least six entries, because ChangeLang_Inven writes indexes 0 to 5.
    /// </summary>
    public UILabel[] labLocaliizeText;
    /// <summary>
    /// sideMenuIcon, goDisplay, Inven_Scroll_Grid and Panel_Scroll_View are indexed by tab number 0
    /// to 3, so each needs four entries in the same order.
    /// </summary>
    public UISprite[] sideMenuIcon;
    public GameObject[] goDisplay;
    public GameObject[] Inven_Scroll_Grid;
    public UIPanel[] Panel_Scroll_View;

    public GameObject VFX_rod_repair;
    public GameObject VFX_rod_upgrade;
    public GameObject VFX_line_repair;
    public GameObject VFX_line_upgrade;

    public GameObject goLockGrp = null;
    public GameObject goLockRank = null;
    public GameObject goLockGotcha = null;
    public GameObject goLockRankRodLine = null;
    public UILabel labUnlockLevel;
    public UILabel labUnlockLevel_RodLine;
    public UILabel labPossGetGotcha;
    public UILabel labGotchaPoint = null;

    public Camera Camera_Item;
    public Camera Camera_Front;

    /// <summary>
    /// Current tab, or -1 when no tab is open, so the next ChangeInvenTab call always goes through
    /// its early-return check.
    /// </summary>
    private int m_iTapIndex = 0;

    /// <summary>
    /// Repair and upgrade fields are filled by the click handlers and read afterwards by
    /// EndRepairEff and EndUpgradeEff; gear is 0 for rod and 1 for line.
    /// </summary>
    private int m_iRepairGear = 0;
    private int m_iRepairCost = 0;
    private int m_iRepairID = 0;
    private int m_iUpgradeGear = 0;
    private int m_iUpgradeCost = 0;
    private int m_iUpgradeID = 0;

    private int m_iEquippedIndex = 0;
    /// <summary>
    /// Item index that WaitAndPrintKind scrolls to; it may be -1 after the last item is sold and is
    /// clamped to 0 there.
    /// </summary>
    private int m_iTargetIndex = 0;

    /// <summary>
    /// Grid index of the item selected in the shop, set by SetRodItem, SetLineItem and SetLureItem
    /// and used as the target when the screen is freshly opened.
    /// </summary>
    private int m_iInitIndexRod = 0;
    private int m_iInitIndexLine = 0;
    private int m_iInitIndexLure = 0;
    private int m_iInitIndexReel = 0;

    InvenRod invenRod = null;
    InvenLine invenLine = null;
    InvenLure invenLure = null;
    InvenReel invenReel = null;

    public GameObject RedDotRod = null;
    public GameObject RedDotLine = null;

    public GameObject goArrowGrp;
    public Transform trRodEquipBtnGrp;
    public Transform trCloseBtnGrp;
    public Transform trRodUpgradeBtnGrp;
    public Transform trRodAmountGrp;

    private int nextTapIndex = 0;

    void Awake()
    {
        // Sets the labels, marks that no tab is open and sets the red dots, so the first
        // ChangeInvenTab call is never skipped.
        ChangeLang_Inven();

        m_iTapIndex = -1;

        SetRedDot();

    }

    public void ChangeLang_Inven()
    {
        labLocaliizeText[0].text = RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip(0);    //낚싯대
        labLocaliizeText[1].text = RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip(1);    //낚싯줄
        labLocaliizeText[2].text = RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip(2);    //미끼
        labLocaliizeText[3].text = RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip(3);    //릴
        labLocaliizeText[4].text = RF2UI_Control.instance().m_UI_SystemFont.GetStringByKey("IconName_9");    //수집 도감
        labLocaliizeText[5].text = RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip(13); //강화포인트
    }

    public void ChangeInvenTab(int kind, bool isNewOpen)
    {
        // Re-selecting the open tab does nothing, not even re-scrolling.
        if (m_iTapIndex == kind) return;
        
        bool isDefaultEquip = true;

        // On a fresh open, the rod, line and lure grids are re-laid out and the target becomes the
        // shop-selected item rather than the equipped one.
        if (isNewOpen)
        {
           SetRodItem();
           SetLineItem();
           SetLureItem();

           isDefaultEquip = false;
           isNewOpen = false;
        }

        // Clears the network-wait flag so IsPossClose is not left blocked by a sell request
        // started before the tab switch.
        bWaitNet = false;

        // Dims the active tab's icon to alpha 0.5, shows only its display, and hides every grid;
        // only the chosen grid is shown again below.
        for (int i = 0; i < 4; ++i)
        {
            if (i == kind)
            {
                sideMenuIcon[i].alpha = 0.5f;
                goDisplay[i].SetActive(true);
            }
            else
            {
                sideMenuIcon[i].alpha = 1.0f;
                goDisplay[i].SetActive(false);
            }

            Inven_Scroll_Grid[i].SetActive(false);
        }

        m_iTapIndex = kind;

        if(m_iTapIndex == 0)
        {
            if(invenRod == null) invenRod = goDisplay[0].transform.GetComponent<InvenRod>();
            // While tutorial 4 is running, the rod tab targets the index of rod ID 102 and the
            // equipped index is left unchanged.
            if (TutorialMgr.Instance().IsPlayingTutorial(4))
            {
                m_iTargetIndex = Player.Instance().Inventory.GetRodIndexFromID(102);

            }
            else
            {
                m_iEquippedIndex = Player.Instance().Inventory.m_iEquipRodIndex;

                if (isDefaultEquip)
                {
                    m_iTargetIndex = m_iEquippedIndex;
                }
                else
                {
                    m_iTargetIndex = m_iInitIndexRod;
                }
            }

            // Selects index 0 first; WaitAndPrintKind later selects again from the scroll
            // position.
            invenRod.ChangeRodSelectItem(0, true);

            Inven_Scroll_Grid[0].SetActive(true);
        }
        else if (m_iTapIndex == 1)
        {
            if (invenLine == null) invenLine = goDisplay[1].transform.GetComponent<InvenLine>();

            m_iEquippedIndex = Player.Instance().Inventory.m_iEquipLineIndex;

            if (isDefaultEquip)
            {
                m_iTargetIndex = m_iEquippedIndex;
            }
            else
            {
                m_iTargetIndex = m_iInitIndexLine;
            }

            invenLine.ChangeLineSelectItem(0, true);

            Inven_Scroll_Grid[1].SetActive(true);
        }
        else if (m_iTapIndex == 2)
        {
            if (invenLure == null) invenLure = goDisplay[2].transform.GetComponent<InvenLure>();
            
            m_iEquippedIndex = Player.Instance().Inventory.m_iEquipLureIndex;

            if (isDefaultEquip)
            {
                m_iTargetIndex = m_iEquippedIndex;
            }
            else
            {
                m_iTargetIndex = m_iInitIndexLure;
            }

            invenLure.ChangeLureSelectItem(0, true);

            Inven_Scroll_Grid[2].SetActive(true);
        }
        else if (m_iTapIndex == 3)
        {
            // The reel component is fetched and its grid re-laid out only the first time this tab
            // opens; the reel target is always the equipped reel.
            if (invenReel == null)
            {
                invenReel = goDisplay[3].transform.GetComponent<InvenReel>();
                SetReelItem();
            }
            invenReel.ChangeReelSelectItem(0, true);

            Inven_Scroll_Grid[3].SetActive(true);

            m_iEquippedIndex = invenReel.getEquippedIndex();
            m_iTargetIndex = m_iEquippedIndex;
        }

        // The arrow group is hidden only on the reel tab.
        goArrowGrp.SetActive(m_iTapIndex == 3 ? false : true);

        // Selection and scroll target are applied in a coroutine, because it has to wait for the
        // panel's SpringPanel to exist.
        StartCoroutine(WaitAndPrintKind(0.2f, kind, false));
    }

    /// <summary>
    /// Re-applies the current selection with true as the second argument, as ChangeInvenTab does,
    /// then updates the red dots; a tab whose component was never fetched is skipped.
    /// </summary>
    public void ReflashItemInfo()
    {
        if (m_iTapIndex == 0)
        {
            if(invenRod != null) invenRod.ChangeRodSelectItem(invenRod.getSelectIndex(), true);
        }
        else if (m_iTapIndex == 1)
        {
            if(invenLine != null) invenLine.ChangeLineSelectItem(invenLine.getSelectIndex(), true);
        }
        else if (m_iTapIndex == 2)
        {
            if(invenLure != null) invenLure.ChangeLureSelectItem(invenLure.getSelectIndex(), true);
        }
        else if (m_iTapIndex == 3)
        {
            if(invenReel != null) invenReel.ChangeReelSelectItem(invenReel.getSelectIndex(), true);
        }

        SetRedDot();
    }

    /// <summary>
    /// Converts the panel's horizontal offset to an item index; rods and lines are spaced 372
    /// apart, lures and reels 420 apart.
    /// </summary>
    public void ChangedScrollBarValue()
    {
        int index = 0;
        Vector3 vecScrollPos = Panel_Scroll_View[m_iTapIndex].transform.localPosition;

        switch(m_iTapIndex)
        {
            case 0:
                // The offset is negative when scrolled right, so the half-spacing shift plus
                // truncation toward zero rounds to the nearest item: x = -1116 gives -1302 / 372 =
                // -3.5, truncated to -3, then made positive, giving 3; x = 0 gives -0.5, giving 0.
                index = (int)((vecScrollPos.x - 372.0f * 0.5f) / 372.0f);
                if (index < 0) index *= -1;
                
                if(invenRod != null) invenRod.ChangeRodSelectItem(index, false);
                break;
            case 1:
                index = (int)((vecScrollPos.x - 372.0f * 0.5f) / 372.0f);
                if (index < 0) index *= -1;
                
                if(invenLine != null) invenLine.ChangeLineSelectItem(index, false);
                break;
            case 2:
                // Example with the 420 spacing: x = -840 gives (-840 - 210) / 420 = -2.5, which
                // becomes index 2.
                index = (int)((vecScrollPos.x - 420.0f * 0.5f) / 420.0f);
                if (index < 0) index *= -1;

                invenLure.ChangeLureSelectItem(index, false);
                break;
            case 3:
                index = (int)((vecScrollPos.x - 420.0f * 0.5f) / 420.0f);
                if (index < 0) index *= -1;

                invenReel.ChangeReelSelectItem(index, false);
                break;

        }
    }

    /// <summary>
    /// Re-lays out the rod grid in inventory order: each child named like prefix_NN_ID is renamed
    /// with its current inventory index and moved to x = 372 * index.
    /// </summary>
    void SetRodItem()
    {
        Inventory inven = Player.Instance().Inventory;
        int iCount = Inven_Scroll_Grid[0].transform.childCount;
        
        for(int i=0;i<iCount;++i)
        {
            Transform tr = Inven_Scroll_Grid[0].transform.GetChild(i);
            string[] strArr = tr.name.Split('_');
            // The third '_'-separated part of the name is the rod ID, as written by AddRodItem; a
            // name without it makes Split or int.Parse throw.
            int rodID = int.Parse(strArr[2]);
            int index = inven.GetRodIndexFromID(rodID);

            // The index is zero-padded to two digits, so index 3 for rod 102 yields "item_03_102",
            // placed at x = 1116.
            if (index < 10)
                tr.name = strArr[0] + "_0" + index + "_" + strArr[2];
            else
                tr.name = strArr[0] + "_" + index + "_" + strArr[2];

            Vector3 vec = Vector3.zero;
            vec.x = 372 * index;
            tr.localPosition = vec;

            // Remembers the grid index of the rod selected in the shop, used as the target on a
            // fresh open.
            if(rodID == ShopInvenMgr.Instance.selectShopRodID)
            {
                m_iInitIndexRod = index;
            }
        }


    }

    /// <summary>
    /// Adds a rod preview to the rod grid, named item_NN_ID so SetRodItem can parse it back; the
    /// model is placed under the item's first child.
    /// </summary>
    public void AddRodItem(RodData rodData, int index)
    {
        GameObject obj = AssetBundleMgr.LoadABPrefab("Assets/AB_Prefab/prefabs/ShopItem/", "ShopItemRod");
        obj.transform.parent = Inven_Scroll_Grid[0].transform;
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localScale = Vector3.one;
        obj.name = "item_";

        if (index < 10)
            obj.name += "0" + index;
        else
            obj.name += index;

        obj.name = obj.name + "_" + rodData.id;

        Transform tr = obj.transform.GetChild(0);

        GameObject rodObj = AssetBundleMgr.LoadABPrefab("Assets/AB_Prefab/Rod_prefab/", rodData.abPrefabPath);
        
        // TempAniFramePause is attached to the rod model, and the model is scaled to 0.8.
        rodObj.AddComponent<TempAniFramePause>();

        rodObj.transform.parent = tr;
        rodObj.transform.localPosition = Vector3.zero;
        rodObj.transform.localScale = Vector3.one * 0.8f;
        rodObj.transform.localRotation = Quaternion.identity;
        // Moves the model onto the item's layer so the same camera as the rest of the item renders
        // it.
        NGUITools.SetLayer(rodObj, obj.layer);



    }

    /// <summary>
    /// Same layout as SetRodItem for the line grid, also at 372 spacing.
    /// </summary>
    void SetLineItem()
    {
        Inventory inven = Player.Instance().Inventory;
        int iCount = Inven_Scroll_Grid[1].transform.childCount;
        
        for(int i=0;i<iCount;++i)
        {
            Transform tr = Inven_Scroll_Grid[1].transform.GetChild(i);
            string[] strArr = tr.name.Split('_');
            int lineID = int.Parse(strArr[2]);
            int index = inven.GetLineIndexFromID(lineID);

            if (index < 10)
                tr.name = strArr[0] + "_0" + index + "_" + strArr[2];
            else
                tr.name = strArr[0] + "_" + index + "_" + strArr[2];

            Vector3 vec = Vector3.zero;
            vec.x = 372 * index;
            tr.localPosition = vec;

            if(lineID == ShopInvenMgr.Instance.selectShopLineID)
            {
                m_iInitIndexLine = index;
            }
        }


    }

    /// <summary>
    /// Adds a line preview named item_NN_ID; the model's Animation component is removed after it is
    /// attached.
    /// </summary>
    public void AddLineItem(LineData lineData, int index)
    {
        GameObject obj = AssetBundleMgr.LoadABPrefab("Assets/AB_Prefab/prefabs/ShopItem/", "ShopItemLine");
        obj.transform.parent = Inven_Scroll_Grid[1].transform;
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localScale = Vector3.one;
        obj.name = "item_";

        if (index < 10)
            obj.name += "0" + index;
        else
            obj.name += index;

        obj.name = obj.name + "_" + lineData.id;

        Transform tr = obj.transform.GetChild(0);

        GameObject rodObj = AssetBundleMgr.LoadABPrefab("Assets/AB_Prefab/Fishline_prefab/", lineData.abPrefabPath);
        rodObj.transform.parent = tr;
        rodObj.transform.localPosition = Vector3.zero;
        rodObj.transform.localScale = Vector3.one;
        rodObj.transform.localRotation = Quaternion.identity;
        NGUITools.SetLayer(rodObj, obj.layer);
        Destroy(rodObj.GetComponent<Animation>());
    }

    /// <summary>
    /// Same layout as SetRodItem for the lure grid, but with 420 spacing to match
    /// ChangedScrollBarValue.
    /// </summary>
    void SetLureItem()
    {
        Inventory inven = Player.Instance().Inventory;
        int iCount = Inven_Scroll_Grid[2].transform.childCount;
        
        for(int i=0;i<iCount;++i)
        {
            Transform tr = Inven_Scroll_Grid[2].transform.GetChild(i);
            string[] strArr = tr.name.Split('_');
            int lureID = int.Parse(strArr[2]);
            int index = inven.GetLureIndexFromID(lureID);

            if (index < 10)
                tr.name = strArr[0] + "_0" + index + "_" + strArr[2];
            else
                tr.name = strArr[0] + "_" + index + "_" + strArr[2];

            Vector3 vec = Vector3.zero;
            vec.x = 420 * index;
            tr.localPosition = vec;

            if(lureID == ShopInvenMgr.Instance.selectShopLureID)
            {
                m_iInitIndexLure = index;
            }
        }


    }

    /// <summary>
    /// Adds a lure preview named item_NN_ID, removes the item's second child, and nudges the model
    /// anchor for some lure IDs before attaching the model.
    /// </summary>
    public void AddLureItem(LureData lureData, int index)
    {
        int lureID = 0;

        GameObject obj = AssetBundleMgr.LoadABPrefab("Assets/AB_Prefab/prefabs/ShopItem/", "ShopItemLure");
        obj.transform.parent = Inven_Scroll_Grid[2].transform;
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localScale = Vector3.one;
        obj.name = "item_";

        if (index < 10)
            obj.name += "0" + index;
        else
            obj.name += index;

        obj.name = obj.name + "_" + lureData.id;

        Destroy(obj.transform.GetChild(1).gameObject);

        Transform tr = obj.transform.GetChild(0);

        Vector3 trPos = tr.localPosition;

        lureID = (int)lureData.id;

        // Fixed extra offsets of the anchor for the lure IDs listed; other IDs keep the prefab's
        // position.
        if (lureID == 301 || lureID == 307 || lureID == 312 || lureID == 320 || lureID == 326)
        {
            trPos.x += 60f;
            tr.localPosition = trPos;
        }
        else if (lureID == 347 || lureID == 348 || lureID == 333 || lureID == 336)
        {
            trPos.x += 40f;
            tr.localPosition = trPos;
        }
        else if (lureID == 335)
        {
            trPos.x += 150f;
            trPos.y += 100f;
            tr.localPosition = trPos;
        }

        GameObject rodObj = AssetBundleMgr.LoadABPrefab("Assets/AB_Prefab/Lure_prefab/", lureData.abPrefabPath);
        rodObj.transform.parent = tr;
        rodObj.transform.localPosition = Vector3.zero;
        rodObj.transform.localScale = Vector3.one;
        rodObj.transform.localRotation = Quaternion.identity;
        NGUITools.SetLayer(rodObj, obj.layer);
        // Gravity is switched off first because Destroy only takes effect at the end of the frame,
        // so the body could still fall until then.
        rodObj.GetComponent<UnityEngine.Rigidbody>().useGravity = false;
        Destroy(rodObj.GetComponent<UnityEngine.Rigidbody>());
        Destroy(rodObj.GetComponent<UnityEngine.CapsuleCollider>());

        // Lures with ID above 336 have _isBattle cleared on their VFX_LureParticle; such a lure's
        // model needs that component, or this line throws.
        if(lureID > 336)
        {
            rodObj.GetComponent<VFX_LureParticle>()._isBattle = false;
        }
    }

    /// <summary>
    /// Reels are not renamed or moved by index here; the UIGrid places them instead.
    /// </summary>
    void SetReelItem()
    {
        Inven_Scroll_Grid[3].GetComponent<UIGrid>().Reposition();
    }

    /// <summary>
    /// Adds a reel preview named item_NN with no ID part, cloned from reel_pref_org at the same
    /// index.
    /// </summary>
    public void AddReelItem(int index)
    {
        GameObject obj = AssetBundleMgr.LoadABPrefab("Assets/AB_Prefab/prefabs/ShopItem/", "ShopItemReel");
        obj.transform.parent = Inven_Scroll_Grid[3].transform;
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localScale = Vector3.one;
        obj.name = "item_";

        if (index < 10)
            obj.name += "0" + index;
        else
            obj.name += index;

        Transform tr = obj.transform.GetChild(0);
        GameObject rodObj = (GameObject)Instantiate(RF2UI_Control.instance().reel_pref_org[index]);
        rodObj.transform.parent = tr;
        rodObj.transform.localPosition = Vector3.zero;
        rodObj.transform.localScale = Vector3.one;
        rodObj.transform.localRotation = Quaternion.identity;
        NGUITools.SetLayer(rodObj, obj.layer);
    }

    /// <summary>
    /// Resets the tab to -1 so the next open is never skipped, stops every scroll panel's spring
    /// motion, hides the grids and the screen itself, and shows the top-menu shadow.
    /// </summary>
    public void CloseShopInven()
    {
        m_iTapIndex = -1;

        for(int i=0;i<Panel_Scroll_View.Length;++i)
        {
            // Loops until the SpringPanel is gone or disabled, pressing the scroll view and
            // disabling the spring each pass.
            while(Panel_Scroll_View[i].gameObject.GetComponent<SpringPanel>() != null &&
                  Panel_Scroll_View[i].gameObject.GetComponent<SpringPanel>().enabled == true)
            {
                Panel_Scroll_View[i].GetComponent<UIScrollView>().Press(true);
                Panel_Scroll_View[i].gameObject.GetComponent<SpringPanel>().enabled = false;
            }
        }

        for (int i = 0; i < Inven_Scroll_Grid.Length; ++i)
        {
            Inven_Scroll_Grid[i].gameObject.SetActive(false);
        }

        // Only the rod panel's scroll position is reset here.
        Panel_Scroll_View[0].GetComponent<UIScrollView>().ResetPosition();

        gameObject.SetActive(false);

        RF2UI_Control.instance().Root_Top_Menu_Shadow.SetActive(true);

    }

    public void OnClickClose()
    {
        ShopInvenMgr.Instance.CloseAll();
    }

    /// <summary>
    /// Maps the side-tab button's object name to a tab number; other names do nothing. isNewOpen is
    /// false, so the tab targets the equipped item.
    /// </summary>
    public void OnClickSideTab(GameObject go)
    {
        switch (go.name)
        {
            case "185_0_Rod_deActive":
                ChangeInvenTab(0, false);
                break;
            case "185_1_Line_deActive":
                ChangeInvenTab(1, false);
                break;
            case "185_2_Lure_deActive":
                ChangeInvenTab(2, false);
                break;
            case "185_3_Reel_deActive":
                ChangeInvenTab(3, false);
                break;
        }
    }


    /// <summary>
    /// waitTime is not used; the wait is for a SpringPanel component on the tab's panel, checked
    /// once per frame.
    /// </summary>
    IEnumerator WaitAndPrintKind(float waitTime, int kind, bool forceChangeInfo)
    {
        while (Panel_Scroll_View[kind].gameObject.GetComponent<SpringPanel>() == null)
        {
            yield return new WaitForEndOfFrame();
        }

        Vector3 targetPos = Panel_Scroll_View[kind].transform.localPosition;

        // A target of -1, left after selling the only item, becomes 0.
        if (m_iTargetIndex < 0) m_iTargetIndex = 0;


        // Target x is the negative of index times spacing, matching the positions used by the
        // Set*Item layout methods.
        if (m_iTapIndex == 0 || m_iTapIndex == 1)
        {
            targetPos.x = -372.0f * m_iTargetIndex;
        }
        else
        {
            targetPos.x = -420.0f * m_iTargetIndex;
        }

        Panel_Scroll_View[kind].gameObject.GetComponent<SpringPanel>().target = targetPos;
        Panel_Scroll_View[kind].gameObject.GetComponent<SpringPanel>().enabled = true;

        // Selection is read from the panel's position at this moment, not from the spring target
        // just set.
        ChangedScrollBarValue();

        // CompleteSell passes true so the item info and red dots are refreshed after an item is
        // removed.
        if(forceChangeInfo)
        {
            ReflashItemInfo();
        }

        /// 튜토리얼
        if (TutorialMgr.Instance().IsPlayingTutorial(4))
        {
            yield return new WaitForSeconds(0.3f);
            TutorialMgr.Instance().NextStep();
        }
    }

    /// <summary>
    /// Price is the base price, truncated to an int, times the count GetNextCount gives for the
    /// current level: base 500 with count 3 gives 1500.
    /// </summary>
    public int GetUpgradePriceRod(RodData rodData)
    {
        int count = rodData.GetNextCount(rodData.UpgradeLevel);
        int price = (int)rodData.upgradeBasePrice * count;

        return price;
    }

    public int GetUpgradePriceLine(LineData lineData)
    {
        int count = lineData.GetNextCount(lineData.UpgradeLevel);
        int price = (int)lineData.upgradeBasePrice * count;

        return price;
    }
    
    /// <summary>
    /// The missing durability is rounded up before it is divided, and the whole result is rounded
    /// up again: max price 100, durability 30.2 of 50 gives ceil(19.8) = 20, 20 / 50 = 0.4, price
    /// 40.
    /// </summary>
    public int GetRepairPrice(float repairMaxPrice, float currentD, float maxD)
    {
        int price = 0;
        // The division is a float division because maxD is a float.
        price = Mathf.CeilToInt(repairMaxPrice * (Mathf.CeilToInt(maxD - currentD) / maxD));

        return price;
    }

    /// <summary>
    /// Equips locally first; the server notice is wrapped in a catch-all so any exception there,
    /// such as missing rod data, still lets the display refresh.
    /// </summary>
    public void OnclickEquipRod()
    {
        Player player = Player.Instance();

        int rodID = (int)invenRod.getSelectRod().id;

        player.Inventory.EquipRodByID(rodID);

        try
        {
            long longID = (long)player.Inventory.GetRodDataFromID(rodID).longIndex;
            // The first argument to Equip_change is the gear kind, matching the tab numbers 0 to 3
            // used by the four equip handlers.
            RF2UI_Control.instance().facebook_json.Equip_change(0, longID);
        }
        catch
        {

        }

        invenRod.EquipRod();
        invenRod.ChangeRodSelectItem(invenRod.getSelectIndex(), true);
    }

    public void OnclickEquipLine()
    {
        Player player = Player.Instance();

        int lineID = (int)invenLine.getSelectLine().id;

        player.Inventory.EquipLineByID(lineID);

        try
        {
            long longID = (long)player.Inventory.GetLineDataFromID(lineID).longIndex;
            RF2UI_Control.instance().facebook_json.Equip_change(1, longID);
        }
        catch
        {

        }

        invenLine.EquipLine();
        invenLine.ChangeLineSelectItem(invenLine.getSelectIndex(), true);
    }

    public void OnclickEquipLure()
    {
        Player player = Player.Instance();

        int lureID = (int)invenLure.getSelectLure().id;

        player.Inventory.EquipLureByID(lureID);

        try
        {
            RF2UI_Control.instance().facebook_json.Equip_change(2, player.Inventory.GetLureDataFromID(lureID).longIndex);
        }
        catch
        {

        }

        invenLure.EquipLure();
        invenLure.ChangeLureSelectItem(invenLure.getSelectIndex(), true);
    }

    /// <summary>
    /// The reel choice is stored as reelSkinType and saved with the options; the reel ID is the
    /// grid index plus 800, so index 2 means ID 802.
    /// </summary>
    public void OnclickEquipReel()
    {
        Player player = Player.Instance();

        int reelIndex = invenReel.getSelectIndex();
        SettingData.Instance().reelSkinType = reelIndex;
        FileIO.Instance().OptionSave();

        try
        {
            int reelID = reelIndex + 800;
            long longID = (long)player.Inventory.GetReelDataFromID(reelID).longIndex;
            RF2UI_Control.instance().facebook_json.Equip_change(3, longID);
        }
        catch
        {

        }

        invenReel.EquipReel();
        invenReel.ChangeReelSelectItem(invenReel.getSelectIndex(), true);
    }

    /// <summary>
    /// A positive cost plays the repair effect when Change_Coins_Check allows it, otherwise shows
    /// popup 27; a cost of 0 shows popup 29; a negative cost does nothing.
    /// </summary>
    public void OnclickRepairRod()
    {
        Player player = Player.Instance();

        RodData rodData = invenRod.getSelectRod();

        m_iRepairCost = invenRod.getRepairCost();
        m_iRepairGear = 0;
        // Gear kind 0 and the rod ID are kept for EndRepairEff.
        m_iRepairID = (int)rodData.id;

        if (m_iRepairCost > 0)
        {
            if(player.Change_Coins_Check(-m_iRepairCost))
            {
                VFX_rod_repair.SetActive(true);
            }
            else
            {
                RF2UI_Control.instance().popup_control.ShowGeneralPopup(27, RF2UI_Popup_Control.PopupType.PB_YESNO);
            }
        }
        else if(m_iRepairCost == 0)
        {
            RF2UI_Control.instance().popup_control.ShowGeneralPopup(29, RF2UI_Popup_Control.PopupType.PB_OK);
        }
    }

    public void OnclickRepairLine()
    {
        Player player = Player.Instance();

        LineData lineData = invenLine.getSelectLine();

        m_iRepairCost = invenLine.getRepairCost();
        m_iRepairGear = 1;
        m_iRepairID = (int)lineData.id;

        if (m_iRepairCost > 0)
        {
            if (player.Change_Coins_Check(-m_iRepairCost))
            {
                VFX_line_repair.SetActive(true);
            }
            else
            {
                RF2UI_Control.instance().popup_control.ShowGeneralPopup(27, RF2UI_Popup_Control.PopupType.PB_YESNO);
            }
        }
        else if (m_iRepairCost == 0)
        {
            RF2UI_Control.instance().popup_control.ShowGeneralPopup(29, RF2UI_Popup_Control.PopupType.PB_OK);
        }
    }

    /// <summary>
    /// During tutorial 4 the cost is forced to 0 and the upgrade still runs, because the check
    /// below also accepts the tutorial.
    /// </summary>
    public void OnClickUpgradeRod()
    {
        Player player = Player.Instance();

        RodData rodData = invenRod.getSelectRod();

        m_iUpgradeCost = invenRod.getUpgradeCost();

        /// 튜토리얼
        if (TutorialMgr.Instance().IsPlayingTutorial(4))
        {
            m_iUpgradeCost = 0;
        }

        m_iUpgradeGear = 0;
        m_iUpgradeID = (int)rodData.id;

        if (m_iUpgradeCost > 0 || TutorialMgr.Instance().IsPlayingTutorial(4))
        {
            if(player.Change_Coins_Check(-m_iUpgradeCost))
            {
                VFX_rod_upgrade.SetActive(true);
                invenRod.StartUpgradeAni();
            }
            else
            {
                RF2UI_Control.instance().popup_control.ShowGeneralPopup(27, RF2UI_Popup_Control.PopupType.PB_YESNO);
            }
        }
    }

    /// <summary>
    /// Unlike the rod, the line has no tutorial exception, so a line upgrade cost of 0 does
    /// nothing.
    /// </summary>
    public void OnClickUpgradeLine()
    {
        Player player = Player.Instance();

        LineData lineData = invenLine.getSelectLine();

        m_iUpgradeCost = invenLine.getUpgradeCost();
        m_iUpgradeGear = 1;
        m_iUpgradeID = (int)lineData.id;

        if(m_iUpgradeCost > 0)
        {
            if (player.Change_Coins_Check(-m_iUpgradeCost))
            {
                VFX_line_upgrade.SetActive(true);
                invenLine.StartUpgradeAni();
            }
            else
            {
                RF2UI_Control.instance().popup_control.ShowGeneralPopup(27, RF2UI_Popup_Control.PopupType.PB_YESNO);
            }
        }
    }

    /// <summary>
    /// Inside tutorial 4 it sends the upgrade with 2 as the last argument and shows no completion
    /// popup; otherwise it shows completion popup 1 and sends 0. Any exception is swallowed.
    /// </summary>
    public void EndUpgradeEff()
    {
        try
        {
            if (TutorialMgr.Instance().IsPlayingTutorial(4))
            {
                RF2UI_Control.instance().facebook_json.Equip_Upgrade(m_iUpgradeGear, m_iUpgradeID, 2);
            }
            else
            {
                RF2UI_Control.instance().popup_control.SetPopupComplete(1);
                RF2UI_Control.instance().facebook_json.Equip_Upgrade(m_iUpgradeGear, m_iUpgradeID, 0);
            }
        }
        catch
        {

        }
    }

    /// <summary>
    /// Shows completion popup 3 and reports the repair using the gear and ID saved by
    /// OnclickRepairRod or OnclickRepairLine.
    /// </summary>
    public void EndRepairEff()
    {
        try
        {
            RF2UI_Control.instance().popup_control.SetPopupComplete(3);
            RF2UI_Control.instance().facebook_json.Equip_Repair(m_iRepairGear, m_iRepairID, 0);
        }
        catch
        { }
    }

    public void OnclickBuyLure()
    {
        RF2UI_Control.instance().BuyLure(invenLure.getSelectLure(), invenLure.getSelectIndex());
    }

    public void OnClickBuyReel()
    {
        RF2UI_Control.instance().BuyReel(invenReel.getSelectReel(), invenReel.getSelectIndex());
    }

    /// <summary>
    /// Both item and front cameras are turned off while away, and BackFromRecharge turns both back
    /// on.
    /// </summary>
    public void GoRecharge()
    {
        Camera_Front.gameObject.SetActive(false);
        Camera_Item.gameObject.SetActive(false);
    }

    public void BackFromRecharge()
    {
        Camera_Front.gameObject.SetActive(true);
        Camera_Item.gameObject.SetActive(true);
    }



    /// <summary>
    /// True from SendSellItem until OnSellComplete runs or a tab change clears it.
    /// </summary>
    bool bWaitNet = false;
    /// <summary>
    /// Closing is refused while a sell request is pending; if the sell popup is open it is removed
    /// and closing is refused once, so the next request succeeds.
    /// </summary>
    public bool IsPossClose()
    {
        if (bWaitNet)
        {
            return false;
        }

        if (Sell_Panel != null)
        {
            DestorySellPopup();
            return false;
        }

        return true;
    }

    private int getSellPrice(int type, int basePrice, int upgradeLv)
    {
        // What the server pays: half the coin price times (level + 1); for lures, per 50.
        int sellRate = 50;
        // Integer math drops fractions before multiplying: base 1000 at level 2 gives 50000 / 100
        // = 500, times 3, 1500; base 99 at level 0 gives 4950 / 100 = 49.
        int calcPrice = basePrice * sellRate / 100 * (upgradeLv + 1);

        return calcPrice;
    }

    /// <summary>
    /// The sell fields are set before OpenSellPopup, because the popup is filled from SellItemType
    /// and SellItemID, not from the method's arguments.
    /// </summary>
    public void OnClickSellRod()
    {
        RodData rodData = invenRod.getSelectRod();
        SellItemType = 0;
        SellItemID = (int)rodData.id;
        SellItemCount = 1;

        OpenSellPopup(0, SellItemID, getSellPrice(SellItemType, (int)rodData.coins, rodData.UpgradeLevel), 1);
    }

    public void OnClickSellLine()
    {
        LineData lineData = invenLine.getSelectLine();
        SellItemType = 1;
        SellItemID = (int)lineData.id;
        SellItemCount = 1;

        OpenSellPopup(1, SellItemID, getSellPrice(SellItemType, (int)lineData.coins, lineData.UpgradeLevel), 1);
    }

    public void OnClickSellLure()
    {
        LureData lureData = invenLure.getSelectLure();

        // A lure can only be sold with at least 50 left; the popup starts at 50 and allows up to
        // the full remaining count, priced at level 0.
        if(Player.Instance().Inventory.GetRemainLureCount((int)lureData.id) >= 50)
        {            
            SellItemType = 2;
            SellItemID = (int)lureData.id;
            SellItemCount = 50;

            int maxCount = Player.Instance().Inventory.GetRemainLureCount(SellItemID);

            OpenSellPopup(2, SellItemID, getSellPrice(SellItemType, (int)lureData.coins, 0), maxCount);
        }
        else
        {
            RF2UI_Control.instance().popup_control.ShowGeneralPopup(10128, RF2UI_Popup_Control.PopupType.PB_OK);
        }
    }

    /// <summary>
    /// Finishes a sale: for a rod or line it shifts the grid, removes the item and scrolls to a
    /// valid index; for a lure it only refreshes the info.
    /// </summary>
    public void CompleteSell()
    {
        DestorySellPopup();

        if (SellItemType == 0)
        {
            Player player = Player.Instance();

            int rodCount = player.Inventory.GetRodListCount();

            int currentIndex = invenRod.getSelectIndex();
            int enableIndex = currentIndex;

            // Every child from the sold one onward moves left by one spacing, including the one
            // about to be deleted; this relies on child order matching inventory order.
            for (int i = currentIndex; i < rodCount; ++i)
            {
                Transform tr = Inven_Scroll_Grid[0].transform.GetChild(i);
                Vector3 vec = tr.localPosition;
                vec.x -= 372.0f;
                tr.localPosition = vec;
            }

            GameObject deleteObj = Inven_Scroll_Grid[0].transform.GetChild(currentIndex).gameObject;
            // DestroyImmediate is used so child indexes and counts reflect the removal right away
            // rather than at the end of the frame.
            NGUITools.DestroyImmediate(deleteObj);

            player.RemoveRodFromIndex(currentIndex);

            rodCount = player.Inventory.GetRodListCount();

            // Selling the last item steps back one: with 5 rods, selling index 4 leaves 4 rods, so
            // the target becomes 3; selling the only rod gives -1, later clamped to 0.
            if (currentIndex >= rodCount)
            {
                enableIndex = rodCount - 1;
            }

            m_iEquippedIndex = Player.Instance().Inventory.m_iEquipRodIndex;
            m_iTargetIndex = enableIndex;
            StartCoroutine(WaitAndPrintKind(0.2f, 0, true));
        }
        else if (SellItemType == 1)
        {
            Player player = Player.Instance();

            int lineCount = player.Inventory.GetLineListCount();

            int currentIndex = invenLine.getSelectIndex();
            int enableIndex = currentIndex;

            for (int i = currentIndex; i < lineCount; ++i)
            {
                Transform tr = Inven_Scroll_Grid[1].transform.GetChild(i);
                Vector3 vec = tr.localPosition;
                vec.x -= 372.0f;
                tr.localPosition = vec;
            }

            GameObject deleteObj = Inven_Scroll_Grid[1].transform.GetChild(currentIndex).gameObject;
            NGUITools.DestroyImmediate(deleteObj);

            player.RemoveLineFromIndex(currentIndex);
            lineCount = player.Inventory.GetLineListCount();

            if (currentIndex >= lineCount)
            {
                enableIndex = lineCount - 1;
            }

            m_iEquippedIndex = Player.Instance().Inventory.m_iEquipLineIndex;
            m_iTargetIndex = enableIndex;
            StartCoroutine(WaitAndPrintKind(0.2f, 1, true));
        }
        else if (SellItemType == 2)
        {
            ReflashItemInfo();
        }
    }

    /// <summary>
    /// Marks a request as pending, so IsPossClose refuses to close, records the count chosen, and
    /// sends request 5020 with OnSellComplete as its callback.
    /// </summary>
    public void SendSellItem(int count)
    {
        bWaitNet = true;

        SellItemCount = count;
        RF2UI_Control.instance().facebook_json.SetJsonData(5020, true, OnSellComplete);
    }

    void OnSellComplete(string wwwdata)
    {
        // The wait flag is cleared before parsing, so even if deserializing throws, the screen can
        // still be closed.
        bWaitNet = false;

        Result_5020 re = JsonReader.Deserialize<Result_5020>(wwwdata);

        // ret 1 takes the coin total from the reply and, for lures, the remaining count; ret 0 or
        // 2 closes the popup and shows popup 32; any other value only clears the wait flag.
        if (re.ret == 1)
        {
            Player player = Player.Instance();
            player.Coins = re.data.SC;

            if (SellItemType == 2)
            {
                player.Inventory.SetLureCount(SellItemID, re.data.rCount);
            }

            Sell_Panel.SetSellDone();
        }
        else if (re.ret == 0 || re.ret == 2)
        {
            DestorySellPopup();
            RF2UI_Control.instance().popup_control.ShowGeneralPopup(32, RF2UI_Popup_Control.PopupType.PB_OK);
        }
    }



    /// <summary>
    /// Non-null exactly while the sell popup exists; OpenSellPopup reuses it and DestorySellPopup
    /// clears it.
    /// </summary>
    SellEquipment_Panel Sell_Panel = null;

    public int SellItemType;
    public int SellItemID;
    public int SellItemCount;



    /// <summary>
    /// Creates the popup once and places it at PopupPoint's local transform, then fills it each
    /// call; the backdrop depth is set to the popup's depth minus 2 so it draws behind the popup.
    /// </summary>
    public void OpenSellPopup(int type, int sellID, int price, int maxCount)
    {
        if (Sell_Panel == null)
        {
            RF2UI_Control.instance().popup_control.Popup_Back.SetActive(true);

            GameObject RealPopup = AssetBundleMgr.LoadABPrefab("Assets/AB_Prefab/Popup2/", "SellEquipment");
            RealPopup.transform.parent = RF2UI_Control.instance().UI_Root_prefab_Popup.transform;
            RealPopup.transform.localPosition = RF2UI_Control.instance().popup_control.PopupPoint.transform.localPosition;
            RealPopup.transform.localRotation = RF2UI_Control.instance().popup_control.PopupPoint.transform.localRotation;
            RealPopup.transform.localScale = RF2UI_Control.instance().popup_control.PopupPoint.transform.localScale;

            RF2UI_Control.instance().popup_control.Popup_Back.GetComponent<UIPanel>().depth = RealPopup.GetComponent<UIPanel>().depth - 2;

            Sell_Panel = RealPopup.GetComponent<SellEquipment_Panel>();
        }

        Sell_Panel.SetSellEquipment(SellItemType, SellItemID, price, maxCount);
    }

    /// <summary>
    /// The reference is nulled right away because Destroy only removes the object at the end of the
    /// frame, so a second open makes a new popup instead of reusing the dying one.
    /// </summary>
    public void DestorySellPopup()
    {
        if (Sell_Panel != null)
        {
            RF2UI_Control.instance().popup_control.Popup_Back.SetActive(false);
            Destroy(Sell_Panel.gameObject);
        }

        Sell_Panel = null;
    }

    /// <summary>
    /// kind 0 hides every lock; kind 1 shows a rank lock; any other kind shows the lock with the
    /// GetStore_Equip(22) text.
    /// </summary>
    public void SetLock(int kind, int rank)
    {
        if (kind == 0)
        {
            goLockGrp.SetActive(false);
        }
        else
        {
            goLockGrp.SetActive(true);

            if (kind == 1)
            {
                // Rod and line tabs, and no open tab at -1, show the rank after the GetFishTank(1)
                // text; other tabs show rank minus 1000, so 1003 shows 3.
                if (m_iTapIndex < 2)
                {
                    labUnlockLevel_RodLine.text = RF2UI_Control.instance().m_UI_SystemFont.GetFishTank(1) + " " + rank;
                    goLockRankRodLine.SetActive(true);
                    goLockRank.SetActive(false);
                    goLockGotcha.SetActive(false);
                }
                else
                {
                    labUnlockLevel.text = "도시 어부의 길 " + (rank - 1000).ToString() + " 완료";
                    goLockRank.SetActive(true);
                    goLockRankRodLine.SetActive(false);
                    goLockGotcha.SetActive(false);
                }
            }
            else
            {
                labPossGetGotcha.text = RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip(22);
                goLockRankRodLine.SetActive(false);
                goLockRank.SetActive(false);
                goLockGotcha.SetActive(true);
            }
        }
    }

    /// <summary>
    /// The red dot manager is updated first, then the rod and line dots are shown only when the
    /// inventory reports an upgrade is possible.
    /// </summary>
    public void SetRedDot()
    {
        ReddotManager.Instance.SetInvenRedDot();
        
        Inventory inven = Player.Instance().Inventory;

        RedDotRod.SetActive(inven.GetCanUpgradeRod());
        RedDotLine.SetActive(inven.GetCanUpgradeLine());

    }

    public void OnClickGotchaPoint()
    {
        RF2UI_Control.instance().popup_control.ShowGotchaPointPopup();
    }

}
