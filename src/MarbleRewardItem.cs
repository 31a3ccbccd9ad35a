/*
 * Fills one row of the marble reward list. The row index is compared with the finish count to pick
 * the background colour, the row shows a 1-based finish number and the reward amount, and the
 * reward id selects the icon.
 */
using UnityEngine;

public class MarbleRewardItem : MonoBehaviour
{
	public UISprite sprBg;

	public GameObject goIconBucks;
	public GameObject goIconGotcha;

	public UILabel labFinishCount;
	public UILabel labRewardCount;

	/// <summary>
	/// Colours by row state: index 0 for rows below the current one, 1 for rows after it, and 2 for
	/// the current row.
	/// </summary>
	Color[] bgColors = { new Color(70f/255f, 83f/255f, 94f/255f), new Color(45f/255f, 78f/255f, 143f/255f), new Color(247f/255f, 209f/255f, 25f/255f) };

	public void SetInfo( int num, int currentNum, int rewardID, int rewardCount )
	{
		if (num == currentNum) {
			sprBg.color = bgColors [2];
		} else if( num < currentNum ) {
			sprBg.color = bgColors [0];
		} else {
			sprBg.color = bgColors [1];
		}

		// Row index 0 is shown as 1.
		labFinishCount.text = ( num + 1 ).ToString ();

		labRewardCount.text = "X " + rewardCount.ToString ();

		// Only ids 901 and 1002 switch the icons; any other id leaves both as they were.
		if (rewardID == 901) {
			goIconBucks.SetActive (true);
			goIconGotcha.SetActive (false);
		} else if (rewardID == 1002) {
			goIconBucks.SetActive (false);
			goIconGotcha.SetActive (true);
		}

	}
}
