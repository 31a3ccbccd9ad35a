/*
 * Controls the idle state between catches, where the player waits and then swipes upward to cast.
 * Start clears what the last round left behind (fish, particles, bonus labels, buffs), prepares
 * the tournament, rival or time-attack round, and may send or show the current quest. Update
 * passes through a chain of gates first: tournament still open, no quest or album popup, loading
 * zoom finished, battle started, no open popup. After a 0.3 s delay it shows the swipe guide and
 * starts any matching tutorial. A long enough upward swipe, handled by TouchBegin and TouchEnded,
 * calls StartFishing. The next Update then arms the rod, and once RodManager reports a cast,
 * energy and equipment are checked before switching to state_Cast.
 */
using UnityEngine;
using System;

public class cSystemIdle : GameSystem
{
    /// <summary>
    /// Minimum swipe length, set when the field is created. Screen.height is an int, so this
    /// divides whole numbers, for example 1920 / 5 = 384 pixels.
    /// </summary>
    float screenHeight = Screen.height / 5;
    /// <summary>
    /// Seconds after Start before a swipe or a cast request is accepted.
    /// </summary>
    float fCanCastTimeMax = 0.3f;
    /// <summary>
    /// While true, Update only polls the popup result through CheckPopupProcess.
    /// </summary>
    bool bPopup;
    /// <summary>
    /// Tells CheckPopupProcess what the OK button should do. 5 opens the bucks shop, 6 goes back to
    /// the harbor, and any other value just closes the popup. End resets it to 0.
    /// </summary>
    int nPopupState = 0;
    /// <summary>
    /// While true, Update stops before any cast handling. Start sets it to false.
    /// </summary>
    bool bIsWaitCast;
    /// <summary>
    /// Which instant repair BucksUseProc should apply.
    /// </summary>
    enum eBucksUse
    {
        none,
        instanceRepaierRod,     //즉시수리
        instanceRepaierLine,    //즉시수리
    }
    /// <summary>
    /// Makes sure the loading zoom is started at most once. Update sets it to true the first time
    /// it gets past the fade check, and this class never clears it.
    /// </summary>
    bool bIsLoadingMap;
    /// <summary>
    /// Set only by a TouchBegin that was accepted. TouchEnded needs it and clears it on every path.
    /// </summary>
    bool bBegenTouch;
    /// <summary>
    /// Set after the tournament-ended popup is shown. From then on Update returns at once.
    /// </summary>
    bool bEndTournamentPopup;

    eBucksUse bucksUse;

    /// <summary>
    /// Screen y of the touch that started the swipe. Unity counts screen y upward from the bottom.
    /// </summary>
    float begin_y;
    float yResult;
    /// <summary>
    /// Cast request from StartFishing. The next Update uses it up.
    /// </summary>
    bool bSetCastTrue;
    /// <summary>
    /// Time since Start, counting up to fCanCastTimeMax, which opens swipe and cast input.
    /// </summary>
    float fCanCastTime;

