/*
 * A stage marker on the map. On Awake it works out its stage index from its own and its parent's
 * object names. Non-tutorial points also record their map height and register themselves with
 * SelectMapPanel. On enable it sets its background, status icons and red dot from quest data, and
 * shows the first friend's profile. Tutorial points skip registration and only refresh their
 * status.
 */
using System.Collections.Generic;
using UnityEngine;

public class RoadPoint : MonoBehaviour
{
	private int index;
	public UILabel labStageNumber;
	public GameObject[] goBg;
	public GameObject[] goStatus;
	public GameObject goRedDot;
	public GameObject goProfileGrp;
	public GameObject goMultiProfile;
	public ProfileImageLoader myProfile;
	public List<FriendsData> friendsList;

	private bool m_bIsLoadProfile;
	private bool m_bIsActive;
	public bool bIsTutorialPoint = false;

	private void Awake()
	{
		int num = 0;
		if (!bIsTutorialPoint) {
			num = int.Parse (transform.parent.name);
		}
		
		// The index is the parent's number plus the suffix after '_' minus one. Example: parent
		// "10" and object "Point_3" give 10 + 3 - 1 = 12, and the label shows 13. The names must
		// parse as integers or int.Parse throws.
		num += int.Parse(gameObject.name.Split('_')[1]) - 1;
		
		index = num;
		labStageNumber.text = (index + 1).ToString();

		if (!bIsTutorialPoint) {
			float yPos = transform.localPosition.y;
			// Adds the grandparent's local y to get the point's height within the map, which
			// SelectMapPanel stores by index.
			yPos += transform.parent.parent.localPosition.y;

			SelectMapPanel.Instance().mPointPosition[index] = yPos;

			if (friendsList == null)
			{
				friendsList = new List<FriendsData>();
			}

			friendsList.Clear();

			SelectMapPanel.Instance().SetRoadPoint(index, transform.GetComponent<RoadPoint>());
		}
	}
	
	private void OnEnable()
	{
		if (bIsTutorialPoint) {
			SetStatus ();
		} else {
			if (SelectMapPanel.Instance().mStartRoadIndex == index)
			{
				SelectMapPanel.Instance().SetRoadStartPosition(SelectMapPanel.Instance().mPointPosition[index]);
			}
			
			SetStatus();
			
			m_bIsActive = true;
			
			// m_bIsLoadProfile is cleared in OnDisable, so the profile is rebuilt each time the
			// point is re-enabled.
			if (!m_bIsLoadProfile)
			{
				SetFriendsProfile();
			}
		}
	}
	
	private void OnDisable()
	{
		m_bIsLoadProfile = false;
		m_bIsActive = false;
	}
	
	public void SetIndexByTutorial(int num)
	{
		index = num;
		labStageNumber.text = (index + 1).ToString();
	}
	
	public void SetStatus()
	{
		// Quest IDs run 1001 higher than the index. With lastQuestID 1005, curQuestID is 5, so the
		// point at index 5 (quest 1006) gets the highlighted background.
		QuestData qData = RF2UI_Control.instance().mainQuest_Mamanger.GetQuestData(index + 1001);
		int curQuestID = RF2UI_Control.instance().mainQuest_Mamanger.lastQuestID - 1000;
		
		bool bIsClear = (qData.questCount >= qData.goalCount) ;

		if (index == curQuestID)
		{
			goBg[1].SetActive(true);
			goBg[0].SetActive(false);
		}
		else
		{
			goBg[1].SetActive(false);
			goBg[0].SetActive(true);
		}

		for (int i = 0; i < goStatus.Length; i++ )
		{
			goStatus[i].SetActive(false);
		}

		int endCount = qData.endCount;

		// For qType 3, slot 4 shows once ended, otherwise slot 3. For other types, endCount n
		// lights slot n-1 (endCount 3 lights slot 2). The red dot needs questCount ≥ goalCount and
		// is suppressed once a type-3 quest has ended or endCount exceeds 2.
		if (qData.qType == 3)
		{
			if (endCount > 0)
			{
				goStatus[4].SetActive(true);
				bIsClear = false;
			}
			else
			{
				goStatus[3].SetActive(true);
			}
		}
		else
		{
			if (endCount > 0){
				goStatus[endCount - 1].SetActive(true);
				if (endCount > 2){
					bIsClear = false;
				}
			}
		}

		goRedDot.SetActive(bIsClear);
	}

	public void OnSelect()
	{
		if (bIsTutorialPoint) {
			TutorialMgr.Instance().NextStep();		
		}

		// Only stages up to index lastQuestID - 1000 open the info popup.
		if (index <= RF2UI_Control.instance().mainQuest_Mamanger.lastQuestID - 1000)
		{
			RF2UI_Control.instance().popup_control.stageInfoPopup.ShowQuest(index, false);
		}
	}

	public void ClearFriendList()
	{
		if (friendsList != null)
		{
			friendsList.Clear();
		}
	}

	public void AddFriends(string id, int type, string url)
	{
		if (friendsList == null)
		{
			friendsList = new List<FriendsData>();
		}

		friendsList.Add(new FriendsData(id, type, url));
	}

	public void SetFriendsProfile()
	{
		// Does nothing while inactive. OnEnable calls it again, so friends added with AddFriends
		// appear then. The multi-profile marker shows when there is more than one friend.
		if (m_bIsActive == false)
			return;

		int cnt = friendsList.Count;
		if (cnt > 0)
		{
			goProfileGrp.SetActive(true);
			goMultiProfile.SetActive(cnt > 1);

			myProfile.SetProfileWithUrl(friendsList[0].so_userid, friendsList[0].profileURL);
		}
		else
		{
			goProfileGrp.SetActive(false);
		}

		m_bIsLoadProfile = true;
	}
}
