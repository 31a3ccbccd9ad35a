/*
 * Turns a leftward horizontal drag on the slider into the start of fever time. OnPressSlider
 * begins tracking, and Update feeds each change in the first touch's x to CheckMoveDistance. The
 * running total triggers ShowDrag once it passes -75. On release, a total below -75 also triggers
 * ShowDrag, and any other total is reset to 0. isUse blocks further tracking after ShowDrag until
 * the object is enabled again, and FinishDrag hands over to the fever display and deactivates the
 * object.
 */
using UnityEngine;

public class BattleSliderEvent : MonoBehaviour {
	
	public GameObject go_charge;
	public TweenAlpha twa_Blink_00;
	public TweenPosition twp_Blink_00;

	public TweenAlpha twa_Blink_01;	
	public TweenPosition twp_Blink_01;
	
	public TweenPosition twp_SetTheHook_Slider_new; //슬라이더 잡아당기는 트위닝
	public TweenAlpha twa_SetTheHook_Slider_White; // 클릭하고 슬라이더 나타날 때 트위닝
	
	public GameObject go_setTheHook_drag; // 드래그 오브젝트
	public TweenPosition twp_SetTheHook_drag; //드래그 퐁당
	public TweenAlpha twa_SetTheHook_drag; // 드래그 fade
	
	public TweenPosition twp_Flush_00; // 번개 패스
	public TweenPosition twp_Flush_01;
	public TweenPosition twp_Flush_02;
	
	public TweenScale tws_Flush_00; //번개 스케일
	public TweenScale tws_Flush_01;
	public TweenScale tws_Flush_02;
	
	private bool isPress = false;
	/// <summary>
	/// -9999999f marks that no touch x has been sampled since the last press, so the first sample
	/// only sets the baseline.
	/// </summary>
	private float beforeX = -9999999f;
	/// <summary>
	/// Accumulated drag distance, kept between -300 and 0.
	/// </summary>
	private float mx = 0;
	private float nowX = 0;
	
	private bool isUse = false;
	
	void OnEnable()
	{
		isUse = false;
		mx = 0;
	}
	
	void Update () {
		if (isPress && Input.touchCount > 0)
		{
			if (beforeX == -9999999f)
			{
				beforeX = nowX = Input.touches[0].position.x;
			}
			else
			{
				nowX = Input.touches[0].position.x;
				if(beforeX != nowX)
				{
					CheckMoveDistance(nowX - beforeX);
					beforeX = nowX;
				}
			}
			
		}
	}
	
	// 클릭 시, 업이벤트가 발생하지 않았을 때, 다시 초기상태로 돌림 : 들어가기 강화 버튼.
	public void ResetDistance()
	{
		if(isUse) return; 
		mx = 0;
	}
	
	public void CheckMoveDistance(float offset)
	{
		// Adds the offset and clamps the total: any net rightward drag resets it to 0, and it
		// never goes below -300. Passing -75 clears isPress, so OnReleaseSlider will not call
		// ShowDrag a second time. For example, moves of -40 and -50 give -90, which starts the
		// drag; a move of +20 from 0 stays at 0.
		if(isUse) return;
		
		mx += offset;
	   
		if(mx > 0){ //오른쪽으로 끌어당기면 리셋
			mx = 0;
		}else if( mx < -300 ){ // 충분히 끌어당길 경우
			mx = -300;
		}
		
		if(mx < -75)
		{
			isPress = false;
			ShowDrag();
		}
		
	}
	
	public void ShowDrag()
	{
		if(TutorialMgr.Instance().IsPlayingTutorial(1))
		{
			TutorialMgr.Instance().GoFever();
		}
		
		RF2UI_Control.instance().TensionGague_grp.FeverGaugeFullGrp.StartFeverTime();
		
		// Setting isUse makes later moves and ResetDistance calls do nothing until OnEnable clears
		// it.
		isUse = true;
		BattleUI.Instance().Fever_indicator.SetActive(false);
		RF2UI_Control.instance().TensionGague_grp.FeverGauge.gameObject.SetActive(false);
		RF2UI_Control.instance().TensionGague_grp.FeverDrag.SetActive(true);
	}
	
	public void FinishDrag()
	{
		RF2UI_Control.instance().ShowFever();
		ShowOFFSetTheHook();
		
		this.gameObject.SetActive(false);
	}
	
	// 강화 다 끝난 상태로 초기화, 강화버튼 제거
	public void ShowOFFSetTheHook()
	{
		BattleUI.Instance().Fever_indicator.SetActive(false);
		RF2UI_Control.instance().TensionGague_grp.FeverGauge.gameObject.SetActive(true);
		RF2UI_Control.instance().TensionGague_grp.FeverDrag.SetActive(false);
		go_charge.SetActive(false);
		go_setTheHook_drag.SetActive(false);
		
		go_charge.transform.localPosition = Vector3.zero;
	}
	
	//강화버튼 보여주기
	public void ShowSetTheHookBtn(bool bFirst)
	{
		BattleUI.Instance().Fever_indicator.SetActive(true);
		
		if(StateManager.Instance().gameState == eState.state_Battle)
		{
			if ( TutorialMgr.Instance().IsPlayingTutorial(1) == true )
			{
				TutorialMgr.Instance().NextStep();
			}
		}
	}
	
	public void OnPressSlider(GameObject go)
	{
		isPress = true;
		mx = 0;
		beforeX = -9999999f;
	}
	public void OnReleaseSlider(GameObject go)
	{
		if(isPress)
		{
			isPress = false;
			if(mx < -75)
			{
				ShowDrag();
			}else{
				ResetDistance();
			}
		}
	}
}
