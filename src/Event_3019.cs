using System.Collections.Generic;

public class Result_3019 : Result_JsonBase
{
	public Result_3019_Data data;	// 응답 데이터

	public class Result_3019_Data
	{
		/// <summary>
		/// step is how far this roll moved; myStep is the player's position after it.
		/// </summary>
		public int step;	// 이동 칸 수
		public int myStep;	// 나의 이동 칸 수
		/// <summary>
		/// myFinish is the new star total, which selects a MarbleFinishReward by finishCount.
		/// </summary>
		public int myFinish;	// 나의 별 수
		/// <summary>
		/// Remaining dice after the roll, used to refresh the count without a separate request.
		/// </summary>
		public int myDiceCount;	// 보유 주사위 수량
	}
}




public class Result_3020 : Result_JsonBase
{
	public Result_3020_Data data;
	
	public class Result_3020_Data
	{
		public long	startTime;	// 이벤트 시작 시간
		public long	endTime;	// 이벤트 끝나는 시간
		public long	resetTime;	// 일 초기화 시간
		public int maxDayRoulette;	// 일일 최대 룰렛 수량
		public int finishCount;	// 나의 별 갯수
		public int myCount;	// 강화횟수
		public int dayGetCount;	// 오늘 강화횟수
		public string event_header_img;	// 이벤트 상단 이미지
		public string event_body_img;	// 이벤트 중단 이미지

		/// <summary>
		/// The roulette reply reuses the marble step and finish reward shapes.
		/// </summary>
		public List<MarbleStepReward> roulette_reward_list;	// 단계별 reward
		public List<MarbleFinishReward> finish_reward_list;	// 별별별 reward
	}
}

public class Result_3021 : Result_JsonBase
{
	public Result_3021_Data data;

	public class Result_3021_Data
	{
		public int point;
	}
}

public class Json_3022 : UnityJsonDataHeader
{
	public Json_3022()
	{
	}
	
	
	public int point{ get; set;}
}

public class Result_3022 : Result_JsonBase
{
	public Result_3022_Data data;

	public class Result_3022_Data
	{
		public int point;
		public int myFinish;
		public int myCount;
	}
}
