/// <summary>
/// Tournament window state from TournamentDataMgr.GetTournamentStatus.
/// </summary>
public enum TOURNAMENT_STATUS
{
	Close = 0,
	Ready,
	Open,
}

/// <summary>
/// Page shown by the roulette, time attack and marble event popups.
/// </summary>
public enum Roulette_State
{
	None = 0,
	BasicInfo,
}

public enum TimeAttack_State
{
	BasicInfo = 0,
	Ranking,
	Reward,
}

public enum Marble_State
{
	BasicInfo = 0,
}

/// <summary>
/// ret of the roulette replies 3021/3022 (1 success, 2 the event has ended).
/// </summary>
public enum Roulette_Result
{
	NetworkError = 0,
	Success = 1,
	EventEnd = 2,
	NotRemainCount = 3,
}

/// <summary>
/// Championship popup tab.
/// </summary>
public enum Champs_Type
{
	Weekly = 0,
	Hof,
	LastWeek,
}

/// <summary>
/// Ranking kind sent as Json_7301.type (0 daily, 1 weekly, 2 monthly; 3 last week's).
/// </summary>
public enum eRANK_TYPE
{
	WEEKLY = 1,
	LASTWEEK = 3,
}

/// <summary>
/// Daily mission quest ids start here (slot n is quest 20000 + n).
/// </summary>
public enum eDailyMission
{
	MISSIONNO_MIN = 20000,
}
