/*
 * Two pause states for battle: cSystemPause for the pause menu and cSystemHelpPause for help. Both
 * pause the camera, rod, battle UI, flick and hook managers and the battle log in Start, and
 * resume them in End. End also branches on the next state and resets battle objects when returning
 * to idle. The regular pause also lowers the battle volume and shows and refreshes a quest info
 * window.
 */
using UnityEngine;

public class cSystemPause : GameSystem
{

    public cSystemPause() { }

    public override void Start()
    {
        CameraManager.Instance().Pause();
        RodManager.Instance().Pause();
        BattleUI.Instance().Pause(false);
        FlickActionManager.Instance().Pause();
        SetTheHookMgr setTheHookMgr = SetTheHookMgr.Instance();
        if (setTheHookMgr != null) setTheHookMgr.Pause();
        // The quest window opens only for normal battles.
        if (RF2UI_Control.instance().IsNormalBattle())  RF2UI_Control.instance().popup_control.ShowQuestInfoWindow_Pause(0);
        BattleUI.Instance().PlaySoundBattleSetVolume(0.5f);
        RF2UI_Control.instance().facebook_json.BattleLogPause();
    }

    public override void Update()
    {
        // Refreshes the quest window every frame, except in rival battles.
        if (!RF2UI_Control.instance().rival_Manager.IsRivalBattle)
            RF2UI_Control.instance().popup_control.ShowQuestInfoWindow_Pause_Update();
    }

    public override void End(eState nextState)
    {
        BattleUI.Instance().PlaySoundBattleSetVolume(1f);
        CameraManager.Instance().Resume();
        RodManager.Instance().Resume();
        FlickActionManager.Instance().Resume();
        SetTheHookMgr setTheHookMgr = SetTheHookMgr.Instance();
        if (setTheHookMgr != null) setTheHookMgr.Resume();
        RF2UI_Control.instance().facebook_json.BattleLogResume();

        // On a move to idle, BattleUI.ResumeIdle is used instead of Resume(false), and the battle
        // objects are reset to their idle setup.
        if (nextState == eState.state_Idle)
        {
            BattleUI.Instance().ResumeIdle();
            LureManager.Instance().EnableObject();
            FishLineManager.Instance().ResetLinePoint();
            FishManager.Instance().RestFishObject();
            RodManager.Instance().SetRodAnimLevel(2);
            FlickActionManager.Instance().FlickActionReset();
            FlickAction _flick; _flick = BattleUI.Instance().flickActionUI;
            _flick.EndFlickAnim();
            _flick.EndFlickGuage();
            BattleUI.Instance().reelControl.ReelChangeColor(0);
            BattleUI.Instance().ShowCastPanel(false);
        }
        else
        {
            BattleUI.Instance().Resume(false);
            // The pause button comes back only when battle UI is shown and no tutorial is playing.
            if(!RF2UI_Control.instance().NoUIBattle && !TutorialMgr.Instance().IsPlayingTutorial())
			{
				RF2UI_Control.instance().Root_Battle_Pause_Btn.SetActive( true);
			}
           
            // Going from pause straight into failure clears tension and resets lure, line, fish
            // and rod here.
            if (nextState == eState.state_Failed)
            {
                GameData.Instance().Tension = 0;
                LureManager.Instance().EnableObject();
                FishLineManager.Instance().ResetLinePoint();
                FishManager.Instance().RestFishObject();
                RodManager.Instance().SetRodAnimLevel(2);
                Debug.Log("Pause_GameBattle End_Lure_Destory");
            }
        }
    }

    public override void TouchEnded(Touch touch) { }
}

public class cSystemHelpPause : GameSystem
{
    public cSystemHelpPause() { }

    public override void Start()
    {
        CameraManager.Instance().Pause();
        RodManager.Instance().Pause();
        // Passes true where the regular pause passes false. Battle volume is not changed in this
        // state.
        BattleUI.Instance().Pause(true);
        FlickActionManager.Instance().Pause();
        SetTheHookMgr setTheHookMgr = SetTheHookMgr.Instance();
        if (setTheHookMgr != null) setTheHookMgr.Pause();
        RF2UI_Control.instance().facebook_json.BattleLogPause();
    }

    public override void Update()
    {
    }

    public override void End(eState nextState)
    {
        CameraManager.Instance().Resume();
        RodManager.Instance().Resume();
        BattleUI.Instance().Resume(true);
        FlickActionManager.Instance().Resume();
        SetTheHookMgr setTheHookMgr = SetTheHookMgr.Instance();
        if (setTheHookMgr != null) setTheHookMgr.Resume();
        RF2UI_Control.instance().facebook_json.BattleLogResume();

        // Only a move to idle resets battle objects; any other next state just resumes the paused
        // managers.
        if (nextState == eState.state_Idle)
        {
            LureManager.Instance().EnableObject();
            FishLineManager.Instance().ResetLinePoint();
            FishManager.Instance().RestFishObject();
            RodManager.Instance().SetRodAnimLevel(2);
            FlickActionManager.Instance().FlickActionReset();
            FlickAction _flick; _flick = BattleUI.Instance().flickActionUI;
            _flick.EndFlickAnim();
            _flick.EndFlickGuage();
            BattleUI.Instance().reelControl.ReelChangeColor(0);
            BattleUI.Instance().ShowCastPanel(false);
            Debug.Log("cSystemPause End");
        }
    }

    public override void TouchEnded(Touch touch) { }
}
