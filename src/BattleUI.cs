/*
 * Runs the battle scene's on-screen interface: the reel control, swipe prompt, message effects,
 * music, VIP auto toggle, camera view choice, new-fish filter and quest panel. Other code reaches
 * it through the static Instance accessor. Update waits 0.3 seconds before registering with
 * TouchManager. After that, while not paused and while no GotchaUI exists, it animates the reel
 * icon alpha and keeps the swipe prompt in step with the game state. Pause, OpenGotcha and their
 * counterparts share the pause flag, and only Pause and Resume also remove and re-add the object
 * in TouchManager.
 */
using UnityEngine;

public class BattleUI : MonoBehaviour , TouchObject {
	
	public ReelControl reelControl;
	public FlickAction flickActionUI;
	public GameObject mainUI;
	public GameObject CameraPivot;
	public GameObject Swpie_prf;
	
	public GameObject Swipe_Ani;
	
	public GameObject iTween_TXT_FishOn;
	public GameObject iTween_TXT_LineSnapped;
	public GameObject goWarningBoss;
	
	public AudioSource BGM_Battle;
	public AudioSource BGM_Result;
	public AudioSource EFFECT_Explosion;
	
	
	// 보너스 적용 안내 연출
	public GameObject iTween_TXT_Bonus;
	public GameObject iTween_TXT_PermonBonus;

	public EquipmentWindow EquipmentWindow_grp;
	public GameObject View_Grp;
	public GameObject BattleSceneCollder;
	
	public GameObject[] Vip_Auto;
	
	public InfoEnergyBar EnergyBarInfo;
	
	public GameObject Fever_indicator;
	public GameObject BlockCrazy_indicator;
	
	// singleton-----------------------------------------------------
	private static BattleUI inst = null;  
	public static BattleUI Instance()
	{
		// Finds the scene's BattleUI on the first call and caches it; returns null when none
		// exists.
		if (inst == null)
		{
			inst = FindObjectOfType(typeof(BattleUI)) as BattleUI;
		}
		return inst;
    }
	//--------------------------------------------------------------
	
	public GameObject Touch_indicator;	
	public GameObject BlockPanel;
	
	private bool newQuest = false;
	
	/// <summary>
	/// Seconds counted in Update before BattleStart runs.
	/// </summary>
	private float startTimer = 0;
	
	public GameObject QuestInfoWindow;
	public UILabel labQuestInfo_Num;
    public UILabel labQuestInfo_FishName;
	public UISprite sprQuestInfo_Grade;
	public UILabel labQuestInfo_Count;
	public GameObject goQuestInfo_RareIcon;
	
	public GameObject goLureWarning;
	public UILabel labLureWaring;
	public GameObject goLureWarningBgRed;
	public GameObject goLureWarningBgBlue;
	
	private bool exMissionSelect = false;
	
	private bool pause = false;
	
	public bool JustSellFish { get; set; }
	
	private bool battleStart = false;
	
	/// <summary>
	/// While reelChance is set, the reel icon alpha swings between 0 and 1; vel holds SmoothDamp's
	/// velocity state.
	/// </summary>
	private float reelIconAlpha = 0f;
	private bool reelChance = false;
	private bool reelIconAniUp = true;
	
	private float vel = 0;
	
	private float asRatio = 1f;
	
	private Vector3 pos;
	private Vector3 scale;
	
	private bool bQuickItemOpen = true;
	
	float fPopTime=0;
	float fTime=0;
	
	/// <summary>
	/// False until the first Update that gets past the start delay, pause and gotcha checks; the
	/// touch handlers ignore input until then.
	/// </summary>
	private bool bCanTouch = false;
	
	public GameObject Reel_Spin_Indicate;
	
	private bool VipAutoDefaultOn = false;
	
	public RivalBattleUI rivalBattleUI;
	public TimeAttackBattleUI timeAttackBattleUI;
	
	private bool bBackClick = true;
	
	public bool BackClick {
		get {
			return bBackClick;
		}
		set {
			bBackClick = value;
		}
	}
	