    // 여러 값들을 초기화 한다!!
    public override void Start()
    {
        bBegenTouch = false;
        bEndTournamentPopup = false;

        BattleUI.Instance().ResetNewFish();
        BattleUI.Instance().ResetBattleCameraView();
        LiftAniManager.Instance().RemoveLiftFish();

        GlobalData.Instance().UnLoadResource();
        RF2UI_Control.instance().facebook_json.Energy_Sync();

        RF2UI_Control uiControl = RF2UI_Control.instance();
        BattleUI.Instance().ShowCastPanel(false);

        // Only one mode is prepared, checked in this order: tournament, then rival battle, then
        // time attack.
        if (RF2UI_Control.instance().m_bIsTournament)
        {
            RF2UI_Control.instance().mTournamentDataMgr.CheckCurrentTournamentTime();
        }
        else if (uiControl.rival_Manager.IsRivalBattle)
        {
            BattleUI.Instance().rivalBattleUI.InitRound();
        }
        else if (uiControl.timeAttack_Manager.IsTimeAttackBattle)
        {
            BattleUI.Instance().timeAttackBattleUI.InitRound();
        }

        // Starts the 0.3 s wait before input again.
        fCanCastTime = 0f;

        BattleUI.Instance().StopBGMSoundAll();
        SoundManager.Instance().StopSnd_ReelWind();

        BattleUI.Instance().Swipe_Ani.SetActive(false);
        BattleUI.Instance().Swpie_prf.SetActive(false);

        BattleUI.Instance().BattleCheck = false;
        BattleUI.Instance().ShowUIReel(false);
        BattleUI.Instance().SetMsgManager(1, false);
        LureManager.Instance().ConnectRodEdge(true);
        ParticleManager.Instance().DestoryAllParticle();
        Fish_Preview.Instance().ShowOffBattleFishOrItem();
        uiControl.ShowBattleBase();
        BattleUI.Instance().Fever_indicator.SetActive(false);
        FlickActionManager.Instance().FlickActionReset();
        FlickAction flickAction = BattleUI.Instance().flickActionUI;
        flickAction.EndFlickAnim();
        flickAction.EndFlickGuage();
        Player.Instance().TempPowerUpStr = 0;

        // Removes the bonus from the last cast. The cast state reads it again from the casting
        // spot.
        BattleUI.Instance().castBonusType = -1;
        if (BattleUI.Instance().castSpot != null)
        {
            BattleUI.Instance().castSpot.transform.GetChild(0).gameObject.GetComponent<VFX_CastingSpotMgr>().resetBonusPoint();
            BattleUI.Instance().castSpot.transform.GetChild(0).gameObject.SetActive(true);
            Transform bonusRoot = BattleUI.Instance().iTween_TXT_Bonus.transform.GetChild(0).GetChild(0);
            // Hides the bonus labels Bonus_0 to Bonus_6 that the cast state may have turned on.
            for (int i = 0; i < 7; i++)
            {
                bonusRoot.Find("Bonus_" + i).gameObject.SetActive(false);
            }
            BattleUI.Instance().iTween_TXT_Bonus.SetActive(false);
            uiControl.ShowOffSetTheHookSlider();
        }

        BattleUI.Instance().iTween_TXT_PermonBonus.SetActive(false);

        if (!RF2UI_Control.instance().NoUIBattle)
        {
            if (!BattleUI.Instance().EquipmentWindow_grp.gameObject.activeSelf)
                BattleUI.Instance().EquipmentWindow_grp.gameObject.SetActive(true);
            BattleUI.Instance().ShowQuestInfoWindow(true);
        }
        else
        {
            BattleUI.Instance().EquipmentWindow_grp.gameObject.SetActive(false);
            BattleUI.Instance().ShowQuestInfoWindow(false);
        }
        BattleUI.Instance().BattleSceneCollder.SetActive(true);
        BattleUI.Instance().OnRelease_BattleScene();
        BattleUI.Instance().SetQuestInfo();
        BattleUI.Instance().EquipmentWindow_grp.ChangeData();
        BattleUI.Instance().BlockPanel.SetActive(true);

        // Object.Destroy is carried out at the end of the frame, so childCount and the child
        // indices stay the same while this loop runs.
        for (int i = 0; i < uiControl.FishPrf.transform.childCount; i++)
        {
            UnityEngine.Object.Destroy(uiControl.FishPrf.transform.GetChild(i).gameObject);
        }
        uiControl.makeFishInstance = false;
        uiControl.InitMeterFlickAction();
        if (ShopInvenMgr.Instance.IsActive || RechargePurchase.Instance.IsActive)
        {
            RF2UI_Control.instance().SetOffBackground();
        }

        // Turns off every buff marker, including the pheromone marker the cast state turned on.
        for (int i = 0; i < RF2UI_Control.instance().Buff_Middle_grp.Length; i++)
        {
            RF2UI_Control.instance().Buff_Middle_grp[i].SetActive(false);
        }

        CameraManager.Instance().ResetLookAtLure();
        bIsWaitCast = false;
        RF2UI_Control.instance().TensionGague_grp.QuickItemSlot.TurnOff();
        
        BattleUI.Instance().ResetVipAuto();
        BattleUI.Instance().EnergyBarInfo.Show(true);

        // Single-use item flags last for one cast only.
        Player.Instance().UseOnePeromon = false;
        Player.Instance().UseOneLuckyItem = false;

        RF2UI_Control.instance().SetBuffIcon(-1, true);

        // event 관련..!!! 
        EventManager.instance().ResetFishing();

        // In battle quest mode, a finished quest is reported to the server. Otherwise the quest
        // description popup may be shown, indexed from quest 1001, so quest 1003 opens entry 2.
        if (RF2UI_Control.instance().m_bIsBattleQuest)
        {
            if (RF2UI_Control.instance().mainQuest_Mamanger.IsEndCurrentQuest())
            {
                // Quest 완료를 위해 서버로 데이터를 전송합니다.
                RF2UI_Control.instance().mainQuest_Mamanger.SendQuestDone(RF2UI_Control.instance().mainQuest_Mamanger.currentQuestNumber);
            }
            else if (RF2UI_Control.instance().mainQuest_Mamanger.IsShowDesc)
            {
                RF2UI_Control.instance().popup_control.stageInfoPopup.ShowQuest(RF2UI_Control.instance().mainQuest_Mamanger.currentQuestNumber - 1001, true);
            }
        }
    }

