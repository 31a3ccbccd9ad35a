/*
 * Holds quest, lock and map-change tween references for two modes; its SetFocusSelect has an empty
 * body.
 */
using UnityEngine;

public class SelectMapSetting : MonoBehaviour {
	public SelectMapQuest NormalQuest;
	public SelectMapQuest ExpertQuest;

	public SelectMapLock NormalLock;
	public SelectMapLock ExpertLock;

	public TweenPosition MapChange_TP;
	public TweenScale MapChange_TS;
	public TweenColor MapChange_TC;

	public GameObject Dot_SpotAlbum;

	public void SetFocusSelect( int index, bool isEffect )
	{
	}
}
