/*
 * Ranking reply read by TimeAttackPopup: the player's standing, the period's time window,
 * challenge limits, the ranker list and the reward brackets.
 */
using System.Collections.Generic;

public class Result_9013 : Result_JsonBase {

    public Result_9013_Data data;

	public class Result_9013_Data {
		public int myRank;
		/// <summary>
		/// -1 when the player has no record; the popup then shows its empty block instead of a
		/// rank.
		/// </summary>
		public int myRound;
		public int myTime;
        /// <summary>
        /// UTC milliseconds, compared by the popup against GotchaUI.UtcNowMilliseconds.
        /// </summary>
        public long startTime;
		public long endTime;
		public int challengeCount;
		public int maxChallenge;
		public int resetBucks;
		public int useEnergy;
        public List<TimeAttackRankData> rank_list;
        public List<TimeAttackRewardData> reward_list;
	}
}

public class TimeAttackRankData
{
    public int ranking;
    public int uIndex;
    public string profileURL;
    public string nickName;
    public string country;
    public int userLv;
    public long userid;
    public string so_userid;
    public int soType;
    public int round;
    /// <summary>
    /// Milliseconds; shown divided by 1000 with two decimals.
    /// </summary>
    public int time;
}

public class TimeAttackRewardData
{
    public int st_rank;
    /// <summary>
    /// Inclusive upper rank of the bracket; the popup sets the last bracket's value to -1.
    /// </summary>
    public int end_rank;
    public int rewardID;
    public int rewardCount;
    public int chPoint;
}
