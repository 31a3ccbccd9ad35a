/*
 * Fills one tournament ranking row with rank, name and score, colored by position, with a crown
 * for first place.
 */
using UnityEngine;

public class TournamentRakingItem : MonoBehaviour
{
	public UILabel labRank;
	public UILabel labName;
	public UILabel labScore;
	public GameObject goCrown;

	public void SetInfo(int ranking, RankData rData, bool isBigFish)
	{
		Color color;
        // ranking is zero-based: 0 gets gold and the crown, 1 and 2 get white, and 3 and higher
        // get light blue.
        if (ranking == 0)
        {
			goCrown.SetActive(true);
			color = new Color(0.99215686f, 0.90980392f, 0.27843138f);
        }
		else if(ranking < 3)
		{
			goCrown.SetActive(false);
            color = Color.white;
		}
		else
		{
			goCrown.SetActive(false);
			color = new Color(0.5411765f, 0.90980392f, 1.0f);
		}

		labRank.color = color;
		labName.color = color;
		labScore.color = color;

		// Shown one-based, so index 0 reads 1.
		labRank.text = (ranking + 1).ToString();
		labName.text = rData.userName;

		// Big-fish scores show two decimals plus the weight unit. Other scores are truncated, so
		// 12.7 becomes 12.
		if(isBigFish)
		{
			labScore.text = string.Format("{0:f2} " + RF2UI_Control.instance().m_SourceTextData.GetLbs(), RF2UI_Control.instance().GetWeightValue(rData.score));
		}
		else
		{
			labScore.text = string.Empty + (int)rData.score;
		}
	}


}
