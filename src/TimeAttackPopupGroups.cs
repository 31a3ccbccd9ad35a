/*
 * Serializable holders that group the popup's Inspector references: one top-three ranker slot, the
 * reward list window, and the ranking window with its tabs, own-record block and scrolling list.
 */
using System;
using UnityEngine;

[Serializable]
public class RankerInfo
{
    public UILabel labLv;
    public UILabel labNickName;
    public UILabel labRoundCount;
    public UILabel labTime;
    public GameObject infoBtn;
    public UITexture texProfile;
}

[Serializable]
public class RewardInfoGrp
{
    public GameObject root;
    public UIDraggablePanel2 mDraggablePanel;
}

[Serializable]
public class RankingGrp
{
    public GameObject root;
    /// <summary>
    /// ChangeLang writes indices 0 to 3, so at least four labels are needed.
    /// </summary>
    public UILabel[] localLabel;
    public GameObject currentTabActive;
    public GameObject lastTabActive;
    public UILabel labRemainTime;
    public GameObject goMyRankingExist;
    public GameObject goMyRankingEmpty;
    public UILabel labMyRankingValue;
    public UILabel labRecordRound;
    public UILabel labRecordTime;
    public UILabel labEmptyRanking;
    public UIDraggablePanel2 mDraggablePanel;
}
