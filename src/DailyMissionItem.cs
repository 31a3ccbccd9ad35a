/*
 * Draws one daily mission row. SetReward shows the reward icon whose array index equals the kind
 * and sets the value text. The three state methods switch the claim, done and in-progress button
 * and reward groups, then pass a background kind to SetBgColor. SetBgColor chooses the star sprite
 * and the done backgrounds.
 */
using JsonFx.Json;
using UnityEngine;

public class DailyMissionItem : MonoBehaviour
{
	public GameObject go_btn_receive_grp;
	public GameObject go_btn_notComplte_grp;
	public GameObject go_btn_complete_grp;
	public UILabel label_progress_value;
	public UILabel Label_Reward_value;
	public UILabel Label_Mission;

	public GameObject go_reward_grp;
	public GameObject go_reward_complete_grp;

	public UISprite sprStarIcon;
	public GameObject DoneBg;
	public GameObject DoneBgEff;
	public GameObject doneTxtKr;
	public GameObject doneTxtElse;

	public GameObject[] rewardIcon;

	public void SetReward(string kind, string rValue)
	{
		// The kind is parsed from table text; null entries in rewardIcon are skipped, and a kind
		// outside the array hides every icon.
		int rewardType = int.Parse(kind);

		for(int i=0; i<rewardIcon.Length; i++)
		{
			if(rewardIcon[i] != null)
			{
				if(i == rewardType)
				{
					rewardIcon[i].SetActive(true);
				}
				else
				{
					rewardIcon[i].SetActive(false);
				}
			}
		}

		Label_Reward_value.text = rValue;
	}

	public void SetMission(string strMission)
	{
		Label_Mission.text = strMission;
	}

	public void SetProgress(int cCount, int mCount)
	{
		// Displayed as (current/target), for example (2/3).
		label_progress_value.text = ("(" + cCount +"/" + mCount +")");
	}

	public void SetReceiveReady()
	{
		go_btn_receive_grp.SetActive(true);
		go_btn_complete_grp.SetActive(false);
		go_btn_notComplte_grp.SetActive(false);

		go_reward_grp.SetActive(true);
		go_reward_complete_grp.SetActive(false);

		SetBgColor(1);
	}

	public void SetReceiveEnd()
	{
		go_btn_receive_grp.SetActive(false);
		go_btn_complete_grp.SetActive(true);
		go_btn_notComplte_grp.SetActive(false);

		go_reward_grp.SetActive(false);
		go_reward_complete_grp.SetActive(true);

		// Language 0 shows doneTxtKr, and every other language shows doneTxtElse.
		bool bKR = false;
		if(GlobalData.AppLanguage == 0)
		{
			bKR = true;
		}

		doneTxtKr.SetActive(bKR);
		doneTxtElse.SetActive(!bKR);

		sprStarIcon.spriteName = "mission_ico_com";

		SetBgColor(2);
	}

	public void SetNotComplete()
	{
		go_btn_receive_grp.SetActive(false);
		go_btn_complete_grp.SetActive(false);
		go_btn_notComplte_grp.SetActive(true);

		go_reward_grp.SetActive(true);
		go_reward_complete_grp.SetActive(false);

		SetBgColor(0);
	}

	/// <summary>
	/// bgKind 0 is in progress, 1 is ready to claim with DoneBgEff on, and 2 is claimed with
	/// DoneBgEff off. DoneBgEff is touched only when DoneBg is set, so a row without DoneBg needs
	/// neither.
	/// </summary>
	public void SetBgColor(int bgKind)
	{
		if(bgKind == 0)
		{
			sprStarIcon.spriteName = "mission_ico_not";

			if(DoneBg != null)
				DoneBg.SetActive(false);
		}
		else if(bgKind == 1)
		{
			sprStarIcon.spriteName = "mission_ico_com";

			if(DoneBg != null)
			{
				DoneBg.SetActive(true);
				DoneBgEff.SetActive(true);
			}
		}
		else if(bgKind == 2)
		{
			sprStarIcon.spriteName = "mission_ico_com";

			if(DoneBg != null)
			{
				DoneBg.SetActive(true);
				DoneBgEff.SetActive(false);
			}
		}
	}
}
