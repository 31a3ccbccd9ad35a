/*
 * Spawns fever points on the tension gauge and awards fever-bar points when the tension value
 * sweeps past them. In state 0, Update counts `_FTime` up to `m_fMakeTime` and then calls
 * `MakePoint(0)`. `MakePoint` places `PointSprite` at a random gauge fraction, starts its fade
 * tween and enters state 1. Each `checkTention` call compares the new tension with the previous
 * one. An upward crossing awards points through the round-robin `GaugeGet` pool and enters state
 * 2, and after 0.5 s Update chains a higher-kind point. `FinishAlpha` (from the tween) returns to
 * state 0, and `EndBattle` parks the manager in state -1.
 */
using UnityEngine;

public class SetTheHookMgr : MonoBehaviour {

	/// <summary>
	/// Cached singleton, looked up lazily by `Instance()`.
	/// </summary>
	private static SetTheHookMgr inst = null;			// this instance

	public TweenAlpha Hook_Point_Alpha ;
	public UISprite 	PointSprite;
	public UISprite	PointFocusSprite;

	/// <summary>
	/// Pool of award effects used in turn; `m_iCurrentGetIndex` wraps to 0 at the array length.
	/// </summary>
	public VFX_SetTheHook_GaugeGet[] GaugeGet;
	int 	m_iCurrentGetIndex;

	/// <summary>
	/// `m_iCurrentKind` is the tier of the current point, starting at 0 and rising by one for each
	/// chained hit; `m_fPointValue` is the gauge fraction (0 to 1) where it sits; `m_fBeforeValue`
	/// is the previous tension, used to detect an upward crossing.
	/// </summary>
	int		m_iCurrentKind;
	float	m_fPointValue;
	float	m_fBeforeValue;

	/// <summary>
	/// Timer shared by states 0 and 2; it is reset to 0 on every state change.
	/// </summary>
	private float		 _FTime;

	// 마지막으로 친 시간부터 포인트 생성까지의 시간
	float	m_fMakeTime = 2.5f; 
	
	// 상태
	//0 : 포인트 만들기
	//1 : 포인트 알파 연출
	//2 : 피버 포인트 팝 연출
	//-1 : 영구정지
	int		state;



	bool pause = false;
	bool	isTutorialPoint = false;
	bool	isEnable = false;
	
	/// <summary>
	/// Searches the scene only while the cache is null, so it returns null if no instance exists.
	/// </summary>
	public static SetTheHookMgr Instance()
	{
		//  instance가 null인 경우에만 instance를 설정한다.
		if ( inst == null )
			inst = FindObjectOfType( typeof( SetTheHookMgr ) ) as SetTheHookMgr;
			
		return inst;
	}
	
	
	// Use this for initialization
	void Start () {
		m_iCurrentGetIndex = 0;
		// Leaves state 0 with a cleared timer, but `isEnable` stays false until `ResetHook`.
		brokenHook();
	}
	


	// Update is called once per frame
	void Update () {
		if(pause)return;
		if(!isEnable)return;
		
		if(state == 0)
		{
			// `MakePoint` clears `_FTime` even when it refuses to make a point, so a blocked
			// attempt is retried after another `m_fMakeTime` seconds.
			_FTime += Time.deltaTime;
			if(_FTime >=m_fMakeTime)
			{
				MakePoint(0);
			}
		}else 
		if(state == 2)
		{
			_FTime += Time.deltaTime;
			if(_FTime >=0.5f)
			{
				// Chaining raises the kind each time: 0, 1, 2, 3, and every kind from 2 up uses
				// the same value range.
				MakePoint(m_iCurrentKind+1);
			}
		}
	}

	public void ResetHook()
	{
		brokenHook();
		// Clearing the previous tension lets the first reading after a reset count as a crossing.
		m_fBeforeValue = 0;

		if( TutorialMgr.Instance().IsPossFever() == false )
		{
			RF2UI_Control.instance().TensionGague_grp.GoSetTheHookBar.SetActive(false);
			isEnable = false;
		}else
		{
			RF2UI_Control.instance().TensionGague_grp.GoSetTheHookBar.SetActive(true);
			isEnable = true;
		}

		pause = false;
	}

	//포인트 알파 없에기
	void brokenHook()
	{
		Hook_Point_Alpha.enabled = false;
		PointSprite.gameObject.SetActive(false);
		_FTime = 0;
		state = 0;
	}

	public void VipBrokenHook()
	{
		Hook_Point_Alpha.enabled = false;
		PointSprite.gameObject.SetActive(false);
		// Puts the timer 0.5 s short of `m_fMakeTime`, so the next point appears after 0.5 s
		// instead of 2.5 s.
		_FTime = m_fMakeTime-0.5f;
		state = 0;
	}


	//바 평화 검사.
	//참이면 작동, 거짓이면 패스
	bool isPossMake()
	{
		// No point while the fever bar is full, while the reel's flick vignette is showing, or
		// while the tutorial forbids fever.
		if( Player.Instance().SetTheHookBarValue >= 1f )
			return false;
		if( BattleUI.Instance().transform.parent.Find("UI Root_prefab_Reel").Find("Reel_Panel").gameObject.GetComponent<VFX_ReelFlickAction>()._isFlickVignette )
				return false;
			if( TutorialMgr.Instance().IsPossFever() == false )
				return false;
				
		return true;
	}