    public override void Update()
    {
        if (bEndTournamentPopup)
            return;

        // A tournament that is no longer Open shows the end popup once and freezes this state.
        if (RF2UI_Control.instance().m_bIsTournament)
        {
            if (RF2UI_Control.instance().mTournamentDataMgr.GetTournamentStatus() != TOURNAMENT_STATUS.Open)
            {
                RF2UI_Control.instance().EndTournamentPopup();
                bEndTournamentPopup = true;
                return;
            }
        }

        if (RF2UI_Control.instance().m_bIsBattleQuest)
        {
            // Waits while the stage info popup is open or a quest-done reply is pending.
            if (RF2UI_Control.instance().popup_control.stageInfoPopup.gameObject.activeSelf || RF2UI_Control.instance().mainQuest_Mamanger.IsWaitDone)
            {
                return;
            }
        }

        // If the fade is on the first time this point is reached, the zoom starts and this frame
        // stops here.
        if ((RF2UI_Control.instance().bLoadingFadeOn) && (!bIsLoadingMap))
        {
            bIsLoadingMap = true;
            Fish_Preview.Instance().StartLoadingZoom();
            return;
        }

        // From here on the zoom is never started again. Further frames wait only until it has
        // finished playing.
        bIsLoadingMap = true;
        if (Fish_Preview.Instance().IsPlayingLoadingZoom()) return;

        // CheckViewQuest returning false means a quest view still has to finish, so casting waits.
        if (!RF2UI_Control.instance().popup_control.questPopup.CheckViewQuest())
        {
            return;
        }

        if (DailyAlbum.Instance.CheckShowAlbum())
        {
            return;
        }

        // 배틀 시작 상태인지
        if (!BattleUI.Instance().IsBattleStart ||
            bIsWaitCast) return;

        // 팝업이 존재한다면
        if (bPopup)
        {
            CheckPopupProcess();
            return;
        }

        if (RF2UI_Control.instance().m_bBlockCheck)
        {
            RF2UI_Control.instance().m_bBlockCheck = false;
        }
        RF2UI_Control.instance().popup_control.bRankUpBlock = false;

        // While EZGUI touch events are off or settings are open, begin_y follows the first active
        // touch every frame.
        if (!RF2UI_Control.instance().IsEnableEzguiTouchEvent() || RF2UI_Control.instance().IsSetting)
        {
            if (Input.touchCount > 0)
            {
                begin_y = Input.touches[0].position.y;
            }
        }

        // The cast delay counts only when no tutorial is playing and the swipe prefab is shown.
        // Any cast request made during the delay is dropped. At about 0.016 s per frame the delay
        // ends after around 19 frames.
        if (!TutorialMgr.Instance().IsPlayingTutorial() && BattleUI.Instance().Swpie_prf.activeSelf)
        {
            if (fCanCastTime < fCanCastTimeMax)
            {
                fCanCastTime += Time.deltaTime;
                bSetCastTrue = false;
            }
            else if (!BattleUI.Instance().Swipe_Ani.activeSelf)
            {
                BattleUI.Instance().BlockPanel.SetActive(false);

                if (RF2UI_Control.instance().m_bIsBattleQuest)
                {
                    // Quest numbers 1001 to 1006, 1008, 1009, 1012 and 1013 start the tutorial
                    // whose number is the quest number minus 1000. Any other quest starts no
                    // tutorial here.
                    int nTipmsgCode = RF2UI_Control.instance().mainQuest_Mamanger.currentQuestNumber;
                    if (nTipmsgCode == 1001)
                    {
                        TutorialMgr.Instance().StartTutorial(1);
                    }
                    else if (nTipmsgCode == 1002)
                    {
                        TutorialMgr.Instance().StartTutorial(2);
                    }
                    else if (nTipmsgCode == 1003)
                    {
                        TutorialMgr.Instance().StartTutorial(3);
                    }
                    else if (nTipmsgCode == 1004)
                    {
                        TutorialMgr.Instance().StartTutorial(4);
                    }
                    else if (nTipmsgCode == 1005)
                    {
                        TutorialMgr.Instance().StartTutorial(5);
                    }
                    else if (nTipmsgCode == 1006)
                    {
                        TutorialMgr.Instance().StartTutorial(6);
                    }
                    else if (nTipmsgCode == 1008)
                    {
                        TutorialMgr.Instance().StartTutorial(8);
                    }
                    else if (nTipmsgCode == 1009)
                    {
                        TutorialMgr.Instance().StartTutorial(9);
                    }
                    else if (nTipmsgCode == 1012)
                    {
                        TutorialMgr.Instance().StartTutorial(12);
                    }
                    else if (nTipmsgCode == 1013)
                    {
                        TutorialMgr.Instance().StartTutorial(13);
                        // When tutorial 13 is running, the casting spot is looked up again and its
                        // bonus display is reset just as in Start.
                        if (TutorialMgr.Instance().IsPlayingTutorial(13))
                        {
                            BattleUI battleUI = BattleUI.Instance();
                            battleUI.CheckCastingSpot();
                            if (battleUI.castSpot != null)
                            {
                                battleUI.castSpot.transform.GetChild(0).gameObject.GetComponent<VFX_CastingSpotMgr>().resetBonusPoint();
                                battleUI.castSpot.transform.GetChild(0).gameObject.SetActive(true);
                                Transform bonusRoot = battleUI.iTween_TXT_Bonus.transform.GetChild(0).GetChild(0);
                                for (int i = 0; i < 7; i++)
                                {
                                    bonusRoot.Find("Bonus_" + i).gameObject.SetActive(false);
                                }
                                battleUI.iTween_TXT_Bonus.SetActive(false);
                            }
                        }
                    }
                }
                else if (RF2UI_Control.instance().IsFreeFishing())
                {
                    TutorialMgr.Instance().StartTutorial(15);
                }

                BattleUI.Instance().Swipe_Ani.SetActive(true);
                RF2UI_Control.instance().ShowSwipeNew();
            }
        }

        // The request is used up in this frame. The rod is armed only once the delay has passed,
        // and the function returns so CheckCast is checked in a later frame.
        if (bSetCastTrue)
        {
            bSetCastTrue = false;
            if (fCanCastTime >= fCanCastTimeMax)
                RodManager.Instance().SetCastState(true);
            return;
        }

        // RodManager가 캐스팅을 했는지 확인한다.
        if (RodManager.Instance().CheckCast())
        {
            RodManager.Instance().SetCast();
            if ((int)Player.Instance().Energy < RF2UI_Control.instance().spendEnergy[RF2UI_Control.instance().selectMapControl.SpendEnergyCode])
            {
                BattleUI.Instance().OnRelease_BattleScene();
                RF2UI_Control.instance().popup_control.ShowGeneralPopup(71, RF2UI_Popup_Control.PopupType.PB_YESNO);
            }
            else if (!RF2UI_Control.instance().IsCheckBattleEquip() || CheckEquipment())
            {
                // Tutorials 1 to 5 move on one step as the cast begins.
                if (TutorialMgr.Instance().IsPlayingTutorial(1) ||
                    TutorialMgr.Instance().IsPlayingTutorial(2) ||
                    TutorialMgr.Instance().IsPlayingTutorial(3) ||
                    TutorialMgr.Instance().IsPlayingTutorial(4) ||
                    TutorialMgr.Instance().IsPlayingTutorial(5))
                {
                    TutorialMgr.Instance().NextStep();
                }

                StateManager.Instance().ChangeState(eState.state_Cast);
            }
        }
    }

