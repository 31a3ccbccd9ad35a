/*
 * Plays the final win, lose or draw screen of a rival battle. ShowWin reads the result, both
 * players' info and the point and token gains from the RivalManager, fills the WinGrp labels,
 * resets every animated part to its start pose and turns the window on. It must run before the
 * other public methods because it zeroes the counters they share. The OnFinish and Start methods
 * each advance one stage: lighting the per-round icons, revealing the round text and a board light
 * chosen by the result, moving the boards, then the wings or the lose or draw effect. Only those
 * final effects allow CloseWin, which hands off to the RivalManager or returns to map selection.
 */
using UnityEngine;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;

/// <summary>
/// Inspector references for the VS intro; RivalBattleUI also stores both fetched BattleUserInfo
/// records here and reads otherInfo again for every round's opponent panel.
/// </summary>
[System.Serializable]
public class VSGrp
{
	public GameObject Root;

	public UISprite my_sprTrophy;
	public UILabel  my_labRanking;
	public UILabel  my_labLevel;
	public UILabel  my_labNickName;
	public UILabel  my_labScore;
	public UITexture my_picture;

	public UISprite other_sprTrophy;
	public UILabel  other_labRanking;
	public UILabel  other_labLevel;
	public UILabel  other_labNickName;
	public UILabel  other_labScore;
	public UITexture other_picture;
	public Texture2D defalutPic;

	public BattleUserInfo myInfo;
	public BattleUserInfo otherInfo;
}

[System.Serializable]
public class RoundGrp
{
	public GameObject Root;
	
	public UILabel labRoundNum;
}

[System.Serializable]
public class InBattleRoundGrp
{
	public GameObject Root;

	public GameObject RoundInfo;
	public GameObject RoundInfoAlert;

	public UILabel  labRound;
	public UILabel  labTime;

	public UISprite sprFishGrade;
	public UILabel  labFishName;

	public UILabel  labRoundAlert;
	public UILabel  labTimeAlert;

	public GameObject OtherInfo;
	public UITexture other_picture;
	public UILabel labOtherLevel;
	public UILabel labOtherNickName;

	public GameObject otherLog;
	public UILabel  labLogRound;
	public UILabel  labLogTime;

	public GameObject otherBest;
	public UILabel  labBestRound;
	public UILabel  labBestTime;
	
	public GameObject otherBreak;
	/// <summary>
	/// Records which of the three opponent displays InitInBattleOther chose: log, best record or
	/// none.
	/// </summary>
	public LogState logState;


}

[System.Serializable]
public class SuccGrp
{
	public GameObject Root;
	
	public UILabel labRoundNum;
	
	public GameObject[] goOnlyRivalBattle;
}

[System.Serializable]
public class FishCuontLight
{
	public GameObject go;
	public TweenScale ts;
	public TweenAlpha ta;
}

[System.Serializable]
public class UserInfo
{
	public UILabel labLevel;
	public UILabel labNickName;
	public UITexture picture;
	public UILabel labGetPoint;
	public UILabel labGetGotchaPoint;
}


[System.Serializable]
public class WinGrp
{
	public GameObject Root;
	
	public TweenPosition myBoardTP;
	public GameObject myBoarLight;
	public GameObject myRoundTxtInfo;

	public FishCuontLight[] myFishCount;
	public UserInfo myInfo;


	public TweenPosition otherBoardTP;
	public GameObject otherBoarLight;
	public GameObject otherRoundTxtInfo;

	public FishCuontLight[] otherFishCount;
	public UserInfo otherInfo;

	public GameObject goWinOn;
	public TweenScale leftWingTS;
	public TweenScale rightWingTS;
	
	public UISprite[] sprWingLeft;
	public UISprite[] sprWingRight;

	public GameObject goWinEff;
	public GameObject goLoseOn;
	public GameObject goLoseEff;
	public GameObject goLoseTxt;
	
	public GameObject goDrawEff;
	public GameObject goDrawTxt;

