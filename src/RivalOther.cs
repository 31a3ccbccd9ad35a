/*
 * Plain data holders that JsonFx fills from server replies, so field names must match the reply's
 * JSON keys. Result_7401 and Result_7403 carry lists of RivalRankData rows with the player's own
 * rank, score and group, and 7401 adds timing, battle energy and attack lists. Result_7410 and
 * Result_7411 carry last-period tallies and token figures. Each Result_ class keeps its payload
 * under data, beside what it inherits from Result_JsonBase.
 */
using System.Collections.Generic;

using UnityEngine;
using JsonFx.Json;

//////////////////////////////////////////////////////////////////////////////
public class RivalRankData
{
	/// <summary>
	/// SetBattleResultUserInfo copies country, level, nickname, social type, ids, index and profile
	/// URL from a row into a BattleUserInfo for result views.
	/// </summary>
	public int ranking;
	public int uIndex;
	public string nickName;
	public string country;
	public int userLv;
	public long userid;
	public string so_userid;
	public int soType;
	public int goldCount;
	public int silverCount;
	public int bronzeCount;
	public int score;
	public string profileURL;

	public int rewardID;
	public int rewardCount;

	public RivalBattleKind battleKind;
	public long battleIndex;
}

public class BattleUserData
{
	public int uIndex;
	public string nickName;
	public long battleIndex;
	public int winFlag;
	public int viewResult;
}

public class BattleTimeData
{
	public int bIndex;
	public long stTime;
	public long endTime;
}

#region 랭킹 리스트 
public class Result_7401 : Result_JsonBase
{
	public Result_7401_Data data;
	
	public class Result_7401_Data
	{
		// 통합 리스트
		public List<RivalRankData> list;
		public List<RivalRankData> total_list;

		// 남은 시간 (밀리초) 
		public int times;
		public long endTime;
		public int myRank;
		public int myScore;
		public int rivalGroup;

		public int myTotalRank;

		public int lastTotalRank;
		public int lastScore;

		public int battleUseEnergy;

		public int battle_round;

		public List<BattleUserData> my_att_user_list;
		public List<BattleUserData> other_att_user_list;
		public List<BattleTimeData> battle_time_list;
	}

}
#endregion

#region 랭킹 다른 사람 리스트 7403  
public class Result_7403 : Result_JsonBase
{
	public Result_7403_Data data;
	
	public class Result_7403_Data 
	{
		//Leauge
		public List<RivalRankData> list;
		public int myRank;
		public int myScore;
		
		public int rivalGroup;
		public int myTotalRank;
		public int newRivalGroup;

		public int rewardID;
		public int rewardCount;

		public int lastLeague;
	}
}
#endregion

#region - 마지막 프로모션 결과 7410 - 
public class LastBattleData
{
	public int winCount;
	public int loseCount;
	public int drawCount;

	public int getToken;
	public int getRivalPoint;
}

public class Result_7410 : Result_JsonBase
{
	public Result_7410_Data data;

	public class Result_7410_Data
	{
		public LastBattleData my_info;
	}
}
#endregion

#region - 대전시 포기버튼 토큰 반환 요청 - 
public class Result_7411 : Result_JsonBase
{
	public Result_7411_Data data;
	
	public class Result_7411_Data
	{
		public int battle_round;
		
		public int getToken;
		public int myToken;
	}
}
#endregion
