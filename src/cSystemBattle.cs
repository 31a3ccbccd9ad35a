/*
 * Runs the fishing battle frame by frame. Start consumes booster items and resets per-battle
 * counters and UI. Update turns the reel's rotation since the last frame into turns and passes
 * them, with the reel's touch state, to the guard, distance, tension and fish-HP routines.
 * Distance reaching zero moves to the catch state; distance beyond the map's snap distance, or
 * tension held at the player's maximum, moves to the failed state. Fields such as powerMode,
 * bFreezeBattle, guardEnable, reelChance and vipChance are shared by these routines and change
 * their multipliers. End clears that state and tears down the battle UI.
 */
using System;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// A GameSystem state with Start, Update and End overrides; End's nextState argument decides
/// whether the lure, line, fish and rod are also reset.
/// </summary>
public class cSystemBattle : GameSystem
{
	/// <summary>
	/// Counts up while guardState is 0 until crazyCheckTime, and counts down from 2 to 3.5 while
	/// guardState is 2.
	/// </summary>
	private float guardTimer;
	private float crazyCheckTime;
	/// <summary>
	/// Crazy cycle phase: 0 waiting, 1 indicator shown, 2 guard active; 99 matches no CheckGuard
	/// branch, so the cycle never starts.
	/// </summary>
	private int guardState;
	/// <summary>
	/// Successful indicator results needed in guardState 1 before the cycle resets; ResetCrazy sets
	/// it to 1, 2 or 3.
	/// </summary>
	private int crazyComboCount;
	/// <summary>
	/// Reel angle in degrees at the previous frame; Update's difference divided by 360 gives turns
	/// reeled.
	/// </summary>
	private float prevRollCnt;
	private int maxTensionCnt;
	/// <summary>
	/// Value of GotchaUI.UtcNowMilliseconds when tension first reached the maximum; 0 means tension
	/// is not currently pinned.
	/// </summary>
	private long maxTension_stTime;
	/// <summary>
	/// Lure drift direction: 0 none, 1 toward +x, 2 toward -x.
	/// </summary>
	private int fishDir;
	private int dirChangeCnt;
	/// <summary>
	/// Set while the guard phase lasts; it doubles the fish's pull on distance and the state 2
	/// tension gain.
	/// </summary>
	private bool guardEnable = false;
	private bool flickEnable = false;
	private bool powerMode = false;
	/// <summary>
	/// Set for about one second after item 408 is consumed at maximum tension; tension drains and
	/// distance is not increased.
	/// </summary>
	private bool reelChance = false;
	private bool crazyJump;
	private int reelChanceFrame;
	private float reelChanceFrameTime;
	private int reelChanceCnt;
	/// <summary>
	/// Compared against 3 before item 408 may be consumed; reset to 0 at Start and on each use.
	/// </summary>
	private int autoReelCount;
	/// <summary>
	/// Keeps Handheld.Vibrate to one call per entry into a fish state value above 70.
	/// </summary>
	private bool vibrate;
	/// <summary>
	/// While true the reel auto-releases and CheckTension treats input as state 0, until tension
	/// falls to 30% of the player's maximum.
	/// </summary>
	private bool vipChance;
	/// <summary>
	/// Set by ResetFishJumpTimer to between 5 and 10 seconds.
	/// </summary>
	private float fishJumpTimer;

	/// <summary>
	/// Fields for the lure's side-to-side drift: remaining time, total duration, start x, target x,
	/// signed distance and the x read this frame. A remaining time of 0 means a new move is planned
	/// next frame.
	/// </summary>
	private float fFishMoveTime;
	private float fFishMoveDuration;
	private float fFishMoveStart;
	private float fFishMoveEnd;
	private float fFishMoveDistance;
	private float fFishMoveCurrent;

	// #399 : 파워모드 깜닭임
	private float fPowerModeIdelTime = 0;

	// 낚시 실패 안시키기 (2017.4.29)
	private float fNoInoputTime;
	/// <summary>
	/// Set when tension hits the maximum before quest 1007 outside a rival battle. It stops HP
	/// changes and crazy checks, and stops distance changes unless in power mode. It clears once
	/// tension falls below 70%.
	/// </summary>
	private bool bFreezeBattle = false;


	public override void Start()
	{
		Player player = Player.Instance ();
		BattleUI battleUI = BattleUI.Instance ();
		FishStateManager fishManager = FishStateManager.Instance ();
		fishManager.StartState ();

		FlickActionManager flickActionManager = FlickActionManager.Instance ();
		// The extra flick time is the lure's flickTimePlus plus reel bonus index 3.
		flickActionManager.ExMaxFlickTime = LureManager.Instance ().lureData.flickTimePlus + RF2UI_Control.instance ().GetReelPlus (3);

		RodManager.Instance ().SetRodAnimLevel (1);

		// #392
		BattleUI.Instance ().SetMsgManager (2, true);

		ParticleManager.Instance ().fishBattle.Show ();

		if (player.UseReelItem) {
			ItemData itemData = player.Inventory.GetItemDataFromID (408);
			// reelChanceCnt tracks how many of item 408 remain, so UseReelItem can be switched off
			// when it reaches zero.
			reelChanceCnt = itemData.Quantity;
		}

		if (player.UseLineCoating) {
			ItemData itemData = player.Inventory.GetItemDataFromID (412);

			if(itemData != null)
			if(itemData.Quantity > 0){

				// Coating is consumed only when the hook bar is below full, and then refills it to
				// 1; a full bar costs nothing.
				if(player.SetTheHookBarValue < 1f){
					player.RemoveItemFromID(412, 1);
					player.SetTheHookBarValue = 1f;
				}
			}
		}


		// Booster flags are cleared first, so a flag left from an earlier battle does not carry
		// over when the item is missing.
		player.StrengthBooster = false;
		if (player.UseStrengthBooster) {
			ItemData itemData = player.Inventory.GetItemDataFromID (413);
			if(itemData != null) 
			if(itemData.Quantity > 0){
			
				player.RemoveItemFromID(413, 1);
				player.StrengthBooster = true;
			}
		}

		player.TensionBooster = false;
		if (player.UseTensionBooster) {
			ItemData itemData = player.Inventory.GetItemDataFromID (414);
			if(itemData != null) 
			if(itemData.Quantity > 0){
			
				player.RemoveItemFromID(414, 1);
				player.TensionBooster = true;
			}
		}

		autoReelCount = 0;

		// Seeding with the current angle stops the first Update from counting all earlier rotation
		// as reeling.
		prevRollCnt = battleUI.reelControl.RotateAngle;
		vibrate = false;

		RF2UI_Control.instance().ResetFerverValue ();
		RF2UI_Control.instance ().ShowBattleGauge ();
		RF2UI_Control.instance ().TensionGague_grp.QuickItemSlot.TurnOn ();
		RF2UI_Control.instance ().SetTensionValue (0f, false); // #313
		RF2UI_Control.instance ().popup_control.m_iPopupState_Battle = 0;

		BattleUI.Instance ().PlaySoundBattle ();

		SetTheHookMgr.Instance ().ResetHook ();

		// ResetCrazy reads gameData.fishData.id, so the battle's fish data must already be set.
		ResetCrazy ();

		RF2UI_Control.instance ().facebook_json.InitBattleLog ();
		vipChance = false;

		powerMode = false;
		RodManager.Instance ().SetPowerMode (powerMode);

		maxTension_stTime = 0;

		// Starts the jump timer at 5 to 10 seconds.
		ResetFishJumpTimer (false);

		// #225
		fFishMoveTime = 0;

		// PC #118
		RF2UI_Control.instance ().ShakeTensionOnce ();

		// #399 : 파워모드 깜닭임 초기화
		fPowerModeIdelTime = 0;

		// 낚시 실패 안시키기 (2017.4.29)
		BattleUI.Instance ().Touch_indicator.SetActive(false);
		bFreezeBattle = false;
	}

