/*
 * One row of a rival or time-attack ranking list. SetInfo or SetTimeAttackRankInfo fills rank,
 * level, name, trophy, reward and profile picture, and keeps the row's data for later button
 * clicks. Battle buttons reflect the row's battle state through SetButtonView, which
 * ChangeBattleKind and EndViewResult re-run after they change that state. OnClickBattle hands this
 * row's data to the rival manager, so a row must be filled before its buttons are used.
 */
using UnityEngine;

public class RivalRankItem : MonoBehaviour
{
    public ProfileImageLoader myProfile;

    public UISprite sprTrophy;

    public UILabel labRanking;
    public UILabel labLevel;
    public UILabel labNickName;
    public UILabel labScore;
    public UILabel labRewardCount;

    public GameObject rewardIconBucks;
    public GameObject rewardIconCoins;

    public GameObject goEndBattleWin;
    public GameObject goEndBattleLose;
    public GameObject gpEndBattleDraw;

    /// <summary>
    /// Indexed by SetButtonView: 0 no battle, 1 received, 2 requested, 3 view result, 4 finished
    /// battle.
    /// </summary>
    public GameObject[] BattleBtn;
    /// <summary>
    /// The first four entries get localized captions every time a row is filled.
    /// </summary>
    public UILabel[]   labBattle;

    public UITexture picture;

    string mStrUserNickName;
    int m_iUserIndex;

    long facebookID;
    
    RivalRankData rData;
    int m_iMyRanking;

    /// <summary>
    /// Text color for the top three ranks; the local player's own row uses myColor, which overrides
    /// it.
    /// </summary>
    Color top3Color = new Color(255 / 255f, 228 / 255f, 116 / 255f);
    Color myColor = new Color(124 / 255f, 217 / 255f, 255 / 255f);

    public void SetInfo(RivalRankData rankData, int myRanking, RivalViewKind viewKind)
    {
        // Undoes the time-attack layout, since the same row may have been filled by
        // SetTimeAttackRankInfo before.
        timeAttackRecordBoard.SetActive(false);
        labScore.gameObject.SetActive(true);
        labRewardCount.transform.localPosition = new Vector3(162, -22, 0);

        rData = rankData;
        m_iMyRanking = myRanking;

        int rank = rData.ranking;

        labRanking.text = rank.ToString();
        labLevel.text = "LV " + rData.userLv.ToString();

        mStrUserNickName = rData.nickName;
        m_iUserIndex = rData.uIndex;

        labNickName.text = mStrUserNickName;
        labScore.text = rData.score.ToString() + " P";

		for(int i=0 ; i<BattleBtn.Length ; i++)
			BattleBtn[i].SetActive(false);

		labBattle[0].text = RF2UI_Control.instance().m_UI_SystemFont.GetRival(28);
		labBattle[1].text = RF2UI_Control.instance().m_UI_SystemFont.GetRival(29);
		labBattle[2].text = RF2UI_Control.instance().m_UI_SystemFont.GetRival(30);
		labBattle[3].text = RF2UI_Control.instance().m_UI_SystemFont.GetLang_Tournament(1);

		string strSprTrophy = string.Empty;
        Color col = Color.white;

        // Trophy sprite by rank: ranks 1 to 3 use champs_tro0 to champs_tro2, ranks 4 to 10 use
        // champs_tro3, ranks 11 to 20 use champs_tro4, and rank 21 or higher hides the trophy. For
        // example, rank 2 gives champs_tro1.
        if (rank < 21)
        {
			if (rank < 4)
			{
				strSprTrophy = "champs_tro" + (rank - 1).ToString();
				col = top3Color;
			}
			else if (rank < 11)
				strSprTrophy = "champs_tro3";
			else if (rank < 21)
				strSprTrophy = "champs_tro4";

            // The sprite name is assigned only when it differs, which skips reassigning the same
            // sprite.
            if (sprTrophy.spriteName != strSprTrophy)
                sprTrophy.spriteName = strSprTrophy;

            sprTrophy.gameObject.SetActive(true);
        }
        else
            sprTrophy.gameObject.SetActive(false);

        // The player's own row reports itself to the rival manager and gets no battle buttons;
        // other rows get them only in the RivalRank view.
        if (rData.uIndex == GlobalData.Instance().UserIndexID)
        {
            col = myColor;
            RF2UI_Control.instance().rival_Manager.SetBattleResultUserInfo(true, rData);            
        }
        else if (viewKind == RivalViewKind.RivalRank)
        {
            SetButtonView();
        }

		labRanking.color = col;
		labLevel.color = col;
		labNickName.color = col;

        // No reward is shown when either the count or the score is zero; ID 901 picks the bucks
        // icon and any other ID picks the coins icon.
        if (rData.rewardCount == 0 || rData.score == 0)
            labRewardCount.gameObject.SetActive(false);
        else
        {
            if (rData.rewardID == 901)
            {
                rewardIconBucks.SetActive(true);
                rewardIconCoins.SetActive(false);
            }
            else
            {
                rewardIconBucks.SetActive(false);
                rewardIconCoins.SetActive(true);
            }
            labRewardCount.text = "X " + rData.rewardCount;
            labRewardCount.gameObject.SetActive(true);
        }

        facebookID = rData.userid;
        myProfile.SetProfileWithUrl(rData.so_userid,rData.profileURL);
    }

