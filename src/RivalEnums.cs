/// <summary>
/// Battle state of one rival or friend row, set from the battle log flags of the ranking data.
/// </summary>
public enum RivalBattleKind
{
	NoBattle = 0,
	RequestBattle,
	ReceiveBattle,
	ViewResult,
	EndBattle_WIN,
	EndBattle_Lose,
	EndBattle_Draw,
	ExpiredTime,
}

/// <summary>
/// Page the rival popup shows (None = first open).
/// </summary>
public enum RivalViewKind
{
	None = 0,
	Result,
	RivalRank,
	WorldRank,
	Desc,
	LastBattle,
	ChangeLeague,
	TodayLeague,
	WaitRsult,
}

/// <summary>
/// League group numbers; group 0 is the rookie league (no league yet).
/// </summary>
public enum RivalGroup
{
	RookiLeague = 0,
}

/// <summary>
/// Rival battle effect sounds; the value indexes RivalManager.audioClip.
/// </summary>
public enum SoundNum
{
	EFF_VS = 0,
	EFF_ROUND,
	EFF_SUCC,
	EFF_LIGHTON,
	EFF_ROUNDON,
	EFF_WIN,
	EFF_LOSE,
}

/// <summary>
/// Whether a rival round has a battle log, and whether it is the best one.
/// </summary>
public enum LogState
{
	None = 0,
	Exist_LOG,
	Exist_Best,
}

/// <summary>
/// Kind of row in the friend lists.
/// </summary>
public enum Friend_Type
{
	GameFriend = 0,
	FacebookFriend,
	RecommandFriend,
	Myinfo,
}
