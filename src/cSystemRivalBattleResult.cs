/*
 * Game state for the rival or time-attack result. Start clears the one-time strength boost and
 * shows the result UI. Update waits for bResultEnd, ends the round on the active mode's UI and
 * goes to idle. End restores the camera, map children, fish and rod.
 */
using UnityEngine;

public class cSystemRivalBattleResult : GameSystem
{
    public cSystemRivalBattleResult() { }

    public override void Start()
    {
        Player.Instance().TempPowerUpStr = 0;           // 일회성 힘 보정 초기화
        RF2UI_Control.instance().ShowRivalBattleResult();
        RF2UI_Control.instance().ShowOffSetTheHookSlider(); // 애니메이션중 힘 조절바 숨김
    }

    public override void Update()
    {
        if (RF2UI_Control.instance().bResultEnd)
        {
            // If neither mode is active, no round is ended, but the change to idle still happens.
            if(RF2UI_Control.instance().rival_Manager.IsRivalBattle)
                BattleUI.Instance().rivalBattleUI.EndRound();
            else if(RF2UI_Control.instance().timeAttack_Manager.IsTimeAttackBattle)
                BattleUI.Instance().timeAttackBattleUI.EndRound();

            StateManager.Instance().ChangeState(eState.state_Idle);
        }
    }

    public override void End(eState nextState)
    {
        BattleUI.Instance().StopBGMSoundAll();
        SoundManager.Instance().StopSnd_ReelWind();
        CameraManager.Instance().gameObject.SetActive(true);
        int iMapCnt = MapManager.Instance().transform.GetChild(0).childCount;
        for (int i = 0; i < iMapCnt; i++)
        {
            MapManager.Instance().transform.GetChild(0).GetChild(i).gameObject.SetActive(true);
        }

        FishManager.Instance().RestFishObject();
        RodManager.Instance().SetRodAnimLevel(2);

        // Only a move to idle resumes lure, camera and rod; any other next state leaves them as
        // they are.
        switch (nextState)
        {
            case eState.state_Idle:
                LureManager.Instance().EnableObject();
                CameraManager.Instance().Resume();
                RodManager.Instance().Resume();
                break;
        }
    }

    private void BucksUseProc()
    {
    }
}