	public UILabel labMyRound;
	public UILabel labMyTime;

	public UILabel labOtherRound;
	public UILabel labOtherTime;

	public UILabel labWinGetPoint;
	public UILabel labLoseGetPoint;

	public UILabel labWinGetGotchaPoint;
	public UILabel labLoseGetGotchaPoint;

	public GameObject goGotchPointWin;
	public GameObject goGotchPointLose;

	/// <summary>
	/// Targets reset by initObject: each initScale object returns to scale one, each 2D sprite to
	/// alpha 0, and each listed sprite and label to alpha 1.
	/// </summary>
	public GameObject[] initScale;
	public UI2DSprite[] spr2d_ininAlpah_0;
	
	public UISprite[] spr_initAlpha_1;
	public UILabel[] lab_initAlpha_1;
}


[System.Serializable]
public class ResultGrp
{
	public GameObject Root;
	public UILabel labResultTxt;
	public UILabel labRoundTxt;
	public UILabel labTimeTxt;
	public UILabel labFishCount;
	public UILabel labFishTotalCount;
	public UILabel labTimeValue;
	public GameObject goSendButton;
	public UILabel labSendTxt;
	public UISprite goReTryButton;
	public UILabel labReTryTxt;
	public UILabel labReTryPrice;
	public GameObject goRetryTimer;
	public UILabel labRetryTimeCount;
	/// <summary>
	/// Retry countdown state shared by ShowResult, RetryTimer and the send and retry handlers; the
	/// retry button opens its confirm popup only while m_bIsRetryOn is true.
	/// </summary>
	public bool m_bIsRetryOn;
	public int m_iRetryTimeCount;
	
	public TweenScale tweenTimer;
}
public class RivalBattlFinalResult : MonoBehaviour
{
	public WinGrp win_grp;
	public Texture2D defalutPic;
	public AudioClip audioClip_LightOn;

	/// <summary>
	/// Result numbers copied by ShowWin from RivalManager.rBattleWinLoseData; the later stages read
	/// only these copies.
	/// </summary>
	private int m_iMyRound;
	private int m_iMyTime;
	private int m_iOtherRound;
	private int m_iOtherTime;
	private int m_iMyGetPoint;
	private int m_iOtherGetPoint;
	private int m_iMyGetGotchaPoint;
	private int m_iOtherGetGotchaPoint;

	/// <summary>
	/// Progress counters for the staged sequence; ShowWin zeroes them and the OnFinish methods
	/// compare them with the round counts or with 2.
	/// </summary>
	private int m_iMyLightOnCount;
	private int m_iOtherLightOnCount;
	private int m_iOpenRoundInfo;

	/// <summary>
	/// 1 shows the goWinOn group, 0 the lose text and 2 the draw text under goLoseOn; the round
	/// reveals also use it to light the other board on 0 and this player's board on 1.
	/// </summary>
	public int m_iResult;
	private RivalBattleResultData battleResult;
	private BattleUserInfo myUserInfoData;
	private BattleUserInfo otherUserInfoData;
	/// <summary>
	/// Set by the caller of ShowWin and acted on in CloseWin: 0 reports the result to the
	/// RivalManager, 1 returns to map selection.
	/// </summary>
	private int m_iAfterClose;
	/// <summary>
	/// m_bBlockBackKey swallows the back key from ShowWin until CloseWin; m_bCanClose becomes true
	/// only once a final win, lose or draw effect starts.
	/// </summary>
	private bool m_bBlockBackKey;
	private bool m_bCanClose;