    void SetButtonView()
    {
        for (int i = 0; i < BattleBtn.Length; i++)
            BattleBtn[i].SetActive(false);

        // Buttons stay hidden for the player's own row and while the current scene is Battle;
        // otherwise at most one button is turned on for the battle kind.
        if (rData.uIndex != GlobalData.Instance().UserIndexID && GameMain.Instance().CurrentScene != GameMain.SceneNum.Battle)
        {
            if (rData.battleKind == RivalBattleKind.NoBattle)
                BattleBtn[0].SetActive(true);
            else if (rData.battleKind == RivalBattleKind.RequestBattle)
                BattleBtn[2].SetActive(true);
            else if (rData.battleKind == RivalBattleKind.ReceiveBattle)
                BattleBtn[1].SetActive(true);
            else if (rData.battleKind == RivalBattleKind.ViewResult)
                BattleBtn[3].SetActive(true);
            else if (rData.battleKind == RivalBattleKind.EndBattle_WIN)
            {
                // Finished battles share button 4 and show exactly one of the win, lose or draw
                // markers.
                goEndBattleWin.SetActive(true);
                goEndBattleLose.SetActive(false);
                gpEndBattleDraw.SetActive(false);
                BattleBtn[4].SetActive(true);
            }
            else if (rData.battleKind == RivalBattleKind.EndBattle_Lose)
            {
                goEndBattleWin.SetActive(false);
                goEndBattleLose.SetActive(true);
                gpEndBattleDraw.SetActive(false);
                BattleBtn[4].SetActive(true);
            }
            else if (rData.battleKind == RivalBattleKind.EndBattle_Draw)
            {
                goEndBattleWin.SetActive(false);
                goEndBattleLose.SetActive(false);
                gpEndBattleDraw.SetActive(true);
                BattleBtn[4].SetActive(true);
            }            
        }
    }

    public void OnClickEquipInfo()
    {
        RF2UI_Control.instance().popup_control.ShowFriendEquip(mStrUserNickName, m_iUserIndex);
    }

    public void EndViewResult(int winFlag)
    {
        // winFlag 0 is a loss, 1 a win and 2 a draw; other values keep the current kind but still
        // refresh the buttons and notify RivalPopup.
        if (winFlag == 0)
            rData.battleKind = RivalBattleKind.EndBattle_Lose;
        else if (winFlag == 1)
            rData.battleKind = RivalBattleKind.EndBattle_WIN;
        else if (winFlag == 2)
            rData.battleKind = RivalBattleKind.EndBattle_Draw;

        SetButtonView();

        RivalPopup.Instance.ChangeViewResult(rData.uIndex, winFlag);
    }

    public void ChangeBattleKind(RivalBattleKind beforeKind, RivalBattleKind nextKind)
    {
        if (rData != null)
        {
            // The change applies only when the row is in the expected state, so a request for a
            // row that has already moved on is ignored; rows never filled are skipped.
            if (rData.battleKind == beforeKind)
            {
                rData.battleKind = nextKind;
                SetButtonView();
            }
        }
    }

    public void OnClickBattle(GameObject go)
    {
        RivalManager rival_Manager = RF2UI_Control.instance().rival_Manager;

        // Dispatches on the clicked button's GameObject name, and each path first stores this row
        // as the opponent info. Both the send and the receive buttons start the battle with this
        // row's user index and both ranks, and the result button requests the final result with
        // this row's GameObject.
        switch (go.name)
        {
            case "227_Battle_btn":
                rival_Manager.SetBattleResultUserInfo(false, rData);
                rival_Manager.GoRivalBattle(m_iUserIndex, m_iMyRanking, rData.ranking);
                break;
            case "227_Battle_Receive_btn":
                rival_Manager.SetBattleResultUserInfo(false, rData);
                rival_Manager.GoRivalBattle(m_iUserIndex, m_iMyRanking, rData.ranking);
                break;
            case "227_BattleResult_btn":
                rival_Manager.SetBattleResultUserInfo(false, rData);
                rival_Manager.SendRequestFinalResult(this.gameObject);
                break;
        }
    }

