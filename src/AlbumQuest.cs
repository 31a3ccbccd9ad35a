/*
 * Holds the player's album quests, one AlbumQuestData per fish ID with the catch count, goal,
 * reward and the number of rewards taken. Callers clear the list, add to it, then sort it by fId.
 * Lookups search by ID and return null when nothing matches.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class AlbumQuestData
{
	public int fId;
	public string fName;
	public int fGoal;
	public int f_count;
	
    public int rewardId;
    public int rewardValue;

	public int get_reward;
	
    public AlbumQuestData()
    {
		fId = 0;
		fName = string.Empty;
		fGoal = 0;
		f_count = 0;
        rewardId = 0;
        rewardValue = 0;
		get_reward = 0;
    }
	
	public AlbumQuestData(int id, string name, int goal, int count, int rId, int rvalue, int rCount)
	{
		fId = id;
		fName = name;
		fGoal = goal;
		f_count = count;
        rewardId = rId;
        rewardValue = rvalue;
		get_reward = rCount;
	}
}

public class AlbumQuest
{
	public List<AlbumQuestData> QuestList = new List<AlbumQuestData>();
	public List<AlbumRankingData> AlbumRankingList = new List<AlbumRankingData>();
	
    /// <summary>
    /// Orders null entries first, then sorts by ascending fId.
    /// </summary>
    private static int CompareQuestData(AlbumQuestData x, AlbumQuestData y)
    {
        if (x == null)
        {
            if (y == null)
            {
                return 0;
            }
            else
            {
                return -1;
            }
        }
        else
        {
            if (y == null)
            {
                return 1;
            }
            else
            {
				if(x.fId > y.fId) return 1;
				else if(x.fId < y.fId) return -1;
				else return 0;
            }
        }
    }
	
	public void ClearList() {
		// If the list was set to null it is recreated, so AddList works after ClearList.
		if(QuestList == null) {
			QuestList = new List<AlbumQuestData>();
		}
		QuestList.Clear();
	}
	
	public void AddList(AlbumQuestData aData) {
		QuestList.Add(aData);
	}
	
	public void SortList() {
		QuestList.Sort( CompareQuestData );
	}
	
	public void SetRewardGetCount(int fID, int getCount) {
		int findIndex = QuestList.FindIndex(x=>x.fId == fID);
		if(findIndex >= 0) {
			
			// The goal of one stage is found by dividing the current goal by the stages taken plus
			// one, then scaled by the new count. For example, goal 30 with get_reward 2 gives 10,
			// and a getCount of 3 makes the goal 40. Integer division drops any remainder.
			int priQuestCount = QuestList[findIndex].fGoal  / ( QuestList[findIndex].get_reward + 1 );
			
			
			QuestList[findIndex].get_reward = getCount; 	// 보상 받은 횟수
			
            QuestList[findIndex].fGoal = priQuestCount * (QuestList[findIndex].get_reward + 1);
		}
	}
	
	public AlbumQuestData getQuestDataFromID(int fID) {
		AlbumQuestData rd = QuestList.Find(x=>x.fId == fID);
		return rd;
	}
}