	public void ShowWin(int afterClose)
	{
		m_bBlockBackKey = true;
		m_bCanClose = false;

		m_iAfterClose = afterClose;

		RivalManager rManager = RF2UI_Control.instance().rival_Manager;
		myUserInfoData    = rManager.battleResultMyInfo;
		otherUserInfoData = rManager.battleResultOtherInfo;

		battleResult = rManager.rBattleWinLoseData;

		m_iResult = battleResult.result;

		m_iMyRound = battleResult.myCount;
		m_iMyTime  = battleResult.myTime;
		m_iOtherRound = battleResult.otherCount;
		m_iOtherTime  = battleResult.otherTime;

		m_iMyGetPoint    = battleResult.getPoint;
		m_iOtherGetPoint = battleResult.otherGetPoint;
		m_iMyGetGotchaPoint = battleResult.myGetToken;
		m_iOtherGetGotchaPoint = battleResult.otherGetToken;
		// The player's token balance is replaced by the total the result reports, not increased by
		// myGetToken.
		Player.Instance().GotchaPoint = battleResult.myToken;

		win_grp.myInfo.labLevel.text = "LV " + myUserInfoData.userLv;
		win_grp.myInfo.labNickName.text = myUserInfoData.nickName;
		
		if( rManager.IsFriendBattle ){
			win_grp.myInfo.labGetPoint.text = string.Empty;
		}else{
			win_grp.myInfo.labGetPoint.text = "+ " + m_iMyGetPoint + "P";
		}
		win_grp.myInfo.labGetGotchaPoint.text = "+ " + m_iMyGetGotchaPoint;
		win_grp.myInfo.picture.mainTexture = defalutPic;

		win_grp.otherInfo.labLevel.text = "LV " + otherUserInfoData.userLv;
		win_grp.otherInfo.labNickName.text = otherUserInfoData.nickName;
		if( rManager.IsFriendBattle ){
			win_grp.otherInfo.labGetPoint.text = string.Empty;
		}else{
			win_grp.otherInfo.labGetPoint.text = "+ " + m_iOtherGetPoint + "P";
		}
		win_grp.otherInfo.labGetGotchaPoint.text = "+ " + m_iOtherGetGotchaPoint;
		win_grp.otherInfo.picture.mainTexture = defalutPic;

		// Both banner labels show this player's gains, in friend battles as well, where the board
		// point labels above are left blank.
		win_grp.labWinGetPoint.text  = "+ " + m_iMyGetPoint + "P";
		win_grp.labLoseGetPoint.text = "+ " + m_iMyGetPoint + "P";

		win_grp.labWinGetGotchaPoint.text  = "+ " + m_iMyGetGotchaPoint;
		win_grp.labLoseGetGotchaPoint.text = "+ " + m_iMyGetGotchaPoint;

		win_grp.labMyRound.text    = "ROUND " + m_iMyRound;
		win_grp.labMyTime.text     = rManager.TimeStr(m_iMyTime);

		win_grp.labOtherRound.text = "ROUND " + m_iOtherRound;
		win_grp.labOtherTime.text  = rManager.TimeStr(m_iOtherTime);

		// The board tweens stay off and the boards sit at fixed start positions until
		// OnFinishOpenRoundInfo has been called twice.
		win_grp.myBoardTP.enabled = false;
		win_grp.otherBoardTP.enabled = false;
		
		win_grp.myBoardTP.transform.localPosition = new Vector3(294f,182f,0);
		win_grp.otherBoardTP.transform.localPosition = new Vector3(-298f,-32f,0f);
		

		// Delays chain so the icons light one after another. With m_iOtherRound 2 and m_iMyRound
		// 4, slots 0 and 1 get 0.2 s tweens at delays 0 and 0.2, and slots 2 and 3 get 0.12 s
		// tweens at 0.4 and 0.52. Both sides share each slot's timing, and slots past both counts
		// keep their previous timing.
		int count = win_grp.myFishCount.Length;
		float pos =  0f;
		for(int i=0 ; i<count ; i++ )
		{
			win_grp.myFishCount[i].go.SetActive(false);
			// otherFishCount is indexed with myFishCount's length, so it needs at least as many
			// entries.
			win_grp.otherFishCount[i].go.SetActive(false);

			// The tween references are fetched again from each icon object, so the durations and
			// delays below are written to the components on those objects.
			win_grp.myFishCount[i].ta = win_grp.myFishCount[i].go.GetComponent<TweenAlpha>();
			win_grp.myFishCount[i].ts = win_grp.myFishCount[i].go.GetComponent<TweenScale>();
			
			win_grp.otherFishCount[i].ta = win_grp.otherFishCount[i].go.GetComponent<TweenAlpha>();
			win_grp.otherFishCount[i].ts = win_grp.otherFishCount[i].go.GetComponent<TweenScale>();

			if( i < m_iOtherRound){
				win_grp.myFishCount[i].ta.duration  = 0.2f;
				win_grp.myFishCount[i].ts.duration  = 0.2f;
				win_grp.myFishCount[i].ta.delay = pos;
				win_grp.myFishCount[i].ts.delay = pos;
				
				win_grp.otherFishCount[i].ta.duration  = 0.2f;
				win_grp.otherFishCount[i].ts.duration  = 0.2f;
				win_grp.otherFishCount[i].ta.delay = pos;
				win_grp.otherFishCount[i].ts.delay = pos;
				pos += 0.2f;
			}else if( i < m_iMyRound){
				win_grp.myFishCount[i].ta.duration  = 0.12f;
				win_grp.myFishCount[i].ts.duration  = 0.12f;
				win_grp.myFishCount[i].ta.delay = pos;
				win_grp.myFishCount[i].ts.delay = pos;
				
				win_grp.otherFishCount[i].ta.duration  = 0.12f;
				win_grp.otherFishCount[i].ts.duration  = 0.12f;
				win_grp.otherFishCount[i].ta.delay = pos;
				win_grp.otherFishCount[i].ts.delay = pos;
				pos += 0.12f;
			}
		}
		
		m_iMyLightOnCount = 0;
		m_iOtherLightOnCount = 0;
		m_iOpenRoundInfo = 0;


		win_grp.myRoundTxtInfo.SetActive(false);
		win_grp.otherRoundTxtInfo.SetActive(false);

		win_grp.myBoarLight.SetActive(false);
		win_grp.otherBoarLight.SetActive(false);
		
		win_grp.goWinEff.SetActive(false);
		win_grp.goWinOn.SetActive(false);
		win_grp.goLoseOn.SetActive(false);
		win_grp.goLoseEff.SetActive(false);
		win_grp.goDrawEff.SetActive(false);

		// initObject and initWinWing put the shared scale, alpha, position and wing state back to
		// their start values, so a repeated ShowWin replays from the same pose.
		initObject();
		initWinWing();

		win_grp.Root.SetActive(true);
		this.gameObject.SetActive(true);
	}