    /// <summary>
    /// Called after a valid upward swipe. It only sets the request flag, and Update acts on it on
    /// its next run.
    /// </summary>
    public void StartFishing()
    {
        bSetCastTrue = true;
        BattleUI.Instance().BattleSceneCollder.SetActive(false);
        BattleUI.Instance().OnPress_BattleScene();
    }

    public override void End(eState nextState)
    {
        BattleUI.Instance().EquipmentWindow_grp.gameObject.SetActive(false);
        BattleUI.Instance().ShowQuestInfoWindow(false);

        RF2UI_Control.instance().SetBuffIcon(-1, false);

        // The lure stays attached to the rod edge when the next state is state_FinishRivalBattle.
        if (nextState != eState.state_FinishRivalBattle)
            LureManager.Instance().ConnectRodEdge(false);
        // Clears this state's popup tracking so the next idle period starts with no popup.
        BattleUI.Instance().BackClick = true;
        BattleUI.Instance().BattleCheck = true;
        bPopup = false;
        nPopupState = 0;
        BattleUI.Instance().EnergyBarInfo.Show(false);
    }

    /// <summary>
    /// 터치가 시작되었을 때 정보를 설정한다
    /// </summary>
    /// <param name="touch">The touch object.</param>
    public override void TouchBegin(Touch touch)
    {
        // Touches are ignored until the cast delay has passed and the tutorial allows a swipe.
        if (fCanCastTime < fCanCastTimeMax || !TutorialMgr.Instance().IsPossSwipe())
            return;
        begin_y = touch.position.y;
        bBegenTouch = true;
    }

