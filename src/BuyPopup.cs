using UnityEngine;

/// <summary>
/// "Hand in these tickets?" popup of the bingo board: up to five ticket slots with their counts.
/// </summary>
[System.Serializable]
public class BuyPopup
{
	public GameObject root;
	public UILabel labQuestion;
	public UILabel labToMail;

	public GameObject[] ticketInfo;
	public UISprite[] sprTicketIcon;
	public UILabel[] labTicketCount;
}
