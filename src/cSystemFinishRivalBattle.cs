/*
 * Game state shown when a rival or time-attack battle finishes. Start pauses the camera, rod,
 * battle UI, flick and hook managers, halves the battle volume, pauses the battle log and shows
 * the matching result UI. End undoes each of these. When the next state is idle, End also resets
 * lure, line, fish, rod, flick and reel visuals.
 */
using UnityEngine;


public class cSystemFinishRivalBattle : GameSystem
{
    public cSystemFinishRivalBattle() { }

    public override void Start()
    {
        BattleUI battleUI = BattleUI.Instance();
        CameraManager.Instance().Pause();
        RodManager.Instance().Pause();
        BattleUI.Instance().Pause(false);
        FlickActionManager.Instance().Pause();
        SetTheHookMgr setTheHookMgr = SetTheHookMgr.Instance();
        // SetTheHookMgr.Instance may return null, so both pause and resume are guarded.
        if (setTheHookMgr != null) setTheHookMgr.Pause();
        BattleUI.Instance().PlaySoundBattleSetVolume(0.5f);
        RF2UI_Control.instance().facebook_json.BattleLogPause();

        // Any finish that is not a rival battle is treated as time attack.
        if (RF2UI_Control.instance().rival_Manager.IsRivalBattle)
            battleUI.rivalBattleUI.ShowResult();
        else
            battleUI.timeAttackBattleUI.ShowResult();
    }

    public override void End(eState nextState)
    {
        BattleUI.Instance().PlaySoundBattleSetVolume(1f);
        CameraManager.Instance().Resume();
        RodManager.Instance().Resume();
        BattleUI.Instance().Resume(false);
        FlickActionManager.Instance().Resume();
        SetTheHookMgr setTheHookMgr = SetTheHookMgr.Instance();
        if (setTheHookMgr != null) setTheHookMgr.Resume();
        RF2UI_Control.instance().facebook_json.BattleLogResume();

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
        }
    }

    public override void TouchEnded(Touch touch) { }
}
