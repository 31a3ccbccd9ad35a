/// <summary>
/// Battle states. The first twelve index StateManager's GameSystem list in the order Start adds
/// them, so they must keep these numbers; code also tests "&lt;= state_Battle" and "&lt; state_Cast".
/// The last ones have no system of their own.
/// </summary>
public enum eState
{
	state_Idle = 0,
	state_Cast,
	state_Lure,
	state_Battle,
	state_Catch,
	state_Failed,
	state_Result,
	state_Reward,
	state_Pause,
	state_HelpPause,
	state_RivalBattleResult,
	state_FinishRivalBattle,
	state_WaitHook,
	state_None,
	// The idle state seen from the UI: back key leaves the battle and the top menu shows.
	state_Null = state_Idle,
	// The idle state seen from the battle camera: the loading zoom and the view changes ease in.
	state_Intro = state_Idle,
}

/// <summary>
/// What CrazyIndicate.GetState returns: nothing yet, blocked in time, or missed (the fish rages).
/// </summary>
public enum INDICATE_STATE
{
	READY = 0,
	CANCEL = 1,
	CRAZY = 2,
}

/// <summary>
/// Reel bonus index for RF2UI_Control.GetReelPlus (0 power ... 5 exp); the fever gauge gain uses
/// the reel's flick action bonus, index 2, beside the lure's.
/// </summary>
public enum eReelAbility
{
	FeverGauge = 2,
}

/// <summary>
/// Values of ReelControl.ReelState (an int): 0 idle, 1 held, 2 winding.
/// </summary>
public static class ReelState
{
	public const int PRESSED = 1;
}
