using System.Collections.Generic;

public class Result_3018 : Result_JsonBase
{
	public Result_3018_Data data;	// 응답 데이터

	public class Result_3018_Data
	{
		public long	startTime;	// 이벤트 시작 시간
		public long	endTime;	// 이벤트 끝나는 시간
		public long	resetTime;	// 일 초기화 시간
		public int maxDayDice;	// 일일 최대 보유 주사위 수량 = 일일 최대 획득 주사위량
		public int myStep;	// 나의 진행 스텝
		public int finishCount;	// 나의 누적 별 수
		public int myDice;	// 보유 주사위 수량
		public int dayGetDice;	// 오늘 획득한 주사위 수량
		public string event_header_img;	// 이벤트 상단 이미지
		public string event_body_img;	// 이벤트 중단 이미지
		/// <summary>
		/// Step rewards are keyed by dStep; finish rewards are keyed by star count.
		/// </summary>
		public List<MarbleStepReward> step_reward_list;	// 단계별 reward
		public List<MarbleFinishReward> finish_reward_list;	// 별별별 reward
	}
}

public class MarbleStepReward
{
	public int dStep;	// step
	public int rewardID; // reward ID
	public int rewardCount;	// reward 수량
}

public class MarbleFinishReward
{
	public int finishCount;	// 별 획득 갯수
	public int rewardID;	// reward ID
	public int rewardCount;	// reward 수량
}
