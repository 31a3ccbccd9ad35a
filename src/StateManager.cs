/*
 * Runs the game as a state machine with one GameSystem per eState value, kept in gameSystems so
 * that a list index equals the enum value. Change requests only record the new state and notify
 * the enabled IStateObjects at once. The swap itself happens in the next Update, which ends the
 * old system, switches, and starts the new one; frames without a pending change call the current
 * system's Update instead. Touches from TouchManager go straight to the current system.
 */
using UnityEngine;
using System.Collections;

public class StateManager : MonoBehaviour, TouchObject
{
    static private StateManager inst = null;

    // Older name for the idle state (ready to cast).
    public static class GameState { public const eState State_Ready = eState.state_Idle; }

	public FishStateManager	fishStateMan;
	public GameObject		sceneRoot;

	private	eState			curState;		// current state.
	private	eState			prevState;		// previous state.

	private ArrayList	stateObjects;
    private ArrayList gameSystems;
    private GameSystem curSystem;
    /// <summary>
    /// Pending-swap flag; bSavedChange skips the old system's End, and bLoadedChange skips the new
    /// system's Start.
    /// </summary>
    private bool bChangeState;
    private bool bSavedChange;
    private bool bLoadedChange;

    public static StateManager Instance()
    {
        if (inst == null)
        {
            inst = FindObjectOfType(typeof(StateManager)) as StateManager;
        }
        return inst;
    }

    public eState gameState 
    {
        get
        {
            return curState;
        }
    }

    public eState gamePrevState
    {
        get 
        {
            return prevState;
        } 
    }

    void Awake()
    {
        stateObjects = new ArrayList();
        gameSystems = new ArrayList();
    }

    // Use this for initialization
    void Start() 
    {
        // The order of adds must match eState numbering, because Update indexes gameSystems with
        // (int)curState. Idle goes first and becomes the current system without a Start call.
        GameSystem idle = new cSystemIdle();
        if (idle == null) return;
        gameSystems.Add(idle);
        curSystem = idle;
        
        GameSystem cast = new cSystemCast();
        gameSystems.Add(cast);
        GameSystem lure = new cSystemLure();
        gameSystems.Add(lure);
        GameSystem battle = new cSystemBattle();
        gameSystems.Add(battle);
        GameSystem catch_fish = new cSystemCatch();
        gameSystems.Add(catch_fish);
        GameSystem failed = new cSystemFailed();
        gameSystems.Add(failed);
        GameSystem result = new cSystemResult();
        gameSystems.Add(result);
        GameSystem reward = new cSystemReward();
        gameSystems.Add(reward);
        GameSystem pause = new cSystemPause();
        gameSystems.Add(pause);
        GameSystem help_pause = new cSystemHelpPause();
        gameSystems.Add(help_pause);
        GameSystem rival_battle_result = new cSystemRivalBattleResult();
        gameSystems.Add(rival_battle_result);
        GameSystem finish_rival_battle = new cSystemFinishRivalBattle();
        gameSystems.Add(finish_rival_battle);
        TouchManager.AddObject(this, "StateManager-Start");
    }

	// Update is called once per frame
	void Update () 
    {
        // A negative state stops all processing, and ChangeState and its variants also refuse to
        // leave it.
        if (curState < 0) return;

        if (bChangeState)
        {
            // End runs on the outgoing system but receives the new state. Only one swap happens
            // per frame, so two changes in the same frame skip the middle system's Start and End.
            if(bSavedChange == false)
                curSystem.End(curState);
            bChangeState = false;
            curSystem = (GameSystem)gameSystems[(int)curState];
            if (bLoadedChange == false)
                curSystem.Start();
        }
        else
        {
            curSystem.Update();
        }

	}

    public void DeleteTouchObject()
    {
        TouchManager.DeleteObject(this, "StateManager-Delete");
    }

    public void AddTouchObject()
    {
        TouchManager.AddObject(this, "StateManager-Add");
    }

	void OnDestroy()
	{
		TouchManager.DeleteObject(this, "StateManager-OnDestory");
	}

	public void ChangeState(eState state)
	{
		if (curState < 0)
			return;

		if (state < 0)
			return;

		// Unlike SavedChangeState, requesting the current state here still triggers a full End and
		// Start.
		prevState = curState;
		curState = state;

		for (int i=0; i<stateObjects.Count; i++)
		{
			IStateObject obj = (IStateObject)stateObjects[i];
			if (obj.Enabled == true)
			{
				obj.ChangeState(state);
			}
		}

        bChangeState = true;
        bSavedChange = false;
        bLoadedChange = false;

        // Catch and Failed also show the battle fish or item preview.
        if (state == eState.state_Catch || state == eState.state_Failed)
            Fish_Preview.Instance().ShowOffBattleFishOrItem();
	}

    public void SavedChangeState(eState state)
    {
        // Same-state requests are ignored here, and the old system's End is skipped.
        if (curState < 0 || curState == state)
            return;

        if (state < 0)
            return;

        prevState = curState;
        curState = state;

        for (int i = 0; i < stateObjects.Count; i++)
        {
            IStateObject obj = (IStateObject)stateObjects[i];
            if (obj.Enabled == true)
            {
                obj.ChangeState(state);
            }
        }

        bChangeState = true;
        bSavedChange = true;
        bLoadedChange = false;
    }

    public void ChangePrevState()
    {
        if (curState < 0)
            return;
        
        // Swaps the current and previous states, so two calls in a row return to the first state.
        // The restored system's Start is skipped, while the old one still gets End.
        eState tempState = prevState;
        prevState = curState;
        curState = tempState;

        for (int i = 0; i < stateObjects.Count; i++)
        {
            IStateObject obj = (IStateObject)stateObjects[i];
            if (obj.Enabled == true)
            {
                obj.ChangeState(tempState);
            }
        }

        bChangeState = true;
        bSavedChange = false;
        bLoadedChange = true;
    }

    public void TouchBegin(Touch touch)
    {
        curSystem.TouchBegin(touch);
    }

    public void TouchMoved(Touch touch)
    {
        curSystem.TouchMoved(touch);
    }

    public void TouchEnded(Touch touch)
    {
        curSystem.TouchEnded(touch);
    }

    public void StartFishing()
    {
        // Honoured only in the idle state; the cast relies on the slot for state_Idle holding a
        // cSystemIdle.
        if (curState == eState.state_Idle)
            ((cSystemIdle)gameSystems[(int)eState.state_Idle]).StartFishing();
    }


}
