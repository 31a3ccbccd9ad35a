/*
 * Fills one past-tournament result card and sends a ranking or prize request when one of its
 * buttons is clicked. SetInfo looks up the stored result by index and shows the player's rank and
 * score, or a no-ranking label. It builds the entry-condition text from per-kind start and end
 * values and picks the icon, title and target text from the tournament type. The stored index
 * selects the current tournament before any request, so SetInfo must run before a click.
 */
using UnityEngine;



public class TournamentResultItem : MonoBehaviour {

	public UILabel labContestKind;
	public UILabel labContestCondition;
	public UILabel labLocalizeResult;
	public UILabel labLocalizePrizeInfo;
	public UILabel labLocalizeMyRank;
	public UISprite sprIcon;
	public UILabel labTournamentTitle;
	public UILabel labTargetFishName;
	public UILabel labTimeValue;
	public UILabel labPlaceValue;
	public UILabel labMyRankingValue;
	public UILabel labMyRecordValue;
	public UILabel labNoRanking;
	public GameObject goDot;

	int m_iTournamentIndex;
	TournamentData mTournamentData;

	/// <summary>
	/// Static captions are localized once on wake, not on every SetInfo call.
	/// </summary>
	void Awake()
	{
		labLocalizeResult.text = RF2UI_Control.instance().m_UI_SystemFont.GetLang_Tournament(1);
		labLocalizePrizeInfo.text = RF2UI_Control.instance().m_UI_SystemFont.GetLang_Tournament(9);
		labLocalizeMyRank.text = RF2UI_Control.instance().m_UI_SystemFont.GetLang_Tournament(7);
		labNoRanking.text = RF2UI_Control.instance().m_UI_SystemFont.GetLang_Tournament(14);

	}


	public void SetInfo(int tIndex, int tType, int fishID, int mapID, string sTime, string eTime)
    {

		m_iTournamentIndex = tIndex;
		// tIndex must be a valid position in the stored result list, and it is kept for the button
		// handler.
		mTournamentData = RF2UI_Control.instance().mTournamentDataMgr.mTournamentResultData.data.list[m_iTournamentIndex];
		int tKind = mTournamentData.tKind;

		int iMyRanking = mTournamentData.myRanking;
		string Rankingstr = RF2UI_Control.instance().m_UI_SystemFont.GetRival(2);
		// A rank above 0 shows the rank, record and dot; otherwise all three hide and the
		// no-ranking label shows.
		if(iMyRanking > 0)
		{
			Rankingstr = Rankingstr.Replace("@", iMyRanking.ToString());
			labMyRankingValue.text = Rankingstr;

			float Recordf = mTournamentData.myScore;
			// Types 1 and 2 truncate the score to an integer; any other type shows a weight with
			// two decimals.
			if(tType == 1 || tType == 2)
			{
				labMyRecordValue.text = string.Empty + (int)Recordf;
			}
			else
			{
				labMyRecordValue.text = string.Format("{0:f2} " + RF2UI_Control.instance().m_SourceTextData.GetLbs(), RF2UI_Control.instance().GetWeightValue(Recordf));
			}
			labNoRanking.gameObject.SetActive(false);

			labMyRankingValue.gameObject.SetActive(true);
			labMyRecordValue.gameObject.SetActive(true);
			goDot.SetActive(true);
        }
		else
		{
			labMyRankingValue.gameObject.SetActive(false);
			labMyRecordValue.gameObject.SetActive(false);
			goDot.SetActive(false);

			labNoRanking.gameObject.SetActive(true);
		}
		// Condition values carry a 1000 offset and are indexed by tKind, which also picks the kind
		// label at local string 2 + tKind.
		int cStart = RF2UI_Control.instance().mTournamentDataMgr.ContestCondition_start[tKind];
		int cEnd = RF2UI_Control.instance().mTournamentDataMgr.ContestCondition_end[tKind];

		labContestKind.text = RF2UI_Control.instance().m_UI_SystemFont.GetLocalString(2+tKind);

		string labC = string.Empty;

		// A start of exactly 1000 means there is no lower bound, so an end of 1050 fills '#' with
		// 50.
		if(cStart == 1000)
		{
			labC = RF2UI_Control.instance().m_UI_SystemFont.GetLocalString(6);
			labC = labC.Replace("#", (cEnd-1000).ToString());
		}
		else if(cEnd == 9999)
		{
			labC = RF2UI_Control.instance().m_UI_SystemFont.GetLocalString(8);
			labC = labC.Replace("#", (cStart-1000).ToString());
		}
		else
		{
			labC = RF2UI_Control.instance().m_UI_SystemFont.GetLocalString(7);
			labC = labC.Replace("#1", (cStart-1000).ToString());
			labC = labC.Replace("#2", (cEnd-1000).ToString());
		}

		labContestCondition.text = labC;

		// Types 1 and 3 name a target fish looked up by fishID, while types 2 and 4 use a fixed
		// local string. Types 1 and 2 share one icon, and types 3 and 4 share the other. Any other
		// type leaves the icon, title and fish text unchanged.
		if(tType == 1)
		{
			sprIcon.spriteName = "contest_ico_contm";

			labTournamentTitle.text = RF2UI_Control.instance().m_UI_SystemFont.GetLang_Tournament(5);

			RawFishData mData = GlobalData.Instance().GetFishLoadPathFromID(fishID);

			labTargetFishName.text = mData.Fishname;
		}
		else if(tType == 2)
		{
			sprIcon.spriteName = "contest_ico_contm";

			labTournamentTitle.text = RF2UI_Control.instance().m_UI_SystemFont.GetLocalString(15);

			labTargetFishName.text = RF2UI_Control.instance().m_UI_SystemFont.GetLocalString(17);

		}
		else if(tType == 3)
		{
			sprIcon.spriteName = "contest_ico_contb";

			labTournamentTitle.text = RF2UI_Control.instance().m_UI_SystemFont.GetLang_Tournament(6);

			RawFishData mData = GlobalData.Instance().GetFishLoadPathFromID(fishID);

			labTargetFishName.text = mData.Fishname;
		}
		else if(tType == 4)
		{
			sprIcon.spriteName = "contest_ico_contb";

			labTournamentTitle.text = RF2UI_Control.instance().m_UI_SystemFont.GetLocalString(16);

			labTargetFishName.text = RF2UI_Control.instance().m_UI_SystemFont.GetLocalString(17);


		}


		labPlaceValue.text = RF2UI_Control.instance().m_SourceTextData.Get_MapNameOrg(mapID);
		// sTime and eTime are shown as given, joined by '~'.
		labTimeValue.text = sTime + "~" + eTime;

	}

	public void OnclickButton(GameObject go)
    {
		// Makes this card's result the current tournament first, so the map read from
		// CurrentTournament belongs to this card.
		RF2UI_Control.instance().mTournamentDataMgr.SetCurrentTournamentResult(m_iTournamentIndex);

		int mapIDX = 0;
		switch(go.name)
		{
			case "10_BTN_ranking":
				mapIDX = RF2UI_Control.instance().mTournamentDataMgr.CurrentTournament.tMap;
				RF2UI_Control.instance().facebook_json.ReqTournamentRaking(mapIDX, 1);
				break;
			case "10_BTN_reward":
				mapIDX = RF2UI_Control.instance().mTournamentDataMgr.CurrentTournament.tMap;
				RF2UI_Control.instance().facebook_json.ReqTournamentPrize(mapIDX);
				break;
		};
    }
}
