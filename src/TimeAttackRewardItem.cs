/*
 * Fills one reward row of the time-attack ranking list: SetInfo fetches reward data by index from
 * the popup singleton, writes the rank or rank range into labRank, then shows the bucks or coins
 * icon with an "X n" count.
 */
using System;
using UnityEngine;
using JsonFx.Json;

public class TimeAttackRewardItem : MonoBehaviour
{
	public UILabel labRank;
	public GameObject rewardIconBucks;
	public GameObject rewardIconCoins;
	public UILabel labRewardCount;

	public void SetInfo(int index)
	{
		TimeAttackRewardData rewardData = TimeAttackPopup.Instance.GetRewardData(index);
		
		//1등에서 3등까지 혹은 33등에서 끝까지
		if(rewardData.st_rank != rewardData.end_rank)
		{
			// An end_rank of -1 marks an open-ended range, so st_rank 33 shows only the formatted
			// 33 followed by " ~ ".
			if(rewardData.end_rank == -1)
			{
				labRank.text = RF2UI_Control.instance().m_UI_SystemFont.GetRival( 2 ).Replace("@", rewardData.st_rank.ToString()) + " ~ ";
			}
			else
			{
				labRank.text = RF2UI_Control.instance().m_UI_SystemFont.GetRival( 2 ).Replace("@", rewardData.st_rank.ToString()) + " ~ "
						     + RF2UI_Control.instance().m_UI_SystemFont.GetRival( 2 ).Replace("@", rewardData.end_rank.ToString());
			}
		}
		//딱 1명이면
		else
		{
			labRank.text = RF2UI_Control.instance().m_UI_SystemFont.GetRival( 2 ).Replace("@", rewardData.st_rank.ToString());
		}

		// A zero count hides the label and leaves both icons as they already were.
		if(rewardData.rewardCount == 0)
		{
			labRewardCount.gameObject.SetActive(false);
		}
		else
		{
			// Only rewardID 901 shows the bucks icon; any other ID shows coins.
			if(rewardData.rewardID == 901)
			{
				rewardIconBucks.SetActive(true);
				rewardIconCoins.SetActive(false);
			}
			else
			{
				rewardIconBucks.SetActive(false);
				rewardIconCoins.SetActive(true);
			}
			
			labRewardCount.text = "X " + rewardData.rewardCount;
			labRewardCount.gameObject.SetActive(true);
		}
	}
}
