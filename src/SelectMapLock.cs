/*
 * Holds references to lock labels and to grouped UI widgets for the free-fishing, rival,
 * time-attack, road and contest menus. The groups are serializable plain classes, so a component
 * can show them as nested fields in the Unity inspector; none of them has any logic.
 */
using UnityEngine;

public class SelectMapLock : MonoBehaviour 
{	
	public UILabel labOpenLv;
	public UILabel labPrice;
}

[System.Serializable]
public class FreeFishingGrp
{
	public GameObject goLock;
	public UILabel labLock;
}

/// <summary>
/// Holds three alternative panels, info, not-yet and wait, next to a lock object and its label.
/// </summary>
[System.Serializable]
public class RivalGrp
{
	public UILabel labMyRank;
	public UILabel labRemainTime;
	public UISprite sprLeagueIcon;
	public UILabel labPossEnterTxt;
	public UILabel labWaitResultTxt;
	public GameObject goRivalInfo;		 //라이벌전 랭킹 정보
	public GameObject goRivalNotYet;	//라이벌전 NotYet!
	public GameObject goRivalWait;	//라이벌전 준비 패널
	public GameObject goLock;
	public UILabel labLock;
}
[System.Serializable]
public class TimeAttackGrp
{
	public UILabel labMyRanking;
	public UILabel labRemainTime;
	
	public GameObject goLock;
	public UILabel labLock;
}
[System.Serializable]
public class RoadGrp
{
	public GameObject root;
	public GameObject mapBg;
	public GameObject goStageGrp;
	public UIPlayTween playTween;
	public UIWidget bgWidget;
	public TweenAlpha bgTweenAlpha;
	public UIScrollView scrollView;
	public GameObject lastStage;
}
[System.Serializable]
public class ContestGrp
{
	/// <summary>
	/// Unlike the other groups, this one carries a bool state flag besides its widget references.
	/// </summary>
	public bool bContestTime;
	public GameObject goContest_MenuLock;
	public UILabel labLock;
	public GameObject goContest_MenuOpen;
	public GameObject goContestYet;
	public UILabel labRemainNextTime;
	public GameObject goContestTime;
	public UILabel labRemainTime;
	public UILabel labGoContestTxt;
	public GameObject goContestReady;
	public UILabel labReady;
}
