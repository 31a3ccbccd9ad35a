using UnityEngine;

/// <summary>
/// Help page of the bingo popup: the rules and, per fish level, which tickets can be caught.
/// </summary>
[System.Serializable]
public class BingoHowToGrp
{
	public GameObject root;
	public UILabel labTitle;
	public UILabel labInfo1;
	public UILabel labInfo2;

	public BingoTicketInfo[] ticketInfo;
}
