public class Result_3016 : Result_JsonBase
{
	public Result_3016_Data data;	// 응답 데이터

	public class Result_3016_Data
	{
		/// <summary>
		/// This reply carries only updated coupon counts.
		/// </summary>
		public int myECoin;	// 보유 쿠폰 수량
		public int getEventCoinReward;	// 오늘 획득 쿠폰 수량
	}
}
