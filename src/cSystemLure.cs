/*
 * Runs the lure stage after a cast: each frame it turns reel rotation into a shorter line distance
 * and rolls whether something bites, then moves to another state. Start sets up the lure, reel UI,
 * camera and a reel-angle baseline. Update reads the reel angle and the time spent waiting, and
 * writes the shared GameData distance. FishSelect, with ItemSelect for non-fish catches, fills
 * GameData's fish data and has FishManager spawn the catch before Update switches to the battle
 * state. End tidies up according to the state that comes next.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using WellFired;

public class cSystemLure : GameSystem
{
    /// <summary>
    /// Reel position, in whole turns, at the last step that moved the line; Update measures each
    /// new step from it.
    /// </summary>
    float			prevRollCnt;
    /// <summary>
    /// Frames skipped since the last bite roll while the reel is not rotating.
    /// </summary>
    int				checkFrame;
	
	/// <summary>
	/// Seconds since Start, used only to delay the particle swap in Update by one second.
	/// </summary>
	private float		particleTimer;
	private bool		particleStart;
	/// <summary>
	/// Seconds since Start; Update turns it into the bite chance.
	/// </summary>
	private float		fWaitTime;

    public override void Start()
    {
        LureManager lureMgr = LureManager.Instance();
        lureMgr.DisableObject();
        lureMgr.lureCon.SetCastDistance();

        BattleUI ui = BattleUI.Instance();
        ui.ShowUIReel(true);

		RF2UI_Control.instance( ).SetLineFeetMeter((int)GameData.Instance().Distance);

		particleTimer = 0;
		particleStart = false;
		fWaitTime = 0f;
		
        // Records the reel's current turn count so the first Update measures rotation from this
        // moment rather than from the reel's absolute angle.
        prevRollCnt = ui.reelControl.RotateAngle / 360.0f;

		RF2UI_Control.instance( ).SetLineFeet((int)(GameData.Instance().Distance));
		
		RF2UI_Control.instance( ).SetTensionValue(0f, false);
		
		RF2UI_Control.instance( ).ShowBattleLure();
		
		if(BattleUI.Instance().castSpot != null)
			BattleUI.Instance().castSpot.transform.GetChild(0).gameObject.SetActive(false);
		
		RF2UI_Control.instance( ).SetBuffIcon(-1, true);
		
        CameraManager.Instance().LookAtLure();
		
		ui.SetVipAuto();
		
		lureMgr.lureCon.InitLurePosition();
		
    }

    public override void Update()
    {

		// Runs once: after one second of accumulated frame time it replaces the lure-fall particle
		// with the basic one, and particleStart then keeps this block from running again.
		if(!particleStart)
		{
			if(particleTimer < 1)
			{
				particleTimer += Time.deltaTime;
			}
			else
			{
				particleStart = true;

				ParticleManager.Instance().lureFalll.DestroyParticle();
				ParticleManager.Instance().basic.Show();
			}
		}


        ReelControl reelControl	= BattleUI.Instance().reelControl;
        GameData gameData	= GameData.Instance();

        float rollCnt = reelControl.RotateAngle / 360.0f;

        Vector3 vFIshLinePos;
        // Aims the line's sag point at the midpoint between lure and rod tip, lowered by 0.2.
        // Lerping 10% of the way each frame makes the line settle smoothly instead of snapping.
        vFIshLinePos = (LureManager.Instance().lureObject.transform.position + RodManager.Instance().rodEdge.position) / 2f;
        vFIshLinePos.y -= 0.2f;

        FishLineManager.Instance().linePoint.position = Vector3.Lerp(FishLineManager.Instance().linePoint.position, vFIshLinePos, 0.1f);
		
        reelControl.IdleWindReel();
		
		fWaitTime += Time.deltaTime;
		
		// Bite weight, rolled against 1000. It is 0 for the first second and 1000 from four
		// seconds on. In between it is the wait times 10, so a 2.5 s wait gives 25.
		int nFishChance;
		if(fWaitTime < 1f) nFishChance = 0;
		else if(fWaitTime >= 4f) nFishChance = 1000; //bounus fish
		else nFishChance = (int)(fWaitTime * 10);

        if (reelControl.ReelState == ReelControl.ROLL_STATE.ROTATE)
        {
            checkFrame = 0;
            // Rotation since the last accepted step, in turns. A negative value means the angle
            // went backwards, so only the baseline is reset. Steps under a quarter turn return
            // without touching the baseline, so small moves add up across frames. Both early
            // returns skip the line readout and lure positioning at the end of Update.
            float offset = rollCnt - prevRollCnt;

            if (offset < 0f)
            {
                prevRollCnt = rollCnt;
                return;
            }

            if (offset < 0.25f)
            {
                return;
            }

            float dis = gameData.Distance;
            // Each turn takes in 2 × GearRatio of line. For example, an offset of 0.5 turns with a
            // ratio of 5 shortens the distance by 5.
            gameData.Distance = dis - 2.0f * offset * gameData.GearRatio;
            prevRollCnt = rollCnt;

            // Clamps the distance at zero and requests the idle state; the bite checks below still
            // run in this frame.
            if (gameData.Distance <= 0f)
            {
                gameData.Distance = 0f;
                StateManager.Instance().ChangeState(eState.state_Idle);
            }

            // In tutorial 1 there is no random roll: a bite happens on the first reel step that
            // brings the lure within ForceCatchDistance.
            if (TutorialMgr.Instance().IsPlayingTutorial(1))
            {
                if (gameData.Distance <= gameData.ForceCatchDistance)
                {
                    if (FishSelect())
                    {
                        StateManager.Instance().ChangeState(eState.state_Battle);
                        SoundManager.Instance().PlaySnd(SoundManager.eSoundIndex.Bite, false);
                        gameData.BiteDistance = gameData.Distance;
                    }
                }
            }
            else
            {
                // While the lure is farther out than ForceCatchDistance, reeling adds 100 to the
                // weight, so even the first second gives 100 in 1000. Once inside that distance,
                // every accepted reel step tries FishSelect.
                if (gameData.Distance > gameData.ForceCatchDistance)
                {
					nFishChance += 100;

                    if (ExtRandom<int>.Chance(nFishChance, 1000))
                    {
                        if (FishSelect())
                        {
                            StateManager.Instance().ChangeState(eState.state_Battle);
                            SoundManager.Instance().PlaySnd(SoundManager.eSoundIndex.Bite, false);
                            gameData.BiteDistance = gameData.Distance;
                        }
                    }
                    else if (gameData.Distance <= gameData.ForceCatchDistance)
                    {
                        if (FishSelect())
                        {
                            StateManager.Instance().ChangeState(eState.state_Battle);
                            SoundManager.Instance().PlaySnd(SoundManager.eSoundIndex.Bite, false);
                            gameData.BiteDistance = gameData.Distance;
                        }
                    }
                }
                else
                {
                    if (FishSelect())
                    {
                        StateManager.Instance().ChangeState(eState.state_Battle);
                        SoundManager.Instance().PlaySnd(SoundManager.eSoundIndex.Bite, false);
                        gameData.BiteDistance = gameData.Distance;
                    }
                }
            }
        }
        else
        {
            // With the reel idle, bites are rolled only beyond 20 units of distance and only on
            // every sixth frame: five frames return early, and the sixth resets the counter and
            // rolls with the time-based weight.
            if (gameData.Distance > 20f)
            {
                if (checkFrame < 5)
                {
                    ++checkFrame;
                    return;
                }

                checkFrame = 0;

                if (ExtRandom<int>.Chance(nFishChance, 1000))
                {
                    if (FishSelect())
                    {
                        StateManager.Instance().ChangeState(eState.state_Battle);
                        SoundManager.Instance().PlaySnd(SoundManager.eSoundIndex.Bite, false);
                        gameData.BiteDistance = gameData.Distance;
                    }
                }
            }
        }

		// Reached only when Update did not return early, so the distance readout changes only on
		// frames that are not skipped.
		RF2UI_Control.instance( ).SetLineFeet((int)(GameData.Instance().Distance));
		RF2UI_Control.instance( ).SetLineFeetMeter((int)(GameData.Instance().Distance));
		
		LureManager.Instance().lureCon.SetLurePosition(0, 0f);
	}

    public override void End(eState nextState)
    {
        LureManager lureMgr = LureManager.Instance();
        // Going to the hook-wait state re-enables the lure object and resets the line point.
        if (nextState == eState.state_WaitHook)
        {
            lureMgr.EnableObject();
            FishLineManager.Instance().ResetLinePoint();
        }

        if (nextState == eState.state_Battle)
        {
            // Vibration happens only when the setting value is exactly 1.
            if (SettingData.Instance().vibration == 1)
                Handheld.Vibrate();
        }

        BattleUI.Instance().ShowCastPanel(false);

		ParticleManager.Instance().basic.DestroyParticle();
        // Clears the baseline; the next Start sets it again from the reel.
        prevRollCnt = 0f;
    }

    /// <summary>
    /// Picks what bites and loads it into GameData and FishManager, returning true when the caller
    /// should enter battle. Priority runs rival battle, then time attack, then the event roll, then
    /// quest, rare, item and power-based rolls. The rival and time-attack branches take a fixed
    /// fish ID and grade, with no random roll.
    /// </summary>
    bool FishSelect()
    {		
        LureData lureData = Player.Instance().Inventory.GetEquipLureData();
        MapSetting mapSetting = MapManager.Instance().mapSetting;

        GameData gameData = GameData.Instance();
        FishData fishData = null;

        if (RF2UI_Control.instance().rival_Manager.IsRivalBattle)
        {
            int nFishid = RF2UI_Control.instance().rival_Manager.GetRivalBattleFishID();
            int nFishgrade = RF2UI_Control.instance().rival_Manager.GetRivalBattleFishGrade();

            fishData = GlobalData.Instance().GetFishDataOriginal(nFishid);
            gameData.SetFishData(fishData, nFishgrade);

            FishManager.Instance().StartPos = LureManager.Instance().transform.position;
            FishManager.Instance().SelectFish(gameData.fishData, LureManager.Instance().transform);

            return true;
        }
        if (RF2UI_Control.instance().timeAttack_Manager.IsTimeAttackBattle)
        {
            int nFishid = RF2UI_Control.instance().timeAttack_Manager.GetTimeAttackFishID();
            int nFishgrade = RF2UI_Control.instance().timeAttack_Manager.GetTimeAttackFishGrade();

            fishData = GlobalData.Instance().GetFishDataOriginal(nFishid);
            gameData.SetFishData(fishData, nFishgrade);

            FishManager.Instance().StartPos = LureManager.Instance().transform.position;
            FishManager.Instance().SelectFish(gameData.fishData, LureManager.Instance().transform);

            return true;
        }

		// 수상한어부 출현 / 오색송어 출연
		if(EventManager.instance().mGoldFishEvent.IsEventTime() && RF2UI_Control.instance().m_bIsTournament == false && TutorialMgr.Instance().isEndTutorial(5))
		{
			int nRatio801 = EventManager.instance().mGoldFishEvent.GetRatio801();
			int nRatio802 = EventManager.instance().mGoldFishEvent.GetRatio802();

			int nGoldRnd = (int)WellRandom.Well512.Next(0, 100);

			int nGoldFish = 0;

			if(nGoldRnd < nRatio801)
			{
				nGoldFish = 801;
			}
			else if(nGoldRnd < nRatio801 + nRatio802)
			{
				nGoldFish = 802;
			}

			if(nGoldFish == 801 || nGoldFish == 802)
			{
				fishData = EventManager.instance().mGoldFishEvent.GetEventFishData(nGoldFish);
				gameData.SetFishData(fishData, fishData.level);

				FishManager.Instance().StartPos = LureManager.Instance().transform.position;
				FishManager.Instance().SelectGoldFish(gameData.fishData);

				return true;
			}
		}

	
        int nRnd = (int)WellRandom.Well512.Next(0, 100);

        int nFishType = 0;
        int itemKind = 0;
        int fixedFishId = 0;
        int fixedDistName = 0;
        int battleQuestFish = 0;
		int rareFish = 0;

        // 퀘스트 
        if (RF2UI_Control.instance().m_bIsBattleQuest)
        {
            // During a battle quest the quest's stat becomes a percent chance: for a rare quest
            // fish it drives the rare roll, otherwise it drives the quest-fish roll.
            if (RF2UI_Control.instance().IsRareFish(RF2UI_Control.instance().mainQuest_Mamanger.GetCurrentQuest().f_id))
            {
                rareFish = (int)RF2UI_Control.instance().mainQuest_Mamanger.GetCurrentQuest().stat;
            }
            else
            {
                battleQuestFish = (int)RF2UI_Control.instance().mainQuest_Mamanger.GetCurrentQuest().stat;
            }
        }

		int[] nFishPower = new int[7];
		int nTotalPower = 0;
		int nPowerRnd = 0;
		
		// Turns the lure's cumulative targetPercentNew values at indices 2–9 into seven per-band
		// weights. For example, values 20 and 50 at indices 3 and 4 give band 1 a weight of 30.
		for(int i = 0; i < nFishPower.Length; i++)
		{
			nPowerRnd = i + 3; // target min -> max
			nFishPower[i] = (int)lureData.targetPercentNew[nPowerRnd] - (int)lureData.targetPercentNew[nPowerRnd-1];
		}
		
        int CastBonusType = BattleUI.Instance().castBonusType;
        // A cast bonus adds 10 to its band, capped at 100; CastBonusType must be below 7 to index
        // the array. nAdd_0 is then taken from the first other band holding at least that much.
        // When capped, nAdd_0 is the overshoot: 95 becomes 100 with nAdd_0 set to 5.
        if (CastBonusType >= 0)
        {
			int nAdd_0 = 0;
			if (nFishPower[CastBonusType] < 100)
			{
				nFishPower[CastBonusType] += 10;
				if (nFishPower[CastBonusType] > 100)
				{
					nAdd_0 = nFishPower[CastBonusType] - 100;
					nFishPower[CastBonusType] = 100;
				}
				else
				{
					nAdd_0 = 10;
				}
				
				for(int i=0; i<nFishPower.Length; i++)
				{
					if(i != CastBonusType)
					{
						if(nFishPower[i] >= nAdd_0)
						{
							nFishPower[i] -= nAdd_0;
							break;
						}
					}
				}
			}
        }
		
		int[] nFishPowerTotal = new int[7];
		
		
		// Running totals of the band weights, so that each band covers a range of the 0–99 roll.
		for(int i = 0; i < nFishPowerTotal.Length; i++)
		{
			if(i == 0)
			{
				nFishPowerTotal[i] = nFishPower[i];
			}
			else
			{
				nFishPowerTotal[i] = nFishPowerTotal[i-1] + nFishPower[i];
			}
		}

		int nRnd2 = (int)WellRandom.Well512.Next(0, 100);
		
		// Scanning downward and overwriting leaves nTotalPower at the lowest band whose total
		// exceeds the roll. Totals of 10, 30 and 60 with a roll of 45 select band 2. A roll above
		// every total leaves it at 0.
		for(int i=nFishPowerTotal.Length - 1; i >= 0; i--)
		{
			if(nRnd2 < nFishPowerTotal[i] )
			{
				nTotalPower = i;
			}
		}

		// The quest roll and the tutorial both skip the item and rare tiers and use the power
		// band, offset by 3 so that bands map to types 3–9.
		if((int)WellRandom.Well512.Next(0, 100) < battleQuestFish)
		{
			nFishType = nTotalPower + 3;
            if (nFishType < 3)
                nFishType = 3;
		}
		else
		{
			if(TutorialMgr.Instance().IsPlayingTutorial())
			{
				battleQuestFish = 100; // 100%로 처리
				nFishType = nTotalPower + 3;
				if(nFishType < 3)
					nFishType = 3;
			}
			else if(rareFish > 0 && (int)WellRandom.Well512.Next(0, 100) < rareFish)
			{
				// 레어물고기 나옴
				nFishType = 2;
			}
			else
			{

	            // The fixed tiers split nRnd's 100 values as 2 for item kind 2, 2 for kind 1, 3
	            // for kind 0, 5 for rare, and 88 for the power band.
	            if (nRnd < 2)
	            {
	                nFishType = 0;
	                itemKind = 2;
	            }
	            else if (nRnd < 4)
	            {
	                nFishType = 0;
	                itemKind = 1;
	            }
	            else if (nRnd < 7)
	            {
	                nFishType = 0;
	                itemKind = 0;
	            }
	            else if (nRnd < 12)
	            {
	                nFishType = 2;
	            }
	            else
	            {
	                nFishType = nTotalPower + 3;
	                if (nFishType < 3)
	                    nFishType = 3;
	            }
			}
				
			// checkNewFish, when set, overrides the type chosen above. It does not apply when the
			// quest roll succeeded. Value 1 forces type 9 only while targetPercentNew[8] is below
			// 100.
			if(BattleUI.Instance().checkNewFish == 4) // 일반
			{
			    nFishType = 1;
			}
			else if(BattleUI.Instance().checkNewFish == 3) // 희귀
			{
			    nFishType = 100;

			}
			else if(BattleUI.Instance().checkNewFish == 2) // 레어
			{ 
			    nFishType = 2;
			}
			else if(BattleUI.Instance().checkNewFish == 1) // 고대어종
			{
			    if(lureData.targetPercentNew[8] < 100)
			    {
			        nFishType = 9;
			    }
			}
			else if(BattleUI.Instance().checkNewFish == 5)
			{
			}
		}
		
        switch(nFishType)
        {
            case 0:
                ItemSelect(itemKind);
                break;
            case 2:     // 레어 물고기
                bool bRareFish = false;

                ArrayList rareFishList = GlobalData.Instance().GetMapFishListRare(gameData.mapIndex);
                // Picks a random rare fish for the map, or the last one listed when checkNewFish
                // is 2, and uses the power band as its grade. It also zeroes CheckRareFishCount.
                if ( 0 < rareFishList.Count )
                {                
                    bRareFish = true;

                    int[] rareFishArr = new int[rareFishList.Count];
                    rareFishList.CopyTo(rareFishArr);

                    if (rareFishArr == null)
                    {
                        Debug.LogError("DataList is NULL");
                        return false;
                    }

                    int nFishid = 0;
                    nFishid = ExtRandom<int>.Choice(rareFishArr);

                    if ( 2 == BattleUI.Instance ().checkNewFish )
                    {
                        nFishid = rareFishArr[rareFishList.Count - 1];
                    }

                    fixedDistName = nTotalPower;
                    fishData = GlobalData.Instance().GetFishDataOriginal(nFishid);
                    gameData.SetFishData( fishData, fixedDistName );

                    FishManager.Instance().StartPos = LureManager.Instance().transform.position;
                    FishManager.Instance().SelectFish(gameData.fishData, LureManager.Instance().transform);

                    gameData.CheckRareFishCount = 0;
                }

                // With no rare fish on the map, the type becomes the first index whose
                // targetPercentNew equals exactly 100. An index of 3 or more sends the flow on to
                // the normal-list pick below, with fixedDistName set to that index minus 3.
                if ( false == bRareFish )
                {
                    for ( int i = 0; i < 10; i++ )
                    {
                        if ( ( int )lureData.targetPercentNew[i] == 100 )
                        {
                            nFishType = i;
                            break;
                        }
                    }

                    // 해당맵에서 나오는 물고기 확률에 따라 강,중,약 분포를 정해준다.
                    fixedDistName = nFishType - 3;
                }

                break;

            case 101:     // 퀘스트 물고기 강제 지정
                fishData = GlobalData.Instance().GetFishDataOriginal(fixedFishId);
                gameData.SetFishData(fishData );

                FishManager.Instance().StartPos = LureManager.Instance().transform.position;
                FishManager.Instance().SelectFish(gameData.fishData, LureManager.Instance().transform);
			break;
			case 3:
			case 4:
			case 5:
			case 6:
			case 7:
			case 8:
			case 9:

				// Types 3–9 only set the grade, 0–6; the fish itself is drawn from the normal list
				// below.
				fixedDistName = nFishType - 3;
				break;
            // 이벤트 물고기
            case 801:
            case 802:
                fishData = EventManager.instance().mGoldFishEvent.GetEventFishData(nFishType);
                gameData.SetFishData(fishData, fishData.level);

                FishManager.Instance().StartPos = LureManager.Instance().transform.position;
                FishManager.Instance().SelectGoldFish(gameData.fishData);
                break;
        }

        // Types below 3 and from 100 up return here, without the normal-list pick.
        if (nFishType < 3)
            return true;

        if(nFishType >= 100)
        {
            return true;
        }

        try
        {
            ArrayList fishList = GlobalData.Instance().GetMapFishListNormal(gameData.mapIndex);

            if (fishList != null && fishList.Count > 0)
            {
                int[] fishArr = new int[fishList.Count];
                fishList.CopyTo(fishArr);

                int myfish = 0;
                bool isdefined = false;
                // 토너먼트 모드인 경우는 우선 지정해준 물고기가 있는지 확인하고 
                // 있으면 무조건 잡힘
                if(RF2UI_Control.instance().m_bIsTournament )
                {
                    if((int)WellRandom.Well512.Next(0, 100) < 15) // 15% 확률
                    {
                        for(int i = 0; i < fishArr.Length; i++)
                        {
                            if(fishArr[i] == RF2UI_Control.instance().mTournamentDataMgr.CurrentTournament.tFish)
                            {
                                myfish = RF2UI_Control.instance().mTournamentDataMgr.CurrentTournament.tFish;
                                isdefined = true;
                                break;
                            }
                        }     
                    }
                }
                
                
                if(!isdefined)
                {    
                    // Otherwise the quest fish is chosen with battleQuestFish percent chance; in
                    // the tutorial that value was set to 100, so this branch is always taken
                    // there. Any other case is a uniform random choice from the map list.
                    if (battleQuestFish > 0 && (int)WellRandom.Well512.Next(0, 100) < battleQuestFish)
                    {
					
                        myfish = RF2UI_Control.instance().mainQuest_Mamanger.GetCurrentQuest().f_id;
                    }
                    else
                    {
                        myfish = ExtRandom<int>.Choice(fishArr);
                    }
                }
                
                fishData = GlobalData.Instance().GetFishDataOriginal(myfish);
                gameData.SetFishData( fishData, fixedDistName);

                FishManager.Instance().StartPos = LureManager.Instance().transform.position;
                FishManager.Instance().SelectFish(gameData.fishData, LureManager.Instance().transform);
                return true;
            }
        }
        catch
        {
            Debug.Log("Not FIsh!!!");
        }

        return false;
    }

    /// <summary>
    /// Loads a non-fish catch of the given kind. When the map has normal fish, it reuses the first
    /// listed fish's data with its ID set to 900 plus the kind (kind 1 gives 901) and level 0.
    /// </summary>
    void ItemSelect(int itemKind)
    {
        GameData gameData = GameData.Instance();
        GlobalData globalData = GlobalData.Instance();

        int rnd = itemKind;

        FishData fishData = null;

        ArrayList itemList = globalData.GetMapFishListNormal(gameData.mapIndex);

        if (itemList != null && itemList.Count > 0)
        {
            int fishId = (int)itemList[0];
            fishData = globalData.GetFishDataOriginal( fishId );
            fishData.id = 900 + rnd;
            fishData.level = 0;
        }
        else
        {
            // Without normal fish, the kind selects the catch item, while its str and hp are taken
            // from the catch-item entry at the map index; rnd is reused for that index.
            fishData = globalData.GetCatchItemFromIndex(rnd);
            rnd = gameData.mapIndex;
            RawFishData rawData = globalData.GetCatchItemDataFromIndex(rnd);
            fishData.level = 0;
            fishData.str = rawData.str;
            fishData.hp = rawData.hp;
        }

        gameData.SetFishData(fishData);

        FishManager.Instance().StartPos = LureManager.Instance().transform.position;
        FishManager.Instance().SelectItem( fishData, LureManager.Instance().transform );
    }
}