    /// <summary>
    /// 터치가 끝나게 되었을 때
    /// </summary>
    /// <param name="touch">The touch object.</param>
    public override void TouchEnded(Touch touch)
    {
        // Every early exit clears bBegenTouch, so an old touch can never complete a later swipe.
        if ((!bBegenTouch) || fCanCastTime < fCanCastTimeMax || !TutorialMgr.Instance().IsPossSwipe())
        {
            bBegenTouch = false;
            return;
        }

        bBegenTouch = false;

        if (!RF2UI_Control.instance().IsSetting && RF2UI_Control.instance().IsEnableEzguiTouchEvent())
        {
            // A negative result means the finger moved up. With a threshold of 384, a touch from y
            // 200 to y 700 gives -500, which is below -384 and casts.
            yResult = begin_y - touch.position.y;
            if (yResult < -(screenHeight))
            {
                StartFishing();
            }
        }
    }

    /// <summary>
    /// 착용 되어있는 장비가 0이 아닌지 체크한다
    /// </summary>
    /// <returns><c>true</c>, if equipment was checked, <c>false</c> otherwise.</returns>
    private bool CheckEquipment()
    {
        // BackClick is set to false before the checks. Only the first failing check shows its
        // popup: rod, then line, then lure. The rod and line failures also release the battle
        // scene press.
        Player playerInstance = Player.Instance();
        BattleUI.Instance().BackClick = false;
        if (playerInstance.Inventory.GetEquipRodData().CurDuration == 0)
        {
            BattleUI.Instance().OnRelease_BattleScene();
            RF2UI_Control.instance().popup_control.ShowGeneralPopup(9, RF2UI_Popup_Control.PopupType.PB_YESNO);
            return false;
        }
        if (playerInstance.Inventory.GetEquipLineData().CurDuration == 0)
        {
            BattleUI.Instance().OnRelease_BattleScene();
            RF2UI_Control.instance().popup_control.ShowGeneralPopup(28, RF2UI_Popup_Control.PopupType.PB_YESNO);
            return false;
        }
        if (!playerInstance.Inventory.IsEquippedLure())
        {
            RF2UI_Control.instance().popup_control.ShowGeneralPopup(38, RF2UI_Popup_Control.PopupType.PB_OK);
            return false;
        }

        return true;
    }