	public override void Update()
	{
		ReelControl reelControl = BattleUI.Instance ().reelControl;

		int reelState = reelControl.ReelState;
		float rotateCnt = reelControl.RotateAngle;

		float cnt = 0f;
		// With no touch (state 0) the reel is released every frame.
		if (reelState == 0) // Rotate reel
			reelControl.ReleaseReel ();

		// Example: previous angle 90 and current 270 gives cnt 180/360 = 0.5 turns; with no change
		// cnt stays 0.
		if (rotateCnt != prevRollCnt) {
			cnt = rotateCnt - prevRollCnt;
			prevRollCnt = rotateCnt;
			cnt /= 360f;
		}

		// Backward rotation skips the whole frame, including the hook check and the line point
		// update below.
		if (cnt < 0f) {
			return ;
		}

		// #157
		RF2UI_Control.instance ().facebook_json.BattleLogReeling (cnt);

		GameData gameData = GameData.Instance ();

		// Checked before the snap test, so reaching zero distance ends in a catch even if the
		// previous frame's values were extreme.
		if (gameData.Distance <= 0f) {
			gameData.Distance = 0f;
			gameData.Tension = 0f;
			
			StateManager.Instance().ChangeState(eState.state_Catch);

			ParticleManager.Instance ().fishBattle.DestroyParticle ();
			ParticleManager.Instance ().catchFish.Show ();
			ParticleManager.Instance ().catchFish.particleScale (1f);
			LiftAniManager.Instance ().ShowFishLiftNew ();
			RF2UI_Control.instance ().Root_Battle_Pause_Btn.SetActive (false);
			SoundManager.Instance ().StopSnd_ReelWind ();
		} else if (gameData.Distance > MapManager.Instance ().mapSetting.lineSnapDistance) {
			RF2UI_Control.instance ().popup_control.m_iPopupState_Battle = 1;

			gameData.Tension = 0f;
			
			RF2UI_Control.instance ().facebook_json.BattleLogFailCause (3);
			
			StateManager.Instance().ChangeState(eState.state_Failed);
		} else { // #151 : 실패 조건이 있을때는, 확인 할 필요 없음.

			// #399 : 파워모드 깜닭임 효과 체크 : 파워모드 유지부터 체크하면서 필요 조건을 완성해 나가는 순서로 코딩
			if (powerMode) // 1.파워모드 유지 중
			{
				// In power mode, 1.5 seconds of reel state 0 shows the touch indicator. Any press
				// resets the timer and hides it; outside power mode it is always hidden.
				if (reelState > 0)
				{
					fPowerModeIdelTime = 0;

					if (BattleUI.Instance().Touch_indicator.activeSelf)
					{
						BattleUI.Instance().Touch_indicator.SetActive(false);
					}
				}
				else
				{
					if (BattleUI.Instance().Touch_indicator.activeSelf == false)
					{
						fPowerModeIdelTime += Time.deltaTime;

						// The timer stops growing once the indicator is shown, and does not
						// restart until the reel is pressed.
						if (fPowerModeIdelTime >= 1.5f) // 2.연타 없이 1.5초 이상 경과
						{
							BattleUI.Instance().Touch_indicator.SetActive(true);
						}
					}	
				}
			}
			else // 1.파워모드 유지 중
			{
				// #399 : 파워모드 깜박임 효과 해제
				if (BattleUI.Instance().Touch_indicator.activeSelf)
				{
					BattleUI.Instance().Touch_indicator.SetActive(false);
				}
			}

			// #154
			if (TutorialMgr.Instance().IsPlayingTutorial(1))
			{
				if(gameData.Distance <= 40f)
				{
					TutorialMgr.Instance().CheckDescFeeverTuto();
				}
			}

			// The order matters. CheckGuard sets guardEnable before distance and tension use it.
			// CheckDistance calls SetFishStatus, which sets the str and speed that CheckTension
			// reads this frame. CheckFishHP still runs even if CheckTension has just switched to
			// the failed state.
			CheckGuard();
			CheckDistance (cnt, reelState);
			CheckTension (cnt, reelState);
			CheckFishHP (cnt, reelState);
		}
		
		// Runs even on a frame that switched to catch or failed.
		CheckSetTheHookAction ();

		FishLineManager fishLine = FishLineManager.Instance ();
		fishLine.SetLinePoint (2, LureManager.Instance ().transform.position);
	} 
	
