/*
 * Fills one row of the ranking list from a ChampsRankData entry: rank, level, name, score, a
 * trophy for ranks 1 to 20, a highlight colour and the profile picture. It also keeps the name and
 * user index for the equipment popup.
 */
using UnityEngine;
using Belsatix.Facebook_V4;

public class ChanpionRankItem : MonoBehaviour
{
	public UISprite sprTrophy;
	public UILabel labRanking;
	public UILabel labLevel;
	public UILabel labNickName;
	public UILabel labScore;
	public ProfileImageLoader myProfile;

	string mStrUserNickName;
	int m_iUserIndex;
	long facebookID;

	Color top3Color = new Color(1 , 0.894117653f , 0.454901963f , 1); // #FFE474FF //gold
	Color myColor = new Color(0.486274511f , 0.850980401f , 1 , 1); // #7CD9FFFF

	public void SetInfo(ChampsRankData rData, int myRanking)
	{
		int iRank = rData.ranking;

		labRanking.text = iRank.ToString();
		labLevel.text = "LV " + rData.userLv.ToString();
		mStrUserNickName = rData.nickName;
		m_iUserIndex  = rData.uIndex;
		labNickName.text = mStrUserNickName;
		labScore.text = rData.score.ToString();

		string tName = string.Empty;
		Color tColor = Color.white;

		// Ranks 1 to 3 use champs_tro0 to champs_tro2 with gold text, ranks 4 to 10 share
		// champs_tro3, and ranks 11 to 20 use champs_tro4; rank 2, for example, gives champs_tro1.
		if(iRank < 21)
		{
			if(iRank < 4)
			{
				tName = "champs_tro" + (iRank-1).ToString();
				tColor = top3Color;
			}
			else if(iRank < 11)
				tName = "champs_tro3";
			else if(iRank < 21)
				tName = "champs_tro4";

			if(sprTrophy.spriteName != tName)
				sprTrophy.spriteName = tName;

			sprTrophy.gameObject.SetActive(true);
		}
		else
		{
			sprTrophy.gameObject.SetActive(false);
		}
		
		// The own-row colour needs both the rank and the user index to match, because tied players
		// share a rank; this colour replaces gold.
		if(iRank == myRanking && rData.uIndex == GlobalData.Instance().UserIndexID)
			tColor = myColor;

		labRanking.color = tColor;
		labLevel.color = tColor;
		labNickName.color = tColor;
		
		facebookID = rData.userid;
		myProfile.SetProfileWithUrl(rData.so_userid, rData.profileURL);
	}

	public void OnClickEquipInfo()
	{
		RF2UI_Control.instance().popup_control.ShowFriendEquip(mStrUserNickName, m_iUserIndex);
	}
}//end of class