	/// <summary>
	/// Resets scales, alphas and gotcha-point positions. initScale needs at least three entries
	/// because slots 0 and 2 are hidden in friend battles.
	/// </summary>
	void initObject(){
		for( int i=0 ; i<win_grp.initScale.Length ; i++){
			win_grp.initScale[i].transform.localScale = Vector3.one;
		}

		for( int i=0 ; i<win_grp.spr2d_ininAlpah_0.Length ; i++){
			win_grp.spr2d_ininAlpah_0[i].alpha = 0f;
		}

		for( int i=0 ; i<win_grp.spr_initAlpha_1.Length ; i++){
			win_grp.spr_initAlpha_1[i].alpha = 1f;
		}

		for( int i=0 ; i<win_grp.lab_initAlpha_1.Length ; i++){
			win_grp.lab_initAlpha_1[i].alpha = 1f;
		}

		win_grp.goGotchPointWin.transform.localPosition = new Vector3(0f,-170f,0f);
		win_grp.goGotchPointLose.transform.localPosition = new Vector3(0f,-170f,0f);

		bool bFriend = RF2UI_Control.instance().rival_Manager.IsFriendBattle;
		win_grp.initScale[0].SetActive( !bFriend );
		win_grp.initScale[2].SetActive( !bFriend );
	}

