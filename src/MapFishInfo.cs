/*
 * Builds a map's fish album panel and its collection mission. InitItem selects the map's quest in
 * the shared quest manager, spawns one item per listed fish marked caught or not, and fills the
 * header labels; it then calls SetMissionInfo, which reads the current quest to show the reward,
 * the mission text and whether the done button is active. OnClickDone sends the quest index for
 * completion, and ClickClose destroys the panel.
 */
using UnityEngine;
using System.Collections;

public class MapFishInfo : MonoBehaviour {
    public UILabel labMapName;
    public UILabel labFishCount;
    public UILabel labRareInfo;

    //mission succes ready
    public GameObject GoRewards;
    public GameObject[] GoRewardIcons;
    public UILabel labRewardCount;
    public GameObject GoRewardCrown;

    public UISprite GoDoneButton;

    //mission clear
    public GameObject GoClear;

    public GameObject doneTxtKr;
    public GameObject doneTxtElse;

    public UILabel labMission;

    private int m_iMapIndex;
    private bool m_bIsCompleted = false;
    private bool m_bIsReadyDone = false;

    /// <summary>
    /// m_iRewardKind doubles as the index into GoRewardIcons that SetMissionInfo shows.
    /// </summary>
    private int m_iRewardKind = 0;  //Reward Kind (Gold, REO, Item)
    private int m_iRewardCount = 0;  //Reward Count
    private int m_iCatchCount = 0;  //Catch Fish Count
    private int m_iTotalFishCount = 0;  //Total Fish Count

    public UIGrid mGrid;
    public UIScrollView mScrollView;

    public void InitItem(int mapIndex)
    {
        int[] fishID = null;
        m_iMapIndex = mapIndex;

        // SetMissionInfo reads GetCurrentQuest, so the map's quest is selected here before it
        // runs.
        RF2UI_Control.instance().spotAlbumQuestt_Mgr.SetCurrentQuest(m_iMapIndex);
        m_iCatchCount = RF2UI_Control.instance().spotAlbumQuestt_Mgr.GetCatchFishCount();

        System.Collections.ArrayList mfish = GlobalData.Instance().GetMapFishList(m_iMapIndex);
        fishID = new int[mfish.Count];
        mfish.CopyTo(fishID);
        m_iTotalFishCount = fishID.Length;

        // Only the trailing run of ids from 700 to 799 is dropped from the count; the loop stops
        // at the first other id. For [101, 702, 205, 701, 703] the count becomes 3, and the 702
        // stays.
        for (int i = fishID.Length - 1; i >= 0; i--)
        {
            if (fishID[i] >= 700 && fishID[i] < 800)
            {
                m_iTotalFishCount--;
            }
            else
            {
                break;
            }
        }

        // Ids past the trimmed count stay in fishID but get no item.
        for (int i = 0; i < m_iTotalFishCount; i++)
        {
            GameObject go = AssetBundleMgr.LoadABPrefab("Assets/AB_Prefab/prefabs/Map_Fish/", "MapFish_Item");
            go.transform.parent = mGrid.transform;
            go.transform.localScale = new Vector3(1f, 1f, 1f);
            go.GetComponent<MapFishItem>().SetInfo(fishID[i], RF2UI_Control.instance().spotAlbumQuestt_Mgr.isCatchFish(fishID[i]));
        }
        // Reposition lays out the new children in the grid, and ResetPosition scrolls back to the
        // start.
        mGrid.Reposition();
        mScrollView.ResetPosition();
        
        labMapName.text = RF2UI_Control.instance().m_SourceTextData.Get_MapNameOrg(m_iMapIndex);
        labFishCount.text = m_iCatchCount.ToString() + " / " + m_iTotalFishCount.ToString();
        labRareInfo.text = RF2UI_Control.instance().m_UI_SystemFont.GetStringByKey("RareFishInfo");

        SetMissionInfo();
    }

