/*
 * Shows only the child of this object named "icon_" plus the reward's group code and hides every
 * other child, then writes the reward count into labRewardCount and makes the count label and its
 * optional background visible.
 */
using UnityEngine;

public class RewardIconMgr : MonoBehaviour
{
	public UILabel labRewardCount;
	public GameObject countBg;
	public void SetIcon(int rewardID, int rewardCount)
	{
		int iFindDataCode = rewardID;
		// IDs from 100 to 399 collapse to their hundred, so 154 becomes 100 and looks up
		// "icon_100"; any other ID is used unchanged.
		if( iFindDataCode >= 100 && iFindDataCode < 200){
			iFindDataCode = 100;
		}else if( iFindDataCode >= 200 && iFindDataCode < 300){
			iFindDataCode = 200;
		}else if( iFindDataCode >= 300 && iFindDataCode < 400){
			iFindDataCode = 300;
		}

		int maxPage = this.transform.childCount;
		string findName = "icon_" + iFindDataCode;

		for (int i=0; i<maxPage; i++)
		{
			GameObject iconBase = this.transform.GetChild(i).gameObject;
			
			if(iconBase.name == findName)
			{
				iconBase.SetActive(true);
			}
			else
			{
				iconBase.SetActive(false);
			}
		}
		
		// Only this ID gets a time-name suffix from the source text data after the count.
		if( rewardID == 419 ){
			labRewardCount.text = rewardCount + RF2UI_Control.instance().m_SourceTextData.Get_TimeName(1);
		}else{
			labRewardCount.text = rewardCount + "";
		}

		if( countBg != null ){
			countBg.SetActive(true);
		}
		labRewardCount.gameObject.SetActive(true);
	}
}
