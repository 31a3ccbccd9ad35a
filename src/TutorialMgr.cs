/*
 * Runs scripted, step-by-step tutorials as an overlay on the map, battle, aquarium, gacha and shop
 * screens. Each entry of tutorials holds a chain of step_data records. StartTutorial resets the
 * overlay and calls NextStep, which follows each step's next_num link and hands the step to
 * SetTutorial; SetTutorial switches the background panel by bg_kind and, by the step's action
 * number, places highlight groups over real UI, fills dialogue labels from the help text and arms
 * gauges, timers or touch input. Steps advance from OnClickTalk once bEnableNext is set, from
 * OnClickBtn (which forwards the click to the real UI), or from callbacks such as OpenToAqua or
 * CheckDescFeeverTuto. A next_num of -1 blocks further input and reports the end, and EndTutorial
 * or CloseTutorial then take the overlay down. Update animates the practice gauges and the
 * casting-spot focus, and while registered with TouchManager the class reads vertical drags for
 * the hook-slider and crazy-block steps.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TutorialMgr : MonoBehaviour, TouchObject
{
    /// <summary>
    /// Cached scene instance, filled lazily by Instance().
    /// </summary>
    private static TutorialMgr inst = null;

    // Tutorial numbers named in the code (the tutorials index): 7 the crazy block, 11 the crazy
    // failure (ends back in battle like 7), 4 the first equip; the fish jump tutorials have no
    // number of their own, so they never match.
    public enum TUTORIAL_TYPE { INTERVAL_eType = 7 }
    public enum eTutorialType { CrazyFail = 11 }
    public static class TYPE { public const int TUTORIAL_TYPE_JUMP = 19, TUTORIAL_TYPE_BOSS_JUMP = 20; }
    public static class TutoStep { public const int Step_004_First_Equip = 4; }
    /// <summary>
    /// Help text keyed by the decimal string of a dialogue number; loaded by ChangeLang and read
    /// only through GetString.
    /// </summary>
    private Dictionary<string, object> dicHelpTxt; 
    
    /// <summary>
    /// Searches the scene only while the cache is null, so if no TutorialMgr exists the result is
    /// null and the search is repeated on the next call.
    /// </summary>
    public static TutorialMgr Instance()
    {
        if (inst == null)
            inst = FindObjectOfType(typeof(TutorialMgr)) as TutorialMgr;
        return inst;
    }

    /// <summary>
    /// GetString reads dicHelpTxt without a null check, so this has to have run before any step
    /// shows dialogue; calling it again swaps the text to whatever the folder now holds.
    /// </summary>
    public void ChangeLang()
    {
        dicHelpTxt = FileIO.Instance().loadJsonData("Data/Help/");
    }

    /// <summary>
    /// A number becomes its decimal text (92 becomes "92"); a key that is not loaded yields an
    /// empty string, so the label goes blank instead of throwing.
    /// </summary>
    public string GetString(int key_num)
    {
        string key = key_num.ToString();
        if (dicHelpTxt.ContainsKey(key))
            return dicHelpTxt[key].ToString();
        return string.Empty;
    }
   
    /// <summary>
    /// Maps the last quest ID to a 1-based quest number: lastQuestID 1005 gives 1005 - 1000 + 1 =
    /// 6.
    /// </summary>
    public void CheckSelectMapTutorial()
    {
        int questID = RF2UI_Control.instance().mainQuest_Mamanger.lastQuestID - 1000 + 1;

        // The first tutorial takes priority; m_iNextTutorialNum of 1 makes action 3 point at road
        // point index 0.
        if (tutorials[0].bIsEnd == false) //첫 낚시 여부 체크
        {
            m_iNextTutorialNum = 1;
            StartTutorial(0);
        }
        else if (questID >= 1 && questID <= 9 && questID != 7 && isEndTutorial(questID) == false)// 최근 낚시 끝나지 않았을 경우
        {
            // Tutorial 10 is the one StartTutorial lets run again after it ends; the quest number
            // is kept so action 3 highlights that quest's road point (questID - 1).
            m_iNextTutorialNum = questID;
            StartTutorial(10);
        }
    }

    /// <summary>
    /// Casting-spot focus cycling: started by action 64, stopped by action 62, ticked in Update.
    /// </summary>
    float m_fCastingSpotTime = 0f;
    int m_iCastingSpotIndex = 0;
    bool bCastingSpotTimer = false;

    /// <summary>
    /// Root of the overlay; StartTutorial shows it, and PauseTutorial, CloseTutorial and
    /// EndTutorial hide it.
    /// </summary>
    public GameObject goTutorialPanel;
    /// <summary>
    /// Background panels indexed by a step's bg_kind; SetTutorial keeps at most one of them active.
    /// </summary>
    public GameObject[] goBGs;

    /// <summary>
    /// Dialogue labels; every action that shows text writes to a fixed one of these.
    /// </summary>
    public UILabel labTalk0;//대사 라벨
    public UILabel labTalk4;//대사 라벨
    public UILabel labTalk6;
    public UILabel labTalk8;
    public UILabel labTalk9;
    public UILabel labTalk10;
    public UILabel labTalk11;
    public UILabel labTalk13;
    public UILabel labTalk15;
    public UILabel labTalk18;
    public UILabel labTalk19;
    public UILabel labTalk20;
    public UILabel labTalk22;
    public UILabel labTalk23;

    /// <summary>
    /// Highlight copies of real controls; SetTutorial moves each one to the world position of the
    /// control it stands for, so the overlay lines up whatever the screen layout.
    /// </summary>
    public Transform trGoRoadBtn;
    public Transform trRoadPoint;
    public Transform trEnterRoadBtn;
    public Transform trSwipeUI;
    public Transform trNextStage;
    public Transform trNextStar;
    public Transform trNextStageBtn;
    public GameObject goNextStageBtn;
    public UILabel labNextStageNum;

	public Transform trAquaGrp;
    public GameObject goAquaBtn;
	public UILabel labAqua;
    public GameObject goAquaCircle;
    public GameObject goAquaHand;

    public Transform trMenu_AquaGrp;
    public GameObject goMenu_AquaBtn;
    public GameObject goMenu_AquaCircle;
    public GameObject goMenu_AquaHand;

    public Transform trAquaUI_BackBtn;
    public GameObject goAquaUI_BackBtn;

    public Transform trMenu_GotchaGrp;
    public GameObject goMenu_GotchaBtn;
    public GameObject goMenu_GotchaCircle;
    public GameObject goMenu_GotchaHand;

    public GameObject goGotchaKind;
    public Transform trNormalGotchaBtn;
    public Transform trGotcha_BackBtn;

    public Transform trMenu_InvenGrp;
    public GameObject goMenu_InvenBtn;
    public GameObject goMenu_InvenCircle;
    public GameObject goMenu_InvenHand;

    public Transform trRodEquipGrp;
    public UILabel labEquipTxt;
    public Transform trRodUpgradGrp;
    public GameObject goRodUpgradBtn;
    public GameObject goRodUpgradeHand;
    public GameObject goRodUpgradeCircle;

    public Transform trShopBackBtnGrp;

    public Transform trQuestIndicate;
    public Transform trRodAmountGrp;
    public UILabel labRodAmountTxt;

    public Transform trRepairAlllGrp;
    public GameObject goRepairBtn;
    public GameObject goRepairCircle;
    public GameObject goRepairHand;

    public Transform trQuestRareIcon;

    public GameObject goTuto22GemIcon;

    public Transform swipeCamera;
    public GameObject goRod;
    public GameObject goEnergy;

    public Transform trQuestGradeGrp;
    public GameObject goContentGotchaKind;
    public GameObject goContentGradeKind;
    public GameObject goContentGradeDesc;
    public GameObject goContentCastingSpot;
    public GameObject[] goCastingSpotFocus;
    public GameObject goContentTensionGauge;
    public GameObject goContentDistance;
    public UILabel labLimitFt;
    public UILabel labCurrentFt;

    /// <summary>
    /// Action 9 saves the real swipe prefab's local position here before moving it away, and action
    /// 100 puts it back only if this flag is set.
    /// </summary>
    bool bSavedSwipePos = false;
    Vector3 swipeOrgPos;

	/// <summary>
	/// Indexed by tutorial number, as passed to StartTutorial and IsPlayingTutorial.
	/// </summary>
	public TUTO_DATA[] tutorials;
    /// <summary>
    /// Null means the next NextStep starts at step 0 instead of following next_num.
    /// </summary>
    private TUTO_Action mCurrentTutorial= null;

    /// <summary>
    /// Gates OnClickTalk; SetTutorial clears it on each step and sets it for steps that advance by
    /// tapping, or OnFinishTutoAni sets it later.
    /// </summary>
    bool bEnableNext = false;
    int m_iTutorialIndex = 0;
    int m_iStepIndex = 0;

    /// <summary>
    /// Action of the current step; also read by OnFinishBlockAlpha, CrazyTimer and the crazy gauge
    /// animation hooks.
    /// </summary>
    int m_iActionNum = 0;//현재 튜토 액션 넘버
    int m_iBeforeBgIndex = -1;
    /// <summary>
    /// Index of the active background in goBGs, or -1 when none is shown.
    /// </summary>
    int m_iBgIndex = 0;   

    int m_iTalkNum = 0;

    /// <summary>
    /// True from StartTutorial until CloseTutorial or EndTutorial.
    /// </summary>
    bool m_bIsPlayingTutorial = false;

    /// <summary>
    /// Input masks read by IsPossSwipe, IsPossFever and IsMaskDistance; StartTutorial sets them by
    /// tutorial number and actions 9, 18 and 102 lift or set them.
    /// </summary>
    bool m_bMaskSwipe = false;
    bool m_bMaskFever = false;
    bool m_bMaskFishDistance = false;
    bool m_bWaitDescFever = false;

    /// <summary>
    /// Practice tension gauge driven by Update while m_bCheckTension is set (action 10 through
    /// action 101).
    /// </summary>
    [HideInInspector]
    public UISprite sprTensionGauge;
    bool m_bCheckTension = false;
    bool m_bPressReel = false;

    /// <summary>
    /// One flag per fever gauge point; each lets its point appear only once per fill cycle of the
    /// practice gauge.
    /// </summary>
    bool[] m_bPossMakePoint = new bool[3];
    bool m_bCheckFever = false;

    [HideInInspector]
    public TUTO_FEVER_GAUGE tutoFeverGaugeGrp;
    [HideInInspector]
    public TUTO_FISH_SELL tutoFishSellGrp;
    [HideInInspector]
    public TUTO_TO_AQUA_BTN tutoToAquaGrp;
    [HideInInspector]
    public TUTO_CRAZY tutoCrazy;
    [HideInInspector]
    public TensionWaring_Grp tensionWaringGrp;

    /// <summary>
    /// bCheckFever drives the real hook slider from touch (action 17), unlike m_bCheckFever above,
    /// which drives the practice fever gauge in Update.
    /// </summary>
    bool bCheckFever = false;
    bool bCheckCrazyBlock = false;

    /// <summary>
    /// beforeY holds the previous drag Y; -9999999 marks that there is no previous sample yet.
    /// </summary>
    float beforeY;
    float nowY;
    Vector3 CheckTouchPos;

    bool bIsOnBuyTuto = false;
    /// <summary>
    /// Loop condition of CrazyTimer; clearing it ends the coroutine on its next frame.
    /// </summary>
    bool bCrazyTimer = false;

    /// <summary>
    /// Lets the next OnClickTalk advance once the current step's animation has finished.
    /// </summary>
    public void OnFinishTutoAni()
    {
        bEnableNext = true;
    }

    /// <summary>
    /// Press state is recorded only during tension practice; during fever practice Update sets
    /// m_bPressReel itself.
    /// </summary>
    public void SetPressRell(bool bPress)
    {
        if (m_bCheckTension)
            m_bPressReel = bPress;
    }

    /// <summary>
    /// Steps that show a tappable highlight create it with its collider disabled; this turns it
    /// back on once the fade has finished, so OnClickBtn cannot fire mid-fade. Actions not listed
    /// here change nothing.
    /// </summary>
    public void OnFinishBlockAlpha()
    {
        if (m_iActionNum == 2)
        {
            trGoRoadBtn.gameObject.GetComponent<Collider>().enabled = true;
        }
        else if (m_iActionNum == 6)
        {
            trEnterRoadBtn.gameObject.GetComponent<Collider>().enabled = true;
        }
        else if (m_iActionNum == 23)
        {
            goNextStageBtn.GetComponent<Collider>().enabled = true;
        }
		else if( m_iActionNum == 25 )
		{
			goAquaBtn.GetComponent<Collider>().enabled = true;
		}		
        else if( m_iActionNum == 28 )
        {
            tutoToAquaGrp.goEnergyCrowBtn.transform.GetComponent<Collider>().enabled = true;
        }
        else if( m_iActionNum == 29 )
        {
            goNextStageBtn.GetComponent<Collider>().enabled = true;
        }
        else if (m_iActionNum == 31)
        {        
            goMenu_AquaBtn.GetComponent<Collider>().enabled = true;            
        }
        else if (m_iActionNum == 32)
        {
            goAquaUI_BackBtn.GetComponent<Collider>().enabled = true; 
        }
        else if (m_iActionNum == 34)
        {
            goMenu_GotchaBtn.GetComponent<Collider>().enabled = true;
        }
        else if (m_iActionNum == 37)
        {
            trNormalGotchaBtn.GetComponent<Collider>().enabled = true; 
        }
        else if (m_iActionNum == 40)
        {
            goMenu_InvenBtn.GetComponent<Collider>().enabled = true;
        }
        else if (m_iActionNum == 44)
        {
            goRodUpgradBtn.GetComponent<Collider>().enabled = true; 
        }
        else if (m_iActionNum == 50)
        {
            goRepairBtn.GetComponent<Collider>().enabled = true; 
        }
    }

    /// <summary>
    /// Taps are ignored until the step allows advancing, after the end has been requested, and for
    /// actions 100 and up, which hand control back to the game.
    /// </summary>
    public void OnClickTalk()
    {
        if (!bEnableNext || m_bRequestEnd)
            return;
        if (m_iActionNum >= 100)
            return;

        NextStep();
    }

    /// <summary>
    /// Dispatches on the clicked object's name. In every case the step advances before the click is
    /// forwarded to the real UI handler, so the game still performs the real action; most cases
    /// also disable the collider or hide the group so a second tap cannot advance twice. Names not
    /// listed are ignored.
    /// </summary>
    public void OnClickBtn(GameObject go)
    {
        if (m_bRequestEnd)
            return;

        switch (go.name)
        {
            case "7_Btn_Road":
                go.GetComponent<Collider>().enabled = false;
                NextStep();
                SelectMapPanel.Instance().OnClickLobby(go);
                break;
            case "15_Enter_btn":
                go.GetComponent<Collider>().enabled = false;
                NextStep();
                // During the replayable tutorial 10 this button skips one extra step.
                if (IsPlayingTutorial(10))
                    NextStep();
                RF2UI_Control.instance().popup_control.stageInfoPopup.OnClickBTN(go);
                break;
            case "15_NextStage_btn":
                go.GetComponent<Collider>().enabled = false;
                NextStep();
                RF2UI_Control.instance().popup_control.stageInfoPopup.OnClickResult(go);
                break;
            case "3_Aqua_btn":
                NextStep();
                go.GetComponent<Collider>().enabled = false;
                RF2UI_Control.instance().OnClickBTN_BattleResult(go);
                break;
            case "20_EnergyGrowBtn":
                NextStep();
                go.GetComponent<Collider>().enabled = false;
                RF2UI_Control.instance().goGoToAqua.GetComponent<FishTankToAquaPanel>().OnClickBtn(go);
                break;
            case "162_Aqua_btn":
                trMenu_AquaGrp.gameObject.SetActive(false);
                NextStep();
                go.GetComponent<Collider>().enabled = false;
                RF2UI_Control.instance().OnClickBTN(go);
                break;
            // Back buttons are hidden rather than having their collider disabled.
            case "AquariumBackBtn":
                trAquaUI_BackBtn.gameObject.SetActive(false);
                NextStep();
                AquariumUI.Instance.OnClickAquarium(go);
                break;
            case "160_Gacha_btn":
                trMenu_GotchaGrp.gameObject.SetActive(false);
                NextStep();
                go.GetComponent<Collider>().enabled = false;
                RF2UI_Control.instance().OnClickBTN(go);
                break;
            case "NormalGotchaBtn":
                trNormalGotchaBtn.gameObject.SetActive(false);
                NextStep();
                go.GetComponent<Collider>().enabled = false;
                GotchaUI.Instance.OnGotcha(go);
                break;
            case "GotchaBackBtn":
                trGotcha_BackBtn.gameObject.SetActive(false);
                NextStep();
                GotchaUI.Instance.OnGotcha(go);
                break;
            case "160_Inven_btn":
                trMenu_InvenGrp.gameObject.SetActive(false);
                NextStep();
                go.GetComponent<Collider>().enabled = false;
                RF2UI_Control.instance().OnClickBTN(go);
                break;
            case "220_rod_equp_btn":
                trRodEquipGrp.gameObject.SetActive(false);
                NextStep();
                ShopInven.Instance.OnclickEquipRod();
                break;
            case "220_rod_upgrade_btn":
                trRodUpgradGrp.gameObject.SetActive(false);
                NextStep();
                ShopInven.Instance.OnClickUpgradeRod();
                break;
            case "181_closeShop":
                trShopBackBtnGrp.gameObject.SetActive(false);
                NextStep();
                ShopInven.Instance.OnClickClose();
                break;
            case "RepairByTutorial_btn":
                trRepairAlllGrp.gameObject.SetActive(false);
                NextStep();
                BattleUI.Instance().EquipmentWindow_grp.OnClickBTN_AllRepair(go);
                break;
        }
    }

    /// <summary>
    /// OpenToAqua, EndFishToAqua and OpenAquaUI are called from other UI when the player reaches
    /// that screen: each hides its highlight group and advances one step.
    /// </summary>
    public void OpenToAqua()
    {
        trAquaGrp.gameObject.SetActive(false);
        NextStep();
    }    

    public void EndFishToAqua()
    {
        this.tutoToAquaGrp.goToAquaGrp.SetActive(false);
        NextStep();
    }

    public void OpenAquaUI()
    {
        trMenu_AquaGrp.gameObject.SetActive(false);
        NextStep();
    }

    /// <summary>
    /// After the rod is equipped, waits 0.3 s and then runs OpenAquaUI, which hides the aquarium
    /// menu highlight and advances.
    /// </summary>
    public void EquipIsDone()
    {
        NextTutorialWithWait(0.3f);
    }

    /// <summary>
    /// Does nothing if the warning is already showing, so repeated calls per frame stay cheap; text
    /// comes from help key 92.
    /// </summary>
    public void ShowTensionWarning()
    {
        if (tensionWaringGrp.goWaringWindow.activeSelf) return;
        tensionWaringGrp.labWaring.text = GetString(92);
        tensionWaringGrp.goWaringWindow.SetActive(true);
        tensionWaringGrp.goWaringArrow.SetActive(true);

    }

    /// <summary>
    /// Mirrors ShowTensionWarning and does nothing if the warning is already hidden.
    /// </summary>
    public void ShowOffTensionWarning()
    {
        if (!tensionWaringGrp.goWaringWindow.activeSelf) return;
        tensionWaringGrp.goWaringWindow.SetActive(false);
        tensionWaringGrp.goWaringArrow.SetActive(false);
    }

    public void NextTutorialWithWait(float fWaitTime)
    {
        StartCoroutine(NextTutorial(fWaitTime));
    }

    /// <summary>
    /// Delayed step shared by EquipIsDone (0.3 s) and action 104 (0.1 s); action 51 or 52 stopping
    /// all coroutines cancels a pending one.
    /// </summary>
    IEnumerator NextTutorial(float fWaitTime)
    {
        yield return new WaitForSeconds(fWaitTime);
        TutorialMgr.Instance().OpenAquaUI();
        yield break;
    }

    /// <summary>
    /// Shows the real catch button that action 19 hid, advances, blocks the overlay's copy of the
    /// button, and sets the battle result index to 1.
    /// </summary>
    public void OnClickSellButton()
    {
        if (m_bRequestEnd)
            return;

        RF2UI_Control.instance().BattleResult_grp.TrCatchBtn.gameObject.SetActive(true);

        NextStep();
        tutoFishSellGrp.goCatchBtn.GetComponent<Collider>().enabled = false;
        RF2UI_Control.instance().m_iBattle_Result_index = 1;
    }

    /// <summary>
    /// Outside any tutorial swiping is always allowed; inside one it depends only on m_bMaskSwipe.
    /// </summary>
    public bool IsPossSwipe()
    {
        if (!IsPlayingTutorial())
            return true;

        return !m_bMaskSwipe;
    }

    /// <summary>
    /// Fever is restricted only while tutorial 1 is playing.
    /// </summary>
    public bool IsPossFever()
    {
        if (!IsPlayingTutorial(1))
            return true;

        return !m_bMaskFever;
    }

    public bool IsWaitDescFever()
    {
        return m_bWaitDescFever;
    }

    /// <summary>
    /// True from quest ID 1006 on, which is quest number 7 under CheckSelectMapTutorial's formula
    /// (1006 - 1000 + 1).
    /// </summary>
    public bool IsPossCrazy()
    {
        if (RF2UI_Control.instance().mainQuest_Mamanger.lastQuestID < 1006)
            return false;
        return true;
    }

    /// <summary>
    /// During tutorial 7 blocking is refused for step indices 0 and 1; every other case allows it.
    /// </summary>
    public bool isPossBlockCrazy()
    {
        if (IsPlayingTutorial(7))
        {
            if(m_iStepIndex < 2)
                return false;
        }
        return true;
    }

    /// <summary>
    /// Action 101 sets the wait flag; this consumes it once and advances, so later calls do
    /// nothing.
    /// </summary>
    public void CheckDescFeeverTuto()
    {
        if (m_bWaitDescFever)
        {
            m_bWaitDescFever = false;
            NextStep();
        }
    }

    /// <summary>
    /// Distance masking applies only while tutorial 1 is playing.
    /// </summary>
    public bool IsMaskDistance()
    {
        if (!IsPlayingTutorial(1))
            return false;

        return m_bMaskFishDistance;
    }

    /// <summary>
    /// Ends the touch-driven hook slider step: stops touch input, hides the background and returns
    /// to the previous game state without advancing the step.
    /// </summary>
    public void GoFever()
    {
        TouchManager.DeleteObject(this);
        bCheckFever = false;

        if (m_iBgIndex >= 0)
            goBGs[m_iBgIndex].SetActive(false);

        BackToBattle();        
    }

    /// <summary>
    /// Turns vertical drags into per-event Y deltas. Moved compares against the previous Moved
    /// sample, not the touch start: baseline 100 then 170 gives 70, which cancels a crazy block,
    /// but 100 to 140 to 180 gives two deltas of 40 and never reaches 60.
    /// </summary>
    private void HandleTouch(int touchFingerId, Vector3 touchPosition, TouchPhase touchPhase)
    {
        switch (touchPhase)
        {
            case TouchPhase.Began:
                if (bCheckFever)
                {
                    // The slider is looked up by its object path on every touch event.
                    BattleSliderEvent slider = BattleUI.Instance().transform.parent.Find("UI Root_prefab_Reel").Find("SetTheHook_Slider").GetComponent<BattleSliderEvent>();
                    if (slider.gameObject.activeSelf)
                    {
                        // Resetting to the sentinel makes the first Moved event only set the
                        // baseline, so a new touch does not jump by the distance from the last
                        // one.
                        beforeY = -9999999f;
                        slider.ResetDistance();
                    }
                }
                else if (bCheckCrazyBlock)
                {
                    // Only a touch that begins while the indicator waits for block input starts a
                    // new baseline.
                    if (RF2UI_Control.instance().TensionGague_grp.crazyIndicator.IsWaitBlockInput())
                    {
                        beforeY = -9999999f;
                    }
                }
                break;
            case TouchPhase.Moved:
                {
                    Vector3 tempPos = touchPosition;
                    // Converts the raw screen position in place before its Y is compared.
                    TouchManager.TouchPoint(ref tempPos.x, ref tempPos.y, true);
                    CheckTouchPos = tempPos;

                    if (bCheckFever || bCheckCrazyBlock)
                    {
                        if (beforeY == -9999999f)
                        {
                            beforeY = nowY = CheckTouchPos.y;
                        }
                        else
                        {
                            nowY = CheckTouchPos.y;
                            if (beforeY != nowY)
                            {
                                float distanceY = nowY - beforeY;
                                if (bCheckFever)
                                {
                                    BattleUI.Instance().transform.parent.Find("UI Root_prefab_Reel").Find("SetTheHook_Slider").GetComponent<BattleSliderEvent>().CheckMoveDistance(distanceY);
                                }
                                else if (distanceY >= 60)
                                {   //조이스틱으로 움직이길 시도했을때 
                                    RF2UI_Control.instance().TensionGague_grp.crazyIndicator.CancelCrazy();

                                    bCrazyTimer = false;

                                    bCheckCrazyBlock = false;
                                }
                                beforeY = nowY;
                            }
                        }
                    }                  
                }
                break;
            // Lifting the finger resets the slider distance so the next drag starts from zero.
            case TouchPhase.Ended:
                if (bCheckFever)
                {
                    BattleUI.Instance().transform.parent.Find("UI Root_prefab_Reel").Find("SetTheHook_Slider").GetComponent<BattleSliderEvent>().ResetDistance();                   
                }
                break;
        }
    }

    /// <summary>
    /// These callbacks arrive only while registered with TouchManager (actions 17 and 52).
    /// </summary>
    public void TouchBegin(Touch touch)
    {
        HandleTouch(touch.fingerId, touch.position, TouchPhase.Began);
    }
    public void TouchMoved(Touch touch)
    {
        HandleTouch(touch.fingerId, touch.position, TouchPhase.Moved);
    }
    public void TouchEnded(Touch touch)
    {
        HandleTouch(touch.fingerId, touch.position, TouchPhase.Ended);
    }

    /// <summary>
    /// Only for tutorial 7 at action 51: refills the purple gauge, starts CrazyTimer once, and
    /// shows the gauge instead of the block.
    /// </summary>
    public void InitPuOnUpAni()
    {
        if (IsPlayingTutorial(7) == true && m_iActionNum == 51)
        {
            tutoCrazy.sprCrazyGauge_20.fillAmount = 1f;
            if(bCrazyTimer==false)
            {
                bCrazyTimer = true;
                tutoCrazy.sprCrazyGauge_20.fillAmount = 1f;
                StartCoroutine(CrazyTimer());
            }
            tutoCrazy.goCrazyGauge.SetActive(true);
            tutoCrazy.goCrazyBlcck.SetActive(false);
        }
    }

    /// <summary>
    /// Reverses InitPuOnUpAni's swap, under the same tutorial 7, action 51 condition.
    /// </summary>
    public void EndPuOnUpAni()
    {
        if (IsPlayingTutorial(7) == true && m_iActionNum == 51)
        {
            tutoCrazy.goCrazyGauge.SetActive(false);
            tutoCrazy.goCrazyBlcck.SetActive(true);
        }
    }
    
    /// <summary>
    /// Runs once per frame while bCrazyTimer is set. At action 51 the purple gauge drains in 1.5 s
    /// (at 60 fps about 0.011 per frame) and stops at 0 while the loop keeps running; at action 52
    /// the second gauge drains in 5 s and at zero restarts the block step; other actions just idle.
    /// </summary>
    IEnumerator CrazyTimer()
    {
        while(bCrazyTimer)
        {
             yield return null;

             if (m_iActionNum == 51)
             {
                 float gaugeAmount = Time.deltaTime / 1.5f;
                 if (tutoCrazy.sprCrazyGauge_20.fillAmount > 0)
                 {
                     tutoCrazy.sprCrazyGauge_20.fillAmount -= gaugeAmount;
                     if (tutoCrazy.sprCrazyGauge_20.fillAmount <= 0)
                         tutoCrazy.sprCrazyGauge_20.fillAmount = 0;
                 }
             }
             else if (m_iActionNum == 52)
             {
                 float gaugeAmount = Time.deltaTime / 5.0f;
                 tutoCrazy.sprCrazyGauge_21.fillAmount -= gaugeAmount;
                 Debug.Log("$$$$$$$$$$$$$$ : " + gaugeAmount + " // " + tutoCrazy.sprCrazyGauge_21.fillAmount);
                 if (tutoCrazy.sprCrazyGauge_21.fillAmount <= 0)
                 {
                     bCrazyTimer = false;
                     tutoCrazy.sprCrazyGauge_21.fillAmount = 0;
                     ReStartCrazyBlock();
                 }
            }
        }
        yield break;
    }

    /// <summary>
    /// Rewinds to the current tutorial's second step (step_data[1]) and applies it directly without
    /// NextStep, so m_iStepIndex keeps its value.
    /// </summary>
    private void ReStartCrazyBlock()
    {
        StopCoroutine(CrazyTimer());
        TouchManager.DeleteObject(this);
        bCheckCrazyBlock = false;
        bCrazyTimer = false;

        mCurrentTutorial = tutorials[m_iTutorialIndex].step_data[1];
        SetTutorial();
    }    

    void Update()
    {
        // Every 0.2 s the focus moves to the next spot; the modulo keeps the index cycling through
        // 0 to 4.
        if (bCastingSpotTimer == true)
        {
            m_fCastingSpotTime += Time.deltaTime;
            if (m_fCastingSpotTime >= 0.2f)
            {
                goCastingSpotFocus[m_iCastingSpotIndex].SetActive(false);
                m_iCastingSpotIndex = (m_iCastingSpotIndex + 1) % 5;
                goCastingSpotFocus[m_iCastingSpotIndex].SetActive(true);
                m_fCastingSpotTime = 0.0f;
            }
        }

        // Tension practice: fill rises 0.4 per second while pressed and falls 1.1 per second when
        // released, clamped to 0 to 1, so empty to full takes 2.5 s and full to empty about 0.9 s.
        if (m_bCheckTension)
        {           
            float fAmount = sprTensionGauge.fillAmount;
			
            if (m_bPressReel)
            {
                fAmount += Time.deltaTime * 0.4f;
                if (fAmount > 1f) fAmount = 1f;
            }
            else
            {
                fAmount -= Time.deltaTime * 1.1f;
                if (fAmount < 0f) fAmount = 0f;
            }

            sprTensionGauge.fillAmount = fAmount;
        }
        else if (m_bCheckFever)
        {           
            if (m_bPressReel)
            {
                tutoFeverGaugeGrp.sprTensionGauge.fillAmount += Time.deltaTime * 0.4f;
                // Points appear at 0.4, 0.6 and 0.8 and are collected 0.12 higher (0.52, 0.72,
                // 0.92), each with its own effect number 1 to 3.
                if (tutoFeverGaugeGrp.sprTensionGauge.fillAmount >= 0.4f && m_bPossMakePoint[0])
                {
                    m_bPossMakePoint[0] = false;
                    tutoFeverGaugeGrp.goPointSprite[0].gameObject.SetActive(true);
                    tutoFeverGaugeGrp.goPoint[0].SetActive(true);
                }

                if (tutoFeverGaugeGrp.sprTensionGauge.fillAmount >= 0.52f && tutoFeverGaugeGrp.goPointSprite[0].gameObject.activeSelf)
                {
                    tutoFeverGaugeGrp.GaugeGet[0].ShowGetPointEffect(1, tutoFeverGaugeGrp.goPointSprite[0].transform);
					tutoFeverGaugeGrp.goPointSprite[0].SetActive(false);
                }

                if (tutoFeverGaugeGrp.sprTensionGauge.fillAmount >= 0.6f && m_bPossMakePoint[1])
                {
                    m_bPossMakePoint[1] = false;
					tutoFeverGaugeGrp.goPointSprite[1].SetActive(true);
                    tutoFeverGaugeGrp.goPoint[1].SetActive(true);
                }

                if (tutoFeverGaugeGrp.sprTensionGauge.fillAmount >= 0.72f && tutoFeverGaugeGrp.goPointSprite[1].gameObject.activeSelf)
                {
                    tutoFeverGaugeGrp.GaugeGet[1].ShowGetPointEffect(2, tutoFeverGaugeGrp.goPointSprite[1].transform);
					tutoFeverGaugeGrp.goPointSprite[1].SetActive(false);
                }

                if (tutoFeverGaugeGrp.sprTensionGauge.fillAmount >= 0.8f && m_bPossMakePoint[2])
                {
                    m_bPossMakePoint[2] = false;
					tutoFeverGaugeGrp.goPointSprite[2].SetActive(true);
                    tutoFeverGaugeGrp.goPoint[2].SetActive(true);
                }

                if (tutoFeverGaugeGrp.sprTensionGauge.fillAmount >= 0.92f && tutoFeverGaugeGrp.goPointSprite[2].gameObject.activeSelf)
                {
                    tutoFeverGaugeGrp.GaugeGet[2].ShowGetPointEffect(3, tutoFeverGaugeGrp.goPointSprite[2].transform);
					tutoFeverGaugeGrp.goPointSprite[2].SetActive(false);
                }

                if (tutoFeverGaugeGrp.sprTensionGauge.fillAmount >= 0.95f)
                    m_bPressReel = false;
            }
            else
            {
                tutoFeverGaugeGrp.sprTensionGauge.fillAmount -= Time.deltaTime * 1.0f;
                // A new cycle re-arms the points; ResetPossMakePoint leaves them off while the
                // full-fever effect is active.
                if (tutoFeverGaugeGrp.sprTensionGauge.fillAmount < 0.15f)
                {
                    ResetPossMakePoint();
                    m_bPressReel = true;
                }
            }
        }
    }

    public bool IsPlayingTutorial()
    {
        return m_bIsPlayingTutorial;
    }

    /// <summary>
    /// 튜토리얼 번호를 보고 플레이 중인 튜토리얼 번호가 맞는 상태인지 체크
    /// </summary>
    /// <param name="tutorial_num"></param>
    /// <returns></returns>
    public bool IsPlayingTutorial(int tutorial_num)
    {
        if (!m_bIsPlayingTutorial || m_iTutorialIndex != tutorial_num)
            return false;

        return true;
    }

    /// <summary>
    /// Indexes tutorials directly, so num has to be within the array.
    /// </summary>
    public bool isEndTutorial(int num)
    {
        return tutorials[num].bIsEnd;
    }

    /// <summary>
    /// Indices at or past the array length are ignored.
    /// </summary>
    public void SetEndFlag(int index, bool isEnd)
    {
        if (index >= tutorials.Length)
            return;
        tutorials[index].bIsEnd = isEnd;
    }

    /// <summary>
    /// Remembers the active background and hides the overlay; while paused, NextStep only records
    /// that a step was requested.
    /// </summary>
    public void PauseTutorial()
    {
        m_iSavedBgIndex = m_iBgIndex;

        goTutorialPanel.SetActive(false);
        m_iBgIndex = -1;
        m_bPause = true;
        m_bPauseNext = false;
    }

    /// <summary>
    /// Does nothing unless paused. Restores the background index and panel, then performs at most
    /// one deferred step, however many were requested during the pause.
    /// </summary>
    public void ResumeTutorial()
    {
        if (!m_bPause)
            return;
        m_bPause = false;
        m_iBgIndex = m_iSavedBgIndex;
        goTutorialPanel.SetActive(true);
        if (m_bPauseNext)
            NextStep();
    }

    /// <summary>
    /// Refuses while another tutorial runs, when the tutorial has already ended (except 10, which
    /// may repeat), and during a rival battle in the battle scene. Step index -1 and a null current
    /// step make the first NextStep load step 0.
    /// </summary>
    public void StartTutorial(int tutorial_num)
    {
        if (m_bIsPlayingTutorial)
            return;
        if (tutorial_num != 10 && tutorials[tutorial_num].bIsEnd)
            return;
        if (GameMain.Instance().CurrentScene == GameMain.SceneNum.Battle && RF2UI_Control.instance().rival_Manager.IsRivalBattle == true)
            return;

		ResetBG();

        m_iTutorialIndex = tutorial_num;
        m_iStepIndex = -1;
        goTutorialPanel.SetActive(true);
        m_bIsPlayingTutorial = true;
        this.mCurrentTutorial = null;
        m_bRequestEnd = false;

        // Tutorials 1 to 6 block swipe and fever; 8, 9, 12, 13 and 15 block only swipe; actions
        // later lift these masks.
        if (tutorial_num >= 1 && tutorial_num <= 6)
        {
            m_bMaskSwipe = true;
            m_bMaskFever = true;
        }
        else if (tutorial_num == 8 || tutorial_num == 9 ||
                 tutorial_num == 12 || tutorial_num == 13 || tutorial_num == 15)
        {
            m_bMaskSwipe = true;
        }

        NextStep();
    }

    /// <summary>
    /// Follows next_num from the current step, or starts at step 0 when there is none.
    /// </summary>
    public void NextStep()
    {
        if (m_bPause)
        {
            m_bPauseNext = true;
            return;
        }

        if (m_bRequestEnd)
            return;

        if (mCurrentTutorial == null)
            m_iStepIndex = 0;
        else
            m_iStepIndex = mCurrentTutorial.next_num;

        // -1 ends the chain: the overlay stays up but m_bRequestEnd blocks further steps and
        // clicks, and the tutorial number is reported through ReqHelpEnd.
        if (m_iStepIndex == -1)
        {
            m_bRequestEnd = true;
            RF2UI_Control.instance().facebook_json.ReqHelpEnd(m_iTutorialIndex);            
            return;
        }

        // The step index is used directly as an index into the tutorial's step_data.
        mCurrentTutorial = tutorials[m_iTutorialIndex].step_data[m_iStepIndex];
        SetTutorial();
    }

    /// <summary>
    /// Hides the overlay without marking the tutorial ended, so StartTutorial can run it again.
    /// </summary>
    public void CloseTutorial()
    {
        bEnableNext = false;
        this.mCurrentTutorial = null;
        m_bIsPlayingTutorial = false;
        goTutorialPanel.SetActive(false);
    }

    /// <summary>
    /// Marks the tutorial ended, applies per-tutorial cleanup, hides the overlay, and sends a
    /// first-time-experience analytics event named after the tutorial number, e.g. "EndTutorial_7".
    /// </summary>
    public void EndTutorial()
    {
        tutorials[m_iTutorialIndex].bIsEnd = true;
        bEnableNext = false;
        this.mCurrentTutorial = null;
        m_bIsPlayingTutorial = false;

        // Tutorial 2 leaves the next-stage highlights on screen, so they are hidden here.
        if (m_iTutorialIndex == 2)
        {
            trNextStage.gameObject.SetActive(false);
            trNextStar.gameObject.SetActive(false);
        }
        else if (m_iTutorialIndex == 7 || m_iTutorialIndex == 11)// 크레이지, 잡몹 호출
        {
            BackToBattle();
        }
        else if (m_iTutorialIndex == 12)//피쉬탱크
        {
            trMenu_InvenGrp.gameObject.SetActive(false);
        }
        else if (m_iTutorialIndex == 17 || m_iTutorialIndex == 18) // 글로벌 마사지 튜토리얼 대비
        {
            StateManager.Instance().ChangeState(eState.state_Idle);
        }

        goTutorialPanel.SetActive(false);
        ResetContent();
        //ADbrix FirstTimeExperience
        var adbrix = MonoSingleton<Analytics.Adbrix>.Instance;
        adbrix.AdbrixFirstTimeExperience("EndTutorial_" + m_iTutorialIndex);
    }

    /// <summary>
    /// m_bRequestEnd is set when the step chain ends and cleared only by StartTutorial;
    /// m_iNextTutorialNum is a 1-based quest number used by action 3.
    /// </summary>
    bool m_bRequestEnd = false;
    int m_iNextTutorialNum = 1;

    /// <summary>
    /// Applies mCurrentTutorial. Many actions come in pairs: the first places a highlight with a
    /// circle, a disabled collider and tap-to-continue; the next swaps in the hand, and
    /// OnFinishBlockAlpha enables the collider. Actions 100 and up return control to the game.
    /// </summary>
    void SetTutorial()
    {
        bEnableNext = false;

        int bg = mCurrentTutorial.bg_kind;
        m_iActionNum = mCurrentTutorial.action;

        // Backgrounds switch only when bg_kind changes: moving from 0 to 4 hides goBGs[0] and
        // shows goBGs[4]; a bg_kind of -1 hides the old one and shows none.
        if (m_iBgIndex != bg)
        {
            if (m_iBgIndex >= 0)
                goBGs[m_iBgIndex].SetActive(false);
            m_iBgIndex = bg;
            if (m_iBgIndex >= 0)
                goBGs[m_iBgIndex].SetActive(true);
        }

        // Action 0 shows text but does not enable advancing; that waits for OnFinishTutoAni.
        if (m_iActionNum == 0)
        {
            this.labTalk0.text = GetString(mCurrentTutorial.dialogue_num);
        }
        else if (m_iActionNum == 1)//안내 말풍선 (페이드 아웃 효과 있는것)
        {
            // Text and tap-to-continue are set only when background 0 is active.
            if (m_iBgIndex == 0)
            {
                bEnableNext = true;
                this.labTalk0.text = GetString(mCurrentTutorial.dialogue_num);
            }
        }
        else if (m_iActionNum == 2)//로비 버튼 페이드
        {
            // Highlight sits over the map's lobby button, disabled until the fade ends.
            trGoRoadBtn.position = SelectMapPanel.Instance().trGoRoad.position;
            trGoRoadBtn.gameObject.GetComponent<Collider>().enabled = false;
        }
        else if (m_iActionNum == 3)
        {
            // Road point index is the quest number minus one, e.g. quest 6 uses mRoadPoint[5].
            trRoadPoint.GetComponent<RoadPoint>().SetIndexByTutorial(m_iNextTutorialNum - 1);
            trRoadPoint.position = SelectMapPanel.Instance().mRoadPoint[m_iNextTutorialNum-1].transform.position;
        }
        else if (m_iActionNum == 4)//안내 말풍선 - 낚시 시작
        {
            this.labTalk4.text = GetString(mCurrentTutorial.dialogue_num);
        }
        else if (m_iActionNum == 5)
        {
            // Same as action 1 but only with background 4.
            if (m_iBgIndex == 4)
            {
                bEnableNext = true;
                this.labTalk4.text = GetString(mCurrentTutorial.dialogue_num);
            }
        }
        else if (m_iActionNum == 6)//출발 버튼 페이드
        {
            trEnterRoadBtn.position = RF2UI_Control.instance().popup_control.stageInfoPopup.goBtnGo.transform.position;
            trEnterRoadBtn.gameObject.GetComponent<Collider>().enabled = false;
        }
        else if (m_iActionNum == 7)//휘둘러 교시 - 안내
        {
            goRod.gameObject.SetActive(true);
            goEnergy.gameObject.SetActive(false);
            this.labTalk6.text = GetString(mCurrentTutorial.dialogue_num);
        }
        else if (m_iActionNum == 8)//휘둘러 교시 - 에너지 포커스
        {
            bEnableNext = true;
            goRod.gameObject.SetActive(false);
            goEnergy.gameObject.SetActive(true);
            this.labTalk6.text = GetString(mCurrentTutorial.dialogue_num);
        }
        else if (m_iActionNum == 9)//스와이프 애니
        {
            // The guide camera copies the game camera so the swipe guide is drawn from the same
            // view.
            trSwipeUI.position = BattleUI.Instance().Swpie_prf.transform.position;

            Transform cameraTr = CameraManager.Instance().camCon.transform;
            swipeCamera.position = cameraTr.position;
            swipeCamera.rotation = cameraTr.rotation;

            swipeOrgPos = BattleUI.Instance().Swpie_prf.transform.localPosition;
            bSavedSwipePos = true;

            Vector3 pos = swipeOrgPos;
            // Moves the real swipe prefab 2000 units down, out of view, while the guide shows;
            // action 100 restores it.
            pos.y -= 2000.0f;
            BattleUI.Instance().Swpie_prf.transform.localPosition = pos;
            m_bMaskSwipe = false;
        }
        else if (m_iActionNum == 10)//텐션 조작법
        {
            // Saves the current game state and pauses into the help state; BackToBattle later
            // returns to the saved one.
            StateManager.Instance().SavedChangeState(eState.state_HelpPause);            
            m_bCheckTension = true;
            m_bPressReel = false;
            sprTensionGauge.fillAmount = 0;
            this.labTalk8.text = GetString(mCurrentTutorial.dialogue_num);
        }
        else if (m_iActionNum == 11)
        {
            bEnableNext = true;
            // Plays the background's wait animation on steps that advance by tapping.
            goBGs[m_iBgIndex].GetComponent<Animation>().Play("tuto_wait_btn");
            this.labTalk8.text = GetString(mCurrentTutorial.dialogue_num);
        }
        else if (m_iActionNum == 12)//피버 게이지 - 안내
        {
            tutoFeverGaugeGrp.goInfo1.SetActive(true);
            tutoFeverGaugeGrp.goInfo2.SetActive(false);
            // A half-filled gauge serves as a still picture for the explanation step.
            tutoFeverGaugeGrp.sprTensionGauge.fillAmount = 0.5f;
            this.labTalk9.text = GetString(mCurrentTutorial.dialogue_num);
        }
        else if (m_iActionNum == 13)//피버 게이지 - 조작법
        {
            tutoFeverGaugeGrp.goInfo1.SetActive(false);
            tutoFeverGaugeGrp.goInfo2.SetActive(true);
            tutoFeverGaugeGrp.sprTensionGauge.fillAmount = 0;
            tutoFeverGaugeGrp.sprFeverGauge.value = 0;
            tutoFeverGaugeGrp.goFeverFullEff.SetActive(false);

            for (int i = 0; i < tutoFeverGaugeGrp.goPoint.Length; i++)
                tutoFeverGaugeGrp.goPoint[i].SetActive(false);

            // Starts the practice fever cycle rising from empty.
            m_bPressReel = true;

            m_bCheckFever = true;
            ResetPossMakePoint();

            this.labTalk9.text = GetString(mCurrentTutorial.dialogue_num);
            bEnableNext = true;
            goBGs[m_iBgIndex].GetComponent<Animation>().Play("tuto_wait_btn");
        }
        else if (m_iActionNum == 14)
        {
            StateManager.Instance().SavedChangeState(eState.state_HelpPause);
            this.labTalk10.text = GetString(mCurrentTutorial.dialogue_num);
        }
        else if (m_iActionNum == 15)
        {
            this.labTalk10.text = GetString(mCurrentTutorial.dialogue_num);
        }
        else if (m_iActionNum == 16)//피쉬 확인 - 안내
        {            
            StateManager.Instance().SavedChangeState(eState.state_HelpPause);  
            this.labTalk11.text = GetString(mCurrentTutorial.dialogue_num);
        }
        else if (m_iActionNum == 17)//피쉬 확인 - 조작
        {
            // Registers for touches so the player can drag the real hook slider; GoFever undoes
            // this.
            TouchManager.AddObject(this);

            bCheckFever = true;

        }
        else if (m_iActionNum == 18)//멀어짐 경보 - 안내
        {
            StateManager.Instance().SavedChangeState(eState.state_HelpPause);
            this.labTalk13.text = GetString(mCurrentTutorial.dialogue_num);
            m_bMaskFishDistance = false;
        }
        else if (m_iActionNum == 19)//낚은 피쉬 팔기 - 안내
        {
            // The overlay copies the real catch button's position and texts, then hides the real
            // one until OnClickSellButton.
            tutoFishSellGrp.trBtnGrp.position = RF2UI_Control.instance().BattleResult_grp.TrCatchBtn.position;
            tutoFishSellGrp.labPrice.text = RF2UI_Control.instance().BattleResult_grp.TrCatchBtn.transform.Find("3_Price_Label").transform.GetComponent<UILabel>().text;
            tutoFishSellGrp.labSell.text = RF2UI_Control.instance().BattleResult_grp.TrCatchBtn.transform.Find("3_Catch_Label").transform.GetComponent<UILabel>().text;
            RF2UI_Control.instance().BattleResult_grp.TrCatchBtn.gameObject.SetActive(false);
        }
        else if (m_iActionNum == 20)//다음 스테이지 버튼 hp 설명
        {
            trNextStage.position = RF2UI_Control.instance().popup_control.stageInfoPopup.trNextStage.position;
            trNextStageBtn.position = RF2UI_Control.instance().popup_control.stageInfoPopup.trNextStage.position;
            trNextStar.position = RF2UI_Control.instance().popup_control.stageInfoPopup.trNextStar.position;
            // Shows the tutorial number plus one, e.g. tutorial 2 shows "3".
            labNextStageNum.text = (m_iTutorialIndex + 1).ToString();
            trNextStage.gameObject.SetActive(true);
            trNextStar.gameObject.SetActive(false);
            this.labTalk15.text = GetString(mCurrentTutorial.dialogue_num);
        }
        else if (m_iActionNum == 21)//오른쪽 보너스
        {
            trNextStage.gameObject.SetActive(false);
            trNextStar.gameObject.SetActive(true);
            bEnableNext = true;
            this.labTalk15.text = GetString(mCurrentTutorial.dialogue_num);
        }
        else if (m_iActionNum == 22)//추가 보너스는 다음 낚시
        {
            trNextStage.gameObject.SetActive(false);
            trNextStar.gameObject.SetActive(false);
            bEnableNext = true;
            this.labTalk15.text = GetString(mCurrentTutorial.dialogue_num);
        }
        else if (m_iActionNum == 23)//다음 스테이지 버튼
        {            
            goNextStageBtn.GetComponent<Collider>().enabled = false;
        }
        else if (m_iActionNum == 24)//배열 버튼
        {
            trAquaGrp.position = RF2UI_Control.instance().BattleResult_grp.Aqua_btn.transform.position;
            labAqua.text = RF2UI_Control.instance().m_UI_SystemFont.GetAqua(1);
            goAquaBtn.GetComponent<Collider>().enabled = false;
            goAquaCircle.SetActive(true);
            goAquaHand.SetActive(false);
            trAquaGrp.gameObject.SetActive(true);
            bEnableNext = true;
            this.labTalk0.text = GetString(mCurrentTutorial.dialogue_num);
        }
        else if (m_iActionNum == 25)
        {            
            goAquaCircle.SetActive(false);
            goAquaHand.SetActive(true);
        }
        else if (m_iActionNum == 26)
        {
            tutoToAquaGrp.trToAquaEnergy.position = RF2UI_Control.instance().goGoToAqua.GetComponent<FishTankToAquaPanel>().trEnergyGrow.position;
            tutoToAquaGrp.trToAquaNormal.position = RF2UI_Control.instance().goGoToAqua.GetComponent<FishTankToAquaPanel>().trNormalGrow.position;
            tutoToAquaGrp.labNormalTxt.text = RF2UI_Control.instance().m_UI_SystemFont.GetAqua(10);
            // The energy option shows a count of 0 before its label.
            tutoToAquaGrp.labEnergyTxt.text = "0  " + RF2UI_Control.instance().m_UI_SystemFont.GetAqua(11);
            tutoToAquaGrp.trToAquaNormal.gameObject.SetActive(true);
            tutoToAquaGrp.trToAquaEnergy.gameObject.SetActive(false);
            tutoToAquaGrp.goEnergy_circle.SetActive(true);
            tutoToAquaGrp.goEnergy_hand.SetActive(false);
            tutoToAquaGrp.goEnergyCrowBtn.transform.GetComponent<Collider>().enabled = false;

            tutoToAquaGrp.goToAquaGrp.SetActive(true);
            bEnableNext = true;
            this.labTalk0.text = GetString(mCurrentTutorial.dialogue_num);
        }
        else if (m_iActionNum == 27)
        {
            tutoToAquaGrp.trToAquaNormal.gameObject.SetActive(false);
            tutoToAquaGrp.trToAquaEnergy.gameObject.SetActive(true);
            tutoToAquaGrp.goEnergy_circle.SetActive(true);
            tutoToAquaGrp.goEnergy_hand.SetActive(false);
            bEnableNext = true;
            this.labTalk0.text = GetString(mCurrentTutorial.dialogue_num);
        }
        else if (m_iActionNum == 28)
        {
            tutoToAquaGrp.goEnergyCrowBtn.transform.GetComponent<Collider>().enabled = false;
            tutoToAquaGrp.goEnergy_circle.SetActive(false);
            tutoToAquaGrp.goEnergy_hand.SetActive(true);
        }
        else if (m_iActionNum == 29)
        {
            trNextStage.position = RF2UI_Control.instance().popup_control.stageInfoPopup.trNextStage.position;
            trNextStageBtn.position = RF2UI_Control.instance().popup_control.stageInfoPopup.trNextStage.position;
            trNextStar.position = RF2UI_Control.instance().popup_control.stageInfoPopup.trNextStar.position;
            trNextStage.gameObject.SetActive(true);
            trNextStar.gameObject.SetActive(false);
            labNextStageNum.text = (m_iTutorialIndex + 1).ToString();
            goNextStageBtn.GetComponent<Collider>().enabled = false;
        }
        else if (m_iActionNum == 30)
        {            
            trMenu_AquaGrp.gameObject.SetActive(true);            
            trMenu_AquaGrp.position = RF2UI_Control.instance().Root_Menu_Bottom_Battle.transform.Find("150_Aqua").transform.position;

            goMenu_AquaHand.SetActive(false);
            goMenu_AquaCircle.SetActive(true);
            goMenu_AquaBtn.GetComponent<Collider>().enabled = false;

            bEnableNext = true;
            this.labTalk0.text = GetString(mCurrentTutorial.dialogue_num);            
        }
        else if (m_iActionNum == 31)
        {
            goMenu_AquaHand.SetActive(true);
            goMenu_AquaCircle.SetActive(false);
        }
        else if (m_iActionNum == 32)
        {
            trAquaUI_BackBtn.position = AquariumUI.Instance.trAquaBackBtn.position;
            goAquaUI_BackBtn.GetComponent<Collider>().enabled = false;
            trAquaUI_BackBtn.gameObject.SetActive(true);
        }
        else if (m_iActionNum == 33)
        {            
            trMenu_GotchaGrp.gameObject.SetActive(true);
            trMenu_GotchaGrp.position = RF2UI_Control.instance().Root_Menu_Bottom_Battle.transform.Find("150_Gacha").transform.position;

            goMenu_GotchaHand.SetActive(false);
            goMenu_GotchaCircle.SetActive(true);
            goMenu_GotchaBtn.GetComponent<Collider>().enabled = false;
            bEnableNext = true;
            this.labTalk0.text = GetString(mCurrentTutorial.dialogue_num);
        }
        else if (m_iActionNum == 34)
        {            
            goMenu_GotchaHand.SetActive(true);
            goMenu_GotchaCircle.SetActive(false);
        }
        else if (m_iActionNum == 35)
        {
            goGotchaKind.SetActive(true);
            this.labTalk18.text = GetString(mCurrentTutorial.dialogue_num);
        }
        else if (m_iActionNum == 36)
        {
            goGotchaKind.SetActive(false);
            bEnableNext = true;
            this.labTalk18.text = GetString(mCurrentTutorial.dialogue_num);
        }
        else if (m_iActionNum == 37)
        {
            trNormalGotchaBtn.position = GotchaUI.Instance.normalGotchaBtn.transform.position;
            trNormalGotchaBtn.gameObject.SetActive(true);
            trNormalGotchaBtn.GetComponent<Collider>().enabled = false;
        }
        else if (m_iActionNum == 38)
        {
            trGotcha_BackBtn.position = GotchaUI.Instance.trBackBtn.position;
            trGotcha_BackBtn.gameObject.SetActive(true);
        }
        else if (m_iActionNum == 39)
        {
            trMenu_InvenGrp.gameObject.SetActive(true);
            trMenu_InvenGrp.position = RF2UI_Control.instance().Root_Menu_Bottom_Battle.transform.Find("200_Inven").transform.position;

            goMenu_InvenHand.SetActive(false);
            goMenu_InvenCircle.SetActive(true);
            goMenu_InvenBtn.GetComponent<Collider>().enabled = false;
            bEnableNext = true;
            this.labTalk0.text = GetString(mCurrentTutorial.dialogue_num);
        }
        else if (m_iActionNum == 40)
        {            
            goMenu_InvenHand.SetActive(true);
            goMenu_InvenCircle.SetActive(false);
        }
        else if (m_iActionNum == 41)
        {
            trRodEquipGrp.position = ShopInven.Instance.trRodEquipBtnGrp.position;
            labEquipTxt.text = RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip(6);
            trRodEquipGrp.gameObject.SetActive(true);
        }
        else if (m_iActionNum == 42)
        {
            trRodAmountGrp.position = ShopInven.Instance.trRodAmountGrp.position;
            labRodAmountTxt.text = RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip(10);
            trRodAmountGrp.gameObject.SetActive(true);

            // If the player holds none of rod 101, rod 102 is added once, using 101's longIndex,
            // and the shop list is refreshed before the amount is explained.
            RodData tempData = Player.Instance().Inventory.GetRodDataFromID(101);
            if (tempData.CurCount == 0)
            {                
                Player.Instance().Inventory.AddRodByID(102, tempData.longIndex,1);
                ShopInven.Instance.ReflashItemInfo();
            }

            bEnableNext = true;
            this.labTalk0.text = GetString(mCurrentTutorial.dialogue_num);
        }
        else if (m_iActionNum == 43)
        {  
            trRodAmountGrp.gameObject.SetActive(false);
            trRodUpgradGrp.position = ShopInven.Instance.trRodUpgradeBtnGrp.position;
            goRodUpgradeHand.SetActive(false);
            goRodUpgradeCircle.SetActive(true);
            goRodUpgradBtn.GetComponent<Collider>().enabled = false;    
            trRodUpgradGrp.gameObject.SetActive(true);
            bEnableNext = true;
            this.labTalk0.text = GetString(mCurrentTutorial.dialogue_num);
        }
        else if (m_iActionNum == 44)
        {
            goRodUpgradeHand.SetActive(true);
            goRodUpgradeCircle.SetActive(false);
        }
        else if (m_iActionNum == 45)
        {
            trShopBackBtnGrp.position = ShopInven.Instance.trCloseBtnGrp.position;
            trShopBackBtnGrp.gameObject.SetActive(true);
        }
        else if (m_iActionNum == 46)//피쉬리스트 - 안내
        {
            StateManager.Instance().SavedChangeState(eState.state_HelpPause);           
            // Points at the second fish indicator of the tension gauge group.
            trQuestIndicate.position = RF2UI_Control.instance().TensionGague_grp.SprIndicateFish[1].transform.position;
            trQuestIndicate.gameObject.SetActive(true);
            this.labTalk0.text = GetString(mCurrentTutorial.dialogue_num);
        }
        else if (m_iActionNum == 47)//피쉬 리스트 - 가챠 안내
        {
            trQuestIndicate.gameObject.SetActive(false);
            // Clears every content panel so only the one for this step shows.
            ResetContent();
            goContentGotchaKind.SetActive(true);
            this.labTalk19.text = GetString(mCurrentTutorial.dialogue_num);           
        }
        else if (m_iActionNum == 48)//피쉬 리스트 - 등급 까지 알림
        {            
            bEnableNext = true;
            goBGs[m_iBgIndex].GetComponent<Animation>().Play("tuto_wait_btn");
            this.labTalk19.text = GetString(mCurrentTutorial.dialogue_num); 
        }
        else if (m_iActionNum == 49)
        {
            trRepairAlllGrp.position = BattleUI.Instance().EquipmentWindow_grp.trRapairAllBtn.position;
            goRepairBtn.GetComponent<Collider>().enabled = false;
            goRepairCircle.SetActive(true);
            goRepairHand.SetActive(false);
            trRepairAlllGrp.gameObject.SetActive(true);
            bEnableNext = true;
            this.labTalk0.text = GetString(mCurrentTutorial.dialogue_num);
        }
        else if (m_iActionNum == 50)
        {
            goRepairCircle.SetActive(false);
            goRepairHand.SetActive(true);
        }
        else if (m_iActionNum == 51)// 크레이지 purple
        {
            // Stops every coroutine on this component, including a running CrazyTimer or a delayed
            // NextTutorial, before the purple gauge is shown full.
            this.StopAllCoroutines();
            tutoCrazy.goCrazyGauge.SetActive(true);
            tutoCrazy.goCrazyBlcck.SetActive(false);
            tutoCrazy.sprCrazyGauge_20.fillAmount = 1.0f;
            this.labTalk20.text = GetString(mCurrentTutorial.dialogue_num);
        }
        else if (m_iActionNum == 52)
        {
            // Starts the block step afresh: touch input on, second gauge full, a new CrazyTimer
            // that restarts the step if the gauge empties.
            this.StopAllCoroutines();
            TouchManager.AddObject(this);
            bCheckCrazyBlock = true;
            tutoCrazy.sprCrazyGauge_21.fillAmount = 1.0f;
            bCrazyTimer = true;
            StartCoroutine(CrazyTimer());
        }
        else if (m_iActionNum == 53)
        {
            trQuestRareIcon.position = BattleUI.Instance().goQuestInfo_RareIcon.transform.position;
            trQuestRareIcon.gameObject.SetActive(true);
            this.labTalk0.text = GetString(mCurrentTutorial.dialogue_num);
        }
        else if (m_iActionNum == 54)
        {
            trQuestRareIcon.gameObject.SetActive(false);
            goTuto22GemIcon.SetActive(false);
            this.labTalk22.text = GetString(mCurrentTutorial.dialogue_num);
        }
        else if (m_iActionNum == 55)
        {
            goTuto22GemIcon.SetActive(true);
            bEnableNext = true;
            this.labTalk22.text = GetString(mCurrentTutorial.dialogue_num);
            goBGs[m_iBgIndex].GetComponent<Animation>().Play("tuto_wait_btn");
        }
        else if (m_iActionNum == 56)
        {
            this.labTalk0.text = GetString(mCurrentTutorial.dialogue_num);
        }
        else if (m_iActionNum == 57)
        {
            StateManager.Instance().SavedChangeState(eState.state_HelpPause);
            this.labTalk23.text = GetString(mCurrentTutorial.dialogue_num);
        }
        else if (m_iActionNum == 58)
        {
            this.labTalk23.text = GetString(mCurrentTutorial.dialogue_num);
            bEnableNext = true;
            goBGs[m_iBgIndex].GetComponent<Animation>().Play("tuto_wait_btn");
        }
        else if (m_iActionNum == 59)
        {
            trQuestGradeGrp.position = BattleUI.Instance().sprQuestInfo_Grade.transform.position;
            trQuestGradeGrp.gameObject.SetActive(true);
            this.labTalk0.text = GetString(mCurrentTutorial.dialogue_num);
        }
        else if (m_iActionNum == 60)
        {
            trQuestGradeGrp.gameObject.SetActive(false);
            ResetContent();
            this.labTalk19.text = GetString(mCurrentTutorial.dialogue_num);
        }
        else if (m_iActionNum == 61)
        {
            ResetContent();
            goContentGradeDesc.SetActive(true);
            bEnableNext = true;
            goBGs[m_iBgIndex].GetComponent<Animation>().Play("tuto_wait_btn");
            this.labTalk19.text = GetString(mCurrentTutorial.dialogue_num);
        }
        else if (m_iActionNum == 62)
        {
            ResetContent();
            // Stops the casting-spot cycling started by action 64.
            bCastingSpotTimer = false;
            this.labTalk0.text = GetString(mCurrentTutorial.dialogue_num);
        }
        else if (m_iActionNum == 63)
        {
            this.labTalk0.text = GetString(mCurrentTutorial.dialogue_num);
        }
        else if (m_iActionNum == 64)
        {
            ResetContent();
            goContentCastingSpot.SetActive(true);
            // Starts with only the first focus object active, then Update cycles every 0.2 s.
            for (int i = 0; i < goCastingSpotFocus.Length; i++)
                goCastingSpotFocus[i].SetActive(false);
            m_iCastingSpotIndex = 0;
            goCastingSpotFocus[m_iCastingSpotIndex].SetActive(true);
            m_fCastingSpotTime = 0.0f;
            bCastingSpotTimer = true;
            this.labTalk19.text = GetString(mCurrentTutorial.dialogue_num);
        }
        else if (m_iActionNum == 65)
        {
            ResetContent();
            goContentTensionGauge.SetActive(true);
            this.labTalk19.text = GetString(mCurrentTutorial.dialogue_num);
        }
        else if (m_iActionNum == 66)
        {
            ResetContent();

            // Copies the live limit and current distance texts so the explanation shows the
            // current values.
            this.labLimitFt.text = RF2UI_Control.instance().TensionGague_grp.Lable_Limit_Ft.text;
            this.labCurrentFt.text = RF2UI_Control.instance().TensionGague_grp.Lable_Ft.text;
            goContentDistance.SetActive(true);
            this.labTalk19.text = GetString(mCurrentTutorial.dialogue_num);
        }
        else if (m_iActionNum == 100)
        {
            // Restores the swipe prefab only if action 9 moved it during this tutorial.
            if (bSavedSwipePos)
            {
                BattleUI.Instance().Swpie_prf.transform.localPosition = swipeOrgPos;
                bSavedSwipePos = false;
            }
        }
        else if (m_iActionNum == 101)
        {
            // Ends tension practice, returns to battle and waits for CheckDescFeeverTuto to
            // continue.
            m_bCheckTension = false;
            m_bWaitDescFever = true;
            BackToBattle();
        }
        else if (m_iActionNum == 102)
        {
            // Lets fever through but masks distance, hides the hook slider, sets the hook bar to
            // 0.95, resets the hook and returns to battle.
            m_bMaskFever = false;
            m_bMaskFishDistance = true;
            RF2UI_Control.instance().ShowOffSetTheHookSlider();
            Player.Instance().SetTheHookBarValue = 0.95f;
            RF2UI_Control.instance().TensionGague_grp.FeverGauge.SetChangeValue(Player.Instance().SetTheHookBarValue);
            SetTheHookMgr.Instance().ResetHook();
            BackToBattle();
        }
        else if (m_iActionNum == 103)
        {
            BackToBattle();
        }
        else if (m_iActionNum == 104)//태그 숨김
        {
            // Hides the fish indicator, returns to battle and after 0.1 s runs OpenAquaUI, which
            // advances one step.
            trQuestIndicate.gameObject.SetActive(false);
            BackToBattle();
            NextTutorialWithWait(0.1f);
        }
    }

    /// <summary>
    /// Returns to the state saved before the help pause; if that is battle and the reel state is 0,
    /// the reel release sound plays. Any exception in that lookup is swallowed, so the state change
    /// still stands.
    /// </summary>
    private void BackToBattle()
    {
        StateManager.Instance().ChangePrevState();
        if (StateManager.Instance().gameState == eState.state_Battle)
        {
            try
            {
                ReelControl instance = BattleUI.Instance().reelControl;
                if (instance.ReelState == 0)
                {
                    SoundManager.Instance().PlaySnd(SoundManager.eSoundIndex.ReelRelease, true);
                }
            }
            catch
            {
            }
        }
    }

	/// <summary>
	/// Hides every explanation content panel; steps that show one call this first.
	/// </summary>
	private void ResetContent()
    {
        goContentGotchaKind.SetActive(false);
        goContentGradeKind.SetActive(false);
        goContentGradeDesc.SetActive(false);
        goContentCastingSpot.SetActive(false);
        goContentTensionGauge.SetActive(false);
        goContentDistance.SetActive(false);
    }

    /// <summary>
    /// Hides every background and content panel and clears the gauge, mask and swipe flags so a new
    /// tutorial starts without leftovers from the last.
    /// </summary>
    private void ResetBG()
    {
        for (int i = 0; i < goBGs.Length; i++)
            goBGs[i].SetActive(false);

        this.ResetContent();

        m_iBgIndex = -1;
        m_bCheckTension = false;
        m_bPressReel = false;
        m_bCheckFever = false;
        m_bWaitDescFever = false;
        m_bMaskSwipe = false;
        m_bMaskFever = false;
        m_bMaskFishDistance = false;
        bCheckFever = false;
        bSavedSwipePos = false;
    }

    /// <summary>
    /// Each point is armed only when the full-fever effect is not active.
    /// </summary>
    private void ResetPossMakePoint()
    {
        for (int i = 0; i < m_bPossMakePoint.Length; i++)
            m_bPossMakePoint[i] = !tutoFeverGaugeGrp.goFeverFullEff.activeSelf;
    }
    
    private static Dictionary<string, int> li = null;

    /// <summary>
    /// m_bPause makes NextStep defer, m_bPauseNext records a deferred step, and m_iSavedBgIndex
    /// keeps the background index across a pause.
    /// </summary>
    bool m_bPause = false;
    bool m_bPauseNext = false;
    int m_iSavedBgIndex = -1;

}
