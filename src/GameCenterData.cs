using UnityEngine;

public class GameCenterData : MonoBehaviour 
{
	/// <summary>
	/// Static counters shared for the whole run, kept as one count for each kind of record.
	/// </summary>
	public static int fishingCount = 0;		//기본 낚시 횟수.
	public static int fishAlbumCount = 0;	//피쉬 앨범 획득 수.
	public static int treasureBox = 0;		//도감 보상 옵션...권한	1
	public static int pearlCount = 0;		//진주.						2
	public static int trashCanCount = 0;	//히든 박스 옵션...권한	3
	public static int lv10RodCount = 0;		//낚시대 10레벨
	public static int lv10LineCount = 0;	//낚시줄 10레벨
	public static int rivalTopCount = 0;	//나의 승점
}