	public override void End(eState nextState)
	{
		// #399 : 파워모드 깜닭임 초기화
		BattleUI.Instance().Touch_indicator.SetActive(false);
		fPowerModeIdelTime = 0;

		// #361 낚시 실패 안시키기 (2017.4.29)
		fNoInoputTime = 0;

		RF2UI_Control.instance ().SetTensionValue (0f, false); // #313 : 중간에 나갔을 경우.

		SetTheHookMgr.Instance ().EndBattle ();
		RF2UI_Control.instance ().RestoreSetTheHook ();

		// The slider is found by hierarchy path under the reel UI root; it is hidden and then its
		// set-the-hook display is turned off.
		BattleUI.Instance ().transform.parent.Find ("UI Root_prefab_Reel").Find ("SetTheHook_Slider").gameObject.SetActive (false);
		BattleUI.Instance ().transform.parent.Find ("UI Root_prefab_Reel").Find ("SetTheHook_Slider").gameObject.GetComponent<BattleSliderEvent> ().ShowOFFSetTheHook ();
		
		BattleUI.Instance ().ShowUIReel (false);
		
		BattleUI.Instance().ShowReelIcon(false);
		// particle
		ParticleManager.Instance().DestoryAllParticle ();

		// Flick visuals and the reel color are reset only if power mode had been entered through
		// CheckSetTheHookAction.
		if(flickEnable == true)
		{
			RF2UI_Control.instance().ShowOFF_FlickAction();
			
			FlickAction flickAction = BattleUI.Instance().flickActionUI;
			flickAction.EndFlickAnim();
			flickAction.EndFlickGuage();
			
			BattleUI.Instance().reelControl.ReelChangeColor(0);
		}
		
		FlickActionManager.Instance ().FlickActionReset ();
		
		prevRollCnt = 0;
		
		ResetCrazy();

		flickEnable = false;
		powerMode = false;
		RodManager.Instance ().SetPowerMode (powerMode);

		GameData.Instance ().Tension = 0f;

		// #224
		if (nextState == eState.state_Failed || nextState == eState.state_FinishRivalBattle) {
			LureManager.Instance ().EnableObject();
			FishLineManager.Instance().ResetLinePoint();

			FishManager.Instance ().RestFishObject ();

			RodManager.Instance ().SetRodAnimLevel (2);

			Debug.Log("GameBattle End");

			SoundManager.Instance ().StopSnd_ReelWind ();
		}

		// Boosters and the buff icon are cleared on every exit, since each booster is used up per
		// battle.
		RF2UI_Control.instance ().SetBuffIcon (-1, false);
		Player.Instance ().StrengthBooster = false;
		Player.Instance ().TensionBooster = false;
		
		RF2UI_Control.instance().TensionGague_grp.QuickItemSlot.TurnOff();

		// #155 : 튜토리얼 중에 배틀 종료시 클리어.
		TutorialMgr.Instance ().ShowOffTensionWarning ();
	}

	// #155
	private void ResetFishJumpTimer(bool bJumpFail)
	{
		// Example: Random.Range 3.2 gives 8.2 seconds, or 4.1 after a failed jump.
		fishJumpTimer = 5f + UnityEngine.Random.Range (0, 5f);
		if (bJumpFail) {
			fishJumpTimer = fishJumpTimer / 2;
		}
	}

	private float GetCCStr(GameData gameData)
	{
		// Player power over the fish's ccStr. Power 50 against ccStr 100 gives 0.5, which scales
		// reeling speed and HP damage. Fish with id 900 or more always use 1, and a zero ratio
		// becomes 0.16.
		float ret = Player.Instance ().Power / (float)gameData.fishData.ccStr;
		if ((int)gameData.fishData.id >= 900)
			ret = 1f;
		if(ret == 0)
			ret = 0.16f;

		return ret;
	}

	private float GetCCStrRelease(GameData gameData)
	{
		// The inverse ratio scales how fast the fish pulls line out. ccStr 100 against power 50
		// gives 2. Fish with id 900 or more use 1, and a zero ratio becomes 0.5.
		float ret = (float)gameData.fishData.ccStr / Player.Instance ().Power;
		
		if ((int)gameData.fishData.id >= 900)
			ret = 1f;
		if(ret == 0)
			ret = 0.5f;
		
		return ret;
	}

