/*
 * Data shapes for the gold fish event replies, filled by JsonFx deserialization. Result_3026 holds
 * the event window, the player's counts, a body image URL and the reward tier list, while
 * Result_3027 and Result_3028 return updated counts, the latter with two reward id and count
 * pairs.
 */
using UnityEngine;

public class GoldFishRewardData
{
	public int		goldFish;
	public int		rewardID;
	public int		rewardCount;
	public int		rewardID2;
	public int		rewardCount2;
}

public class Result_3026 : Result_JsonBase {
	public Result_3026_Data data;
	
	public class Result_3026_Data {
		public long startTime;
		public long endTime;
		public int F801;
		public int F802;
		public int myGoldFish;
		public int getEventReward;
		public string event_body_img;
		public System.Collections.Generic.List<GoldFishRewardData> event_reward_list;
	}
}

public class Result_3027 : Result_JsonBase {
	public Result_3027_Data data;
	
	public class Result_3027_Data {
		public int myGoldFish;
		public int getEventReward;
	}
}

public class Result_3028 : Result_JsonBase {
	public Result_3028_Data data;
	
	public class Result_3028_Data {
		public int myGoldFish;
		public int getEventReward;
		public int rewardID;
		public int rewardCount;
		public int rewardID2;
		public int rewardCount2;
	}
}
