using UnityEngine;

public class FlickAction : MonoBehaviour{
	//멤버필드

	public VFX_FlickSuccess	prf_ficksuccess;

	// 미니게임 대기 상태에서 활성화 했을 경우 true
	// 미니게임을 실행할때(ex 최초 낚싯대를 올렸을 경우 비활성화 상태) false
	private bool isActiveSuccess;

	//초기화 함수
	void Start(){
		prf_ficksuccess.gameObject.SetActive(false);
		prf_ficksuccess.SetFlickSucceDisable();
	}

	//미니게임 종료
	//게이지 애니메이션 종료 및 게이지 비활성화
	public void EndFlickAnim(){
		prf_ficksuccess.gameObject.SetActive(false);
		prf_ficksuccess.SetFlickSucceDisable();
	}

	//미니게임 게이지 값 설정
	//v:변환시킬 게이지의 값
	public void SetFlickGaugeValue(float v){
		if(prf_ficksuccess.gameObject.activeSelf)
		{
			prf_ficksuccess.sprite_round_bar.fillAmount = v;
			// Shows the value as a whole percentage, truncated rather than rounded: 0.999 displays
			// as 99.
			prf_ficksuccess.label_Percentage_Value.text = "" + (int)(v*100);
		}
	}

	//게이지 비활성화
	public void EndFlickGuage(){
		prf_ficksuccess.gameObject.SetActive(false);
		prf_ficksuccess.SetFlickSucceDisable();
	}

	//게이지 활성화
	public void ShowFlickGuage(){
		// Both conditions are needed; a gauge that was already hidden when HideFlickGuage ran
		// stays hidden.
		if(FlickActionManager.Instance().FlickActionEnable && isActiveSuccess)
		{
			prf_ficksuccess.gameObject.SetActive(true);
		}
	}

	//게이지 비활성화
	public void HideFlickGuage(){
		// Remembers whether the gauge was visible so ShowFlickGuage only brings it back if it was
		// showing before being hidden.
		isActiveSuccess = prf_ficksuccess.gameObject.activeSelf;
		prf_ficksuccess.gameObject.SetActive(false);
	}
}
