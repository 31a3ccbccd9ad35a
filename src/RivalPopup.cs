/*
 * Runs the rival-competition popup: the live rival and world rankings, the end-of-season result, a
 * last-battle summary, the league-change or today's-league screen, a wait-for-result screen and a
 * rules overlay with the reward table. Awake picks the first screen from the rival manager's
 * rivalOpenView, and every screen that needs server data sends a request whose OnReceive callback
 * deserializes the JSON, fills the lists and switches the visible groups. The field viewKind holds
 * the current screen and drives Update, RankItemChanged and ClosePopup. Closing walks Result →
 * LastBattle → ChangeLeague or TodayLeague → ranking, and destroys the popup from any other
 * ranking screen. While the last-battle request is pending, bWaitPacket blocks buttons and
 * closing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using JsonFx.Json;

/// <summary>
/// Widgets for the league-change screen, filled by ShowLeagueChange from the before and next league
/// grades held in ResultGrp.
/// </summary>
[System.Serializable]
public class LeagueChangeGrp
{    
    public UISprite sprBeforeLeagueIcon;
    public UISprite sprCurrentLeagueIcon;
    public UILabel labLeagueNameBefore;
    public UILabel labLeagueNameCurrent;
    public UILabel labTitle;
}

/// <summary>
/// Widgets for the today's-league screen, filled by ShowTodayLeague from m_iTodayLeague.
/// </summary>
[System.Serializable]
public class LeagueTodayGrp
{    
    public UISprite sprLeagueIcon;
    public UILabel labLeagueName;
    public UILabel labTitle;
}

/// <summary>
/// Widgets for the ranking screen. The tab objects are switched in active/inactive pairs by
/// ShowRivalRank and ShowWorldRank.
/// </summary>
[System.Serializable]
public class CurrnetRankGrp
{
    public GameObject goRivalTapActive;
    public GameObject goRivalTapDeactive;
    public GameObject goWorldTapActive;
    public GameObject goWorldTapDeactive;
    /// <summary>
    /// Indexed by league grade in OnReceiveRanking. Each index has one active and one inactive
    /// icon, and exactly one grade shows its active icon.
    /// </summary>
    public GameObject[] LeagueIconActive;
    public GameObject[] LeagueIconDeactive;

    public UILabel labMyRanking;
    public UILabel labMyRankingTxt;
    public UILabel labMyScore;
    public UIDraggablePanel2 mDraggablePanel;
}

/// <summary>
/// Widgets for the rules overlay. goLastInfo and goLastInfoNoExist are shown exclusively, depending
/// on whether any ranking or result screen came before the overlay.
/// </summary>
[System.Serializable]
public class RivalDescGrp
{
    public UILabel labTitleTxt;
    
    public GameObject goLastInfo;
    public GameObject goLastInfoNoExist;
    public UISprite sprLeagueIcon;
    public UILabel labLastText;
    public UILabel labLastRank;
    public UILabel labNoLastRankTxt;
    
    public UILabel labRivalDescTxt;
    
    public UIDraggablePanel2 mDraggablePanel;
}

/// <summary>
/// Shown when the ranking request answers with ret 2.
/// </summary>
[System.Serializable]
public class WaitResultGrp
{
    public UILabel labWaitResultTxt;
}

/// <summary>
/// Root is switched off by every other screen and switched on only after a successful last-battle
/// reply.
/// </summary>
[System.Serializable]
public class LastBattleGrp
{
    public GameObject Root;
    public UILabel labTitleTxt;

    public UILabel labWinCount;
    public UILabel labDrawCount;
    public UILabel labLoseCount;
    public UILabel labRivalPoint;
    public UILabel labGotchaPoint;
}


#region RivalPopup
/// <summary>
/// Only one popup is expected at a time: Awake publishes itself as Instance, and destroying the
/// GameObject is how every path closes it.
/// </summary>
public class RivalPopup : MonoBehaviour {
    /// <summary>
    /// Set in Awake. A later popup's Awake overwrites it, and nothing shown here clears it.
    /// </summary>
    public static RivalPopup Instance { get; private set; }

    public GameObject popupRoot;
    
    public UILabel labRemainTime;
    public UILabel labRemainTimeTxt;

    public UILabel labTitle;

    public UIDraggablePanel2 mDraggablePanelReward;

    public GameObject goRivalDesc;

    long lRivalEndTime;
    /// <summary>
    /// The last ranking reply. IsCanBattle, the index lookups, ChangeViewResult and the ranking
    /// rows all read it, so they need a successful OnReceiveRanking first.
    /// </summary>
    Result_7401 rankingData;
    /// <summary>
    /// Read only by RankItemChanged while the Result screen is shown. OnReceiveLastBattle declares
    /// a local of the same name, so that reply never replaces this field.
    /// </summary>
    Result_7403 resultData;
    
    public CurrnetRankGrp currentRankGrp;
    /// <summary>
    /// Its beforeLeague and nextLeague, set in OnReceiveResult, decide whether closing the
    /// last-battle screen leads to the league-change or the today's-league screen.
    /// </summary>
    public RivalResultGrp ResultGrp;
    public LeagueChangeGrp leagueChangeGrp;
    public RivalDescGrp descGrp;
    public LeagueTodayGrp toadyLeagueGrp;
    public WaitResultGrp waitResultGrp;
    public LastBattleGrp lastBattleGrp;
    
    public GameObject goBaseWindow;
    
    public GameObject goRivalLeague;
    public GameObject goRivalResult;
    public GameObject goLeagueChange;
    public GameObject goTodayLeague;
    public GameObject goWaitResult;

    /// <summary>
    /// The current screen. None until a reply or the overlay sets it, and ClosePopup does nothing
    /// while it is None.
    /// </summary>
    RivalViewKind viewKind;
    /// <summary>
    /// The screen to return to when the overlay closes. None means the popup opened straight into
    /// the overlay, so closing it destroys the popup.
    /// </summary>
    RivalViewKind viewKindBeforeDesc;
    
    /// <summary>
    /// Filled by either the ranking or the result reply and shown later by the overlay and the
    /// today's-league screen.
    /// </summary>
    int m_iLastTotalRank = 0;
    int m_iLastScore = 0;
    int m_iTodayLeague = 0;

    bool m_bCheckExpire = false;

    /// <summary>
    /// The battle-window states seen on the previous frame, so Update acts only when a window
    /// changes state.
    /// </summary>
    bool m_bBeforeCanBattle_Request = false;
    bool m_bBeforeCanBattle_Receive = false;

    /// <summary>
    /// True only between ShowLastBattle and its reply. Blocking input during that time keeps the
    /// close sequence from advancing twice.
    /// </summary>
    bool bWaitPacket = false;
    
    /// <summary>
    /// Hides the result fireworks so that PlayParticle starts them from an inactive state. It then
    /// opens the screen asked for by the rival manager. Any other requested view sends no request
    /// and leaves viewKind None.
    /// </summary>
    void Awake()
    {
        viewKind = RivalViewKind.None;
        bWaitPacket = false;
        
        RivalPopup.Instance = this;

        for (int i = 0; i < ResultGrp.goParticle.Length; ++i)
            ResultGrp.goParticle[i].SetActive(false);

        if (RF2UI_Control.instance().rival_Manager.rivalOpenView == RivalViewKind.Result)
            ShowResult();
        else if (RF2UI_Control.instance().rival_Manager.rivalOpenView == RivalViewKind.RivalRank)
            ShowCurrentRanking();
        else if (RF2UI_Control.instance().rival_Manager.rivalOpenView == RivalViewKind.Desc)
            ShowRivalDesc();
    }

    /// <summary>
    /// Per-frame work runs only while the remaining-time label is active. OnReceiveRanking turns
    /// that label on only after rankingData is filled.
    /// </summary>
    void Update()
    {
        if (labRemainTime.gameObject.activeSelf == true)
        {
            if (viewKind == RivalViewKind.RivalRank || viewKind == RivalViewKind.WorldRank)
                labRemainTime.text = GlobalData.Instance().getReminTimeHHMMSS(rankingData.data.battle_time_list[0].endTime);

            if (viewKind == RivalViewKind.RivalRank)
            {
                long cTime = GotchaUI.UtcNowMilliseconds;

                // Window index 1 feeds bRequest and index 2 feeds bReceive, the same pairing
                // OnReceiveRanking uses when it builds the rows.
                bool bRequest = IsCanBattle(cTime, 1);
                bool bReceive = IsCanBattle(cTime, 2);

                if (bRequest != m_bBeforeCanBattle_Request)
                {
                    // Only the change to false touches the rows: every child row receives the
                    // NoBattle/ExpiredTime pair. A window that reopens only updates the stored
                    // flag.
                    if (bRequest == false)
                    {
                        // Walks the panel's children from last to first. Each child must carry a
                        // RivalRankItem, or GetComponent yields null and the call throws.
                        for (int i = currentRankGrp.mDraggablePanel.transform.childCount; i > 0; --i)
                            currentRankGrp.mDraggablePanel.transform.GetChild(i - 1).GetComponent<RivalRankItem>().ChangeBattleKind(RivalBattleKind.NoBattle, RivalBattleKind.ExpiredTime);
                    }

                    m_bBeforeCanBattle_Request = bRequest;
                }


                if (bReceive != m_bBeforeCanBattle_Receive)
                {
                    if (bReceive == false)
                    {
                        for (int i = currentRankGrp.mDraggablePanel.transform.childCount; i > 0; --i)
                            currentRankGrp.mDraggablePanel.transform.GetChild(i - 1).GetComponent<RivalRankItem>().ChangeBattleKind(RivalBattleKind.ReceiveBattle, RivalBattleKind.ExpiredTime);
                    }

                    m_bBeforeCanBattle_Receive = bReceive;
                }

            }
        }
    }

    #region RivalRanking
    public void ShowCurrentRanking()
    {
        // The template must be set before the reply, because OnReceiveRanking → ShowRivalRank →
        // Init builds rows from it.
        currentRankGrp.mDraggablePanel.TemplatePrefab = AssetBundleMgr.LoadAsset<GameObject>("Assets/AB_Prefab/prefabs/", "RivalRankItem");
        labTitle.text = RF2UI_Control.instance().m_UI_SystemFont.GetRival(13);

        RF2UI_Control.instance().facebook_json.SetJsonData((int)eProtocol722.getRivalRanking, true, OnReceiveRanking);
    }

    public void ShowResult()
    {  
        // Also set before the request, for the same reason: OnReceiveResult calls Init on this
        // panel.
        ResultGrp.mDraggablePanel.TemplatePrefab = AssetBundleMgr.LoadAsset<GameObject>("Assets/AB_Prefab/prefabs/", "RivalRankItem");
        labTitle.text = RF2UI_Control.instance().m_UI_SystemFont.GetRival(14);

        RF2UI_Control.instance().facebook_json.SetJsonData((int)eProtocol722.getRivalResult, true, OnReceiveResult);
    }

    /// <summary>
    /// Needs rankingData. It is reached from OnReceiveRanking or from the rival tab button.
    /// </summary>
    public void ShowRivalRank()
    {
        // viewKind is set before Init because RankItemChanged picks the row source list by
        // viewKind.
        viewKind = RivalViewKind.RivalRank;

        currentRankGrp.goRivalTapActive.SetActive(true);
        currentRankGrp.goRivalTapDeactive.SetActive(false);
        currentRankGrp.goWorldTapActive.SetActive(false);
        currentRankGrp.goWorldTapDeactive.SetActive(true);

        currentRankGrp.labMyRanking.text = rankingData.data.myRank.ToString();
        currentRankGrp.labMyRankingTxt.text = RF2UI_Control.instance().m_UI_SystemFont.GetLang_Tournament(7);
        currentRankGrp.labMyScore.text = rankingData.data.myScore.ToString() + " P";

        // Clearing and rewinding first keeps rows and scroll offset from the world list from
        // carrying over.
        currentRankGrp.mDraggablePanel.RemoveAll();
        currentRankGrp.mDraggablePanel.ResetPosition();
        currentRankGrp.mDraggablePanel.Init(rankingData.data.list.Count, RankItemChanged);

        // The tutorial request is repeated each time the rival tab is shown. The world tab does
        // not make it.
        TutorialMgr.Instance().StartTutorial((int)CSharp_TutorialLib.CONSTANTS.TUTORIAL_CATEGORY.RIVAL_INTRO_SKIP);
    }

    public void ShowWorldRank()
    {
        viewKind = RivalViewKind.WorldRank;

        currentRankGrp.goRivalTapActive.SetActive(false);
        currentRankGrp.goRivalTapDeactive.SetActive(true);
        currentRankGrp.goWorldTapActive.SetActive(true);
        currentRankGrp.goWorldTapDeactive.SetActive(false);

        // The world tab shows myTotalRank instead of myRank. The score label is the same on both
        // tabs.
        currentRankGrp.labMyRanking.text = rankingData.data.myTotalRank.ToString();
        currentRankGrp.labMyRankingTxt.text = RF2UI_Control.instance().m_UI_SystemFont.GetLang_Tournament(7);
        currentRankGrp.labMyScore.text = rankingData.data.myScore.ToString() + " P";

        currentRankGrp.mDraggablePanel.RemoveAll();
        currentRankGrp.mDraggablePanel.ResetPosition();
        currentRankGrp.mDraggablePanel.Init(rankingData.data.total_list.Count, RankItemChanged);
    }
    #endregion


    #region ReceiveRanking
    /// <summary>
    /// ret 1 builds both ranking lists and shows the rival tab, ret 2 switches to the wait screen,
    /// and any other value destroys the popup.
    /// </summary>
    void OnReceiveRanking(string wwwdata)
    {
        if (rankingData != null)
            rankingData = null;

        rankingData = JsonReader.Deserialize<Result_7401>(wwwdata);
        
        if (rankingData.ret == 1)
        {
            RivalManager rManager = RF2UI_Control.instance().rival_Manager;

            // Saved for the overlay's last-ranking line.
            m_iLastTotalRank = rankingData.data.lastTotalRank;
            m_iLastScore = rankingData.data.lastScore;
            // Converts the server group into a grade. That grade picks the today's-league name
            // (GetRival(6 + grade)) and the icon sprite.
            m_iTodayLeague = rManager.getLeagueGrade(rankingData.data.rivalGroup);

            rManager.battleUseEnergy = rankingData.data.battleUseEnergy;

            lRivalEndTime = RF2UI_Control.instance().rival_Manager.getEndTime();

            viewKind = RivalViewKind.RivalRank;
                        
            goBaseWindow.SetActive(true);
            goRivalResult.SetActive(false);
            goRivalLeague.SetActive(true);
            goLeagueChange.SetActive(false);
            goTodayLeague.SetActive(false);
            goWaitResult.SetActive(false);

            lastBattleGrp.Root.SetActive(false);

            currentRankGrp.labMyRankingTxt.text = RF2UI_Control.instance().m_UI_SystemFont.GetLang_Tournament(7);

            long cTime = GotchaUI.UtcNowMilliseconds;
            int iCount = rankingData.data.list.Count;
            int iScore = 0;
            int iCheckPoint = 0;

            bool bRequest = IsCanBattle(cTime, 1);
            bool bReceive = IsCanBattle(cTime, 2);

            // Rows with a positive score rank by position. The first zero-score row fixes a shared
            // rank that every later zero-score row reuses. For example, scores 50, 30, 0, 0 give
            // ranks 1, 2, 3, 3. The reward is then looked up by that rank, as an array holding the
            // id and then the count.
            for (int i = 0; i < iCount; ++i)
            {
                iScore = rankingData.data.list[i].score;
                if (iScore > 0)
                    rankingData.data.list[i].ranking = i + 1;
                else
                {
                    if (iCheckPoint == 0)
                        iCheckPoint = i + 1;

                    rankingData.data.list[i].ranking = iCheckPoint;
                }

                int[] iReward = rManager.getRewards(rankingData.data.list[i].ranking);
                rankingData.data.list[i].rewardID = iReward[0];
                rankingData.data.list[i].rewardCount = iReward[1];

                // Rows are matched by user index against both attack lists. In both lists: a seen
                // result maps winFlag 0/1/2 to lose/win/draw (other flags keep NoBattle), and an
                // unseen one gives ViewResult. Only in my list: RequestBattle. Only in the other
                // list: ReceiveBattle while the receive window is open, else ExpiredTime. In
                // neither: NoBattle while the request window is open, else ExpiredTime.
                rankingData.data.list[i].battleKind = RivalBattleKind.NoBattle;
                int iIndex = GetIndexMyAtt(rankingData.data.list[i].uIndex);
                int iIndex2 = GetIndexOtherAtt(rankingData.data.list[i].uIndex);
                if (iIndex >= 0 && iIndex2 >= 0)
                {
                    if (rankingData.data.my_att_user_list[iIndex].viewResult == 1)
                    {
                        int iFlag = rankingData.data.my_att_user_list[iIndex].winFlag;

                        if (iFlag == 0)
                            rankingData.data.list[i].battleKind = RivalBattleKind.EndBattle_Lose;
                        else if (iFlag == 1)
                            rankingData.data.list[i].battleKind = RivalBattleKind.EndBattle_WIN;
                        else if (iFlag == 2)
                            rankingData.data.list[i].battleKind = RivalBattleKind.EndBattle_Draw;
                    }
                    else
                    {
                        rankingData.data.list[i].battleKind = RivalBattleKind.ViewResult;
                    }
                }
                else if (iIndex >= 0)
                {
                    rankingData.data.list[i].battleKind = RivalBattleKind.RequestBattle;
                }
                else if (iIndex2 >= 0)
                {
                    if (bReceive == true)
                        rankingData.data.list[i].battleKind = RivalBattleKind.ReceiveBattle;
                    else
                        rankingData.data.list[i].battleKind = RivalBattleKind.ExpiredTime;
                }
                else
                {
                    if (bRequest == true)
                    {
                        rankingData.data.list[i].battleKind = RivalBattleKind.NoBattle;
                    }
                    else
                    {
                        rankingData.data.list[i].battleKind = RivalBattleKind.ExpiredTime;
                    }
                }

                // Seeds Update's previous-state flags so it does not react at once. Because this
                // sits inside the loop, an empty list leaves the old flags as they were.
                m_bBeforeCanBattle_Receive = bReceive;
                m_bBeforeCanBattle_Request = bRequest;
            }

            // World rows rank purely by position and carry no reward, no battle kind and
            // battleIndex -1.
            iCount = rankingData.data.total_list.Count;
            for (int i = 0; i < iCount; ++i)
            {
                rankingData.data.total_list[i].ranking = i + 1;
                rankingData.data.total_list[i].rewardID = 0;
                rankingData.data.total_list[i].rewardCount = 0;

                rankingData.data.total_list[i].battleKind = RivalBattleKind.NoBattle;
                rankingData.data.total_list[i].battleIndex = -1;
            }

            // iLeague must be a valid index into both icon arrays. A grade outside them simply
            // lights no active icon.
            int iLeague = rManager.getMyLeagueGrade();
            bool bFlag = false;
            for (int i = 0; i < currentRankGrp.LeagueIconActive.Length; ++i)
            {
                // The active icon shows for the current league and the deactive icon for every
                // other league. LeagueIconDeactive must be at least as
                // long as LeagueIconActive.
                bFlag = (i == iLeague);
                currentRankGrp.LeagueIconActive[i].SetActive(bFlag);
                currentRankGrp.LeagueIconDeactive[i].SetActive(!bFlag);
            }

            // Runs only after both lists are prepared, because Init immediately asks
            // RankItemChanged for rows.
            ShowRivalRank();

            labRemainTimeTxt.text = RF2UI_Control.instance().m_UI_SystemFont.GetRival(35);
            // Activating this label is what enables Update's countdown and window polling.
            labRemainTime.gameObject.SetActive(true);

            Player.Instance().TotalRivalBattleRound = rankingData.data.battle_round;
        }
        else if(rankingData.ret == 2)
        {
            ShowWaitResult();
        }
        else
        {
            // On failure the popup removes itself instead of showing a partial screen.
            StopAllCoroutines();
            NGUITools.Destroy(gameObject);
        }
    }

    /// <summary>
    /// Returns true if any battle_time_list entry with the given bIndex contains cTime, bounds
    /// included. With stTime 1000 and endTime 2000, a cTime of 2000 gives true and 2001 gives
    /// false. An empty list or no matching bIndex gives false.
    /// </summary>
    public bool IsCanBattle(long cTime, int bIndex)
    {
        bool bFlag = false;

        int iCount = rankingData.data.battle_time_list.Count;
        for (int iCnt = 0; iCnt < iCount; ++iCnt)
        {
            if (rankingData.data.battle_time_list[iCnt].bIndex == bIndex)
            {
                if (rankingData.data.battle_time_list[iCnt].stTime <= cTime && rankingData.data.battle_time_list[iCnt].endTime >= cTime)
                {
                    bFlag = true;
                }

            }
        }

        return bFlag;
    }
        
    /// <summary>
    /// The panel calls this for each visible row index. The source list follows viewKind, and any
    /// other view leaves the row as it was.
    /// </summary>
    public void RankItemChanged(UIListItem item, int index)
    {
        RivalRankItem text_items = item.Target.GetComponent<RivalRankItem>();
        if (viewKind == RivalViewKind.RivalRank)
            text_items.SetInfo(rankingData.data.list[index], rankingData.data.myRank, RivalViewKind.RivalRank);
        else if (viewKind == RivalViewKind.WorldRank)
            text_items.SetInfo(rankingData.data.total_list[index], rankingData.data.myTotalRank, RivalViewKind.WorldRank);
        else if (viewKind == RivalViewKind.Result)
            text_items.SetInfo(resultData.data.list[index], resultData.data.myRank, RivalViewKind.Result);
    }
    #endregion
    
    /// <summary>
    /// Input is ignored while the last-battle request is pending. Both close buttons go through
    /// ClosePopup, so they step through the close sequence rather than always closing the popup.
    /// </summary>
    public void OnClickButton(GameObject go)
    {
        if (bWaitPacket == true)
            return;

        switch(go.name)
        {
            case "10_xBtn_popup":
            case "10_Ok_Btn":
                ClosePopup();
                break;
            case "10_Info_btn":
                ShowRivalDesc();
                break;
            case "2_ok_btn":
                ClosePopup();
                break;
            case "3_deActiveRival":
                ShowRivalRank();
                break;
            case "3_deActiveWorld":
                ShowWorldRank();
                break;
        }
    }

    /// <summary>
    /// Closing is a step in a sequence, not always a destroy. The order is Result → last-battle
    /// request, then LastBattle → ChangeLeague or TodayLeague, then either of those → reload the
    /// ranking. The overlay returns to the previous screen. The rival, world and wait screens
    /// destroy the popup.
    /// </summary>
    public void ClosePopup()
    {
        if (bWaitPacket == true)
            return;

        if (gameObject.activeSelf)
        {
            // Before any screen has been chosen, closing is ignored.
            if (viewKind == RivalViewKind.None)
                return;
            if (viewKind == RivalViewKind.Result)
            {
                ShowLastBattle();
            }
            else if (viewKind == RivalViewKind.LastBattle)
            {
                if (ResultGrp.beforeLeague != ResultGrp.nextLeague)
                    ShowLeagueChange();
                else
                    ShowTodayLeague();
            }
            else if (viewKind == RivalViewKind.Desc)
            {
                // The overlay only hides itself, so the screen beneath it is still in place and
                // becomes current again.
                viewKind = viewKindBeforeDesc;
                goRivalDesc.SetActive(false);

                if (viewKind == RivalViewKind.None)
                {
                    StopAllCoroutines();
                    NGUITools.Destroy(gameObject);
                }
            }
            else if (viewKind == RivalViewKind.TodayLeague || viewKind == RivalViewKind.ChangeLeague)
            {
                // Records the ranking as the manager's open view before the ranking request
                // replaces the league screen.
                RF2UI_Control.instance().rival_Manager.rivalOpenView = RivalViewKind.RivalRank;
                ShowCurrentRanking();
            }
            else
            {
                StopAllCoroutines();
                NGUITools.Destroy(gameObject);
            }
            
        }
    }

    #region ReceiveResult
    /// <summary>
    /// ret 1 shows the season result. Any other value destroys the popup.
    /// </summary>
    void OnReceiveResult(string wwwdata)
    {
        if (resultData != null)
            resultData = null;

        resultData = JsonReader.Deserialize<Result_7403>(wwwdata);
        
        if (resultData.ret == 1)
        {
            RivalManager rManager = RF2UI_Control.instance().rival_Manager;

            m_iLastTotalRank = resultData.data.myTotalRank;
            m_iLastScore = resultData.data.myScore;
            m_iTodayLeague = rManager.getLeagueGrade(resultData.data.newRivalGroup);

            // The group compared here leaves through the today's-league screen without the result
            // or last-battle screens, and ResultGrp's leagues are not set on this path.
            if (resultData.data.rivalGroup == (int)RivalGroup.RookiLeague)
            {
                ShowTodayLeague();
                return;
            }
            
            viewKind = RivalViewKind.Result;

            goBaseWindow.SetActive(true);
            goRivalResult.SetActive(true);

            goRivalLeague.SetActive(false);
            goLeagueChange.SetActive(false);
            goTodayLeague.SetActive(false);
            goWaitResult.SetActive(false);

            lastBattleGrp.Root.SetActive(false);

            ResultGrp.labRewardTxt.text = RF2UI_Control.instance().m_UI_SystemFont.GetPopup_Reward(0);
            ResultGrp.labMyRankingTxt.text = RF2UI_Control.instance().m_UI_SystemFont.GetLang_Tournament(7);

            int iRankingNum = resultData.data.myRank;
            ResultGrp.labMyRanking.text = iRankingNum.ToString();
            ResultGrp.labResultTxt.text = RF2UI_Control.instance().m_UI_SystemFont.GetChamp(7);

            // Ranks 1–3 map to champs_tro0–2 (rank 2 gives champs_tro1). Any other rank below 11,
            // including 0 or negative ranks, gives champs_tro3. Rank 11 and above gives
            // champs_tro4.
            if (iRankingNum > 0 && iRankingNum < 4)
                ResultGrp.sprTrophy.spriteName = "champs_tro" + (iRankingNum - 1);
            else if (iRankingNum < 11)
                ResultGrp.sprTrophy.spriteName = "champs_tro3";
            else
                ResultGrp.sprTrophy.spriteName = "champs_tro4";


            // A zero reward count or zero score shows "0" with the bucks icon. Otherwise reward id
            // 901 selects the bucks icon and any other id the coins icon.
            if (resultData.data.rewardCount == 0 || resultData.data.myScore == 0)
            {
                ResultGrp.rewardIconBucks.SetActive(true);
                ResultGrp.rewardIconCoins.SetActive(false);
                ResultGrp.labRewardCount.text = "0";
            }
            else
            {
                if (resultData.data.rewardID == 901)
                {
                    ResultGrp.rewardIconBucks.SetActive(true);
                    ResultGrp.rewardIconCoins.SetActive(false);
                    ResultGrp.labRewardCount.text = "+" + resultData.data.rewardCount.ToString();
                }
                else
                {
                    ResultGrp.rewardIconBucks.SetActive(false);
                    ResultGrp.rewardIconCoins.SetActive(true);
                    ResultGrp.labRewardCount.text = "+" + resultData.data.rewardCount.ToString();
                }
                
                // The fireworks play only when a nonzero reward was shown and the rank is below 4.
                if (iRankingNum < 4)
                    StartCoroutine(PlayParticle());
            }

            ResultGrp.mDraggablePanel.RemoveAll();
            ResultGrp.mDraggablePanel.ResetPosition();
            int iCount = resultData.data.list.Count;
            int iScore = 0;
            int iCheckPoint = 0;
 
            // Uses the same shared-rank rule for zero scores as OnReceiveRanking. No reward lookup
            // is done because rows keep the reward values from the reply.
            for (int i = 0; i < iCount; ++i)
            {
                iScore = resultData.data.list[i].score;
                if (iScore > 0)
                    resultData.data.list[i].ranking = i + 1;
                else
                {
                    if (iCheckPoint == 0)
                        iCheckPoint = i + 1;

                    resultData.data.list[i].ranking = iCheckPoint;
                }
                resultData.data.list[i].battleKind = RivalBattleKind.NoBattle;
                resultData.data.list[i].battleIndex = -1;
            }


            // These two grades are compared by ClosePopup and OnReceiveLastBattle to choose
            // between the league-change and today's-league screens.
            ResultGrp.beforeLeague = resultData.data.lastLeague;
            ResultGrp.nextLeague = rManager.getLeagueGrade(resultData.data.newRivalGroup);

            ResultGrp.sprLeagueIcon.spriteName = "ico_rival_g" + ResultGrp.beforeLeague;
            ResultGrp.sprLeagueIcon.MakePixelPerfect();
            // League names are consecutive text ids starting at 6, so grade 2 reads GetRival(8).
            // ShowLeagueChange and ShowTodayLeague follow the same rule.
            ResultGrp.labLeagueName.text = RF2UI_Control.instance().m_UI_SystemFont.GetRival(6 + ResultGrp.beforeLeague);

            ResultGrp.mDraggablePanel.Init(iCount, RankItemChanged);
        }
        else
        {
            StopAllCoroutines();
            NGUITools.Destroy(gameObject);
        }
    }

    /// <summary>
    /// Places each firework at a random local offset within ±_randX and ±_randY of its own
    /// Particle_firework, activates it and waits 0.2–1.0 s before the next one. The fireworks stay
    /// active until Awake or ShowRivalDesc hides them.
    /// </summary>
    IEnumerator PlayParticle()
    {
        Vector3 _RandomPos;
        for (int i = 0; i < ResultGrp.goParticle.Length; ++i)
        {
            float range_x = ResultGrp.goParticle[i].GetComponent<Particle_firework>()._randX;
            float range_y = ResultGrp.goParticle[i].GetComponent<Particle_firework>()._randY;

            _RandomPos = new Vector3(UnityEngine.Random.Range(-range_x, range_x), UnityEngine.Random.Range(-range_y, range_y), 0f);
            ResultGrp.goParticle[i].transform.localPosition = _RandomPos;

            ResultGrp.goParticle[i].SetActive(true);

            yield return new WaitForSeconds(UnityEngine.Random.Range(0.2f, 1.0f));
        }
    }
    #endregion

    /// <summary>
    /// Returns true when the back key was consumed. It then takes the same path as the close
    /// button, including the case where ClosePopup ignores the call while a request is pending.
    /// </summary>
    public bool checkBackKey()
    {
        if (gameObject.activeSelf == false)
            return false;

        if (popupRoot.activeSelf == false)
            return false;

        ClosePopup();

        return true;
    }

    #region RivalRewardItem
    /// <summary>
    /// The row index is passed directly as the reward index.
    /// </summary>
    public void RewardItemChanged(UIListItem item, int index)
    {
        RivalRewardItem text_items = item.Target.GetComponent<RivalRewardItem>();
        text_items.SetInfo(index);
    }

    /// <summary>
    /// Opens the rules overlay over whatever screen is current. The fireworks are hidden first so
    /// they do not show through it.
    /// </summary>
    public void ShowRivalDesc()
    {
        for (int i = 0; i < ResultGrp.goParticle.Length; ++i)
            ResultGrp.goParticle[i].SetActive(false);

        goRivalDesc.SetActive(true);
        descGrp.mDraggablePanel.TemplatePrefab = AssetBundleMgr.LoadAsset<GameObject>("Assets/AB_Prefab/prefabs/", "RivalRewardItem");

        descGrp.labTitleTxt.text = RF2UI_Control.instance().m_UI_SystemFont.GetRival(0);
        
        descGrp.labRivalDescTxt.text = RF2UI_Control.instance().m_UI_SystemFont.GetRival(4);

        // Saving the previous view is what lets ClosePopup return to it or, when it was None,
        // destroy the popup.
        viewKindBeforeDesc = viewKind;
        viewKind = RivalViewKind.Desc;

       

        // None means no ranking or result data was loaded, so the last-ranking fields would hold
        // their zero defaults and the no-info group is shown instead.
        if (viewKindBeforeDesc == RivalViewKind.None)
        {
            descGrp.goLastInfoNoExist.SetActive(true);
            descGrp.goLastInfo.SetActive(false);
            descGrp.labNoLastRankTxt.text = RF2UI_Control.instance().m_UI_SystemFont.GetRival(3);
        }
        else
        {
            descGrp.goLastInfoNoExist.SetActive(false);
            descGrp.goLastInfo.SetActive(true);
            descGrp.labLastText.text = RF2UI_Control.instance().m_UI_SystemFont.GetRival(1);

            // "@" in the text is replaced by the last total rank, and the score follows in
            // brackets. For rank 12 and score 340 the line ends with " (340 P)".
            descGrp.labLastRank.text = RF2UI_Control.instance().m_UI_SystemFont.GetRival(2).Replace("@", m_iLastTotalRank.ToString()) + " (" + m_iLastScore + " P)";

            descGrp.sprLeagueIcon.spriteName = "ico_rival_g" + m_iTodayLeague;
            descGrp.sprLeagueIcon.MakePixelPerfect();
        }
        

        // The reward count comes from the rival manager, and each row is filled by
        // RewardItemChanged.
        int iRewardCount = RF2UI_Control.instance().rival_Manager.GetAllRewardCount();
        mDraggablePanelReward.Init(iRewardCount, RewardItemChanged);
    }
    #endregion

    /// <summary>
    /// Reads ResultGrp's before and next leagues, so it is only meaningful after a successful
    /// result reply.
    /// </summary>
    public void ShowLeagueChange()
    {
        viewKind = RivalViewKind.ChangeLeague;

        goBaseWindow.SetActive(false);
        goRivalResult.SetActive(false);
        goTodayLeague.SetActive(false);
        goLeagueChange.SetActive(true);
        goWaitResult.SetActive(false);

        lastBattleGrp.Root.SetActive(false);

        leagueChangeGrp.labTitle.text = RF2UI_Control.instance().m_UI_SystemFont.GetRival(5);
        leagueChangeGrp.labLeagueNameBefore.text = RF2UI_Control.instance().m_UI_SystemFont.GetRival(6 + ResultGrp.beforeLeague);
        leagueChangeGrp.labLeagueNameCurrent.text = RF2UI_Control.instance().m_UI_SystemFont.GetRival(6 + ResultGrp.nextLeague);

        leagueChangeGrp.sprBeforeLeagueIcon.spriteName = "ico_rival_g" + ResultGrp.beforeLeague;
        leagueChangeGrp.sprBeforeLeagueIcon.MakePixelPerfect();

        leagueChangeGrp.sprCurrentLeagueIcon.spriteName = "ico_rival_g" + ResultGrp.nextLeague;
        leagueChangeGrp.sprCurrentLeagueIcon.MakePixelPerfect();
    }

    /// <summary>
    /// m_iTodayLeague comes from whichever of the ranking or result replies arrived last.
    /// </summary>
    public void ShowTodayLeague()
    {
        viewKind = RivalViewKind.TodayLeague;

        goBaseWindow.SetActive(false);
        goRivalResult.SetActive(false);
        goLeagueChange.SetActive(false);
        goTodayLeague.SetActive(true);
        goWaitResult.SetActive(false);

        lastBattleGrp.Root.SetActive(false);

        toadyLeagueGrp.labTitle.text = RF2UI_Control.instance().m_UI_SystemFont.GetRival(5);
        toadyLeagueGrp.labLeagueName.text = RF2UI_Control.instance().m_UI_SystemFont.GetRival(6 + m_iTodayLeague);
        toadyLeagueGrp.sprLeagueIcon.spriteName = "ico_rival_g" + m_iTodayLeague;
        toadyLeagueGrp.sprLeagueIcon.MakePixelPerfect();
    }

    /// <summary>
    /// The wait screen's view kind falls into ClosePopup's final branch, so closing it destroys the
    /// popup.
    /// </summary>
    public void ShowWaitResult()
    {
        viewKind = RivalViewKind.WaitRsult;
        
        goBaseWindow.SetActive(false);
        goRivalResult.SetActive(false);
        goLeagueChange.SetActive(false);
        goTodayLeague.SetActive(false);
        goWaitResult.SetActive(true);

        lastBattleGrp.Root.SetActive(false);

        waitResultGrp.labWaitResultTxt.text = RF2UI_Control.instance().m_UI_SystemFont.GetRival(12);
    }

    /// <summary>
    /// The flag is raised before the request so that no click can advance the sequence until the
    /// reply clears it.
    /// </summary>
    public void ShowLastBattle()
    {
        bWaitPacket = true;
        RF2UI_Control.instance().facebook_json.SetJsonData((int)eProtocol722.getLastBattle, true,     OnReceiveLastBattle);
    }

    void OnReceiveLastBattle(string wwwdata)
    {
        Result_7410 resultData = JsonReader.Deserialize<Result_7410>(wwwdata);

        // Cleared before branching so that input is unblocked on both success and failure.
        bWaitPacket = false;

        if (resultData.ret == 1)
        {
            viewKind = RivalViewKind.LastBattle;

            goBaseWindow.SetActive(false);
            goRivalResult.SetActive(false);
            goLeagueChange.SetActive(false);
            goTodayLeague.SetActive(false);
            goWaitResult.SetActive(false);

            lastBattleGrp.Root.SetActive(true);

            lastBattleGrp.labTitleTxt.text = RF2UI_Control.instance().m_UI_SystemFont.GetRival(27);

            lastBattleGrp.labWinCount.text = resultData.data.my_info.winCount.ToString();
            lastBattleGrp.labDrawCount.text = resultData.data.my_info.drawCount.ToString();
            lastBattleGrp.labLoseCount.text = resultData.data.my_info.loseCount.ToString();
            lastBattleGrp.labRivalPoint.text = resultData.data.my_info.getRivalPoint.ToString();
            lastBattleGrp.labGotchaPoint.text = resultData.data.my_info.getToken.ToString();
        }
        else
        {
            // On failure the summary is skipped and the sequence moves on as if the summary had
            // been closed.
            if (ResultGrp.beforeLeague != ResultGrp.nextLeague)
                ShowLeagueChange();
            else
                ShowTodayLeague();
        }
    }

    /// <summary>
    /// FindIndex gives -1 when no entry matches, which is the "absent" test OnReceiveRanking relies
    /// on. With duplicate user indexes the first match wins.
    /// </summary>
    public int GetIndexMyAtt(int userIndex)
    {
        int iFind = rankingData.data.my_att_user_list.FindIndex(x => x.uIndex == userIndex);

        return iFind;
    }

    public int GetIndexOtherAtt(int userIndex)
    {
        int iFind = rankingData.data.other_att_user_list.FindIndex(x => x.uIndex == userIndex);

        return iFind;
    }

    /// <summary>
    /// Returns -1 when the user is not in the list, so callers can tell there is no battle from a
    /// real index.
    /// </summary>
    public long GetMyAttBattleIndex(int userIndex)
    {
        BattleUserData buData = rankingData.data.my_att_user_list.Find(x=>x.uIndex == userIndex);
        if (buData == null)
            return -1;

        return buData.battleIndex;
    }

    public long GetOtherAttBattleIndex(int userIndex)
    {
        BattleUserData buData = rankingData.data.other_att_user_list.Find(x => x.uIndex == userIndex);
        if (buData == null)
            return -1;

        return buData.battleIndex;
    }

    /// <summary>
    /// Marks the attack result as seen and updates the matching ranking row's battle kind with the
    /// same winFlag mapping used when the rows were built. Any other winFlag leaves the row's kind
    /// unchanged.
    /// </summary>
    public void ChangeViewResult(int userIndex, int winFlag)
    {
        int iFind = rankingData.data.my_att_user_list.FindIndex(x => x.uIndex == userIndex);

        if (iFind >= 0)
        {
            rankingData.data.my_att_user_list[iFind].viewResult = 1;
            rankingData.data.my_att_user_list[iFind].winFlag = winFlag;
        }

        iFind = rankingData.data.list.FindIndex(x => x.uIndex == userIndex);

        if(iFind >=0)
        {
            if (winFlag == 0)
                rankingData.data.list[iFind].battleKind = RivalBattleKind.EndBattle_Lose;
            else if (winFlag == 1)
                rankingData.data.list[iFind].battleKind = RivalBattleKind.EndBattle_WIN;
            else if (winFlag == 2)
                rankingData.data.list[iFind].battleKind = RivalBattleKind.EndBattle_Draw;
           
        }       
    }

    #region RivalToken
    /// <summary>
    /// Blocks input until the reply arrives. OnReceiveRP lifts the block on both its success and
    /// failure paths.
    /// </summary>
    public void OnClickGetRP()
    {
        RF2UI_Control.instance().BlockCollider(true);
        RF2UI_Control.instance().facebook_json.SetJsonData((int)eProtocol722.requestRivalToken, true, OnReceiveRP);
    }

    void OnReceiveRP(string wwwdata)
    {
        Result_7411 data = JsonReader.Deserialize<Result_7411>(wwwdata);

        if(data.ret == 1)
        {
            // Updates the player's round count and token total from the reply, then shows the
            // tokens gained in the reward popup.
            Player.Instance().TotalRivalBattleRound = data.data.battle_round;
            Player.Instance().GotchaPoint = data.data.myToken;

            RF2UI_Control.instance().popup_control.SetRewardPopupIcon((int)CSharp_TutorialLib.CONSTANTS.POPUP_ICON.POPUP_ICON_TOKEN);
            RF2UI_Control.instance().popup_control.SetRewardPopup_Value((data.data.getToken).ToString());
            RF2UI_Control.instance().popup_control.ShowRewardPopup(true);

            Analytics.Adbrix.Instance.AdbrixRetention("Get_Rival_Bonus_RP");
        }
        else
        {
            // Any ret other than 1 shows general popup 32 with an OK button.
            RF2UI_Control.instance().popup_control.ShowGeneralPopup(32, RF2UI_Popup_Control.PopupType.PB_OK);
        }

        RF2UI_Control.instance().BlockCollider(false);
    }
    #endregion
}

#endregion
