using UnityEngine;

/// <summary>
/// Star quest entry; the server defines the meaning of goalCount.
/// </summary>
public class StarQuestData 
{
    /// <summary>
    /// 퀘스트 ID (PK)
    /// </summary>
    public int questID; 

    /// <summary>
    /// 보상 ID
    /// </summary>
    public int rewardID;

    /// <summary>
    /// 보상 ID에 대한 count
    /// </summary>
    public int rewardCount;

    /// <summary>
    /// 달성조건 수치
    /// </summary>
    public int goalCount;
    
}