	private void CheckDistance(float cnt, int state)
	{
		GameData gameData = GameData.Instance ();

		LureData lureData = LureManager.Instance ().lureData;
		MapSetting mapSettings = MapManager.Instance ().mapSetting;

		// Distance scale for both reeling and pulling. It is 1 in power mode. Otherwise it is 1 -
		// (6 - level) × 0.05, so level 2 gives 0.8 and level 6 gives 1. It is 0 under the tutorial
		// mask, or when frozen outside power mode.
		float fFeverAdjustment = 1.0f;

		// #154 : 낚시 튜토리얼.
		if(TutorialMgr.Instance().IsMaskDistance() || (bFreezeBattle && !powerMode)) 
		{
			fFeverAdjustment = 0f;
		}
		else if(!powerMode) // #294
		{
			fFeverAdjustment -=	(6-(int)gameData.fishData.level)*0.05f;
		}

		// #116 : 소멸 상태에서도 물고기가 당기도록 수정 요청.
		// 수정 #156(임시)(?!) 대장어 등, SetFishStatus() 를 먼저 설정해야 skill이 제대로 발동됨.
		SetFishStatus ();
		
		// VIP auto-release and zero rotation both force the pulling branch, even while the reel is
		// touched.
		if (vipChance == true) // VIP 상태에서는 Distance를 감소.
			state = 0;

		if (cnt <= 0 ) { // 실수로 터치하는 부분.
			state = 0;
		}
		
		// Reeling: turns × gear ratio × GetCCStr. Example: 0.5 turns, gear 4 and ratio 0.5 give 1.
		if (state > 0) { // 감는 중
			float addCnt = (cnt * mapSettings.gearRatio) * GetCCStr(gameData); // #199 : 속도 참조값 수정?!

			//PC #48 : 세계관 추가로 인한. 피로 잠가짐 수정.
			float powerStatePerPlus = RF2UI_Control.instance ().GetReelPlus (4);

			// hpPer goes from 1 at full HP to 2 at zero HP, so a tired fish comes in faster; at
			// half HP the 1 above becomes 1.5.
			float hpPer = 2.0f - (float)gameData.fishData.hp / (float)gameData.fishData.fullHp;
			addCnt *= (hpPer);

			addCnt *= (1f + (float)lureData.reelPerfPlus + powerStatePerPlus);

			// Without the flick vignette and with the tension gauge under 40%, reeling gains are
			// halved.
			if (false == BattleUI.Instance ().transform.parent.Find ("UI Root_prefab_Reel").Find ("Reel_Panel").gameObject.GetComponent < VFX_ReelFlickAction > ()._isFlickVignette) {
				if (RF2UI_Control.instance ().TensionGague_grp.Tension_gauge.fillAmount < 0.4f) {
					addCnt = (addCnt / 2.0f);
				}
			}

			// PC #157 : 마지막 미터에서는 무조건 낚임.
			if (gameData.Distance < MapManager.Instance ().mapSetting.lineSnapDistance / 10.0f) {
				// Inside the last tenth of the snap distance, reeling is tripled.
				addCnt = addCnt * 3.0f;
			}

			addCnt *= fFeverAdjustment; // #294
			gameData.Distance -= addCnt;
		} else {
			// Pulling: fish speed × 0.02 × GetCCStrRelease per frame, doubled during the guard
			// phase.
			float addCnt = gameData.fishData.speed * 0.02f * GetCCStrRelease(gameData);
			if(guardEnable == true)
				addCnt *= 2f;
			
			// #157, 보호막 활성화되어있을 때.
			if (Player.Instance ().PowerUpDistanceKeepTime > 0f) {
				// An active distance shield cancels the pull and counts its remaining time down by
				// the frame time.
				addCnt = 0f;
				Player.Instance ().PowerUpDistanceKeepTime -= Time.deltaTime;
			}

			// During a reel chance the distance is not increased at all.
			if (reelChance == true) {
				addCnt *= 0.3f;
			} else {
				addCnt *= fFeverAdjustment; // #294
				
				gameData.Distance += addCnt;
				// #154 : 낚시 튜토리얼.
				if(TutorialMgr.Instance().IsPlayingTutorial())
				{
					// In the tutorial, distance is clamped to the snap distance so Update's snap
					// test cannot fail the player.
					if(gameData.Distance > MapManager.Instance ().mapSetting.lineSnapDistance)
					{
						gameData.Distance =  MapManager.Instance ().mapSetting.lineSnapDistance;
					}
				}
			}
		}

		// #170
		FishStateManager fsm = FishStateManager.Instance ();

		// Lure drift: the current x is read every frame, and a new move is planned whenever the
		// remaining time is 0.
		fFishMoveCurrent = LureManager.Instance ().lureCon.transform.position.x;
		// If the fish cannot move, direction 0 with a 1 second timer sends the next frames into
		// the hold branch.
		if (fFishMoveTime == 0) {
			if(Fish_Preview.Instance().IsPossMoveFish() == false)
			{
				fishDir = 0;
				fFishMoveTime = 1f;
			}
			else
			{
				fFishMoveEnd = 0;
				// After a lure collision the direction flips and the collision flag is consumed;
				// otherwise 1 or 2 is chosen from the parity of a rounded random 0 to 100.
				if(LureManager.Instance().lureCon.LureCollision)
				{	
					if(fishDir == 1){
						fishDir = 2;
					}
					else{
						fishDir = 1;
					}
					
					LureManager.Instance().lureCon.LureCollision = false;
				}
				else{
					fishDir = 1 + (int)Mathf.RoundToInt((UnityEngine.Random.value*100)) % 2;
				}

				// Move size is 4 to 8 units. Seconds per unit is 2 to 3.5, doubled when
				// BattleCameraView is 2.
				float fMoveMagnitude = 4 + UnityEngine.Random.value * 4;

				if (fishDir == 1) {
					fFishMoveEnd = fFishMoveCurrent + fMoveMagnitude;
				} else if (fishDir == 2) {
					fFishMoveEnd = fFishMoveCurrent - fMoveMagnitude;
				}

				float fAnimationSpeed = 2f + UnityEngine.Random.value * 1.5f;
				if(GlobalData.Instance().BattleCameraView == 2) {
					fAnimationSpeed *= 2; // VR 배틀 시에는 흔들림이 전체적으로 크니까, 그 줄어든 만큼 속도 감속.
				}

				fFishMoveStart = fFishMoveCurrent;
				fFishMoveDistance = fFishMoveEnd - fFishMoveCurrent;
				// Duration is the distance times seconds per unit: 6 units at 2.5 gives 15
				// seconds.
				fFishMoveDuration = Mathf.Abs (fFishMoveDistance) * fAnimationSpeed;
				fFishMoveTime = fFishMoveDuration;
			}
		} else {
			// While holding, the lure is set with zero offset, and each frame rechecks whether the
			// fish may move again.
			if(fishDir == 0)
			{
				LureManager.Instance().lureCon.SetLurePosition(fishDir, 0f);
				if(Fish_Preview.Instance().IsPossMoveFish() == true)
				{
					fFishMoveTime = 0;
				}
			}
			else
			{
				fFishMoveTime -= Time.deltaTime;
				if (fFishMoveTime < 0)
					fFishMoveTime = 0;

				if(LureManager.Instance().lureCon.LureCollision)
				{
					fFishMoveTime = 0;
				}
				else{
					// Progress from 0 to 1 is shaped by fishMoveCurve. fMove is the offset from
					// the current x to the curved target; a collision ends the move early.
					float fFishMoveRatio = 1 - (fFishMoveTime / fFishMoveDuration);
					float fDestPos = (fFishMoveStart + fFishMoveDistance * fsm.fishMoveCurve.Evaluate (fFishMoveRatio));
					float fMove = fDestPos - fFishMoveCurrent;

					LureManager.Instance().lureCon.SetLurePosition(fishDir, fMove);
				}
			}
		}

		// Catch test repeated after this frame's change; Update's own check switches state on the
		// next frame.
		if(gameData.Distance <= 0f)
		{
			gameData.Distance = 0f;
			gameData.Tension = 0f;
		}
		
		// The displayed line length is the distance truncated to an int.
		RF2UI_Control.instance ().SetLineFeet ((int)GameData.Instance ().Distance);
	}

