using UnityEngine;

/// <summary>
/// One ticket goal in the target panel of the bingo popup: the ticket, held / needed, and a done mark.
/// </summary>
[System.Serializable]
public class TargetItem
{
	public GameObject root;
	public GameObject redDot;
	public UISprite sprTicket;
	public UILabel labCount;
	public GameObject goDone;

	public void SetValue(int ticketNum, int myCount, int maxCount, bool isDone)
	{
		sprTicket.spriteName = "bingo_" + (ticketNum - 1);
		labCount.text = myCount + " / " + maxCount;
		goDone.SetActive(isDone);
	}
}
