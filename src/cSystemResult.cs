/*
 * Game state for the normal catch result screen. Start reports the used lure as removed and shows
 * the result UI. Update polls RF2UI_Control.m_iBattle_Result_index, which other code sets, to show
 * experience panels or finish; fish 902 leads to the reward state, and bResultEnd leads to idle.
 * End restores the camera and map children and resets fish and rod, resuming lure, camera and rod
 * only when going to idle.
 */
using UnityEngine;

public class cSystemResult : GameSystem
{
    public cSystemResult() { }

    void SendLureRemove()
    {
        long iLureIndex = (long)0;
        iLureIndex = Player.Instance().Inventory.GetEquipLureData().longIndex;
        //	서버 통신할때 서버도 삭제되었다고 알려줌
        RF2UI_Control.instance().facebook_json.Game_Lure_Destory(iLureIndex, (long)0, false);
    }

    public override void Start()
    {
        SoundManager.Instance().StopSnd();
        SendLureRemove(); //루어 삭제
        Player.Instance().TempPowerUpStr = 0;           // 일회성 힘 보정 초기화
        RF2UI_Control.instance().ShowBattleResult();
        RF2UI_Control.instance().ShowOffSetTheHookSlider(); // 애니메이션중 힘 조절바 숨김
    }

    public override void Update()
    {
        // Each handled index is reset to 0 so it is acted on once. Indexes 1, 2 and 4 map to
        // ShowResultGetExp 0, 1 and 2, each with idle zoom-out on.
        if (RF2UI_Control.instance().m_iBattle_Result_index > 0)
        {
            if (RF2UI_Control.instance().m_iBattle_Result_index == 1)
            {
                RF2UI_Control.instance().m_bIdleZoomOut = true;
                RF2UI_Control.instance().m_iBattle_Result_index = 0;
                RF2UI_Control.instance().ShowResultGetExp(0);
            }
            else if (RF2UI_Control.instance().m_iBattle_Result_index == 2)
            {
                RF2UI_Control.instance().m_bIdleZoomOut = true;
                RF2UI_Control.instance().m_iBattle_Result_index = 0;
                RF2UI_Control.instance().ShowResultGetExp(1);
            }
            else if (RF2UI_Control.instance().m_iBattle_Result_index == 3)
            {
                RF2UI_Control.instance().m_bIdleZoomOut = false;
                RF2UI_Control.instance().m_iBattle_Result_index = 0;

                // Index 3 ends the result with zoom-out off. Fish 902 goes to the reward state
                // instead of setting bResultEnd.
                int iFishId = FishManager.Instance().fishId;
                if (iFishId == 902)
                {
                    StateManager.Instance().ChangeState(eState.state_Reward);
                    return;
                }
                RF2UI_Control.instance().bResultEnd = true;
            }
            else if (RF2UI_Control.instance().m_iBattle_Result_index == 4)
            {
                RF2UI_Control.instance().m_bIdleZoomOut = true;
                RF2UI_Control.instance().m_iBattle_Result_index = 0;
                RF2UI_Control.instance().ShowResultGetExp(2);
            }
        }

        // Checked every frame, so once the flag is set the state changes to idle.
        if (RF2UI_Control.instance().bResultEnd)
        {
            StateManager.Instance().ChangeState(eState.state_Idle);
        }
    }

    public override void End(eState nextState)
    {
    	BattleUI.Instance().StopBGMSoundAll();
        SoundManager.Instance().StopSnd_ReelWind();
        RF2UI_Control.instance().ShowBattleResult_End();
        CameraManager.Instance().gameObject.SetActive(true);
        // Reactivates every child under the first child of MapManager.
        int iMapCnt = MapManager.Instance().transform.GetChild(0).childCount;
        for (int i = 0; i < iMapCnt; i++)
        {
            MapManager.Instance().transform.GetChild(0).GetChild(i).gameObject.SetActive(true);
        }

        FishManager.Instance().RestFishObject();
        RodManager.Instance().SetRodAnimLevel(2);
        Debug.Log("End result");

        switch (nextState)
        {
            case eState.state_Idle:
                LureManager.Instance().EnableObject();
                CameraManager.Instance().Resume();
                RodManager.Instance().Resume();
                break;
            // No resume happens here; the reward state resumes lure, camera and rod in its own
            // End.
            case eState.state_Reward:
                break;
        }
    }

    private void BucksUseProc()
    {
        Debug.Log("BucksUseProc ");
        PopupManager.Instance().ShowPopup(PopupWindowUI.WindowType.PW_LONG,PopupWindowUI.ButtonType.PB_OK, 7);
    }
}
