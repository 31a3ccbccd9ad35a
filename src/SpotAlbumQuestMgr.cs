/*
 * Keeps one album quest per map spot, the set of distinct fish caught, and a catch count per spot.
 * Map indices start at 101, so a map's quest sits at index mapIndex − 101. CheckEndQuest compares
 * each quest's goal with the catch count at the same index and pushes the result to
 * SelectMapPanel. It returns early until ResetCatchCount has created the count array.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.Rendering;

public class SpotAlbumQuestData
{
	public int qIndex;
	public int qGoal;
	public int rewardID;
	public int rewardValue;
	
	public SpotAlbumQuestData()
	{
		qIndex = 0;
		qGoal = 0;
		rewardID = 0;
		rewardValue = 0;
	}
	
	public SpotAlbumQuestData(int index, int goal, int rID, int rValue)
	{
		qIndex = index;
		qGoal = goal;
		rewardID = rID;
		rewardValue = rValue;
	}
}

public class SpotCatchFishData
{
	public int fishID;
	public SpotCatchFishData()
	{
		fishID = 0;
	}
	
	public SpotCatchFishData(int fID)
	{
		fishID = fID;
	}
}

public class SpotAlbumQuestMgr : MonoBehaviour {
	
	private int m_iCurrnetMapIndex;	
	
	public SpotAlbumQuestData currentQuest;
	
	public List<SpotAlbumQuestData> questList = new List<SpotAlbumQuestData>();	
	public List<SpotCatchFishData> catchFishList = new List<SpotCatchFishData>();
	private int[] m_iCatchCount;
	
	public void ClearList()
	{
		if(null == questList)
		{
			questList = new List<SpotAlbumQuestData>();
		}
		questList.Clear();
	}
	
	public void AddList(SpotAlbumQuestData qData)
	{
		questList.Add(qData);
	}
	
	public void SetCurrentQuest(int mapIndex)
	{
		if(currentQuest != null)
		{
			currentQuest = null;
		}
		
		m_iCurrnetMapIndex = mapIndex;
		
		// Map 103 selects index 2.
		int point = m_iCurrnetMapIndex - 101;
		
		currentQuest = questList[point];
	}

	public int GetCurrentQuestIndex()
	{
		return currentQuest.qIndex;
	}
	
	public int GetCurrentRewardType()
	{
		return currentQuest.rewardID;
	}
	
	public int GetCurrentRewardValue()
	{
		return currentQuest.rewardValue;
	}
	
	public SpotAlbumQuestData GetCurrentQuest()
	{
		return currentQuest;
	}
	
	/// <summary>
	/// Overwrites the stored entry field by field, then points currentQuest back at it and rechecks
	/// the done flags of every spot.
	/// </summary>
	public void ChangeCurrentQuest(SpotAlbumQuestData qData)
	{
		int point = m_iCurrnetMapIndex - 101;
		
		questList[point].qIndex = qData.qIndex;
		questList[point].qGoal = qData.qGoal;
		questList[point].rewardID = qData.rewardID;
		questList[point].rewardValue = qData.rewardValue;
		
		SetCurrentQuest(m_iCurrnetMapIndex);
		
		CheckEndQuest();
	}
	
	public void ClearCatchFishList()
	{
		if(null == catchFishList)
		{
			catchFishList = new List<SpotCatchFishData>();
		}
		catchFishList.Clear();
	}
	
	/// <summary>
	/// A fish already in the list is ignored, so the list count is the number of distinct fish.
	/// </summary>
	public void AddCatchFish(int f_id)
	{
		int temp = catchFishList.FindIndex(delegate(SpotCatchFishData x) {
			return x.fishID == f_id;
		});
		
		if(temp < 0)
		{
			catchFishList.Add(new SpotCatchFishData(f_id));
		}
	}
	
	public int GetCatchFishCount()
	{
		return catchFishList.Count;
	}
	
	public int GetCatchFishCount(int mapID)
	{
		return m_iCatchCount[mapID];
	}
	
	public bool isCatchFish(int fishID)
	{
		int temp = catchFishList.FindIndex(delegate(SpotCatchFishData x) {
			return x.fishID == fishID;
		});
		
		if(temp >= 0)
		{
			return true;
		}
		
		return false;
	}
	
	public void CheckEndQuest()
	{
		if(null == questList || null == m_iCatchCount)
		{
			return;
		}
		
		int qCnt = questList.Count;
		
		for(int i=0;i<qCnt;i++)
		{
			// A goal of 0 never counts as done. A goal of 10 with 12 catches does.
			if(questList[i].qGoal > 0 && questList[i].qGoal <= m_iCatchCount[i])
			{
				SelectMapPanel.Instance().SetEndSpotQuest(i, true);
			}
			else
			{
				SelectMapPanel.Instance().SetEndSpotQuest(i, false);
			}
		}
	}
	
	/// <summary>
	/// Starts every count at zero; SetCatchCount fills the spots in afterwards.
	/// </summary>
	public void ResetCatchCount(int count)
	{
		if(m_iCatchCount != null)
			m_iCatchCount = null;
		
		m_iCatchCount = new int[count];
	}
	
	public void SetCatchCount(int spotNum, int catchCount)
	{
		m_iCatchCount[spotNum] = catchCount;
	}	
	
	/// <summary>
	/// True if any quest's qIndex has a last two digits above 1. For example, 1502 gives 2 and
	/// returns true, while 1501 gives 1.
	/// </summary>
	public bool IsUseSpotQuest()
	{
		int point = 0;
		int qCnt = questList.Count;
		
		for(int i=0;i<qCnt;i++)
		{
			point = questList[i].qIndex%100;
			
			if(point > 1)
			{
				return true;
			}
		}
		
		return false;
	}
}