	/// <summary>
	/// Restores full alpha on each wing and hides it by deactivating the sprite's parent;
	/// PlayingWingAni turns them back on pair by pair. sprWingRight must be at least as long as
	/// sprWingLeft.
	/// </summary>
	void initWinWing(){
		int count = win_grp.sprWingLeft.Length;
		for( int i=0 ; i<count ; i++){
			win_grp.sprWingLeft[i].alpha = 1f;
			win_grp.sprWingLeft[i].transform.parent.gameObject.SetActive(false);
			win_grp.sprWingRight[i].alpha = 1f;
			win_grp.sprWingRight[i].transform.parent.gameObject.SetActive(false);
		}
		win_grp.leftWingTS.enabled  = false;
		win_grp.rightWingTS.enabled = false;
	}

	public void OnFinishBoardScale()
	{
		int count = win_grp.myFishCount.Length;
		
		for( int i=0 ; i<count ; i++ )
		{
			if( i < m_iMyRound){
				win_grp.myFishCount[i].go.SetActive(true);
				// The light-on sound is delayed by the icon's alpha tween delay, so each sound
				// starts together with its icon.
				RF2UI_Control.instance().rival_Manager.PlaySoundDealy(SoundNum.EFF_LIGHTON, win_grp.myFishCount[i].ta.delay);
			}
			if( i < m_iOtherRound){
				win_grp.otherFishCount[i].go.SetActive(true);
				RF2UI_Control.instance().rival_Manager.PlaySoundDealy(SoundNum.EFF_LIGHTON, win_grp.otherFishCount[i].ta.delay);
			}
		}

		// A side with zero rounds has no icons to light, so its round text and sound appear here
		// instead of waiting for OnFinishMyLightOn or OnFinishOtherLightOn.
		if( m_iMyRound == 0 )
		{
			win_grp.myRoundTxtInfo.SetActive(true);
			RF2UI_Control.instance().rival_Manager.PlaySound(SoundNum.EFF_ROUNDON);
			
			if( m_iResult == 0 ){
				win_grp.otherBoarLight.SetActive(true);
			}
		}
		
		if( m_iOtherRound == 0 )
		{
			win_grp.otherRoundTxtInfo.SetActive(true);
			RF2UI_Control.instance().rival_Manager.PlaySound(SoundNum.EFF_ROUNDON);
			
			if( m_iResult == 1 ){
				win_grp.myBoarLight.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Counts calls; once the count reaches m_iMyRound the round text and sound appear and, on
	/// result 0, the other board's light. Because the check is &gt;=, any later call repeats the
	/// reveal and the sound.
	/// </summary>
	public void OnFinishMyLightOn(){
		m_iMyLightOnCount++;

		if( m_iMyLightOnCount >= m_iMyRound ){
			win_grp.myRoundTxtInfo.SetActive(true);
			RF2UI_Control.instance().rival_Manager.PlaySound(SoundNum.EFF_ROUNDON);

			if( m_iResult == 0 ){
				win_grp.otherBoarLight.SetActive(true);
			}
		}
	}

	public void OnFinishOtherLightOn(){
		m_iOtherLightOnCount++;
		
		if( m_iOtherLightOnCount >= m_iOtherRound ){
			win_grp.otherRoundTxtInfo.SetActive(true);
			RF2UI_Control.instance().rival_Manager.PlaySound(SoundNum.EFF_ROUNDON);
			
			if( m_iResult == 1 ){
				win_grp.myBoarLight.SetActive(true);
			}
		}
	}
	
	/// <summary>
	/// Waits for a second call before enabling both board position tweens.
	/// </summary>
	public void OnFinishOpenRoundInfo(){
		m_iOpenRoundInfo++;
		if( m_iOpenRoundInfo >= 2 ){
			win_grp.myBoardTP.enabled = true;
			win_grp.otherBoardTP.enabled = true;
		}
	}

	/// <summary>
	/// Result 1 shows the win group; 0 and 2 show the lose group with the lose or draw text. Each
	/// effect stays off here and is turned on by StartWingAni, StartLoseEff or StartDrawEff.
	/// </summary>
	public void OnFinishMoveBoard()
	{
		if( m_iResult == 1 ){
			win_grp.goLoseOn.SetActive(false);
			win_grp.goWinEff.SetActive(false);
			win_grp.goWinOn.SetActive(true);
		}else{
			win_grp.goWinOn.SetActive(false);
			
			if( m_iResult == 0 ){
				win_grp.goLoseTxt.SetActive(true);
				win_grp.goDrawTxt.SetActive(false);
			}else if( m_iResult == 2 ){
				win_grp.goLoseTxt.SetActive(false);
				win_grp.goDrawTxt.SetActive(true);
			}

			win_grp.goLoseEff.SetActive(false);
			win_grp.goDrawEff.SetActive(false);
			win_grp.goLoseOn.SetActive(true);
		}
	}

	public void StartWingAni(){
		StartCoroutine(PlayingWingAni());
	}

	/// <summary>
	/// Turns on one left and right wing pair every 0.06 s. The first pair plays the win sound, and
	/// the seventh (index 6, about 0.36 s in) starts the win effect and wing tweens and allows
	/// closing. With fewer than seven wings this coroutine never sets m_bCanClose.
	/// </summary>
	IEnumerator PlayingWingAni()
	{
		int count = 0;
		int TotalCount = win_grp.sprWingLeft.Length;
		while( count < TotalCount )
		{
			win_grp.sprWingLeft[count].transform.parent.gameObject.SetActive(true);
			win_grp.sprWingRight[count].transform.parent.gameObject.SetActive(true);

			if( count == 0 ){
				RF2UI_Control.instance().rival_Manager.PlaySound(SoundNum.EFF_WIN);
			}else if( count == 6){
				win_grp.goWinEff.SetActive(true);
				win_grp.leftWingTS.enabled  = true;
				win_grp.rightWingTS.enabled = true;
				m_bCanClose = true;
			}
			count ++;
			yield return new WaitForSeconds(0.06f);
		}
	}

	public void StartLoseEff(){
		win_grp.goLoseEff.SetActive(true);
		RF2UI_Control.instance().rival_Manager.PlaySound(SoundNum.EFF_LOSE);
		m_bCanClose = true;
	}

	public void StartDrawEff(){
		win_grp.goDrawEff.SetActive(true);
		RF2UI_Control.instance().rival_Manager.PlaySound(SoundNum.EFF_LOSE);
		m_bCanClose = true;
	}

	/// <summary>
	/// Does nothing until m_bCanClose is set; StopAllCoroutines halts the wing coroutine if it is
	/// still running. An m_iAfterClose other than 0 or 1 only hides the window.
	/// </summary>
	public void CloseWin()
	{
		if( m_bCanClose)
		{
			m_bBlockBackKey = false;
			m_bCanClose = false;
			StopAllCoroutines();
			
			win_grp.Root.SetActive(false);
			this.gameObject.SetActive(false);

			if( m_iAfterClose == 0){
				RF2UI_Control.instance().rival_Manager.EndViewFinalResult(m_iResult);
			}else if( m_iAfterClose == 1){

				
				RF2UI_Control.instance().rival_Manager.OpenAfterLoading = true;
				GameMain.Instance().ChangeScene(GameMain.SceneNum.MapSelect);
				RF2UI_Control.instance().rival_Manager.IsRivalBattle = false;
			}
		}
	}

	/// <summary>
	/// Returns true when the back key is used here. The window closes when that is allowed;
	/// otherwise the method returns m_bBlockBackKey, so the key is swallowed while the animation
	/// runs.
	/// </summary>
	public bool CheckBackKey()
	{
		if(m_bCanClose){
			CloseWin();
			return true;
		}
		return m_bBlockBackKey;
	}
}
