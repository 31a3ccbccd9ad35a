/*
 * Serializable bundle of widget references for a league-result display, holding the league indices
 * before and after alongside the labels, icons and particles that show them.
 */
using UnityEngine;

[System.Serializable]
public class RivalResultGrp
{
	public int beforeLeague;
	public int nextLeague;
	
	public UISprite sprLeagueIcon;
	public UILabel labLeagueName;
	
	public UILabel labResultTxt;
	public UILabel labRewardTxt;
	public UILabel labRewardCount;
	public GameObject rewardIconBucks;
	public GameObject rewardIconCoins;

	public UISprite sprTrophy;
	
	public UILabel labMyRankingTxt;
	public UILabel labMyRanking;
	
	public GameObject[] goParticle;

	public UIDraggablePanel2 mDraggablePanel;

}