	private void CheckTension(float cnt, int state)
	{
		GameData gameData = GameData.Instance ();
		Player player = Player.Instance ();
		bool vibrationTense = false;
		
		// During VIP auto-release input counts as state 0, and the chance ends at 30% of the
		// player's tension limit.
		if (vipChance == true) {
			state = 0;
			
			if(gameData.Tension <= player.Tension * 0.3f)
			{
				vipChance = false;
				BattleUI.Instance().reelControl.SetAutoRelease(false);
			}
		}

		// The reel chance drains 20% of the limit per frame for the first 4 frames, then 5% per
		// frame, until one second has passed.
		if (reelChance == true) {
			
			reelChanceFrame++;
			reelChanceFrameTime += Time.deltaTime;
			
			if(reelChanceFrameTime >= 1f)
			{
				reelChance = false;
				reelChanceFrame = 0;
				reelChanceFrameTime = 0;
				
				BattleUI.Instance().ShowReelIcon(false);
			}
			else
			{
				float rvalue = 0.2f;
				
				if(reelChanceFrame < 4){
					rvalue = 0.2f;
				}
				else if(reelChanceFrame < 6){
					rvalue = 0.05f;
				}
				else{
					rvalue = 0.05f;
				}
				
				if (gameData.Tension < 0f) {
					gameData.Tension = 0f;
				}
				else{
					gameData.Tension -= player.Tension * rvalue;
					
					if(gameData.Tension <= 0f)
					{
						gameData.Tension = 0f;
					}
				}
			}
			
		} else if (state == 1) {
			
			// Holding without rotation (state 1) adds a fixed share of the fish's strength each
			// frame. Example: str 10 gives 0.208 per frame.
			float tvalue = 0.041666668f * gameData.fishData.str * (0.5f);
			
			// Power mode cuts this gain by 95% when the flick ActionValue is above 25, otherwise
			// by 50%.
			if (powerMode == true) {
				
				if(FlickActionManager.Instance().ActionValue > 25){
					tvalue = tvalue - (tvalue*0.95f);
				}
				else{
					tvalue = tvalue - (tvalue*0.5f);
				}
			}
			
			gameData.Tension += tvalue;

			// With VIP auto on, reaching 90% of the limit starts the VIP chance before the maximum
			// test.
			if(BattleUI.Instance().reelControl.GetVipAuto() == true && gameData.Tension >= player.Tension * 0.9){
				
				vipChance = true;
				BattleUI.Instance().reelControl.SetAutoRelease(true);
				
				SetTheHookMgr.Instance().VipBrokenHook();
				
			}else if(gameData.Tension > player.Tension) {
				
				// #312
				gameData.Tension = player.Tension;
				// Tension pinned at the limit: before quest 1007 and outside rival battles the
				// battle freezes instead of failing.
				if ((RF2UI_Control.instance().mainQuest_Mamanger.lastQuestID < 1007) &&
				    (RF2UI_Control.instance().rival_Manager.IsRivalBattle == false)) {
					bFreezeBattle = true; // 튜토리얼이 끝나기 전, 낚시 실패 안난다고 했으니까.... (2017.4.29)
				} else {

					// The first pinned frame records the time. Once more than 100 of these
					// millisecond units pass while pinned, item 408 is used if allowed; otherwise
					// the battle fails with cause 2.
					long currentEpochTime = GotchaUI.UtcNowMilliseconds;
					
					long lasttime = 0;
					if (maxTension_stTime == 0) {
						maxTension_stTime = currentEpochTime;
					}
					lasttime = (long)(currentEpochTime - maxTension_stTime);
					maxTensionCnt++;
					
					if (lasttime > 100) {
						// PC #36
						if (player.UseReelItem == true && autoReelCount < 3) {
							// A reel chance starts, consuming one item 408; UseReelItem is turned
							// off when the count runs out.
							reelChance = true;
							reelChanceFrame = 0;
							reelChanceFrameTime = 0f;
							
							player.RemoveItemFromID (408, 1);
							reelChanceCnt--;
							
							autoReelCount = 0;
							
							BattleUI.Instance ().ShowReelIcon (true);
							
							if (reelChanceCnt <= 0) {
								player.UseReelItem = false;
							}

							// #157
							RF2UI_Control.instance().facebook_json.BattleLogUseItem408();
							
							
						} else {
							
							RF2UI_Control.instance().popup_control.m_iPopupState_Battle = 2;
							
							// #157
							RF2UI_Control.instance().facebook_json.BattleLogFailCause(2);
							
							StateManager.Instance().ChangeState(eState.state_Failed);
						}
					}
				}
			} else {
				maxTension_stTime = 0;
				maxTensionCnt = 0;
			}
			
		} else if (state == 2) {

			// Rotating (state 2): tension grows by strength × turns. Example: str 10 and 0.2 turns
			// add 2. With zero turns the state 1 rate is used instead.
			float tvalue = (float)gameData.fishData.str * cnt; // #199
			if(tvalue == 0f)
			{
				tvalue = 0.041666668f * gameData.fishData.str * 0.5f; // #223
			}

			// The guard phase doubles this gain.
			if(guardEnable == true)
				tvalue *= 2f;
			
			gameData.Tension += tvalue;
			
			// The same VIP and pinned-maximum handling as state 1 follows.
			if(BattleUI.Instance().reelControl.GetVipAuto() == true && gameData.Tension >= player.Tension * 0.9){
				
				vipChance = true;
				BattleUI.Instance().reelControl.SetAutoRelease(true);
				
				SetTheHookMgr.Instance().VipBrokenHook();
				
			}else if(gameData.Tension > player.Tension) {
				
				// #312
				gameData.Tension = player.Tension;
				if ((RF2UI_Control.instance().mainQuest_Mamanger.lastQuestID < 1007) &&
				    (RF2UI_Control.instance().rival_Manager.IsRivalBattle == false)) {
					bFreezeBattle = true; // 튜토리얼이 끝나기 전, 낚시 실패 안난다고 했으니까.... (2017.4.29)
				} else {
				
					long currentEpochTime = GotchaUI.UtcNowMilliseconds;
					
					long lasttime = 0;
					
					if (maxTension_stTime == 0) {
						maxTension_stTime = currentEpochTime;
					}
					
					++maxTensionCnt;
					
					lasttime = (long)(currentEpochTime - maxTension_stTime);
					
					if (lasttime > 100) {
						
						if (player.UseReelItem == true  && autoReelCount < 3) {
							reelChance = true;
							reelChanceFrame = 0;
							reelChanceFrameTime = 0f;
							
							
							player.RemoveItemFromID (408, 1);
							reelChanceCnt--;
							
							autoReelCount = 0;
							
							BattleUI.Instance ().ShowReelIcon (true);
							
							if (reelChanceCnt <= 0) {
								player.UseReelItem = false;
							}
							
							// #157
							RF2UI_Control.instance().facebook_json.BattleLogUseItem408();
							
							
						} else {
							
							RF2UI_Control.instance().popup_control.m_iPopupState_Battle = 2;
							
							// #157
							RF2UI_Control.instance().facebook_json.BattleLogFailCause(2);
							
							StateManager.Instance().ChangeState(eState.state_Failed);
							
							Debug.Log("Failed");
							
						}
					}
				}
			}else{
			
				maxTension_stTime = 0;
				maxTensionCnt =0;
			}
			
			// Rotation of at least 0.015 turns makes the gauge vibrate.
			if (cnt >= 0.015f) {
				vibrationTense = true;
			}
		} else {
			// Releasing drops tension by a random fraction of the limit between reduceTensonStart
			// and reduceTensonEnd; VIP makes it 10% faster.
			float r = player.Tension * (gameData.reduceTensonStart + UnityEngine.Random.value * (gameData.reduceTensonEnd - gameData.reduceTensonStart));
			if(vipChance == true)
				r *= 1.1f;
			
			gameData.Tension -= r;
			if(gameData.Tension <= 0f)
			{
				gameData.Tension = 0f;
			}
		}

		// Before quest 1007 outside rival battles, the tutorial warning shows at 70% of the limit,
		// and falling below it lifts the freeze.
		if ((RF2UI_Control.instance().mainQuest_Mamanger.lastQuestID < 1007) &&
		    (RF2UI_Control.instance().rival_Manager.IsRivalBattle == false)) {
			if(gameData.Tension >= player.Tension * 0.7)
			{	
				TutorialMgr.Instance().ShowTensionWarning();
			}
			else
			{
				TutorialMgr.Instance().ShowOffTensionWarning();
				
				// #361
				if (bFreezeBattle) {
					bFreezeBattle = false;
				}
			}
		}
		
		// #143
		float fTensionRatio = gameData.Tension / player.Tension;
		// The tension ratio feeds both the gauge and the set-the-hook manager.
		RF2UI_Control.instance ().SetTensionValue (fTensionRatio, vibrationTense);
		// #151
		SetTheHookMgr.Instance ().checkTention (fTensionRatio);

		// The rolling reel animation plays only in state 2.
		RodManager.Instance().SetRollingReel(state == 2);
	}

