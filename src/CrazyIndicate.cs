/*
 * Runs a timed window in which a pending crazy effect can be blocked. StartCrazy resets the result
 * flags. For a non-negative player rank it shows a full gauge with the countdown stopped; a
 * negative rank shows goCrazy at once. FinishScaleGauge then starts a countdown whose length
 * depends on the fish level, and Update drains the gauge. If the gauge reaches zero without a
 * successful CancelCrazy, goCrazy appears. FinishScaleCrazy and FinishCancelDone record the
 * outcome that GetState reports.
 */
using UnityEngine;

/// <summary>
/// Crazy indicate.
/// </summary>
public class CrazyIndicate : MonoBehaviour 
{
	private const float CRAZY_INPUT_TIME							= 0.3f; // 블럭 입력 시간 (초)
	
	public GameObject	goCrazy;
	public GameObject	goCrazyGauge;
	public GameObject	goCrazyBlock;
	public UISprite		sprGauge;
	
	/// <summary>
	/// bTimer gates the countdown in Update. fWaitFullTime keeps the starting value so the gauge
	/// fill can be shown as a fraction of it.
	/// </summary>
	bool				bTimer;
	float				fWaitTime;	
	float				fWaitFullTime;	
	/// <summary>
	/// m_bCancelCrazy stops Update from showing goCrazy after a block. The two Done flags are set
	/// only by the Finish callbacks and are read by GetState.
	/// </summary>
	bool				m_bCancelCrazy;
	bool				m_bDoneCrazy;
	bool				m_bDoneCancel;
	
	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update () 
	{
		if(bTimer == true)
		{
			float	delta	= Time.deltaTime;
			// The countdown pauses while the interval tutorial plays, so the window cannot expire
			// during that tutorial step.
			if( TutorialMgr.Instance().IsPlayingTutorial( (int)TutorialMgr.TUTORIAL_TYPE.INTERVAL_eType ) == false )
				fWaitTime	-= delta;
			
			if(fWaitTime <= 0.0f)
			{
				bTimer					= false;
				fWaitTime				= 0.0f;
				
				if(m_bCancelCrazy==false)
				{
					goCrazy.SetActive(true);
					goCrazyGauge.SetActive(false);	
					BattleUI.Instance().BlockCrazy_indicator.SetActive(false);			
				}
			}
			
			// Example: level 3 gives 0.8 s, so after 0.4 s the fill is 0.5. The fill ends at
			// exactly 0 because fWaitTime is clamped above.
			sprGauge.fillAmount	= fWaitTime / fWaitFullTime;
		}
	}
	
	/// <summary>
	/// Hides the crazy.
	/// </summary>
	public void HideCrazy()
	{
		goCrazy.SetActive(false);
		goCrazyBlock.SetActive(false);
		goCrazyGauge.SetActive(false);		
		bTimer					= false;
	}
	
	public void ShowBlockCrazy( bool isActive )
	{
		// Each child is toggled along with the parent, so the children match the parent's state
		// when it is shown again.
		int count = goCrazyBlock.transform.childCount;
		goCrazyBlock.SetActive(isActive);
			
		for( int i=0; i< count;i++)
		{
			goCrazyBlock.transform.GetChild(i).gameObject.SetActive( isActive );
		}
			
	}
	
	/// <summary>
	/// Starts the crazy.
	/// </summary>
	public void StartCrazy()
	{
		m_bDoneCrazy			= false;
		m_bCancelCrazy			= false;
		m_bDoneCancel			= false;
		
		if (Player.Instance().Rank < 0)
		{
			goCrazy.SetActive(true);
			goCrazyBlock.SetActive(false);
			goCrazyGauge.SetActive(false);
		}
		else
		{
			goCrazyGauge.SetActive(true);
			goCrazy.SetActive(false);
			goCrazyBlock.SetActive(false);
			sprGauge.fillAmount	= 1.0f;
			bTimer				= false;
		}
	}
	
	/// <summary>
	/// Finish Crazy에서 호출
	/// </summary>
	public void FinishScaleCrazy()
	{
		m_bDoneCrazy			= true;	
	}

	/// <summary>
	/// Finishs the hiding gauge.
	/// </summary>
	public void FinishScaleGauge()
	{
		bTimer					= true;
		// Levels below 2 get 1.2 s, and each higher level shortens the window, down to
		// CRAZY_INPUT_TIME (0.3 s) for level 6 and above.
		int level				= (int)GameData.Instance().fishData.level;
		if(level < 2)
		{
			fWaitTime			= 1.2f;			
		}
		else if(level == 2)
		{
			fWaitTime			= 1.0f;			
		}
		else if(level == 3)
		{
			fWaitTime			= 0.8f;			
		}
		else if(level == 4)
		{
			fWaitTime			= 0.5f;			
		}
		else if(level == 5)
		{
			fWaitTime			= 0.4f;			
		}
		else
		{
			fWaitTime			= CRAZY_INPUT_TIME;			
		}

		fWaitFullTime			= fWaitTime;
		BattleUI.Instance().BlockCrazy_indicator.SetActive(true);
		
		// With VIP auto on, the block happens at once instead of waiting for input, and no
		// tutorial starts.
		if(BattleUI.Instance().reelControl.GetVipAuto())
		{
			CancelCrazy();			
		}
		else
		{
			TutorialMgr.Instance().StartTutorial((int)TutorialMgr.TUTORIAL_TYPE.INTERVAL_eType);	
		}
	}
	
	public void FinishCancelDone()
	{
		m_bDoneCancel			= true;
		HideCrazy();	
	}
	
	/// <summary>
	/// Blocks the crazy button
	/// </summary>
	public void CancelCrazy()
	{
		if(Player.Instance().Rank >= 0 && TutorialMgr.Instance().isPossBlockCrazy())
		{
			// This only acts while the countdown runs or the gauge is still shown. Once goCrazy is
			// visible it does nothing more, although the indicator is hidden in either case.
			if(bTimer == true || goCrazyGauge.activeSelf == true)
			{
				if(goCrazy.activeSelf == false)
				{
					bTimer					= false;
					m_bCancelCrazy			= true;
					goCrazyGauge.SetActive(false);
					goCrazyBlock.SetActive(true);
					SoundManager.Instance().PlaySndOne(SoundManager.eSoundIndex.BlockCrazy);
					
					SetTheHookMgr.Instance().CreateBlockCrazyFever( goCrazyBlock.transform );
					
					if( TutorialMgr.Instance().IsPlayingTutorial( (int)TutorialMgr.TUTORIAL_TYPE.INTERVAL_eType ) == true )
						TutorialMgr.Instance().NextStep();
				}
				BattleUI.Instance().BlockCrazy_indicator.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Indicates how to crazy
	/// </summary>
	/// <returns> The state.</returns>
	public int GetState()
	{		
		// CRAZY takes precedence when both Done flags are set.
		if (m_bDoneCrazy == true)
			return (int)INDICATE_STATE.CRAZY;
		
		if (m_bDoneCancel == true)
			return (int)INDICATE_STATE.CANCEL;

		return (int)INDICATE_STATE.READY;		
	}
	
	public bool IsWaitBlockInput()
	{
		if( BattleUI.Instance().reelControl.GetVipAuto() == true )
		{
			return false;
		}
		
		// Under VIP auto this is false, because FinishScaleGauge issues CancelCrazy itself.
		return (bTimer == true || goCrazyGauge.activeSelf == true);
	}
}
