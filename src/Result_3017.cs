public class Result_3017 : Result_JsonBase
{
	public Result_3017_Data data;

	public class Result_3017_Data
	{
		public int myECoin;	// 보유 쿠폰 수량
		public int getEventCoinReward;	// 오늘 획득 쿠폰 수량
		/// <summary>
		/// The reward granted by this request, together with the new coupon totals.
		/// </summary>
		public int rewardID;	// 보상 아이템 ID
		public int rewardCount;	// 보상 아이템 개수
	}
}