	void Start () {
		// For one combination of device model and generation, the main UI is raised 90 units. On
		// device model 2, with the Excetion flag set and an aspect ratio under 1.15, the UI's x
		// and y scale are multiplied by that ratio, so a ratio of 1.1 turns a scale of 1 into 1.1;
		// otherwise asRatio goes back to 1. The reel always starts disabled.
		bCanTouch = false;
		if (GlobalData.Instance().DeviceModel != 3 && GlobalData.Instance().Generation == 3)
		{
			Vector3 pos = mainUI.transform.position;
			pos.y += 90;
			mainUI.transform.position = pos;
		}
		else if(GlobalData.Instance().DeviceModel == 2)
		{
			asRatio = GlobalData.Instance().AsRatio;
			
			if(asRatio < 1.15f && GlobalData.Instance().Excetion)
			{
				scale = mainUI.transform.localScale;
				scale.x = scale.x * asRatio;
				scale.y = scale.y * asRatio;
				mainUI.transform.localScale = scale;
			}else{
				asRatio = 1f;
			}
		}
		
		reelControl.ReelEnable(false, true);
		
		battleStart = false;
	}
	
	public bool NewQuest {
		get {
			return newQuest;
		}
	}
	
	public bool IsBattleStart {
		get {
			// True only after the start delay and while newQuest and exMissionSelect are both
			// false.
			return battleStart && !newQuest && !exMissionSelect;
		}
	}
	
	public bool QuickItemOpen {
		get {
			return bQuickItemOpen;
		}
	}
	
	void Update () {
		
		// The early return keeps everything below from running during the first 0.3 seconds;
		// BattleStart runs once because battleStart stays true afterwards.
		if (!battleStart) 
		{
			startTimer += Time.deltaTime;
			
			if(startTimer > 0.3f)
			{
				battleStart = true;
				BattleStart();
			}
			return;
		}
		
		if (pause) return;
				
		if((GotchaUI.Instance != null)) return;
		
		if(reelChance == true)
		{
			if(reelIconAniUp)
			{
				// SmoothDamp approaches the target with a 0.2 second smoothing time; the direction
				// flips past 0.99 and 0.01, and vel is zeroed so each leg starts from rest.
				reelIconAlpha = Mathf.SmoothDamp(reelIconAlpha,1,ref vel,0.2f);
				if(reelIconAlpha > 0.99f)
				{
					reelIconAniUp = false;
					vel = 0;
				}
			}else{
				reelIconAlpha = Mathf.SmoothDamp(reelIconAlpha,0,ref vel,0.2f);
				if(reelIconAlpha < 0.01f)
				{
					reelIconAniUp = true;
					vel = 0;
				}
			}	
		}
		
		
		bCanTouch = true;
		
		CheckPivotCamera();
	}
	
	void CheckPivotCamera()
	{
		// The swipe prompt is visible only in the idle state, with touch events enabled and no
		// settings open. In rival and time attack battles, the first pass starts the round
		// animation, and the prompt appears only after that animation has ended.
		if(StateManager.Instance().gameState != eState.state_Idle)
		{
			if(Swpie_prf.activeSelf)
				Swpie_prf.SetActive(false);
		}
		else
		{
			if(!RF2UI_Control.instance().IsEnableEzguiTouchEvent() || RF2UI_Control.instance().IsSetting)
			{
				if(Swpie_prf.activeSelf)
					Swpie_prf.SetActive(false);
			}else if ( RF2UI_Control.instance().rival_Manager.IsRivalBattle == true)
			{
				if( rivalBattleUI.bBattleAniPlay == false )
				{
					rivalBattleUI.StartRound();
				}else if(rivalBattleUI.bRoundAniEnd == true && Swpie_prf.activeSelf == false)
				{
					Swpie_prf.SetActive(true);
				}
			}else if ( RF2UI_Control.instance().timeAttack_Manager.IsTimeAttackBattle == true)
			{
				if( timeAttackBattleUI.bBattleAniPlay == false )
				{
					timeAttackBattleUI.StartRound();
				}else if(timeAttackBattleUI.bRoundAniEnd == true && Swpie_prf.activeSelf == false)
				{
					Swpie_prf.SetActive(true);
				}
			}else
			{
				if(!Swpie_prf.activeSelf)
					Swpie_prf.SetActive(true);
			}
			
		}
	}
	
	void BattleStart()
	{	
		TouchManager.AddObject(this, "BattleUI-Start");
	}
	
	public void BackToHarbo()
	{
	}
	