	private void CheckFishHP(float cnt, int state)
	{
		GameData gameData = GameData.Instance ();
		Player player = Player.Instance ();

		float changeValue = 0f;

		FishData fishData = FishManager.Instance ().FishData;
		
		// A frozen battle leaves HP unchanged.
		if (bFreezeBattle) { // #361
			return;
		}

		if (state == 1) {
			if (ExtRandom<float>.Chance (1, 1000)) {
				//PC #48 6.28 기준 복구 1.5 -> 1.0
				changeValue = 0 * (float)gameData.fishData.recover;
			}
			gameData.fishData.hp += changeValue;
		} else if (state == 2) {
			// #222
			float ccStrValue = GetCCStr(gameData);
			// Damage is power × turns × GetCCStr. Example: 50 × 0.5 × 0.5 = 12.5. When
			// ExtRandom<float>.Chance(1, 1000) succeeds, recover is subtracted from it.
			changeValue = player.Power * cnt * ccStrValue;
			
			if (ExtRandom<float>.Chance (1, 1000)) {
				changeValue -= (float)gameData.fishData.recover;
			}

			// Damage scaling by level: 0 → 2/3, 1-2 → 3/5, 3 → 4/7, 4 → 5/9, 5-6 → 7/13, and any
			// other level takes full damage. The 12.5 above becomes about 7.14 at level 3.
			float mChangeValue = changeValue;
			int mLevel = (int)gameData.fishData.level;
			if (mLevel == 0) {
				mChangeValue = (changeValue*2)/3;
			}
			else if (mLevel == 1 || mLevel == 2) {
				mChangeValue = (changeValue*3)/5;
			}
			else if (mLevel == 3) {
				mChangeValue = (changeValue*4)/7;
			}
			else if (mLevel == 4) {
				mChangeValue = (changeValue*5)/9;
			}
			else if (mLevel == 5 || mLevel == 6) {
				mChangeValue = (changeValue*7)/13;
			}

			gameData.fishData.hp -= mChangeValue;
		} else {
			changeValue = 0 * (float)gameData.fishData.recover;
			gameData.fishData.hp += changeValue;
		}

		// HP is kept between 0 and fullHp.
		if (gameData.fishData.hp < 0f) {
			gameData.fishData.hp = 0f;
		} else if (gameData.fishData.hp > (float)gameData.fishData.fullHp) {
			gameData.fishData.hp = gameData.fishData.fullHp;
		}
	}

