/*
 * Drives the on-screen flow of a five-round time-attack battle: round intro, in-round time
 * display, success banner, result panel and pause popup. StartRound starts the run timer on round
 * 0 and ends the battle once the round counter, which EndRound advances on the time-attack
 * manager, reaches 5. BattleTimer counts elapsed milliseconds up to the five-minute limit and then
 * forces the finish state. ShowResult stops the coroutines and shows the recorded last round and
 * time.
 */
using UnityEngine;
using System.Collections;

public class TimeAttackBattleUI : MonoBehaviour 
{
    public RoundGrp round_Grp;
    public InBattleRoundGrp inBattleRound_Grp;
    public SuccGrp succ_grp;
    public ResultGrp result_grp;

    int m_iRoundNum;
    /// <summary>
    /// bBattleAniPlay is raised when a round intro starts and bRoundAniEnd when the intro finishes;
    /// InitRound clears both.
    /// </summary>
    public bool bBattleAniPlay = false;
    public bool bRoundAniEnd = false;

    /// <summary>
    /// Limits are in milliseconds: 300000 is five minutes, and WARNING_TIME is 30 seconds earlier,
    /// at 270000.
    /// </summary>
    public const long LIMIT_TIME = 300 * 1000;
    public const long WARNING_TIME = (300 - 30) * 1000;
    public long m_lStartTime = 0;
    public long m_lPlayingTime = 0;
    bool m_bBattleTimerOn = false;

    bool m_bIsViewResult;

    int m_iLogIndex;
    BattleLog currentLog;

    /// <summary>
    /// Failure and success both go back to map select with the time-attack popup reopening, and
    /// both reset the result panel and send button.
    /// </summary>
    public void SendResultFail(int errCode)
    {
		result_grp.Root.SetActive(false);
		result_grp.goSendButton.GetComponent<Collider>().enabled = true;
		BattleUI.Instance().ShowCastPanel(false);

		RF2UI_Control.instance().timeAttack_Manager.OpenAfterLoading = true;
		GameMain.Instance().ChangeScene(GameMain.SceneNum.MapSelect);
		// IsTimeAttackBattle is cleared last, after which CheckBackKey stops intercepting the back
		// key.
		RF2UI_Control.instance().timeAttack_Manager.IsTimeAttackBattle = false;
    }

    public void SendResultDone()
    {
		result_grp.Root.SetActive(false);
		result_grp.goSendButton.GetComponent<Collider>().enabled = true;
        BattleUI.Instance().ShowCastPanel(false);

		RF2UI_Control.instance().timeAttack_Manager.OpenAfterLoading = true;
		GameMain.Instance().ChangeScene(GameMain.SceneNum.MapSelect);

        RF2UI_Control.instance().timeAttack_Manager.IsTimeAttackBattle = false;
    }

    // 배틀 타임어택 종료. 
    public void EndTimeAttackBattle()
    {
        // Stops every coroutine on this component, including BattleTimer and any pending round
        // intro.
        StopAllCoroutines();
    }


    public void InitRound()
    {
        bRoundAniEnd = false;
        bBattleAniPlay = false;
    }

    public void StartRound()
    {
        int round = RF2UI_Control.instance().timeAttack_Manager.currentBattle_Round;

        // Rounds are zero-based, so 5 means all five rounds are done and the battle finishes
        // instead of showing a sixth intro.
        if (round == 5)
        {
            StateManager.Instance().SavedChangeState(eState.state_FinishRivalBattle);
            return;
        }

        // Only the first round resets the clock, checks daily mission 1 and starts BattleTimer, so
        // the timer runs across all rounds.
        if (round == 0)
        {
            RF2UI_Control.instance().mDailyMissionEvent.CheckDailyMission(1);

            RF2UI_Control.instance().timeAttack_Manager.currentBattleLogTime = 0;
            m_lPlayingTime = 0;
            m_lStartTime = GotchaUI.UtcNowMilliseconds;
            m_bBattleTimerOn = true;
            m_bIsViewResult = false;
            SetTimeValue(m_lPlayingTime);
            StartCoroutine(BattleTimer());
        }

        ShowRoundAni();
    }

    public void EndRound()
    {
        succ_grp.Root.SetActive(false);
        inBattleRound_Grp.Root.SetActive(false);
        RF2UI_Control.instance().timeAttack_Manager.currentBattle_Round++;
    }

    public void ShowRoundAni()
    {
        bBattleAniPlay = true;
        m_iRoundNum = RF2UI_Control.instance().timeAttack_Manager.currentBattle_Round;

        // Labels show the one-based round, e.g. internal round 0 reads 1.
        round_Grp.labRoundNum.text = (m_iRoundNum + 1).ToString();
        round_Grp.Root.SetActive(true);

        RF2UI_Control.instance().rival_Manager.PlaySound(SoundNum.EFF_ROUND);

        StartCoroutine(PlayingRoundAni());
    }
    IEnumerator PlayingRoundAni()
    {
        // The intro stays up for 1.2 seconds before the in-round info replaces it.
        yield return new WaitForSeconds(1.2f);

        round_Grp.Root.SetActive(false);
        bRoundAniEnd = true;
        
        ShowRoundInfo();
    }

    public void ShowRoundInfo()
    {
        inBattleRound_Grp.Root.SetActive(true);
        inBattleRound_Grp.labRound.text = (m_iRoundNum + 1).ToString();
    }

    public void ShowSucc()
    {
        succ_grp.Root.SetActive(true);
        succ_grp.labRoundNum.text = "ROUND " + (m_iRoundNum + 1).ToString();
        RF2UI_Control.instance().rival_Manager.PlaySound(SoundNum.EFF_SUCC);
    }

