using System.Collections.Generic;

/// <summary>
/// Mail box reply (4010): the mails waiting in the inbox, each with its reward and expiry.
/// </summary>
public class Result_4010 : Result_JsonBase
{
	public List<Result_4010_Data> mailList = new List<Result_4010_Data>();

	public class Result_4010_Data
	{
		public long mailIndex;
		public int messageType;
		public int rewardItemType;		// item id, or the currency/gacha code of the reward
		public int rewardItemAmount;
		public long expTime;			// ms
	}
}
