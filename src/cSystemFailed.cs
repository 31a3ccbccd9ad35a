/*
 * Game state entered when a battle is lost. Start tears down the battle (sounds, hook slider,
 * reel, flick, particles, boosters), returns lure, line, fish and rod to idle, reports the lost
 * lure and arms a timer. Update is a small state machine keyed on popup_control.m_iPopupState, an
 * integer shared with the popup code that advances it. Start sets that value to 0; case 0 waits
 * 1.5 seconds before showing results or a tutorial, and later cases route to lure popups or the
 * store. End clears the popup's lost-lure reference.
 */
using UnityEngine;

public class cSystemFailed : GameSystem
{
    /// <summary>
    /// Holds Time.time from Start. A value of 0 means the delay in case 0 has already been used up.
    /// </summary>
    private float timer = 0.0f;

    public cSystemFailed() { }

    public override void Start()
    {
        SoundManager.Instance().StopSnd();

		RF2UI_Control.instance().Root_Battle_Pause_Btn.SetActive(false);

		RF2UI_Control.instance().SetTensionValue(0, false);
        SetTheHookMgr.Instance().EndBattle();
        RF2UI_Control.instance().RestoreSetTheHook();
        GameObject obS = BattleUI.Instance().transform.parent.Find("UI Root_prefab_Reel/SetTheHook_Slider").gameObject;
        obS.SetActive(false);
        obS.GetComponent<BattleSliderEvent>().ShowOFFSetTheHook();

        BattleUI.Instance().ShowUIReel(false);
        BattleUI.Instance().ShowReelIcon(false);
        ParticleManager.Instance().DestoryAllParticle();
        RF2UI_Control.instance().ShowOFF_FlickAction();
        FlickAction _flick; _flick = BattleUI.Instance().flickActionUI;
        _flick.EndFlickAnim();
        _flick.EndFlickGuage();
        BattleUI.Instance().reelControl.ReelChangeColor(0);
        FlickActionManager.Instance().FlickActionReset();
        GameData.Instance().Tension = 0;
        LureManager.Instance().EnableObject();
        FishLineManager.Instance().ResetLinePoint();
        FishManager.Instance().RestFishObject();
        RodManager.Instance().SetRodAnimLevel(2);
        Debug.Log("GameBattle End");
        SoundManager.Instance().StopSnd_ReelWind();

        RF2UI_Control.instance().SetBuffIcon(-1, false);
        Player.Instance().StrengthBooster = false;
        Player.Instance().TensionBooster = false;
        RF2UI_Control.instance().TensionGague_grp.QuickItemSlot.TurnOff();

		Debug.Log("Failed Start");

        BattleUI.Instance().SetMsgManager(3, true);
        BattleUI battleUI = BattleUI.Instance();
        battleUI.ShowUIReel(false);

        // If no lure is equipped, the destroy report is sent with index 0.
        long iLureIndex = (long)0;
		LureData lureData = Player.Instance().Inventory.GetEquipLureData();
		if (lureData != null)
			iLureIndex = lureData.longIndex;

		RF2UI_Control.instance().facebook_json.Game_Lure_Destory(iLureIndex, (long)0, true);

		// Starts the 1.5 second delay that Update checks in case 0.
		timer = Time.time;
		ParticleManager.Instance().lureFalll.DestroyParticle(); // 파티클 죽이기
		ParticleManager.Instance().catchFish.DestroyParticle(); // 파티클 죽이기

		// Resets the shared popup state so Update begins with the failure presentation.
		RF2UI_Control.instance().popup_control.m_iPopupState = 0;

		Player.Instance().TempPowerUpStr = 0;           // 일회성 힘 보정 초기화
		RF2UI_Control.instance().ShowOffSetTheHookSlider(); // 애니메이션중 힘 조절바 숨김
	}

