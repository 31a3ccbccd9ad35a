using System.Collections.Generic;

/// <summary>
/// One goal of a bingo square: GoalTicketCount tickets of kind TicketNum to hand in, TicketCount of
/// them held. For a line square the goals are the other squares of the line (TicketNum is the
/// square, TicketCount 1 once it is done).
/// </summary>
public class BingoGoalData
{
	public int TicketNum;
	public int TicketCount;
	public int GoalTicketCount;
}

/// <summary>
/// One square of a bingo board: questType 1 hands in tickets, 2 completes a line.
/// </summary>
public class BingoQuestData
{
	public int questNumber;
	public int questType;
	public int rewardID;
	public int rewardCount;
	public int isDone;
	public List<BingoGoalData> goal_list;
}

/// <summary>
/// Bingo event state: time window in UTC milliseconds, pictures, the ticket chances by fish level,
/// the player's tickets (index 0 is ticket 1) and both boards' 50 squares in board order.
/// </summary>
public class Result_3029 : Result_JsonBase
{
	public Result_3029_Data data;

	public class Result_3029_Data
	{
		public long startTime;
		public long endTime;
		public string event_header_img;
		public string event_body_img;
		public List<BingoTicketRatio> ticket_ratio;
		public List<int> myTicket;
		public List<BingoQuestData> quest_list;
	}
}

/// <summary>
/// Claims the reward of the square the bingo popup sent.
/// </summary>
public class Json_3030 : UnityJsonDataHeader
{
	public int questNumber;

	public Json_3030()
	{
		questNumber = EventManager.instance().mBingoEvent.m_iRewardQuestNumber;
	}
}

/// <summary>
/// ret 1 claimed, 2 the event has ended, 3 claimed and every square is done.
/// </summary>
public class Result_3030 : Result_JsonBase
{
	public Result_3030_Data data;

	public class Result_3030_Data
	{
		public int questNumber;
		public List<int> myTicket;
	}
}

/// <summary>
/// Adds the ticket the caught fish carried.
/// </summary>
public class Json_3031 : UnityJsonDataHeader
{
	public int ticketNum;

	public Json_3031()
	{
		ticketNum = EventManager.instance().mBingoEvent.GetBingoFishTicket();
	}
}

public class Result_3031 : Result_JsonBase
{
	public Result_3031_Data data;

	public class Result_3031_Data
	{
		public List<int> myTicket;
	}
}
