/*
 * Serializable group of references for a two-tab list: tab covers, groups, empty-list label and
 * scrolling.
 */
using UnityEngine;

[System.Serializable]
public class RecommandGrp
{
	public GameObject goDeactiveTapKakao;
	public GameObject goDeactiveTapRecommand;
	public GameObject goKakaoGrp;
	public GameObject goRecommandGrp;
	public UILabel labEmptyList;
	public UIDraggablePanel2 draggablePanel;
	public GameObject srollBar;
}
