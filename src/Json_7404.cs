/*
 * Holds reward-table data. Each RivalRewardData row covers a stRank to endRank range within a
 * group, and GroupRewardInfo wraps lists of these rows. Result_7404 returns an array of those
 * lists along with group indices and max_user.
 */
using UnityEngine;
using System.Collections.Generic;
public class RivalRewardData
{
	public bool IsLeagueInfo;

	public int groupID;

	public int stRank;
	public int endRank;
	public int rerawdID;
	public int rewardCount;

	public RivalRewardData(int gID,int sRank,int eRank,int rID,int rCount)
	{
		IsLeagueInfo=false;
		groupID=gID;
		stRank=sRank;
		endRank=eRank;
		rerawdID=rID;
		rewardCount=rCount;
	}
	/// <summary>
	/// This form marks a league-info row, so rerawdID and rewardCount stay zero.
	/// </summary>
	public RivalRewardData(int gID,int sRank,int eRank)
	{
		IsLeagueInfo=true;
		groupID=gID;
		stRank=sRank;
		endRank=eRank;
		rerawdID=0;
		rewardCount=0;
	}
}
public class GroupRewardInfo
{
	public List<RivalRewardData> list;
}

public class Result_7404:Result_JsonBase
{
	public class Result_7404_Data
	{
		public int max_user;
		public List<int> groupIDX;
		
		public GroupRewardInfo[] groupRewardInfo;
	}

	public Result_7404_Data data;
}
