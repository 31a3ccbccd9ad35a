/*
 * One row of the fish album list. It shows a fish's name, its catch count against the mission
 * goal, one of four status icons and a background tint, and it forwards clicks to its panel.
 * ChangeInfo fills the row, and the later SelectedItem and GerReward calls reuse the index and
 * counts cached here.
 */
using UnityEngine;

public class AlbumItem : MonoBehaviour {
	public UISprite sprBg;
	public GameObject[] GoIcons;
	public UILabel labFishName;
	public UILabel labFishCount;
	
	private int m_iIndex;
	private Bounds m_desiredBounds;
	
	private FishAlbum_Panel fishAlbumManager;
	private int m_iCatchCount;
	private int m_iMissionCount;
	private int m_iFishID;
	
	private readonly Color idleColor = new Color(0.61960784313725495f, 0.9137254901960784f, 1.0f, 1.0f);
	private readonly Color doneColor = new Color(1.0f, 1.0f, 0.6235294117647059f, 1.0f);
	
	public void ChangeInfo(int index, RawFishData fd, int catchCount, int missionCount, FishAlbum_Panel manager, int selectedIndex) {
		if (fishAlbumManager == null) {
			fishAlbumManager = manager;
		}
		
		m_iIndex = index;
		m_iFishID = fd.id;
		
		labFishName.text = fd.Fishname;
		
		SetInfo(catchCount, missionCount, selectedIndex);
	}
	
	public void SetInfo(int catchCount, int missionCount, int selectedIndex) {
		m_iCatchCount = catchCount;
		m_iMissionCount = missionCount;
		
		// bg change
		if (m_iCatchCount >= m_iMissionCount) {
			sprBg.color = doneColor;
		} else if (m_iIndex == selectedIndex) {
			sprBg.color = Color.white;
		} else {
			sprBg.color = idleColor;
		}
		
		// The icon slot is chosen as: caught common 0, caught rare 1, uncaught common 2, uncaught
		// rare 3. Every other GoIcons entry is hidden.
		int tmpIconIndex = 0;
		if (RF2UI_Control.instance().IsRareFish(m_iFishID)) // rare fish
		{
			if (catchCount > 0) {
				tmpIconIndex = 1;
			} else {
				tmpIconIndex = 3;
			}
		} else {
			if (catchCount > 0) {
				tmpIconIndex = 0;
			} else {
				tmpIconIndex = 2;
			}
		}
		
		for (int i = 0; i < GoIcons.Length; ++i) {
			GoIcons[i].SetActive(i==tmpIconIndex);
		}

		labFishCount.text = catchCount + " / " + missionCount;
	}
	
	/// <summary>
	/// Unlike SetInfo, this shows white on the selected row even when its mission is done.
	/// </summary>
	public void SelectedItem(int index) {
		if (m_iIndex != index) {
			if (m_iCatchCount >= m_iMissionCount) {
				sprBg.color = doneColor;
			} else {
				sprBg.color = idleColor;
			}
		} else {
			sprBg.color = Color.white;
		}
	}
	
	public void GerReward(int rewardIndex, int catchCount, int missionCount, int selectedIndex) {
		// Calls for other rows are ignored, so the panel can broadcast to every row.
		if (m_iIndex != rewardIndex) return;
		
		SetInfo(catchCount, missionCount, selectedIndex);
	}
	
	public void OnClickSelect() {
		fishAlbumManager.SelectItem(m_iIndex);
	}
}
