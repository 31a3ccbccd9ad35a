using System.Collections.Generic;

public class Result_3015 : Result_JsonBase
{
	public Result_3015_Data data;

	public class Result_3015_Data
	{
		/// <summary>
		/// Times are UTC milliseconds, matching the EventBase checks.
		/// </summary>
		public long startTime;		// 이벤트 시작 시간
		public long endTime;		// 이벤트 종료 시간
		public int eventRatio;	// 쿠폰 획득 비율
		public int eventCount;	// 쿠폰 획득 단위(?)
		public int myECoin;	// 보유 쿠폰 수량
		public int getEventCoinReward;	// 오늘 획득 쿠폰 수량
		public string event_header_img;	// 이벤트 상단 이미지
		public string event_body_img;	// 이벤트 중단 이미지
		public int event_type;	// 스탬프결과 type
		public List<EventRewardData> event_reward_list;	// 보상 리스트
	}
}

public class EventRewardData
{
	/// <summary>
	/// The number of coupons needed before this reward can be claimed.
	/// </summary>
	public int eventCoin;	// 필요 쿠폰 갯수
	public int rewardID;	// reward ID
	public int rewardCount;	// reward 수량
}