    private void BucksUseProc()
    {
        // Restores the chosen item's current and maximum durability to its base duration, shows
        // popup 12 with popup state 4, and then resets bucksUse to none so the repair happens
        // once.
        Debug.Log("BucksUseProc " + bucksUse);
        if (bucksUse == eBucksUse.none) return;

        Player playerInstance = Player.Instance();

        if (bucksUse == eBucksUse.instanceRepaierRod)
        {
            RodData rod = playerInstance.Inventory.GetEquipRodData();
            float rodDura = rod.duration;
            rod.CurMaxDuration = rod.CurDuration = rodDura;

            BattleUI.Instance().BackClick = false;
            nPopupState = 4;
            PopupManager.Instance().ShowPopup(PopupWindowUI.WindowType.PW_SHORT, PopupWindowUI.ButtonType.PB_OK, 12);
            bPopup = true;
        }
        else if (bucksUse == eBucksUse.instanceRepaierLine)
        {
            LineData line = playerInstance.Inventory.GetEquipLineData();
            float lineDura = line.duration;
            line.CurMaxDuration = line.CurDuration = lineDura;

            BattleUI.Instance().BackClick = false;
            nPopupState = 4;
            PopupManager.Instance().ShowPopup(PopupWindowUI.WindowType.PW_SHORT, PopupWindowUI.ButtonType.PB_OK, 12);
        }

        bucksUse = eBucksUse.none;
    }

    private void CheckPopupProcess()
    {
        // Called every frame while bPopup is true. A result that is neither cancel nor OK changes
        // nothing, so the next frame polls again.
        int nRet = PopupManager.Instance().CheckResult();

        //아무것도 클릭되지 않은경우를 감안하여 if-else 형태로
        if (nRet == (int)PopupWindowUI.ButtonType.PB_CANCEL)
        {
            BattleUI.Instance().BackClick = true;
            bPopup = false;
        }
        else if (nRet == (int)PopupWindowUI.ButtonType.PB_OK)
        {
            // Every OK case gives back the back button and closes popup mode. States 5 and 6 also
            // leave the battle screen.
            if (nPopupState == 5) //덤벼라즉시수리팝업 버튼처리클릭시
            {
                BattleUI.Instance().BackClick = true;
                bPopup = false;
                BattleUI.Instance().GoToBucksShop();
            }
            else if (nPopupState == 6) //부하쓰기 포인트 초과로 더이상 사용할 수 없습니다
            {
                BattleUI.Instance().BackToHarbo();
                BattleUI.Instance().BackClick = true;
                bPopup = false;
            }
            else
            {
                BattleUI.Instance().BackClick = true;
                bPopup = false;
            }
        }
    }
}