	public void GoToBucksShop()
	{
		// Unregisters from TouchManager before asking GameMain to enter the shop, so battle
		// touches stop during the switch.
		TouchManager.DeleteObject(this, "BattleUI-GoToBucksShop");
		GameMain.Instance().EnterBucksShop = true;
	}
	
	public void ShowUIReel(bool bShow)
	{
		reelControl.ReelEnable(bShow, true);
	}
	
	public void ShowCastPanel(bool bShow)
	{
		RF2UI_Control.instance().ShowMeterFt(bShow);
	}
	
	public void ShowReelIcon(bool bShow)
	{
		reelChance = false;
	}
	
	public void TouchBegin(Touch touch)
	{
		if(!bCanTouch) return;
	}
	
	public void TouchMoved(Touch touch)
	{
		if(!bCanTouch) return;
		
		// Moves are handled the same way as ends.
		TouchEnded(touch);
	}
	
	public void TouchEnded(Touch touch)
	{
		if(!bCanTouch) return;
	}
	
	public void Pause(bool isHelp)
	{
		// Stops Update's work, disables the reel with !isHelp as its second argument, removes the
		// object from TouchManager and stops sounds; Resume re-enables the reel and re-registers
		// the object.
		pause = true;
		reelControl.ReelEnable(false,!isHelp);
		TouchManager.DeleteObject(this, "BattleUI-Pause");
		SoundManager.Instance().StopSnd();
	}
	
	//강화물고기 뽑기 사용시
	public void OpenGotcha()
	{
		// Pauses Update, hides the battle scene and swipe prompt, and disables the scene collider;
		// TouchManager registration is left as it is.
		pause = true;
		
		setOffBattleScene();
		Swpie_prf.SetActive(false);
		BattleSceneCollder.SetActive(false);
	}
	
	//강화물고기 뽑기 종료시
	public void CloseGotcha()
	{
		pause = false;
		setOnBattleScene();
		
		BattleSceneCollder.SetActive(true);
	}
	
	public void Resume(bool isHelp)
	{
		pause = false;
		reelControl.ReelEnable(true,true);
		TouchManager.AddObject(this, "BattleUI-Resume");
	}
	
	public void ResumeIdle()
	{
		// Like Resume, but leaves the reel as it is.
		pause = false;
		TouchManager.AddObject(this, "BattleUI-Resume");
	}
	
	public void BattleUI_BackBTN()
	{
		GameMain.Instance().ChangeScene(GameMain.SceneNum.MapSelect);
	}
	
	public void BattleUI_PauseBTN()
	{
		// 게임마스터에서 픽되지 않고 실패했을 경우엔 동작 안함.
		if(StateManager.Instance().gameState == eState.state_Failed)
		{
			return;
		}
		
		// In battle, pausing is allowed only while the line distance is below lineSnapDistance
		// minus 1: with a snap distance of 30, a distance of 28 pauses and 29 does not.
		// pause_show_state is 1 for a battle pause and 0 otherwise.
		if(StateManager.Instance().gameState == eState.state_Battle )
		{
			if(GameData.Instance().Distance < MapManager.Instance().mapSetting.lineSnapDistance-1)
			{
				
				
				RF2UI_Control.instance().popup_control.pause_show_state = 1;
				
				StateManager.Instance().SavedChangeState(eState.state_Pause);
			}
		}else{
			RF2UI_Control.instance().popup_control.pause_show_state = 0;
			
			StateManager.Instance().SavedChangeState(eState.state_Pause);
		}
	}

    public void BattleUI_showOFF_Setting()
    {
		base.transform.localPosition = Vector3.zero;
		TouchManager.AddObject(this, "BattleUI-Setting->BattleUI");
	}
	
	/// <summary>
    /// 당겨 주세요 등 전투 진행 중 
    /// </summary>
    public void SetMsgManager(int kind, bool bShow)
    {
        // Kinds 0 and 1 and any unknown kind change nothing.
        switch (kind)
        {
             // 0 : 피버 or 루어기능 사용 준비
            case 0:
                break;

            // 1 : 루어 사용될 때
            case 1:
                break;

            // 2 : 당겨주세요 사용될 때
            case 2:
                iTween_TXT_FishOn.SetActive(bShow);
				// Hiding the fish-on text also hides the boss warning; showing it turns the
				// warning on only for fish ids 700 to 799 and otherwise leaves the warning
				// unchanged.
				if(!bShow)
				{
					goWarningBoss.SetActive(bShow);
				}else{
					GameData data = GameData.Instance();
					
					if(data.fishData.id >= 700 && data.fishData.id < 800)
					{
						goWarningBoss.SetActive(true);
					}
				}
                break;
            // 3 : 줄 끊어짐~ 끝내준다~~ 등등 .. 물고기 도감 업데이트 시키세요~! 를 보여준다
            //     메세지는 GameMaster가 담당함.
            case 3:
                iTween_TXT_LineSnapped.SetActive(bShow);
                break;
        }
    }
	
