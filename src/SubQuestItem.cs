/*
 * Holds the scene references for a sub-quest row: map index and mode, labels, reward icons and the
 * Go, Done and all-clear buttons. It also holds two preset tints for day and night mode. The
 * info-setting and click methods have empty bodies.
 */
using UnityEngine;

public class SubQuestItem : MonoBehaviour {
	
	public int m_iMapIndex;
	public int m_iMapMode;
	
	public UISprite sprMode;
	public UILabel labMapName;
	public UILabel labQuestDesc;
	public UILabel labQuestNumber;
	
	private Color dayColor = new Color(0.9764706f, 0.91764706f, 0.49411765f);
	private Color nightColor = new Color(0.48235294f, 0.95686275f, 1f);
	
	private Color modeColor;
	
	public UISprite sprMaster;
	public GameObject goRewarGrp;
	public GameObject goAllClearReward;
	
	public GameObject[] goRewardIcons;
	public UILabel labRewardCount;
	
	public UISprite goButtonGo;
	public GameObject goButtonDone;
	public GameObject goAllClearButton;
	
	private bool m_bIsAllClearQuest;

	public void SetQuestInfo(int mIndex, int mMode)
	{
	}
	
	public void ChangeInfo()
	{
	}
	
	public void OnClickGo()
	{
	}
		
	public void OnClickDone()
	{
	}
}
