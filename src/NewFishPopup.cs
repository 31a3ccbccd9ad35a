/*
 * Popup for newly found fish or new records. ShowPopup hides every part, writes "+count" into the
 * chosen group's label, then shows only that group with the base window. OnFinishOpenPopup later
 * reveals the shared group and the effect. OnClickClose hides everything and resumes the tutorial.
 */
using UnityEngine;

public class NewFishPopup : MonoBehaviour
{
	public GameObject	goBaseWindow;
	public GameObject	goNewFishGrp;		// 새 물고기 정보 영역
	public GameObject	goNewRecordGrp;		// 새 기록 정보 영역
	public GameObject	goNewGrp;
	
	public UILabel		labNewFishCount;
	public UILabel		labNewRecordCount;
	
	public GameObject	goEffect;
	
	public void ShowPopup( bool isNewFish, int count )
	{
		goEffect.SetActive( false );
		
		goBaseWindow.SetActive( false );
		
		goNewGrp.SetActive( false );
		goNewFishGrp.SetActive( false );
		goNewRecordGrp.SetActive( false );
		
		if( isNewFish == true )
		{
			labNewFishCount.text = "+" + count.ToString();
			goNewFishGrp.SetActive(true);
			goNewRecordGrp.SetActive( false );
		}
		else
		{
			labNewRecordCount.text = "+" + count.ToString();
			goNewFishGrp.SetActive(false);
			goNewRecordGrp.SetActive( true );
		}
		
		this.gameObject.SetActive( true );
		goBaseWindow.SetActive( true );
	}
	
	public void OnFinishOpenPopup()
	{
		goNewGrp.SetActive( true );
		goEffect.SetActive( true );
	}
	
	public void OnClickClose()
	{
		goBaseWindow.SetActive( false );
		goEffect.SetActive( false );
		
		goNewGrp.SetActive( false );
		
		this.gameObject.SetActive(false);
		
		TutorialMgr.Instance().ResumeTutorial();
	}
}