	public void PlaySetTheHookExplosion()
	{
		EFFECT_Explosion.volume = SettingData.Instance().soundVolume;
		EFFECT_Explosion.Play();
	}
	
	// 배틀씬 브금 연주.
	public void PlaySoundBattleSetVolume( float mValue )
	{
		// Scales the music setting by mValue only while battle music is playing, so a music volume
		// of 0.8 with mValue 0.5 gives 0.4.
		if (BGM_Battle.isPlaying)
			BGM_Battle.volume = SettingData.Instance().musicVolume * mValue;
	}

	public void PlaySoundBattle()
	{
		// Starting battle music stops the result music; PlaySoundResult does not stop battle
		// music.
		BGM_Battle.volume = SettingData.Instance().musicVolume;
		BGM_Battle.Play();
		
		BGM_Result.Stop();
	}
	
	public void PlaySoundResult()
	{
		BGM_Result.volume = SettingData.Instance().musicVolume;
		BGM_Result.Play();
	}
	
	public void StopBGMSoundAll()
	{
		if(BGM_Battle.isPlaying) BGM_Battle.Stop();
		if(BGM_Result.isPlaying) BGM_Result.Stop();
	}
	
	public void StopBGMBattle()
	{
		BGM_Battle.Stop();
	}
	
	
	//카메라 피벗을 끔
	public void setOffBattleScene()
	{
		CameraPivot.SetActive(false);
		
		// 맵 배경 소리
		MapManager.Instance().mapSetting.StopSound();
		
		EquipmentWindow_grp.gameObject.SetActive(false);
		
		ShowQuestInfoWindow(false);
		
		EnergyBarInfo.Show(false);
		
		RF2UI_Control.instance().BuffIconView_Grp[0].Show(false, false);
		RF2UI_Control.instance().BuffIconView_Grp[1].Show(false, false);
		RF2UI_Control.instance().BuffIconView_Grp[2].Show(false, false);
	}
	
	//카메라 피벗 킴
	public void setOnBattleScene()
	{
		// The equipment, quest and energy panels come back only in the idle state without
		// NoUIBattle, while the view group always comes back.
		CameraPivot.SetActive(true);
		
		// 맵 배경 소리
		MapManager.Instance().mapSetting.PlaySound();
		
		if((StateManager.Instance().gameState == eState.state_Idle) && (!RF2UI_Control.instance().NoUIBattle))
		{
			EquipmentWindow_grp.gameObject.SetActive(true);
			ShowQuestInfoWindow(true);
			EnergyBarInfo.Show(true);
		}
		
		if(!View_Grp.activeSelf)
			View_Grp.SetActive(true);
		
		// Clears the lure's linear and angular velocity so it resumes at rest.
		LureManager.Instance().gameObject.GetComponent<Rigidbody>().velocity = Vector3.right * 0;
		LureManager.Instance().gameObject.GetComponent<Rigidbody>().angularVelocity = Vector3.forward * 0;
		
		RF2UI_Control.instance().SetBuffIcon(-1, true);
	}
	
	public void OnPress_BattleScene()
	{
		View_Grp.SetActive(false);
	}
	public void OnRelease_BattleScene()
	{
		if(!RF2UI_Control.instance().NoUIBattle)
		{
			View_Grp.SetActive(true);
		}else{
			View_Grp.SetActive(false);
		}
	}
	
	//멤버십 자동  리셋
	public void ResetVipAuto()
	{
		Vip_Auto[0].SetActive(false);
	    reelControl.VipAutoOnOff(false);
	}
	