	public void MakePoint( int kind)
	{
		// The state is left as it is, so a refusal in state 2 retries after another 0.5 s.
		if (isPossMake()== false) {
			_FTime = 0;
			return;
		}
		
		isTutorialPoint = false;
		m_iCurrentKind = kind;
		float posX = 0;
		if(m_iCurrentKind == 0) 
		{
			m_fPointValue = Random.Range(0.5f,0.6f);
		}else
		if(m_iCurrentKind == 1) 
		{
			m_fPointValue = Random.Range(0.7f,0.8f);
		}else
		if(m_iCurrentKind >= 2) 
		{
			m_fPointValue = Random.Range(0.9f,0.95f);
		}

		//2015.02.04 피버포인트 생성 값 조정
		//랭크에 따라서 19레벨까진 레벨당 0.005만큼 줄어든다
		//20레벨부턴 초기값 유지
		int rank = Player.Instance().Rank;
		// Example: rank 10 with a rolled 0.55 gives 0.55 - 0.005*10 = 0.50; rank 20 or above keeps
		// the rolled value.
		if(rank < 20)
		{
			m_fPointValue -= 0.005f*(20-rank);
		}

		float Width = RF2UI_Control.instance().TensionGague_grp.Tension_gauge.width;
		// Left edge of the gauge plus `Width` times the fraction; for a gauge centred at 0 that is
		// 400 wide, a value of 0.5 gives -200 + 200 = 0.
		posX = RF2UI_Control.instance().TensionGague_grp.Tension_gauge.transform.localPosition.x - Width/2 + Width*m_fPointValue ;

		PointSprite.transform.localPosition = new Vector3( posX, 508, 0);
		PointSprite.gameObject.SetActive(true);
		PointFocusSprite.gameObject.SetActive(false);
		Hook_Point_Alpha.ResetToBeginning();
		
		if(m_iCurrentKind == 0) 
		{
			// The fade length is the window for hitting the point: 3 s for kind 0 and 2 s
			// otherwise, plus 5 s during tutorial 1.
			Hook_Point_Alpha.duration = 3;
		}
		if(m_iCurrentKind == 1) 
		{
			Hook_Point_Alpha.duration = 2;
		}
		if(m_iCurrentKind >= 2) 
		{
			Hook_Point_Alpha.duration = 2;
		}
		
		if( TutorialMgr.Instance().IsPlayingTutorial(1) )
		{
			Hook_Point_Alpha.duration += 5;
		}

		Hook_Point_Alpha.enabled = true;
		Hook_Point_Alpha.PlayForward();
		// State 1 ends either through a crossing in `checkTention` or through `FinishAlpha` when
		// the fade completes.
		state = 1;
		
		_FTime = 0;

	}
	
	public void checkTention( float tentionValue )
	{
		// Triggers 0.02 below the point. Example: a point at 0.55 triggers when the previous value
		// is under 0.53 and the new one is 0.53 or more, so holding tension above the line never
		// retriggers.
		float ValueOffset = m_fPointValue - 0.02f;

		if(state == 1 && m_fBeforeValue < ValueOffset && tentionValue >= ValueOffset)
		{
			Hook_Point_Alpha.enabled = false;
			CreateGetSetTheHookGauge();
			PointSprite.gameObject.SetActive(false);

			_FTime = 0;
			state = 2;
		}
		// Stored in every state, so a crossing needs a reading taken while state 1 is active.
		m_fBeforeValue= tentionValue;
	}

	public void CreateGetSetTheHookGauge()
	{
		// When making points is not allowed, the award goes ahead only if `isTutorialPoint` is
		// set.
		if (isPossMake()== false) {
			if(isTutorialPoint==false)
				return;
		}
		
		int getPoint = 0;
		// Kind 0 gives 1, kind 1 gives 2, kind 2 gives 5 and kind 3 gives 6, before the lure and
		// reel bonuses are added.
		if( m_iCurrentKind < 2)
			getPoint = m_iCurrentKind +1;
		else
			getPoint = m_iCurrentKind +3;

		getPoint += (int)LureManager.Instance().lureData.flickActionPlus + (int)RF2UI_Control.instance().GetReelPlus( (int)eReelAbility.FeverGauge);

		GaugeGet[m_iCurrentGetIndex].ShowGetPointEffect( getPoint, PointSprite.transform);
		m_iCurrentGetIndex++;
		if(m_iCurrentGetIndex >= GaugeGet.Length)m_iCurrentGetIndex = 0;
	}

	public void CreateBlockCrazyFever(Transform stTransform)
	{
		// Fixed base of 3 plus the same lure and reel bonuses, with the effect starting at the
		// given transform.
		int getPoint = 3;//필살 3포인트

		getPoint += (int)LureManager.Instance().lureData.flickActionPlus + (int)RF2UI_Control.instance().GetReelPlus( (int)eReelAbility.FeverGauge);

		GaugeGet[m_iCurrentGetIndex].ShowGetPointEffect( getPoint, stTransform);
		m_iCurrentGetIndex++;
		if(m_iCurrentGetIndex >= GaugeGet.Length)m_iCurrentGetIndex = 0;
	}

	//TweenAlpha 에서 호출 
	public void FinishAlpha()
	{
		// The point expired without a hit, so the manager goes back to state 0 with a fresh timer.
		brokenHook();
	}

	public void Pause()
	{
		pause = true;
		// Pausing stops this manager's timers only; a running fade is switched to ignore time
		// scale, and `Resume` switches it back.
		if(Hook_Point_Alpha.enabled)
		{
			Hook_Point_Alpha.ignoreTimeScale = true;
		}
	}
	
	public void Resume()
	{
		pause = false;
		if(Hook_Point_Alpha.enabled)
		{
			Hook_Point_Alpha.ignoreTimeScale = false;
		}
	}
	
	public void EndBattle()
	{
		brokenHook();
		// State -1 matches neither branch in Update, so no points appear until `ResetHook` brings
		// back state 0.
		state = -1;
	}

}
