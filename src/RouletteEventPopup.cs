/*
 * Declares two serializable groups of inspector references: the roulette reward-list panel with
 * its labels and item rows, and the how-to panel.
 */
using UnityEngine;


[System.Serializable]
public class RouletteRewardInfoGrp
{
	public GameObject root;

	public UILabel labRewardsTitle;
	public UILabel labRewardsTitle2;
	public UILabel labFinishCountTxt;
	public UILabel labFinishCountValue;

	public UILabel labCloseTxt;
	public UILabel labReceiveTxt;
	public UILabel labToMailTxt;

	public RouletteRewardItem[] item;
}

[System.Serializable]
public class RouletteHowToInfoGrp
{
	public GameObject root;

	public UILabel labTitle;
	public UILabel labInfo;
}