	#region ======== Time Attack ======== 

	/// <summary>
	/// The record board with round and time is shown only for time-attack rows, in place of the
	/// score label.
	/// </summary>
	public GameObject timeAttackRecordBoard;
	public UILabel labTimeAttackRound;
	public UILabel labTimeAttackTime;

	TimeAttackRankData timeAttackRData;

	/// <summary>
	/// Time-attack counterpart of SetInfo: it keeps the same rank, trophy and color rules but shows
	/// round and time, shows no battle buttons, and takes the reward from TimeAttackPopup by rank
	/// instead of from the row.
	/// </summary>
	public void SetTimeAttackRankInfo(TimeAttackRankData rankData, int myRanking)
	{
		for(int i=0 ; i<BattleBtn.Length ; i++)
		{
			BattleBtn[i].SetActive(false);
		}

		timeAttackRecordBoard.SetActive(true);
		labScore.gameObject.SetActive(false);
		labRewardCount.transform.localPosition = new Vector3(266, -16, 0);

		timeAttackRData = rankData;
		m_iMyRanking = myRanking;
		
		int rank = timeAttackRData.ranking;
		
		labRanking.text = rank.ToString();
		labLevel.text = "LV " + timeAttackRData.userLv.ToString();
		
		mStrUserNickName = timeAttackRData.nickName;
		m_iUserIndex = timeAttackRData.uIndex;
		
		labNickName.text = mStrUserNickName;
		int time = timeAttackRData.time;
		labTimeAttackRound.text = timeAttackRData.round.ToString();
		// Time is stored in milliseconds and shown as seconds with two decimals, e.g. 83456
		// becomes 83.46.
		labTimeAttackTime.text = string.Format("{0:f2}", timeAttackRData.time / 1000f);
		
		for(int i=0 ; i<BattleBtn.Length ; i++)
			BattleBtn[i].SetActive(false);

		labBattle[0].text = RF2UI_Control.instance().m_UI_SystemFont.GetRival(28);
		labBattle[1].text = RF2UI_Control.instance().m_UI_SystemFont.GetRival(29);
		labBattle[2].text = RF2UI_Control.instance().m_UI_SystemFont.GetRival(30);
		labBattle[3].text = RF2UI_Control.instance().m_UI_SystemFont.GetLang_Tournament(1);
		
		string strSprTrophy = string.Empty;
		Color col = Color.white;
		
		if (rank < 21)
		{
			if (rank < 4)
			{
				strSprTrophy = "champs_tro" + (rank - 1).ToString();
				col = top3Color;
			}
			else if (rank < 11)
				strSprTrophy = "champs_tro3";
			else if (rank < 21)
				strSprTrophy = "champs_tro4";
			
			if (sprTrophy.spriteName != strSprTrophy)
				sprTrophy.spriteName = strSprTrophy;
			
			sprTrophy.gameObject.SetActive(true);
		}
		else
			sprTrophy.gameObject.SetActive(false);
		
		if (timeAttackRData.uIndex == GlobalData.Instance().UserIndexID)
		{
			col = myColor;
		}
		
		labRanking.color = col;
		labLevel.color = col;
		labNickName.color = col;

		TimeAttackRewardData rewardData = TimeAttackPopup.Instance.GetRewawrDataFromRanking(rank);

		// A round of -1 hides the reward label; otherwise the reward for this rank is shown with
		// the same 901 bucks rule.
		if (timeAttackRData.round == -1)
			labRewardCount.gameObject.SetActive(false);
		else
		{
			if (rewardData.rewardID == 901)
			{
				rewardIconBucks.SetActive(true);
				rewardIconCoins.SetActive(false);
			}
			else
			{
				rewardIconBucks.SetActive(false);
				rewardIconCoins.SetActive(true);
			}
			labRewardCount.text = "X " + rewardData.rewardCount;
			labRewardCount.gameObject.SetActive(true);
		}
		
		facebookID = timeAttackRData.userid;
        myProfile.SetProfileWithUrl(timeAttackRData.so_userid, timeAttackRData.profileURL);
	}

	#endregion
}