	private void SetFishStatus()
	{
		GameData gameData = GameData.Instance ();
		
		FishData fishData = FishManager.Instance ().FishData;
		FishStateManager fsm = FishStateManager.Instance ();

		// FishManager's FishData holds the base values and gameData.fishData the live ones, so
		// this is the HP lost so far.
		float fishHPDistance = (float)fishData.hp - (float)gameData.fishData.hp;
		int level = (int)gameData.fishData.level;
		
		// Higher levels count less of the lost HP, from 0.5 at level 6 to 0.9 at level 1; level 0
		// counts all of it.
		if (level == 6) {
			fishHPDistance = fishHPDistance * 0.5f;
		}
		if (level == 5) {
			fishHPDistance = fishHPDistance * 0.55f;
		}
		if (level == 4) {
			fishHPDistance = fishHPDistance * 0.6f;
		}
		if (level == 3) {
			fishHPDistance = fishHPDistance * 0.7f;
		}
		if (level == 2) {
			fishHPDistance = fishHPDistance * 0.8f;
		}
		if (level == 1) {
			fishHPDistance = fishHPDistance * 0.9f;
		}
		
		// Weakening factor, floored at 0.3. Example: base 100, live 40, level 4 gives 60 × 0.6 =
		// 36, so the factor is 0.64.
		float fishHPWate = 1f - fishHPDistance / (float)fishData.hp;
		if (fishHPWate < 0.3f)
			fishHPWate = 0.3f;

		gameData.fishData.str = (float)fishData.str * fishHPWate;
		gameData.fishData.speed = (float)fishData.speed * fishHPWate;

		// Quadratic boosts from the fish state value. At 50, reduceStr is 2.5 - 0.05 + 1 = 3.45
		// and reduceRecover is 1.25 - 0.025 + 1 = 2.225.
		float reduceStr = (float)(0.001 * fsm.StateValue * fsm.StateValue - 0.001 * fsm.StateValue + 1);
		float reduceRecover = (float)(0.0005 * fsm.StateValue * fsm.StateValue - 0.0005 * fsm.StateValue + 1);

		// Power mode zeroes both boosts, so the live str, recover and speed below become 0.
		if(powerMode == true)
		{
			reduceStr = 0f;
			reduceRecover = 0f;
		}

		gameData.fishData.str = (float)fishData.str * fishHPWate * reduceStr * gameData.statusSTR;
		gameData.fishData.recover = (float)(1 * reduceRecover) * gameData.statusREG;	
		gameData.fishData.speed = (float)fishData.speed * fishHPWate * reduceRecover * gameData.statusHP;

		// #157 : 레어급 물고기 가진 제거 수정
		if ((int)gameData.fishData.id >= 900) {
			// Fish with id 900 or more get strength 0 in power mode, otherwise 5% of player power.
			if(powerMode == true)
			{
				gameData.fishData.str = 0f;
			}
			else
			{
				gameData.fishData.str = Player.Instance().Power * 0.05f;
			}
		}
		
		//PC #48 : 물고기 상태에 따른 홧팅 색 변화 유도.
		if (fsm.StateValue > 70.0f) {
			// A state value above 70 shows color 2 and vibrates once, but only with no sound
			// playing and vibration set to 1. Dropping to 70 or below re-arms the vibration.
			RF2UI_Control.instance ().SetFishStateBlueRed (2);

			if(false == SoundManager.Instance().IsPlaySnd() && SettingData.Instance().vibration == 1 && vibrate == false){
				Handheld.Vibrate();
				vibrate = true;
			}
		}else if(fsm.StateValue  >40.0f){
			RF2UI_Control.instance ().SetFishStateBlueRed (1);
			vibrate = false;
		}else {
			RF2UI_Control.instance ().SetFishStateBlueRed (0);
			vibrate = false;
		}
	}

	//PC #48 : 분노 초기화.
	public void ResetCrazy() {
		// The guard and jump flags reset first, and the tension bar is shown in guard state 0
		// before a new cycle is rolled.
		guardEnable = false;

		crazyJump = false;

		guardTimer = 0f;
		guardState = 0;

		RF2UI_Control.instance ().SetTensionBarGuard (guardState);
		
		//PC #48 : 분노에 따른 attackRatio변경 (VIP/희귀/보스 물고기는 일반보다 높은 값 가짐.)
		GameData gameData = GameData.Instance ();

		// Fish with id 900 or more get guardState 99, so CheckGuard never starts a crazy cycle for
		// them.
		if ((int)gameData.fishData.id >= 900) {
			guardState = 99; //무한 안 걸리도록.
		} else {
			//추가 레벨 설정.
			int currentCrazyLv = 0;
			int totalCnt = RF2UI_Control.instance ().crazyRatioList.Count;
			int fishIndex = (int)gameData.fishData.id;

			//시작 레벨 적용.
			for (int i = totalCnt - 1; i >= 0; --i) {
				// Scans from the top for the highest entry whose fGrade is at or below the fish
				// id; entry 0 is used if none match.
				if (fishIndex >= RF2UI_Control.instance ().crazyRatioList [i].fGrade) {
					currentCrazyLv = i;
					break;
				}
			}

			float defaultCrazyTimer = RF2UI_Control.instance ().crazyRatioList [currentCrazyLv].crazyTime; //초기 시간
			float defaultCrazyRandomTimer = RF2UI_Control.instance ().crazyRatioList [currentCrazyLv].crazyRandomTime; //추가 시간.
			int cc1 = RF2UI_Control.instance ().crazyRatioList [currentCrazyLv].crazy2Ratio;
			int cc2 = RF2UI_Control.instance ().crazyRatioList [currentCrazyLv].crazy3Ratio;

			crazyComboCount = 1;
			// Time until the next crazy phase is crazyTime plus a random extra up to
			// crazyRandomTime.
			crazyCheckTime = defaultCrazyTimer + UnityEngine.Random.Range (0, defaultCrazyRandomTimer);

			if (true == RF2UI_Control.instance ().IsRareFish ((int)gameData.fishData.id)) {
				cc1 += RF2UI_Control.instance ().rareCrazy2Ratio;
			}

			// Cumulative percent thresholds. Example: cc1 20 and cc2 10 give combo 2 for rolls 0
			// to 19, combo 3 for 20 to 29, and 1 otherwise. Rare fish add rareCrazy2Ratio to cc1
			// first.
			cc2 += cc1;
			
			int rand = UnityEngine.Random.Range (0, 100);
			if (rand < cc1) {
				// 2콤보
				crazyComboCount = 2;
			} else if (rand < cc2) {
				// 3콤보
				crazyComboCount = 3;
			}
		}

		RF2UI_Control.instance ().Root_Battle_Pause_Btn.GetComponent<UnityEngine.Collider>().enabled = true;
	}

