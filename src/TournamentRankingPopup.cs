/*
 * Builds the tournament ranking popup from the shared ranking data. It localizes its labels and
 * shows the player's own rank and score if they have one. It then fills a virtual scroll list with
 * one row per entry, or shows an empty message when there are none.
 */
using UnityEngine;


public class TournamentRankingPopup : MonoBehaviour
{
	public UILabel labResultTxt;
	public UILabel labEmptyRanking;
	public UILabel labNoMyRank;
	public UILabel labMyRank;
	public UILabel labRanking;
	public UILabel labRecord;
	public GameObject goMyRankGrp;
	public UIDraggablePanel2 mScrollView;
	bool m_bIsBigFish;
	int m_iTotalCount;
	int m_iMyRanking;

	void Awake()
	{

	}

    public void ShowPopup()
    {
		labResultTxt.text = RF2UI_Control.instance().m_UI_SystemFont.GetLang_Tournament(1);
		labEmptyRanking.text = RF2UI_Control.instance().m_UI_SystemFont.GetLang_Tournament(11);
		labNoMyRank.text = RF2UI_Control.instance().m_UI_SystemFont.GetLang_Tournament(14);
		labMyRank.text = RF2UI_Control.instance().m_UI_SystemFont.GetLang_Tournament(7);

		m_iTotalCount = RF2UI_Control.instance().TournamentRanking.rankList.Count;

		m_bIsBigFish = false;

		int tType = RF2UI_Control.instance().mTournamentDataMgr.CurrentTournament.tType;

		// Types 3 and 4 make each row show a weight.
		if (tType == 3 || tType == 4)
		{
			m_bIsBigFish = true;
		}

		string Rankingstr = RF2UI_Control.instance().m_UI_SystemFont.GetRival(2);
		m_iMyRanking = RF2UI_Control.instance().TournamentRanking.myRanking;

		// A rank of 0 or less means the player is unranked, so only the no-rank label shows.
		if(m_iMyRanking > 0)
		{
			// Rank 5 turns every '@' in the template into 5.
			Rankingstr = Rankingstr.Replace("@", string.Empty + m_iMyRanking);
			labRanking.text = Rankingstr;

			float Recordf = RF2UI_Control.instance().TournamentRanking.myScore;
			// Only types 1 and 2 show an integer record; any other type shows a weight with two
			// decimals.
			if (tType == 1 || tType == 2)
			{
				labRecord.text = string.Empty + (int)Recordf;
			}
			else
			{
				labRecord.text = string.Format("{0:f2} " + RF2UI_Control.instance().m_SourceTextData.GetLbs(), RF2UI_Control.instance().GetWeightValue(Recordf));
			}

			goMyRankGrp.SetActive(true);
			labNoMyRank.gameObject.SetActive(false);
		}
		else
		{
			goMyRankGrp.SetActive(false);
			labNoMyRank.gameObject.SetActive(true);
		}
		gameObject.SetActive(true);
		if (m_iTotalCount > 0)
		{
			labEmptyRanking.gameObject.SetActive(false);

            mScrollView.gameObject.SetActive(true);


			// Init takes the row count and a callback that binds each visible row by index. The
			// callback reads rankList whenever it runs, so the list must keep at least
			// m_iTotalCount entries while the popup is shown.
			mScrollView.Init(m_iTotalCount,
				(UIListItem item, int index) =>
				{
					var itemView = item.Target.GetComponent<TournamentRakingItem>();

					itemView.SetInfo(index, RF2UI_Control.instance().TournamentRanking.rankList[index], m_bIsBigFish);

				});

			mScrollView.ResetPosition();
		}
		else
		{
			labEmptyRanking.gameObject.SetActive(true);
			mScrollView.gameObject.SetActive(false);
		}
    }
}
