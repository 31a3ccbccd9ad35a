/*
 * Fills one reward row: the icon group for reward ID 901 or 1002 with its count, the threshold
 * label and the obtained marker. Any other ID leaves both icon groups as they were.
 */
using UnityEngine;

public class RouletteRewardItem : MonoBehaviour 
{
	public GameObject goReward901;
	public GameObject goReward1002;

	public UILabel labRewardCount901;
	public UILabel labRewardCount1002;
	public UILabel labFinishCount;

	public GameObject goGetGrp;

	public void SetInfo(int finishCount, int currnetFinishCount, int rewardID, int rewardCount)
	{
		if(rewardID == 901)
		{
			goReward901.SetActive(true);
			goReward1002.SetActive(false);
			labRewardCount901.text = rewardCount.ToString();
		}
		else if(rewardID == 1002)
		{
			goReward901.SetActive(false);
			goReward1002.SetActive(true);
			labRewardCount1002.text = "X"+ rewardCount.ToString();
		}

		// The marker shows once the current count reaches the threshold: threshold 5 with count 7
		// shows it, and with count 4 hides it.
		goGetGrp.SetActive(finishCount <= currnetFinishCount);

		labFinishCount.text = finishCount.ToString();
	}
}
