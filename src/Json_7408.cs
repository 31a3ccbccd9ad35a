/*
 * Json_7408 sends a battle index, bUserIndex, fish count and battle time. Result_7408 returns
 * RivalBattleResultData, which holds points, tokens, counts, times and battle logs for both sides,
 * plus level, experience and energy values.
 */
using UnityEngine;
using System.Collections.Generic;

public class Json_7408:UnityJsonDataHeader
{
	public long battleIndex {get;set;}
	public int bUserIndex {get;set;}
	public int fishCount {get;set;}
	public int battleTime {get;set;}
}
public class RivalBattleResultData
{
	public int viewResult;//연출 결과
	public int result;//실제 결과
	
	public int getPoint;
	public int myRivalPoint;

	public int myToken;
	public int myGetToken;
	public int myCount;
	public int myTime;

	public int otherGetPoint;
	
	public int otherRivalPoint;
	public int otherCount;
	public int otherTime;
	public int otherGetToken;
	
	public int battle_round;

	public int myLv;
	public int plusExp;
	public int uExp;
	public int nExp;
	public int tExp;
	public int myEnergy;
	/// <summary>
	/// This is the only long field in the class.
	/// </summary>
	public long myEnergyTime;
	public List<BattleLog> my_battle_log;
	public List<BattleLog> other_battle_log;
}
public class Result_7408:Result_JsonBase
{
	public RivalBattleResultData data;
}
