/*
 * Runs a timed flick gauge. SetFlickActionNew arms it with a normal duration and a longer
 * power-mode duration. Update stays blocked while the public bFlickAction_Before flag is true, so
 * other code must clear that flag before timing starts. FlickActionStart switches to the
 * power-mode duration and restarts the timer. Each frame Update turns elapsed time into
 * actionValue on a 0 to 100 scale. When time runs out, it resets the action and starts a cooldown
 * counted in frames, during which nothing else runs.
 */
using UnityEngine;

public class FlickActionManager : MonoBehaviour
{
    static FlickActionManager inst = null; 

    float flickTimer = 0f;    
    float flickTimerPowerMode = 0f;
    float flickTimerUpdate = 0f;  // Update에서만 시간 계산용입니다..
    float exMaxFlickTime = 0f;
    int curCoolTime = 0;
    
    float timer = 0;
    float actionValue;

    float actionDelta;  // 컨트롤
    float helpAddTime;  // 컨트롤 도움 시간

    bool bFlickAction = false;  // 동작 가능 여부
    bool bPowerMode = false;
    bool bGauageUp;
    public float maxFlickTime = 1f;
    public int flickCoolTime = 300;
    public int maxFlickCount = 3;

    bool pause = false;

    [System.NonSerialized]
    public bool bFlickAction_Before = false; //Flick버튼 타이머 시작전 준비 시간
      

    public float ExMaxFlickTime
    {
        set
        {
            exMaxFlickTime = value;
        }
    }

    public float FlickTimer
    {
        get
        {
            return flickTimer;
        }

        set
        {
            flickTimer = value;
        }
    }

    public float MaxFlickTime
    {
        get { return maxFlickTime; }
        set { maxFlickTime = value; }
    }

    public float ActionValue
    {
        get
        {
            return actionValue;
        }
    }

    public bool FlickActionEnable
    {
        get
        {
        	return bFlickAction;
        }
    }

    public int FlickCoolTime
    {
        get
        {
            return curCoolTime;
        }
    }

    public bool PowerMode
    {
        get
        { return bPowerMode; }
    }

    public static FlickActionManager Instance()
    {
        if (inst == null)
        {
            inst = FindObjectOfType(typeof(FlickActionManager)) as FlickActionManager;
        }

        return inst;
    }

    void Start()
    {
    
    }
    
    void Update()
    {
        // A pause only holds outside tutorial 1; during that tutorial, Update keeps running.
        if (pause == true && TutorialMgr.Instance().IsPlayingTutorial(1) == false)
        {
            return;
        }
        if (bFlickAction_Before == true)
        {
            return;
        }
        if (curCoolTime > 0)
        {
            // The cooldown is counted in frames, not seconds, so the default 300 lasts 300 Update
            // calls.
            curCoolTime--;
            return;
        }

        if (bFlickAction == true)
        {
            if (bPowerMode == true)
            {
                flickTimerUpdate = flickTimerPowerMode;
            }
            else
            {
                flickTimerUpdate = flickTimer;    
            }
            // Tutorial일 경우 체감 처리 안함.(일단 넘어가지 않도록 하기 위함)
            if (TutorialMgr.Instance().IsPlayingTutorial(1) == false) 
            {
	            float time = Time.deltaTime;
	            // While help time remains it is used up first, and the main timer stands still.
	            if (helpAddTime > 0)
	            {
	                helpAddTime -= time;
	            }
	            else
	            {
	                timer += time;
	            }
            }
            // Elapsed share as a percentage. With a timer of 1.5 and a duration of 3, this gives
            // 50, so a draining gauge shows 50.
            actionDelta = 100 * timer / flickTimerUpdate;

            // When time runs out, the action ends, the durations are zeroed, the lucky item flag
            // is cleared, the buff UI is updated and the frame cooldown begins.
            if (timer >= flickTimerUpdate)
            {
                bFlickAction = false;
                bPowerMode = false;
                timer = 0f;
                flickTimerUpdate = flickTimerPowerMode = flickTimer = 0f;
                curCoolTime = flickCoolTime;
                Player.Instance().UseOneLuckyItem = false;
                RF2UI_Control.instance().SetBuffIcon(1, true);
                RF2UI_Control.instance().Buff_Middle_grp[2].SetActive(false);
            }

            if (bGauageUp)
            {
                actionValue = actionDelta;
                if (actionValue > 100)
                {
                    actionValue = 100;
                    bGauageUp = false;
                }
            }
            else
	        {
                actionValue = 100 - actionDelta;
                if (actionValue < 0)
                {
                    actionValue = 0;
                }
	        }
        }
    }

    public float GetPowerModeTime()
    {
        //(timer/flickTimer)로 계산하면 안됨 : 
        float result = (timer * 3.0f) / flickTimerUpdate;

        if (result >= 1f)
        {
            result = 1f;
        }

        return result;
    }

    /// <summary>
    /// 지금부터는 이녀석을 에어맥스 타이밍...
    /// </summary>
    public void SetFlickActionNew()
    {
        Player player = Player.Instance();
        bFlickAction_Before = true;
        bFlickAction = true;
        flickTimer = maxFlickTime;

        // A lucky item doubles the base duration.
        if (player.UseOneLuckyItem == true)
        {
            flickTimer *= 2f;
    		
        }

        /* 한박자 쉴때 소수점이 포함하도종 함...
         * 5.1117 * 1.5 = 7.66755 이런식으로 소수점이 결과값에 붙는다...
         * 그러므로 TRUNC으로 소수점을 날리자...
        */
        flickTimerPowerMode = (float)System.Math.Truncate(flickTimer * 1.5f);

        // Example: maxFlickTime 1 with a lucky item gives 2, truncated 3, plus exMaxFlickTime.
        // Without the item, 1.5 truncates to 1.
        flickTimerPowerMode += exMaxFlickTime;
        timer = 0f;
        actionValue = 100f;
        bGauageUp = false;

        
        RF2UI_Control.instance().ShakeTensionOnce();

    }

    public void FlickActionStart()
    {
        // The timer restarts, so the power-mode duration counts from this call and not from
        // arming.
        bPowerMode = true;
        bGauageUp = false;
        timer = 0f;
        helpAddTime = 0f;

        if (TutorialMgr.Instance().IsPlayingTutorial(1))
        {
            TutorialMgr.Instance().NextStep();
        }
    }

    public void SetAddTime(float time)
    {
        helpAddTime = time;
    }

    public void FlickChaceForce()
    {
        bFlickAction = true;
        // A 500-second duration keeps the gauge from running out in practice.
        flickTimerPowerMode = flickTimer = 500f;
        timer = 0f;
        actionDelta = 100f / flickTimer;
        actionValue = 100;
        bGauageUp = false;
    }

    /// <summary>
    /// Also clears the cooldown, so the action can be armed again at once.
    /// </summary>
    public void FlickActionReset()
    {
        bFlickAction = false;
        bPowerMode = false;
        bGauageUp = false;
        flickTimer = 0f;
        flickTimerPowerMode = 0f;
        flickTimerUpdate = 0f;
        timer = 0f;
        curCoolTime = 0;
        actionValue = 0f;
    }

    public void Pause()
    {
        pause = true;
        if (TutorialMgr.Instance().IsPlayingTutorial(1) == false)
        {
            BattleUI.Instance().flickActionUI.HideFlickGuage();
            BattleUI.Instance().flickActionUI.gameObject.SetActive(false);
        }
    }

    public void Resume()
    {
        pause = false;
        BattleUI.Instance().flickActionUI.ShowFlickGuage();
        BattleUI.Instance().flickActionUI.gameObject.SetActive(true);
    }
}