    public override void Update()
    {
		switch (RF2UI_Control.instance().popup_control.m_iPopupState)
		{
			case 0: // 실패 연출
				// Example: if Start ran at Time.time 10.0, this check passes from 11.5 on. The
				// rival and time-attack branches clear timer but leave the state at 0, so timer >
				// 0 keeps them from repeating.
				if (timer > 0 && Time.time - timer > 1.5f)
				{
					if (RF2UI_Control.instance().rival_Manager.IsRivalBattle)
					{
						BattleUI.Instance().rivalBattleUI.ShowResult();
						timer = 0;
					}
                    else if (RF2UI_Control.instance().timeAttack_Manager.IsTimeAttackBattle)
					{
                        BattleUI.Instance().timeAttackBattleUI.ShowResult();
						timer = 0;
					}
					else
					{
                        //최초 아이템의 동기화가 이루어지지 않은 현 상황에서는 자동으로 튜토리얼이 핀디시 되지 않을 수 있음.
                        if (RF2UI_Control.instance().popup_control.m_iPopupState_Battle == 1 && !TutorialMgr.Instance().isEndTutorial(18))
						    TutorialMgr.Instance().StartTutorial(18);// 물릴때까지 감기

                            //최초 아이템의 동기화가 이루어지지 않은 현 상황에서는 자동으로 튜토리얼이 핀디시 되지 않을 수 있음.
						else if (RF2UI_Control.instance().popup_control.m_iPopupState_Battle == 2 && !TutorialMgr.Instance().isEndTutorial(17))
							TutorialMgr.Instance().StartTutorial(17);// 실패 테스트

						else
							StateManager.Instance().ChangeState(eState.state_Idle);

						// State 1 is an idle wait. Other code sets the value to 2, 3, 5 or 7 to
						// move this machine on.
						RF2UI_Control.instance().popup_control.m_iPopupState = 1;
						timer = 0;
					}
				}
				break;

			case 1: //실패 연출 끝, 실패메세지 팝업 연출 준비
				break;

			case 2: //실패 메시지 후, 낚시대 대치(루어)
				// CheckLure is true when no lure is equipped, which shows popup 38 and returns to
				// state 1. Otherwise the state goes to 4 and the auto release hook consumable is
				// shown.
				if (CheckLure())
				{
                    RF2UI_Control.instance().popup_control.ShowGeneralPopup( 38, RF2UI_Popup_Control.PopupType.PB_OK);
					RF2UI_Control.instance().popup_control.m_iPopupState = 1;
				}
				else
				{
					// State 4 has no case here, so Update does nothing until another value is
					// written.
					RF2UI_Control.instance().popup_control.m_iPopupState = 4;
					RF2UI_Control.instance().ShowConsumable_AutoReleaseHook();
				}
				break;

			case 3: //소모품 부족, 바로 구매창으로 이동
				RF2UI_Control.instance().popup_control.m_iPopupState = 4;
				RF2UI_Control.instance().ShowStore( 1);
				break;

			case 5: //소모품 구매 완료
				RF2UI_Control.instance().popup_control.m_iPopupState = 4;
				RF2UI_Control.instance().ShowStore( 0);
				break;

			case 7: //소모품 부족(에너지 젬)
				if (CheckLure())
				{
                    RF2UI_Control.instance().popup_control.ShowGeneralPopup( 38, RF2UI_Popup_Control.PopupType.PB_OK);
					RF2UI_Control.instance().popup_control.m_iPopupState = 1;
				}
				else
				{
                    // Both outcomes show a single-button popup and go back to waiting in state 1;
                    // they differ only in the message id.
                    RF2UI_Control.instance().popup_control.ShowGeneralPopup( 78, RF2UI_Popup_Control.PopupType.PB_OK);
					RF2UI_Control.instance().popup_control.m_iPopupState = 1;
				}
				break;
		}
	}

    public override void End(eState nextState)
    {
        if (RF2UI_Control.instance().popup_control.LostLure != null) RF2UI_Control.instance().popup_control.LostLure = null;
    }

    private void EquipmentPanelty()
    {
        Player _inventory; _inventory = Player.Instance();
        RodData _rod; _rod = _inventory.Inventory.GetEquipRodData();
        // Removes 2 to 5 percent of the current durability, because Random.value lies in 0 to 1.
        // For example, 100 with Random.value 0.5 drops to 96.5. Any result below 1 snaps to 0.
        _rod.CurDuration -= _rod.CurDuration * (0.02f + Random.value * 0.03f);
        if (_rod.CurDuration < 1) _rod.CurDuration = 0;

        LineData _line; _line = _inventory.Inventory.GetEquipLineData();
        _line.CurDuration -= _line.CurDuration * (0.02f + Random.value * 0.03f); if (_line.CurDuration < 1) _line.CurDuration = 0;
    }

    private bool CheckLure()
    {
        Player _inventory; _inventory = Player.Instance();

        // Returns true when no lure is equipped.
        if (! _inventory.Inventory.IsEquippedLure())
            return true;
        else
            return false;
    }
}