    public void ShowResult()
    {
        // Closes a pause popup that is still open, e.g. when the timer runs out while the popup is
        // shown.
        if (bExistPopup)
        {
            bExistPopup = false;
			RF2UI_Control.instance().popup_control.Popup_General_Panel.Root.SetActive(false);
        }

        BattleUI.Instance().Swipe_Ani.SetActive(false);
        BattleUI.Instance().Swpie_prf.SetActive(false);
        BattleUI.Instance().StopBGMSoundAll();
        SoundManager.Instance().StopSnd_ReelWind();
        EndTimeAttackBattle();
        m_bBattleTimerOn = false;
        m_bIsViewResult = true;
        
        TimeAttackManager manager = RF2UI_Control.instance().timeAttack_Manager;

        result_grp.Root.SetActive(true);
		result_grp.labResultTxt.text = RF2UI_Control.instance().m_UI_SystemFont.GetRival(21);
		result_grp.labRoundTxt.text = RF2UI_Control.instance().m_UI_SystemFont.GetRival(22);
		result_grp.labTimeTxt.text = RF2UI_Control.instance().m_UI_SystemFont.GetRival(23);
		result_grp.labSendTxt.text = RF2UI_Control.instance().m_UI_SystemFont.GetRival(25);

		// Shows the recorded last round, one-based out of 5, and the recorded time in seconds, not
		// the live timer values.
		result_grp.labFishCount.text = (manager.currentBattleLastRound + 1).ToString();
        result_grp.labFishTotalCount.text = "/5";

		result_grp.labTimeValue.text = string.Format("{0:f2}", manager.currentBattleLastTime / 1000f);
    }

    public void OnClickSendResult()
    {
        // The collider is disabled to block a second send until SendResultDone or SendResultFail
        // turns it back on.
        result_grp.goSendButton.GetComponent<Collider>().enabled = false;

		RF2UI_Control.instance().timeAttack_Manager.SendResult();
    }

    void SetTimeValue(long remainTime)
    {
        inBattleRound_Grp.labTime.text = string.Format("{0:f2}", remainTime / 1000f);
    }

    IEnumerator BattleTimer()
    {
        // The loop runs at each frame end until it is stopped or the limit is reached. Elapsed
        // time is clamped to LIMIT_TIME, so the label never shows more than 300.00.
        while (m_bBattleTimerOn && m_lPlayingTime < LIMIT_TIME)
        {
            yield return new WaitForEndOfFrame();
            m_lPlayingTime = GotchaUI.UtcNowMilliseconds - m_lStartTime;
            if (m_lPlayingTime >= LIMIT_TIME)
                m_lPlayingTime = LIMIT_TIME;
            SetTimeValue(m_lPlayingTime);
        }

        // States numbered 0 to 3 are treated as still playing and are moved to the finish state; a
        // paused game shows the result panel directly.
        if ((int)StateManager.Instance().gameState <= 3)
            StateManager.Instance().SavedChangeState(eState.state_FinishRivalBattle);

        if (StateManager.Instance().gameState == eState.state_Pause)
            ShowResult();
    }

    public int GetBattleTime()
    {
        long currentTime = GotchaUI.UtcNowMilliseconds;
        // Milliseconds since the run started, cast to int and not clamped to the limit.
        int ii = (int)(currentTime - m_lStartTime);
        return ii;
    }
    
	/// <summary>
	/// 팝업 띄워주기. 
	/// </summary>
    bool bExistPopup = false;
    public void StopBattlePopup()
    {
        // Does nothing while a popup, round intro, success banner or result panel is showing, so
        // the pause popup never stacks over them.
        if (bExistPopup || NGUITools.GetActive(round_Grp.Root) || 
            NGUITools.GetActive(succ_grp.Root) || NGUITools.GetActive(result_grp.Root))
            return;

        // Pauses only from state 0, lure or battle, then asks a yes/no question; bExistPopup marks
        // the popup as open for ShowResult and OnClickPopup.
        if ((int)StateManager.Instance().gameState == 0 || StateManager.Instance().gameState == eState.state_Lure || StateManager.Instance().gameState == eState.state_Battle)
        {
            StateManager.Instance().SavedChangeState(eState.state_Pause);

            string strDesc = RF2UI_Control.instance().m_UI_SystemFont.GetTimeAttack(11);

            RF2UI_Control.instance().popup_control.ShowGeneralPopup(RF2UI_Popup_Control.PopupType.PB_YESNO, strDesc, 0);
            bExistPopup = true;
        }
    }

	/// <summary>
	/// 백키 막아주는 곳.
	/// </summary>
	/// <returns></returns>
	public bool CheckBackKey()
	{
		// Returns true to tell the caller the back key was consumed, which happens only during a
		// time-attack battle.
		if (!RF2UI_Control.instance().timeAttack_Manager.IsTimeAttackBattle)
			return false;

		StopBattlePopup();

		return true;
	}

    public void OnClickPopup(bool bYes)
    {
        // Yes ends the run and shows the result. No restores the previous state, and if that state
        // is battle with reel state 0, it restarts the looping reel release sound; any exception
        // there is ignored.
        if (bYes)
        {
            ShowResult();
        }
        else
        {
            StateManager.Instance().ChangePrevState();
            if (StateManager.Instance().gameState == eState.state_Battle)
            {
                try
                {
                    ReelControl reelControl = BattleUI.Instance().reelControl;

                    if (reelControl.ReelState == 0)
                    {
                        SoundManager.Instance().PlaySnd(SoundManager.eSoundIndex.ReelRelease, true);
                    }
                }
                catch { }
            }
        }
        bExistPopup = false;
    }
}
