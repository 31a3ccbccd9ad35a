/*
 * Shows one day of an attendance strip: the day number, its reward icon, and a check mark whose
 * scale and alpha tweens run only when an effect is requested.
 */
using UnityEngine;

public class AttendItem : MonoBehaviour
{
	public UILabel labDateCount;
	public GameObject goCheck;

	public GameObject goAlpha;
	public RewardIconMgr rewardMgr;

	public void SetItem(int date, int rewardID , int rewardCount)
	{
		labDateCount.text = date.ToString();
		rewardMgr.SetIcon(rewardID , rewardCount );
	}

	public void CheckItem(bool isCheck, bool isEff)
	{
		goCheck.GetComponent<TweenScale>().enabled = isEff;
		goCheck.GetComponent<TweenAlpha>().enabled = isEff;

		if(isCheck)
		{
			goCheck.SetActive(true);
		}
		else
		{
			goCheck.SetActive(false);
		}
	}
}