	//PC #48 : 분노 체크.
	private void CheckGuard()
	{
		// #151 : 누를 필요가 없으니, 스트레스 받지 말자. 들어오자 마자 싯더맛
		if (BattleUI.Instance ().transform.parent.Find ("UI Root_prefab_Reel").Find ("Reel_Panel").gameObject.GetComponent <VFX_ReelFlickAction> ()._isFlickVignette) {
			// An active flick vignette cancels any crazy phase and pauses the cycle.
			if (guardState > 0) {
				ResetCrazy ();
			}
			return;
		}

		// #155 : 튜토리얼에서는 분노 없이 출발.
		if (TutorialMgr.Instance ().IsPossCrazy () == false || crazyCheckTime == 0 || bFreezeBattle) {
			// Crazy checks also pause in the tutorial, when crazyCheckTime is 0, or while frozen.
			return ;
		}

		// Waiting phase: when the timer reaches crazyCheckTime, the indicator phase starts and the
		// pause button is disabled.
		if (guardState == 0) {
			guardTimer += Time.deltaTime;

			if (guardTimer >= crazyCheckTime) {
				RF2UI_Control.instance ().Root_Battle_Pause_Btn.GetComponent<UnityEngine.Collider>().enabled = false;

				guardState = 1;
	
				RF2UI_Control.instance ().SetTensionBarGuard (guardState);

				guardTimer = 0f;

				//#154 : 프로듀서 요청으로 물고기 사라지기 추가.
				if (crazyJump == false) {
					// The fish jumps only once per cycle; ResetCrazy clears crazyJump.
					crazyJump = true;

					Fish_Preview.Instance ().FishJump ();
				}
			}
		} else if (guardState == 1) {
			// Indicator result 2 starts the guard phase, and result 1 counts a success; any other
			// value keeps waiting.
			int result = RF2UI_Control.instance().TensionGague_grp.crazyIndicator.GetState();
			if(result == 2)
			{
				// Unless VIP auto is on, the fish heals 20% of its base HP, capped at that base
				// HP.
				if(BattleUI.Instance().reelControl.GetVipAuto() == false)
				{
					//PC #48
					float fullFishHP = FishManager.Instance().FishData.hp;
					float healValue = fullFishHP * 0.2f;

					GameData gameData = GameData.Instance ();
					FishData fishData = gameData.fishData;
					fishData.hp += healValue;
					if((float)gameData.fishData.hp >= fullFishHP)
						gameData.fishData.hp = fullFishHP;
				}
				
				// The guard lasts 2 to 3.5 seconds, counted down in guardState 2.
				guardTimer = UnityEngine.Random.Range(2f, 3.5f);
				
				SoundManager.Instance().PlaySnd(SoundManager.eSoundIndex.FishGuard, false);
				
				
				guardEnable = true;

				guardState = 2;
				RF2UI_Control.instance().SetTensionBarGuard(guardState);
				
				RF2UI_Control.instance().Root_Battle_Pause_Btn.GetComponent<UnityEngine.Collider>().enabled = true;
				
				RF2UI_Control.instance().facebook_json.BattleLogCrazeyResult(false);

				// #155 : 물고기 캐치 실패 튜토리얼.
				TutorialMgr.Instance().StartTutorial((int)TutorialMgr.eTutorialType.CrazyFail);
			}
			else if(result == 1)
			{
				RF2UI_Control.instance().facebook_json.BattleLogCrazeyResult(true);
				
				// Each success spends one combo; the last one resets the cycle, and otherwise the
				// indicator phase repeats.
				crazyComboCount--;
				
				if (crazyComboCount <= 0) {
					ResetCrazy ();
				} else {
					guardState = 1;
					
					RF2UI_Control.instance ().SetTensionBarGuard (guardState);
					
					guardTimer = 0f;					
				}
			}
			
		} else if (guardState == 2) {
			// The guard phase ends through ResetCrazy, which rolls a new wait time and combo.
			guardTimer -= Time.deltaTime;

			if (guardTimer <= 0f) {
				ResetCrazy ();
			}
		}
	}

	// #151 : 셋더 핏팅
	private void CheckSetTheHookAction()
	{
		FlickAction flickAction = BattleUI.Instance ().flickActionUI;
		FlickActionManager flickActionManager = FlickActionManager.Instance ();

		// Power mode follows the reel panel's flick vignette and is only checked while that flag
		// is set.
		if (BattleUI.Instance ().transform.parent.Find ("UI Root_prefab_Reel").Find ("Reel_Panel").gameObject.GetComponent <VFX_ReelFlickAction> ()._isFlickVignette) {

			// Entering power mode happens once per activation: it sets the flags and rod mode,
			// changes the reel color, shows the success effect, resets the hook and logs a fever
			// count.
			if (powerMode == false) {
				flickEnable = true;
				
				powerMode = true;
				RodManager.Instance ().SetPowerMode (powerMode);

				// #169 : 파워모드 관련
				BattleUI.Instance ().reelControl.ReelChangeColor (1);

				// #170 : 게이지가 다차 있다. 차서 체킹 들어온다.
				flickAction.prf_ficksuccess.gameObject.SetActive (true);
				flickAction.prf_ficksuccess.SetFlickSucceEnable ();

				//PC #157
				BattleUI.Instance ().PlaySetTheHookExplosion ();
				BattleUI.Instance ().Reel_Spin_Indicate.SetActive (false);
				SetTheHookMgr.Instance ().ResetHook ();
				//PC #157

				// #157
				RF2UI_Control.instance().facebook_json.BattleLogAddFeverCount();
			} else {
				// While flicking is enabled the gauge shows ActionValue × 0.01, so 100 fills it.
				// When it is disabled, power mode and the flick visuals end.
				if (flickActionManager.FlickActionEnable) {
					flickAction.SetFlickGaugeValue (flickActionManager.ActionValue * 0.01f);
				} else {
					RF2UI_Control.instance ().ShowOFF_FlickAction ();
					
					flickAction.EndFlickAnim ();
					flickAction.EndFlickGuage ();
					
					flickEnable = false;
					
					powerMode = false;
					
					BattleUI.Instance ().reelControl.ReelChangeColor (0);
					RF2UI_Control.instance ().RestoreSetTheHook ();
					RodManager.Instance ().SetPowerMode (powerMode);
					
					//PC #157
					BattleUI.Instance ().Reel_Spin_Indicate.SetActive (false);
				}
			}
		}
	}
}
