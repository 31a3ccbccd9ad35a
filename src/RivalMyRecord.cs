/*
 * Fills in the player's rival-rank summary from RF2UI_Control's rival manager and makes it
 * visible. The league icon name is built from the league grade. A positive rank shows rank and
 * score and picks an arrow by comparing with the previous rank. Zero or negative ranks, such as -1
 * while awaiting a result, show placeholders and no arrow.
 */
using UnityEngine;

public class RivalMyRecord : MonoBehaviour {

	public UILabel labRivalText;
	public UILabel labRanking;
	public UILabel labRecord;
	public UISprite sprLeagueIcon;

	public GameObject rank_up_arrow;
	public GameObject rank_down_arrow;

	public void showInfo()
	{
		// 리그 이미지
		sprLeagueIcon.spriteName = "ico_rival_g" + RF2UI_Control.instance().rival_Manager.getMyLeagueGrade();
		sprLeagueIcon.MakePixelPerfect();

		//순위
		string strRanking = RF2UI_Control.instance().m_UI_SystemFont.GetRival(2);

		int myRanking = RF2UI_Control.instance().rival_Manager.getMyRanking();
		int myRaningBefore = RF2UI_Control.instance().rival_Manager.getMyRankingBefore();
		if(myRanking > 0)
		{
			strRanking = strRanking.Replace("@", "" + myRanking);
			labRanking.text = strRanking;
			
			float score = (float)RF2UI_Control.instance().rival_Manager.getMyScroe();
			labRecord.text = "" + (int)score;
			
			if(myRaningBefore == myRanking)
			{
				rank_up_arrow.SetActive(false);
				rank_down_arrow.SetActive(false);
			}
			else if(myRanking > myRaningBefore)
			{
				rank_up_arrow.SetActive(false);
				rank_down_arrow.SetActive(true);
			}
			else
			{
				rank_up_arrow.SetActive(true);
				rank_down_arrow.SetActive(false);
			}
		}
		else
		{
			labRanking.text = " - ";//"Ranking";
			labRecord.text = " ---";

			rank_up_arrow.SetActive(false);
			rank_down_arrow.SetActive(false);
		}
		
		gameObject.SetActive(true);
	}
}