	//멤버십 자동 결정
	public void SetVipAuto()
	{
			// Vip_Auto[0] holds the toggle, [1] is shown while auto is off and [2] while it is on;
			// for players who are not VIP the toggle is hidden and auto is off. The default comes
			// from the membership setting that OnClickVipAuto writes.
			VipAutoDefaultOn = RF2UI_Control.instance().MemberShipGrp.SetAutoOn;
			
			if(Player.Instance().IsTotalVIP)
			{
				Vip_Auto[0].SetActive(true);
				
				//set default
				Vip_Auto[1].SetActive(!VipAutoDefaultOn);
				Vip_Auto[2].SetActive(VipAutoDefaultOn);
				
				reelControl.VipAutoOnOff(VipAutoDefaultOn);
			}else{
				Vip_Auto[0].SetActive(false);
				reelControl.VipAutoOnOff(false);
			}
	}
	
	public void OnClickVipAuto(GameObject go)
	{
		// Clicking the off button turns auto on, and clicking the on button turns it off; each
		// choice is stored back in MemberShipGrp.SetAutoOn.
		switch(go.name)
		{
			case "102_Auto_Off":
				Vip_Auto[1].SetActive(false);
				Vip_Auto[2].SetActive(true);
				reelControl.VipAutoOnOff(true);
				RF2UI_Control.instance().MemberShipGrp.SetAutoOn = true;
				
				break;
			case "102_Auto_On":
				Vip_Auto[1].SetActive(true);
				Vip_Auto[2].SetActive(false);
				reelControl.VipAutoOnOff(false);
				RF2UI_Control.instance().MemberShipGrp.SetAutoOn = false;
				
				break;
		}
	}
	
	public void FinishBossWarning()
	{
		goWarningBoss.SetActive(false);
	}
	
	private bool checkNewNormal = false;
	private bool checkNewRare = false;
	private bool checkNewEpic = false;
	private bool checkNewBoss = false;
	private bool checkQuestFish = false;
	/// <summary>
	/// Selected new-fish filter: 0 for none, 1 normal, 2 rare, 3 epic, 4 boss, 5 quest.
	/// </summary>
	public int checkNewFish = 0;
	
	public void OnClickCheckNewFish(GameObject go)
	{
		// Each button toggles its own flag and clears the rest, so at most one flag is set;
		// tapping NewFish_Rare twice gives 2 and then 0.
		switch(go.name)
		{
			case "NewFish_Normal":
				checkNewNormal = !checkNewNormal;
				checkNewRare = false;
				checkNewEpic = false;
				checkNewBoss = false;
				checkQuestFish = false;
			break;
			case "NewFish_Rare":
				checkNewRare = !checkNewRare;
				checkNewNormal = false;
				checkNewEpic = false;
				checkNewBoss = false;
				checkQuestFish = false;
			break;
			case "NewFish_Epic":
				checkNewEpic = !checkNewEpic;
				checkNewNormal = false;
				checkNewRare = false;
				checkNewBoss = false;
				checkQuestFish = false;
			break;
			case "NewFish_Boss":
				checkNewBoss = !checkNewBoss;
				checkNewNormal = false;
				checkNewRare = false;
				checkNewEpic = false;
				checkQuestFish = false;
			break;
			case "NewFish_quest":
				checkQuestFish = !checkQuestFish;
				checkNewNormal = false;
				checkNewRare = false;
				checkNewEpic = false;
				checkNewBoss = false;
			break;
		}
		
		SetCheckNewFish();
	}
	
	public void SetCheckNewFish()
	{
		checkNewFish = 0;
		if(checkNewNormal)
		{
			checkNewFish = 1;
		} else if(checkNewRare)
		{
			checkNewFish = 2;
		} else if(checkNewEpic)
		{
			checkNewFish = 3;
		} else if(checkNewBoss)
		{
			checkNewFish = 4;
		} else if(checkQuestFish)
		{
			checkNewFish = 5;
		}
	}
	
	public void ResetNewFish()
	{
		checkNewFish = 0;
		checkNewNormal = false;
		checkNewRare = false;
		checkNewEpic = false;
		checkNewBoss = false;
		checkQuestFish = false;
	}
	
	public UILabel labCamNumber;
	
	public void ResetBattleCameraView()
	{
		// Loads the saved view and uses 1 when none is stored.
		int nCameraView = EncryptedPlayerPrefs.GetInt("BATTLE_CAMERA_VIEW", 1);
		
		SetBattleCameraView(nCameraView);
	}
	
