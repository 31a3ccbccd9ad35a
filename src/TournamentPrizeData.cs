/*
 * Plain data record of three integers, zero by default or set together by the second constructor.
 */
using UnityEngine;

/// <summary>
/// Tournament Prize 
/// 
/// </summary>
public class TournamentPrizeData
{
	public int rRank;
	public int rewardId;
	public int rReward;
	
	public TournamentPrizeData(){
		rRank = 0;
		rewardId = 0;
		rReward = 0;
	}
	
	public TournamentPrizeData(int rank, int rid, int reward){
		rRank = rank;
		rewardId = rid;
		rReward = reward;
	}
}
