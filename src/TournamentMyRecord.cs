using UnityEngine;
using JsonFx.Json;

/// <summary>
/// The player's rank and best record in the running contest, on the battle result screen; they are
/// asked from the server (7105) each time the result shows.
/// </summary>
public class TournamentMyRecord : MonoBehaviour
{
	public UILabel labMyRankTxt;
	public UILabel labRanking;
	public UILabel labRecord;
	public UILabel labNoRanking;

	public void showInfo()
	{
		labMyRankTxt.text = RF2UI_Control.instance().m_UI_SystemFont.GetLang_Tournament(7);
		labNoRanking.text = RF2UI_Control.instance().m_UI_SystemFont.GetLang_Tournament(14);
		SetRecord(RF2UI_Control.instance().mTournamentDataMgr.CurrentTournament);
		gameObject.SetActive(true);

		RF2UI_Control.instance().facebook_json.SetJsonData(7105, false, OnMyRecord);
	}

	void OnMyRecord(string wwwdata)
	{
		Result_7105 re = JsonReader.Deserialize<Result_7105>(wwwdata);
		if (re.ret != 1)
			return;

		TournamentData tData = RF2UI_Control.instance().mTournamentDataMgr.CurrentTournament;
		tData.myRanking = re.data.myRank;
		tData.myScore = re.data.myScore;
		SetRecord(tData);
	}

	// Types 1 and 2 count fish; 3 and 4 weigh the biggest one.
	void SetRecord(TournamentData tData)
	{
		bool isRanked = tData.myRanking > 0;
		labRanking.gameObject.SetActive(isRanked);
		labRecord.gameObject.SetActive(isRanked);
		labNoRanking.gameObject.SetActive(!isRanked);
		if (!isRanked)
			return;

		labRanking.text = RF2UI_Control.instance().m_UI_SystemFont.GetRival(2).Replace("@", tData.myRanking.ToString());
		if (tData.tType == 1 || tData.tType == 2)
			labRecord.text = string.Empty + (int)tData.myScore;
		else
			labRecord.text = string.Format("{0:f2} " + RF2UI_Control.instance().m_SourceTextData.GetLbs(), RF2UI_Control.instance().GetWeightValue(tData.myScore));
	}
}
