using LitJson;
using UnityEngine;

/// <summary>
/// One daily quest entry parsed from server JSON; field names must match the message keys.
/// </summary>
public class QuestData 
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

    /// <summary>
    /// 현재 수행된 갯수
    /// </summary>
    public int questCount;

    /// <summary>
    /// 퀘스트 완료 여부
    /// </summary>
    public int endCount;

    /// <summary>
    /// Q타입 1: 만보기 30분 2:HONEY GET 
    /// </summary>
    public int qType;

    public int mapNum;
    /// <summary>
    /// 프리미엄 아이템 ID
    /// </summary>
    public int f_id;

    /// <summary>
    /// 프리미엄 아이템 Grade
    /// </summary>
    public int f_grade;

    /// <summary>
    /// 회복률
    /// </summary>
    public float stat;

}