    public void SetMissionInfo()
    {
        SpotAlbumQuestData curQuest = RF2UI_Control.instance().spotAlbumQuestt_Mgr.GetCurrentQuest();

        int goalCount = curQuest.qGoal;
        m_iRewardKind = curQuest.rewardID;
        m_iRewardCount = curQuest.rewardValue;

        // Both flags are recomputed from the current quest on each call; a goal of 0 means the
        // map's quests are all done, otherwise the done button is enabled once catches reach the
        // goal.
        m_bIsCompleted = false;
        m_bIsReadyDone = false;

        if (goalCount == 0)
        {
            // 전부 완료됨.
            m_bIsCompleted = true;
        }
        else if (m_iCatchCount >= goalCount)
        {
            // 보상받고 완료할 수 있음.
            m_bIsReadyDone = true;
        }

        string mission = string.Empty;
        if (!m_bIsCompleted)
        {
            GoRewards.SetActive(true);
            GoDoneButton.gameObject.SetActive(true);
            GoRewardCrown.SetActive(false);
            GoClear.SetActive(false);

            if (m_bIsReadyDone)
            {
                // Enabled look: white and clickable; the gray branch below also disables the
                // collider so taps do nothing.
                GoDoneButton.GetComponent<UIButtonColor>().defaultColor = Color.white;
                GoDoneButton.GetComponent<Collider>().enabled = true;
                GoDoneButton.color = Color.white;
            }
            else
            {
                GoDoneButton.GetComponent<UIButtonColor>().defaultColor = Color.gray;
                GoDoneButton.GetComponent<Collider>().enabled = false;
                GoDoneButton.color = Color.gray;
            }

            for (int i = 0; i < GoRewardIcons.Length; i++)
            {
                if (i == m_iRewardKind)
                {
                    GoRewardIcons[i].SetActive(true);
                }
                else
                {
                    GoRewardIcons[i].SetActive(false);
                }
            }

            labRewardCount.text = m_iRewardCount.ToString();

            // A goal below the map's fish count uses template 0 with "#" as the goal; otherwise
            // template 1. With 3 caught, goal 5 and 12 fish the text ends in " (3 / 5)".
            if (goalCount < m_iTotalFishCount)
            {
                mission = RF2UI_Control.instance().m_UI_SystemFont.GetLang_SpotAlbumQuest(0)+ " (" + m_iCatchCount.ToString() + " / " + goalCount.ToString() + ")";
                mission = mission.Replace("#", goalCount.ToString());
            }
            else
            {
                mission = RF2UI_Control.instance().m_UI_SystemFont.GetLang_SpotAlbumQuest(1) + " (" + m_iCatchCount.ToString() + " / " + goalCount.ToString() + ")";
            }
        }
        else
        {
            // ALL CLEAR
            GoRewards.SetActive(false);
            GoDoneButton.gameObject.SetActive(false);
            GoRewardCrown.SetActive(true);
            GoClear.SetActive(true);
            #region multi-languege
            // Korean and non-Korean clear text objects are separate; exactly one is shown.
            bool bKorean = (GlobalData.AppLanguage == (int)GlobalData.language.KO) ? true : false;
            
            doneTxtKr.SetActive(bKorean);
            doneTxtElse.SetActive(!bKorean);
           
            mission = RF2UI_Control.instance().m_UI_SystemFont.GetLang_SpotAlbumQuest(2);
            mission = mission.Replace("#", RF2UI_Control.instance().m_SourceTextData.Get_MapNameOrg(m_iMapIndex));
            #endregion
        }

        labMission.text = mission;
    }

    public void OnClickDone()
    {
        // The collider is turned off before sending so further taps cannot send the request again.
        GoDoneButton.GetComponent<Collider>().enabled = false;
        RF2UI_Control.instance().facebook_json.SendSpotAlbumDone(RF2UI_Control.instance().spotAlbumQuestt_Mgr.GetCurrentQuestIndex());
    }

    public void ClickClose()
    {
        Destroy(this.gameObject);
    }
}