	public void OnClickCheckCameraView(GameObject go)
	{
		int tnNewCameraView;
		switch(go.name)
		{
			case "CameraView":
				tnNewCameraView = GlobalData.Instance().BattleCameraView;
				// Toggles between views 1 and 2: view 1 becomes 2 and any other value becomes 1.
				// The result is saved and sent as an analytics retention event.
				if(tnNewCameraView == 1)
				{
					tnNewCameraView = 2;
					SetBattleCameraView(2);
				}else
					tnNewCameraView = 1;
				
				SetBattleCameraView(tnNewCameraView);
				MonoSingleton<Analytics.Adbrix>.Instance.AdbrixRetention("Change_Cam", tnNewCameraView.ToString());
			break;
		}
	}
	
	public void SetBattleCameraView(int num)
	{
		// Stores the view in GlobalData and EncryptedPlayerPrefs, shows it on the label and has
		// Fish_Preview reposition for it.
		GlobalData.Instance().BattleCameraView = num;
		EncryptedPlayerPrefs.SetInt("BATTLE_CAMERA_VIEW", GlobalData.Instance().BattleCameraView);
		labCamNumber.text = num.ToString();
		
		Fish_Preview.Instance().StartRepositioning();
	}
	
	public void ShowQuestInfoWindow(bool bShow)
	{
		bool bShowQuest = true;
		// Shown only when requested and while a battle quest is active.
		QuestInfoWindow.SetActive(bShow && (RF2UI_Control.instance().m_bIsBattleQuest == bShowQuest));
	}
	
	public void SetQuestInfo()
	{
		bool IsRareFish = true;
		
		if(RF2UI_Control.instance().m_bIsBattleQuest)
		{
			QuestData q_data = RF2UI_Control.instance().mainQuest_Mamanger.GetCurrentQuest();
			
			// The displayed number is questID minus 1000, so quest 1005 shows 5; the count reads
			// like "3 / 10".
			labQuestInfo_Num.text = (q_data.questID - 1000).ToString();
			labQuestInfo_FishName.text = RF2UI_Control.instance().m_UI_SystemFont.getFishName(q_data.f_id);
			
			sprQuestInfo_Grade.spriteName = GlobalData.Instance().getGradeSmallIconName(q_data.f_grade);
			
			labQuestInfo_Count.text = q_data.questCount.ToString() + " / " + q_data.goalCount.ToString();
			
			//등급 이상이면 레어
			goQuestInfo_RareIcon.SetActive(RF2UI_Control.instance().IsRareFish(q_data.f_id) == IsRareFish);
			
			// The equipped lure's mainTarget is compared with the quest fish grade: a higher
			// target shows the blue background with local string 30, a lower one shows the red
			// background with string 29, and a match hides the warning.
			LureData lureData = Player.Instance().Inventory.GetEquipLureData();
			
			// 루어 관련 표시
			if(lureData.mainTarget != q_data.f_grade)
			{
				if(lureData.mainTarget > q_data.f_grade)
				{
                    // 낮은 등급입니다
					goLureWarningBgBlue.SetActive(true);
					goLureWarningBgRed.SetActive(false);
					
					labLureWaring.text = RF2UI_Control.instance().m_UI_SystemFont.GetLocalString(30);
				}else if(lureData.mainTarget < q_data.f_grade)
				{
                    // 높은 등급입니다
					goLureWarningBgBlue.SetActive(false);
					goLureWarningBgRed.SetActive(true);
					
					labLureWaring.text = RF2UI_Control.instance().m_UI_SystemFont.GetLocalString(29);
				}
				
				goLureWarning.SetActive(true);
			}else{
				goLureWarning.SetActive(false);
			}
		}
	}
	
	public void CheckCastingSpot()
	{
		// The casting spot is created only once; later calls return while castSpot is set.
		if(castSpot != null)
			return;
		
		MapManager.Instance().mapSetting.MakeCastingSpot();
		
		castSpot = MapManager.Instance().mapSetting.getCastSpotMgr();
	}
	
	public GameObject castSpot = null;
	public int castBonusType = 0;
	VFX_CastingSpotMgr spotMgr;
	
	bool battleCheck = true;
	
	public bool BattleCheck {
		get {
			return battleCheck;
		}
		set {
			battleCheck = value;
		}
	}
	
}
