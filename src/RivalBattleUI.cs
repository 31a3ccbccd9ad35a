/*
 * Drives the in-battle overlay of a rival battle. StartRound picks the VS intro for an unseen
 * first round, the finish state at round 12, or the round banner. Coroutines then chain the intro
 * into the banner and the banner into the round info panel, which also shows the opponent's log or
 * best record. BattleTimer starts once after the intro, measures clock time from m_lStartTime up
 * to a five-minute limit, then polls each frame until the result panel is reached. ShowResult
 * stops the battle coroutines and shows the result panel with an optional ten-second paid retry,
 * and the send, retry, popup and back-key handlers work from there.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class RivalBattleUI : MonoBehaviour
{
	/// <summary>
	/// Milliseconds, matching GotchaUI.UtcNowMilliseconds: counting stops at 300 s, and the info
	/// panel switches to its alert version at 270 s.
	/// </summary>
	public const long LIMIT_TIME = 300 * 1000;
	public const long WARNING_TIME = 270 * 1000;

	public VSGrp VS_Grp;
	public RoundGrp round_Grp;
	public InBattleRoundGrp inBattleRound_Grp;
	public SuccGrp succ_grp;
	public ResultGrp result_grp;

	/// <summary>
	/// Zero-based round index copied in ShowRoundAni; the labels show it plus one, and
	/// InitInBattleOther compares it unchanged with the opponent's fCount.
	/// </summary>
	int m_iRoundNum;

	/// <summary>
	/// bBattleAniPlay turns true when an intro or banner starts, and bRoundAniEnd when the banner
	/// finishes; only InitRound clears them.
	/// </summary>
	public bool bBattleAniPlay = false;
	public bool bRoundAniEnd = false;

	public long m_lStartTime;
	public long m_lPlayingTime = 0;

	/// <summary>
	/// Keeps BattleTimer's counting loop running; ShowResult clears it and sets m_bIsViewResult,
	/// which ends the timer's waiting loop.
	/// </summary>
	bool m_bBattleTimerOn = false;

	bool m_bIsViewResult = false;

	int m_iLogIndex = 0;
	BattleLog currentLog;

	/// <summary>
	/// True while the stop-battle yes/no popup is open; it blocks a second popup and tells
	/// ShowResult to close the open one.
	/// </summary>
	bool bExistPopup = false;

	#region Button Calllback
	public void GoRetry()
	{

		inBattleRound_Grp.Root.SetActive(false);
		result_grp.Root.SetActive(false);
		result_grp.goSendButton.GetComponent<Collider>().enabled = true;
		StateManager.Instance().ChangeState(eState.state_Idle);
	}
	#endregion
	

	public void RetryFalil() {
		result_grp.goSendButton.GetComponent<Collider>().enabled = true;
	}

	/// <summary>
	/// errCode is not inspected: any call leaves the battle and loads map selection with
	/// OpenAfterLoading set.
	/// </summary>
	public void SendResultFail(int errCode) {

		BattleUI.Instance().ShowCastPanel(false);

		//Send fail
		RF2UI_Control.instance().rival_Manager.OpenAfterLoading = true;
		GameMain.Instance().ChangeScene(GameMain.SceneNum.MapSelect);
		RF2UI_Control.instance().rival_Manager.IsRivalBattle = false;
	}

	/// <summary>
	/// Re-enables the send button that OnClickSendResult disabled. With isShowResult the
	/// RivalManager shows the final screen through ShowWinLose(1); otherwise the battle ends
	/// straight to map selection.
	/// </summary>
	public void SendResultDone( bool isShowResult )
	{
		result_grp.Root.SetActive(false);
		result_grp.goSendButton.GetComponent<Collider>().enabled = true;
		if (isShowResult)
		{
			BattleUI.Instance().ShowCastPanel(false);
			RF2UI_Control.instance().rival_Manager.ShowWinLose(1);
		}
		else
		{
			BattleUI.Instance().ShowCastPanel(false);
			RF2UI_Control.instance().rival_Manager.OpenAfterLoading = true;
			GameMain.Instance().ChangeScene(GameMain.SceneNum.MapSelect);
			RF2UI_Control.instance().rival_Manager.IsRivalBattle = false;
		}
	}

	public void EndRivalBattle()
	{
		StopAllCoroutines();
	}

	public void InitRound()
	{
		bRoundAniEnd = false;

		bBattleAniPlay = false;
	}

	/// <summary>
	/// Round 0 shows the VS intro only while currentBattleViewVS is false, which PlayingVSAni sets
	/// after the intro; round 0 after that, like any other round below 12, gets the round banner.
	/// Round 12 hands over to the finish state.
	/// </summary>
	public void StartRound()
	{
		int battle_Round = RF2UI_Control.instance().rival_Manager.currentBattle_Round;
		bool isviewVS = RF2UI_Control.instance().rival_Manager.currentBattleViewVS;
		if (battle_Round == 0  && isviewVS == false)
		{
			bExistPopup = false;
			ShowVSAni();

			RF2UI_Control.instance().mDailyMissionEvent.CheckDailyMission(3);
		}
		else if (RF2UI_Control.instance().rival_Manager.currentBattle_Round == 12)
		{
			StateManager.Instance().SavedChangeState(eState.state_FinishRivalBattle);
		}
		else
		{
			ShowRoundAni();
		}
	}

	/// <summary>
	/// Advances the shared round counter that the next StartRound reads.
	/// </summary>
	public void EndRound()
	{
		succ_grp.Root.SetActive(false);
		inBattleRound_Grp.Root.SetActive(false);

		RF2UI_Control.instance().rival_Manager.currentBattle_Round++;
	}

	public void ShowVSAni()
	{
		bBattleAniPlay = true;

		VS_Grp.Root.SetActive(true);

		// Player info is fetched and the labels filled only when no retry has been used; after a
		// retry the VS panel shows what VS_Grp already holds.
		if (RF2UI_Control.instance().rival_Manager.currentBattleRetryCount == 0)
		{
			bool viewRankingAndScore = !RF2UI_Control.instance().rival_Manager.IsFriendBattle;

			VS_Grp.myInfo = RF2UI_Control.instance().rival_Manager.GetBattleUserInfo(true);
			VS_Grp.otherInfo = RF2UI_Control.instance().rival_Manager.GetBattleUserInfo(false);

			if (viewRankingAndScore)
			{
				SetRankingTrophy(VS_Grp.my_sprTrophy, VS_Grp.myInfo.ranking);
				SetRankingTrophy(VS_Grp.other_sprTrophy, VS_Grp.otherInfo.ranking);
			}
			else
			{
				VS_Grp.my_sprTrophy.gameObject.SetActive(false);
				VS_Grp.other_sprTrophy.gameObject.SetActive(false);
			}

			VS_Grp.my_labRanking.text = VS_Grp.myInfo.ranking.ToString();
			VS_Grp.my_labLevel.text = "LV "+VS_Grp.myInfo.userLv.ToString();
			VS_Grp.my_labNickName.text = VS_Grp.myInfo.nickName;
			VS_Grp.my_labScore.text = VS_Grp.myInfo.score.ToString() + " P";

			VS_Grp.other_labRanking.text = VS_Grp.otherInfo.ranking.ToString();
			VS_Grp.other_labLevel.text = "LV "+VS_Grp.otherInfo.userLv.ToString();
			VS_Grp.other_labNickName.text = VS_Grp.otherInfo.nickName;
			VS_Grp.other_labScore.text = VS_Grp.otherInfo.score.ToString() + " P";

			VS_Grp.my_picture.mainTexture = VS_Grp.defalutPic;
			VS_Grp.other_picture.mainTexture = VS_Grp.defalutPic;
			VS_Grp.my_picture.GetComponent<ProfileImageLoader>().SetProfileByPlayer(GlobalData.Instance().login_SocialID);
			VS_Grp.other_picture.GetComponent<ProfileImageLoader>().SetProfileWithUrl( VS_Grp.otherInfo.so_userid ,VS_Grp.otherInfo.profileURL );


			// Friend battles hide ranking and score, and the trophies above, but still show level,
			// name and pictures.
			VS_Grp.my_labRanking.gameObject.SetActive(viewRankingAndScore);
			VS_Grp.my_labScore.gameObject.SetActive(viewRankingAndScore);
			VS_Grp.other_labRanking.gameObject.SetActive(viewRankingAndScore);
			VS_Grp.other_labScore.gameObject.SetActive(viewRankingAndScore);
		}

		RF2UI_Control.instance().rival_Manager.PlaySound(SoundNum.EFF_VS);
		StartCoroutine(PlayingVSAni());
	}

	/// <summary>
	/// The battle clock is reset and BattleTimer started only here, after the 3.5 s intro, so later
	/// rounds started through ShowRoundAni keep the same running timer.
	/// </summary>
	IEnumerator PlayingVSAni()
	{
		yield return new WaitForSeconds(3.5f);
		VS_Grp.Root.SetActive(false);

		RF2UI_Control.instance().rival_Manager.currentBattleViewVS = true;

		RF2UI_Control.instance().rival_Manager.currentBattleLogTime = 0;
		//배틀시간 초기화
		m_lPlayingTime = 0;
		m_lStartTime = GotchaUI.UtcNowMilliseconds;

		m_bBattleTimerOn = true;
		m_bIsViewResult = false;

		SetTimeValue( m_lPlayingTime );

		StartCoroutine(BattleTimer());

		ShowRoundAni();

	}

	public void ShowRoundAni()
	{
		bBattleAniPlay = true;
		m_iRoundNum = RF2UI_Control.instance().rival_Manager.currentBattle_Round;

		round_Grp.labRoundNum.text = (m_iRoundNum+1).ToString();

		round_Grp.Root.SetActive(true);

		RF2UI_Control.instance().rival_Manager.PlaySound(SoundNum.EFF_ROUND);

		StartCoroutine(PlayingRoundAni());
	}

	/// <summary>
	/// After 1.2 s the banner hides and the round info panel opens for the same round index.
	/// </summary>
	IEnumerator PlayingRoundAni()
	{
		yield return new WaitForSeconds(1.2f);

		round_Grp.Root.SetActive(false);
		bRoundAniEnd = true;

		ShowRoundInfo();
	}

	public void ShowRoundInfo()
	{
		inBattleRound_Grp.Root.SetActive(true);
		inBattleRound_Grp.RoundInfo.SetActive(true);
		inBattleRound_Grp.RoundInfoAlert.SetActive(false);
		inBattleRound_Grp.labRound.text = "ROUND " + (m_iRoundNum+1).ToString();
		inBattleRound_Grp.labRoundAlert.text = "ROUND " + (m_iRoundNum + 1).ToString();

		int iFishID = RF2UI_Control.instance().rival_Manager.GetRivalBattleFishID();
		int fGrade = RF2UI_Control.instance().rival_Manager.GetRivalBattleFishGrade();
		FishData fd = GlobalData.Instance().GetFishDataOriginal(iFishID);
		inBattleRound_Grp.sprFishGrade.spriteName = GlobalData.Instance().getGradeSmallIconName(fGrade);

		inBattleRound_Grp.labFishName.text = RF2UI_Control.instance().m_UI_SystemFont.getFishName(iFishID);
		InitInBattleOther();

		inBattleRound_Grp.Root.SetActive(true);
	}

	public void ShowSucc()
	{
		bool viewBest = !RF2UI_Control.instance().rival_Manager.IsFriendBattle;

		GameObject[] onlyRivalBattle = succ_grp.goOnlyRivalBattle;
		int nCount = onlyRivalBattle.Length;
		for (int i=0; i<nCount; i++)
		{
			// These objects are shown only outside friend battles.
			onlyRivalBattle[i].SetActive(viewBest);
		}
		
		succ_grp.Root.SetActive(true);
		succ_grp.labRoundNum.text = "ROUND " + (m_iRoundNum + 1).ToString();


		RF2UI_Control.instance().rival_Manager.PlaySound(SoundNum.EFF_SUCC);
	}

	public void ShowResult()
	{
		// ShowResult can be reached from the popup's Yes button or from BattleTimer, so an open
		// stop popup is closed here.
		if (bExistPopup)
		{
			bExistPopup = false;
			RF2UI_Control.instance().popup_control.Popup_General_Panel.Root.SetActive(false);
		}

		BattleUI.Instance().Swipe_Ani.SetActive(false);
		BattleUI.Instance().Swpie_prf.SetActive(false);

		BattleUI.Instance().StopBGMSoundAll();
		SoundManager.Instance().StopSnd_ReelWind();

		// EndRivalBattle stops every coroutine, BattleTimer included, before RetryTimer may start
		// below; in the reverse order the new countdown would be stopped too.
		EndRivalBattle();

		m_bBattleTimerOn = false;
		m_bIsViewResult = true;

		RivalManager rm = RF2UI_Control.instance().rival_Manager;

		result_grp.Root.SetActive(true);

		result_grp.labResultTxt.text = RF2UI_Control.instance().m_UI_SystemFont.GetRival(21);
		result_grp.labRoundTxt.text = RF2UI_Control.instance().m_UI_SystemFont.GetRival(22);
		result_grp.labTimeTxt.text = RF2UI_Control.instance().m_UI_SystemFont.GetRival(23);
		result_grp.labReTryTxt.text = RF2UI_Control.instance().m_UI_SystemFont.GetRival(24);
		result_grp.labSendTxt.text = RF2UI_Control.instance().m_UI_SystemFont.GetRival(25);
		
		
		// currentBattleLastRound is zero-based, so 11 shows as 12/12.
		result_grp.labFishCount.text = (rm.currentBattleLastRound + 1) .ToString();
		result_grp.labFishTotalCount.text="/12";
		result_grp.labTimeValue.text = RF2UI_Control.instance ().rival_Manager.TimeStr (rm.currentBattleLastTime);
		result_grp.labReTryPrice.text = "50";

		if (RF2UI_Control.instance().rival_Manager.IsFriendBattle)
		{
			result_grp.goReTryButton.gameObject.SetActive(false);
			result_grp.goRetryTimer.SetActive(false);
		}
		else
		{
			result_grp.goReTryButton.gameObject.SetActive(true);

			// Retry is offered only when no retry was used and the player holds at least 50 Bucks;
			// this 50 has to stay in step with the price label and the popup argument.
			if (rm.currentBattleRetryCount == 0 && (int)Player.Instance().Bucks >= 50)
			{
				result_grp.goRetryTimer.SetActive(true);
				result_grp.goReTryButton.GetComponent<Collider>().enabled = true;
				result_grp.goReTryButton.alpha = 1f;
				result_grp.goReTryButton.transform.localScale = Vector3.one;

				result_grp.m_iRetryTimeCount = 10;
				result_grp.labRetryTimeCount.text = result_grp.m_iRetryTimeCount.ToString();
				result_grp.m_bIsRetryOn = true;
				StartCoroutine(RetryTimer());
			}
			else
			{
				result_grp.goRetryTimer.SetActive(false);
				result_grp.goReTryButton.GetComponent<Collider>().enabled = false;
				result_grp.goReTryButton.alpha = 0.5f;
				result_grp.goReTryButton.transform.localScale = Vector3.one;
			}
		}
	}

	/// <summary>
	/// Counts down once a second from 10. The timer tween replays while the count is positive, and
	/// the label reads 0 after 10 s. At 11 s the count would be -1, so it is held at 0, the button
	/// disabled and the loop ended. Clearing m_bIsRetryOn elsewhere ends the loop after the current
	/// wait and hides the timer.
	/// </summary>
	IEnumerator RetryTimer( )
	{
		while (result_grp.m_bIsRetryOn)
		{
			yield return new WaitForSeconds(1f);
			--result_grp.m_iRetryTimeCount;

			if (result_grp.m_iRetryTimeCount > 0)
			{
				result_grp.tweenTimer.ResetToBeginning();
				result_grp.tweenTimer.PlayForward();
			}

			if (result_grp.m_iRetryTimeCount < 0)
			{
				result_grp.goReTryButton.GetComponent<Collider>().enabled = false;
				result_grp.goReTryButton.alpha = 0.5f;
				result_grp.m_iRetryTimeCount = 0;
				result_grp.m_bIsRetryOn = false;
			}
			result_grp.labRetryTimeCount.text = result_grp.m_iRetryTimeCount.ToString();
		}
		result_grp.goRetryTimer.SetActive(false);
	}

	public void OnClickSendResult()
	{
		// Clearing the retry flag ends the countdown and stops OnClickRetry from opening its popup
		// after the result was sent.
		result_grp.m_bIsRetryOn = false;
		result_grp.goSendButton.GetComponent<Collider>().enabled = false;
		RF2UI_Control.instance().rival_Manager.SendResult();
	}

	public void OnClickRetry()
	{
		if (result_grp.m_bIsRetryOn)
		{
			RF2UI_Control.instance().popup_control.OpenReallyPopup(PopupWhatString.REALLY_RETRY, 50, PopupBtnTypes.TYPE_DIA_RETRY);
		}
	}

	public void OnCliclRetryYes( bool bYes )
	{
		if (bYes)
		{
			// Both buttons are locked before the RivalManager sends the retry, so neither can be
			// pressed again meanwhile.
			result_grp.m_bIsRetryOn = false;
			result_grp.goReTryButton.GetComponent<Collider>().enabled = false;
			result_grp.goReTryButton.alpha = 0.5f;

			result_grp.goSendButton.GetComponent<Collider>().enabled = false;

			RF2UI_Control.instance().rival_Manager.SendRetry();
		}
	}

	void SetTimeValue( long remainTime )
	{	
		string strTime = RF2UI_Control.instance().rival_Manager.TimeStr(remainTime);
		
		inBattleRound_Grp.labTime.text = strTime;
		inBattleRound_Grp.labTimeAlert.text = strTime;
		

	}

	/// <summary>
	/// Phase one ticks once a second but recomputes elapsed time from the clock instead of adding
	/// seconds, so waits longer than a second cannot make it drift. It clamps at LIMIT_TIME, which
	/// also ends the loop. Phase two polls every frame until ShowResult sets m_bIsViewResult.
	/// </summary>
	IEnumerator BattleTimer()
	{
		while ( m_bBattleTimerOn && m_lPlayingTime < LIMIT_TIME )
		{
			yield return new WaitForSeconds(1);
		
			m_lPlayingTime = GotchaUI.UtcNowMilliseconds - m_lStartTime;

			//270부터는 로그그리드로 콜체인지 .
			if (m_lPlayingTime >= WARNING_TIME && inBattleRound_Grp.RoundInfoAlert.activeSelf == false)
			{
				inBattleRound_Grp.RoundInfo.SetActive(false);
				inBattleRound_Grp.RoundInfoAlert.SetActive(true);
			}
			if (m_lPlayingTime >= LIMIT_TIME)
			{
				m_lPlayingTime = LIMIT_TIME;
			}

			SetTimeValue( m_lPlayingTime  );
		}

		while ( m_bIsViewResult == false )
		{
			yield return new WaitForEndOfFrame();

			if (result_grp.Root.activeSelf == false)
			{
				// While the result panel is hidden, a state value of 3 or less is sent to the
				// finish state, and the pause state opens the result panel.
				if ((int)StateManager.Instance().gameState <= 3 )
				{	
					StateManager.Instance().SavedChangeState(eState.state_FinishRivalBattle);
				}

				if (StateManager.Instance().gameState == eState.state_Pause)
				{
					ShowResult();
				}
			}
		}
	}

	/// <summary>
	/// Reads VS_Grp.otherInfo, so ShowVSAni must have filled it. With a log, the round index is
	/// compared with fCount. An equal index shows the log with its scale tween on, or static with
	/// the break mark once currentBattleLastTime is below bTime. A later round shows the log with
	/// the break mark, and an earlier round shows it static without. For example, fCount 3 matches
	/// the banner "ROUND 4".
	/// </summary>
	public void InitInBattleOther()
	{
		inBattleRound_Grp.OtherInfo.SetActive(true);

		inBattleRound_Grp.labOtherLevel.text = "LV "+VS_Grp.otherInfo.userLv.ToString();
		inBattleRound_Grp.labOtherNickName.text = VS_Grp.otherInfo.nickName;
		inBattleRound_Grp.other_picture.mainTexture = VS_Grp.defalutPic;
		inBattleRound_Grp.other_picture.GetComponent<ProfileImageLoader>().SetProfileWithUrl(VS_Grp.otherInfo.so_userid, VS_Grp.otherInfo.profileURL);


		if (VS_Grp.otherInfo.bExistLog)
		{
			inBattleRound_Grp.logState = LogState.Exist_LOG;
			int fCount =  VS_Grp.otherInfo.fCount;
			int bTime = VS_Grp.otherInfo.bTime;
			inBattleRound_Grp.labLogRound.text ="ROUND "+fCount.ToString();
			inBattleRound_Grp.labLogTime.text = RF2UI_Control.instance().rival_Manager.TimeStr(bTime);
			int nRound = m_iRoundNum;
			//1
			if (nRound == fCount)
			{
				inBattleRound_Grp.otherLog.SetActive(true);

				if (RF2UI_Control.instance ().rival_Manager.currentBattleLastTime < bTime)
				{
					inBattleRound_Grp.otherLog.GetComponent<TweenScale>().enabled = false;
					inBattleRound_Grp.otherLog.transform.localScale = Vector3.one;
					inBattleRound_Grp.otherBreak.SetActive(true);
				}else{
					inBattleRound_Grp.otherLog.GetComponent<TweenScale>().enabled = true;
					inBattleRound_Grp.otherBreak.SetActive(false);
				}
			}
			//2
			else if (nRound > fCount)
			{
				inBattleRound_Grp.otherLog.SetActive(true);
				inBattleRound_Grp.otherLog.GetComponent<TweenScale>().enabled = false;
				inBattleRound_Grp.otherBreak.SetActive(true);
			}
			//3
			else
			{
				inBattleRound_Grp.otherLog.SetActive(true);
				inBattleRound_Grp.otherLog.GetComponent<TweenScale>().enabled = false;
				inBattleRound_Grp.otherLog.transform.localScale = Vector3.one;
				inBattleRound_Grp.otherBreak.SetActive(false);
			}

			inBattleRound_Grp.otherBest.SetActive(false);
			inBattleRound_Grp.otherLog.SetActive(true);
		}
		else if ( VS_Grp.otherInfo.bestRound < 0)
		{
			// A negative bestRound with no log means there is nothing to show, so all three
			// opponent markers are hidden.
			inBattleRound_Grp.logState = LogState.None;
			inBattleRound_Grp.otherBest.SetActive(false);
			inBattleRound_Grp.otherLog.SetActive(false);
			inBattleRound_Grp.otherBreak.SetActive(false);
		}
		else
		{
			inBattleRound_Grp.logState = LogState.Exist_Best;
			inBattleRound_Grp.labBestRound.text ="ROUND "+VS_Grp.otherInfo.bestRound.ToString();
			inBattleRound_Grp.labBestTime.text = RF2UI_Control.instance().rival_Manager.TimeStr(VS_Grp.otherInfo.bestTime);
			inBattleRound_Grp.otherBest.SetActive(true);
			inBattleRound_Grp.otherLog.SetActive(false);
			inBattleRound_Grp.otherBreak.SetActive(false);
		}
	}

	/// <summary>
	/// Ranks 1 to 3 map to champs_tro0 to champs_tro2, 4 to 10 to champs_tro3 and 11 to 20 to
	/// champs_tro4; 21 and above hide the trophy. Ranks below 1 fall into the first branch, so 0
	/// gives "champs_tro-1".
	/// </summary>
	void SetRankingTrophy( UISprite sprTrophy , int ranking )
	{
		string strTroName = string.Empty;
		if (ranking < 21)//20랭크 이상인 경우
		{
			if (ranking < 4)//3랭크 이상인 경우
			{
				strTroName = "champs_tro" + (ranking - 1).ToString();//0,1,2
			}
			else if (ranking < 11)//10랭크 이상인 경우
			{
				strTroName = "champs_tro3";
			}
			else if (ranking < 21)//20랭크 이상인 경우
			{
				strTroName = "champs_tro4";
			}

			if (sprTrophy.spriteName != strTroName )
			{
				sprTrophy.spriteName = strTroName;
			}

			sprTrophy.gameObject.SetActive(true);
		}
		else
		{
			sprTrophy.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Milliseconds since m_lStartTime, narrowed to int, which holds a little over 24 days.
	/// </summary>
	public int GetBattleTime()
	{
		long lCurrentTime = GotchaUI.UtcNowMilliseconds;
		int iResultTime = (int)(lCurrentTime - m_lStartTime);
		return iResultTime;
	}

	
	public void StopBattlePopup()
	{
		// The popup opens only when no popup and none of the VS, round, success or result panels
		// are showing, and only in the idle, lure or battle state. The game is paused first, so No
		// in OnClickPopup can return to the previous state.
		if (bExistPopup == false && 
			NGUITools.GetActive(VS_Grp.Root) == false &&
			NGUITools.GetActive(round_Grp.Root) == false &&
			NGUITools.GetActive(succ_grp.Root) == false &&
			NGUITools.GetActive(result_grp.Root) == false
		    )
		{
			if ( StateManager.Instance().gameState == eState.state_Idle ||
			    StateManager.Instance().gameState == eState.state_Lure ||
			    StateManager.Instance().gameState == eState.state_Battle )
			{
				StateManager.Instance().SavedChangeState(eState.state_Pause);

				string text = RF2UI_Control.instance().m_UI_SystemFont.GetRival(26);
				RF2UI_Control.instance().popup_control.ShowGeneralPopup(RF2UI_Popup_Control.PopupType.PB_YESNO, text, RF2UI_Popup_Control.TitleType.NONE);
				bExistPopup = true;
			}
		}
	}

	public bool CheckBackKey()
	{
		// Returns false only outside a rival battle; during one the key is always consumed, and
		// the stop popup opens if none is open.
		if (RF2UI_Control.instance().rival_Manager.IsRivalBattle == false)
		{
			return false;
		}else if (bExistPopup == false)
		{	
			StopBattlePopup();
		}

		return true;
	}

	public void OnClickPopup(bool bYes)
	{
		// Yes ends the battle through ShowResult. No restores the paused state and, if that state
		// is battle with the reel still pressed, restarts the reel release sound. The popup flag
		// is cleared either way.
		if (bYes)
		{
			ShowResult();
		}
		else
		{
			StateManager.Instance().ChangePrevState();

			if (StateManager.Instance().gameState == eState.state_Battle )
			{
				// Any exception while reading the reel control is swallowed, so the popup flag
				// below is still cleared.
				try{
					ReelControl control = BattleUI.Instance().reelControl;
					
					if (control.ReelState == ReelState.PRESSED)
					{
						SoundManager.Instance().PlaySnd(SoundManager.eSoundIndex.ReelRelease, true);
					}	
				}catch{}
			}
		}

		bExistPopup = false;
	}

}

/// <summary>
/// Player record for both VS sides: bExistLog with fCount and bTime describes the opponent's log,
/// and a bestRound below zero means no best record.
/// </summary>
public class BattleUserInfo
{
	public bool bExistLog;
	public int ranking;
	public int uIndex;
	public string nickName;
	public string country;
	public int userLv;
	public long userid;
	public string so_userid;
	public int soType;
	public int score;
	public int bestRound;
	public int bestTime;
	public int fCount;
	public int bTime;
	public string profileURL;

	
}

public class BattleLog
{
	public int round;

	public int f_id;

	public int bTime;

	public int battleSuccess;
}
