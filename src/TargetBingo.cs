using UnityEngine;

/// <summary>
/// Target panel of a line square in the bingo popup: row, column or both, its progress, and the info
/// button of a gear reward (rewarID).
/// </summary>
[System.Serializable]
public class TargetBingo
{
	public GameObject root;
	public GameObject InfoBtn;
	public GameObject goBoth;
	public GameObject goRow;
	public GameObject goColumn;
	public UILabel labCountValue;

	public int rewarID;
}
