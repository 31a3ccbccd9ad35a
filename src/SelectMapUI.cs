/*
 * Enters and leaves the map-select scene. StartUI re-parents the panel, shows map select through
 * RF2UI_Control and destroys the objects tagged TitleTag, MapCamera and CheckFBID. EndUI destroys
 * the panel and the TagMapSelect object, then unloads SceneMapSelect_New, and the back button runs
 * EndUI before switching to the title scene. Touch callbacks are empty.
 */
using UnityEngine;

public class SelectMapUI : MonoBehaviour, TouchObject {
	
	public	 SelectMapControl 	selectMapControl;
	public	 SelectMapPanel 	selectmapPanel;
	
	public AudioClip[] mapSnd;

	void Awake()
	{
	}
	
	void Start ()
	{
	}
	
	
	
	// Update is called once per frame
	void Update ()
	{
		// This sets selectMapControl's AudioSource volume each frame; MapSoundPlay uses the
		// AudioSource on this object.
		selectMapControl.GetComponent<AudioSource>().volume = SettingData.Instance().musicVolume;
	}
	
	public void StartUI()
	{
		selectmapPanel.SetParent();
		RF2UI_Control.instance().ShowSelectMap();
		
		// 불필요한 파일을 제거
		// 메인화면에서 GameObject타이틀을 삭제한다.
		NGUITools.Destroy(GameObject.FindGameObjectWithTag("TitleTag"));
		NGUITools.Destroy(GameObject.FindGameObjectWithTag("MapCamera"));
		NGUITools.Destroy(GameObject.FindGameObjectWithTag("CheckFBID"));
	}
	
	//씬SceneMapSelect_New에서 나갈땐 꼭 EndUI로 타이틀을 제거한후에 씬이동을 할 것 !!!
	public void EndUI()
	{
		// 생성한 Object를 파괴한다.
		if( selectmapPanel.gameObject != null )
		{
			Destroy(selectmapPanel.gameObject);
		}
		
		// 생성한 TagMapSelect을 파괴한다      
		GameObject title = (GameObject) GameObject.FindWithTag("TagMapSelect");	
		if(title != null)
		{
			Destroy(title);
		}
		UnityEngine.SceneManagement.SceneManager.UnloadScene("SceneMapSelect_New");
	}
	
	
	public void ExModeButtonEnable( bool bEnable )
	{
	}

	public void MapSoundPlay( bool bPlay, int index )
	{
		// Any playing clip stops first, so passing false only silences; index must be within
		// mapSnd.
		if(GetComponent<AudioSource>().isPlaying)
			GetComponent<AudioSource>().Stop();

		if(!bPlay){			
			return;
		}
		GetComponent<AudioSource>().volume = SettingData.Instance().musicVolume;
		GetComponent<AudioSource>().clip = mapSnd[index];
		GetComponent<AudioSource>().Play();
	}

	

	public void TouchEnabled(bool bEnable)
	{
	}
	
	public void TouchBegin(Touch touch){}
	
	public void TouchMoved(Touch touch){}
	
	public void TouchEnded(Touch touch){}
	
	// 맵화면을 나가서 타이틀로 이동(맵화면 해제)
	public void SelectMapUI_BackBTN()
	{
		EndUI();
		GameMain.Instance().ChangeScene(GameMain.SceneNum.Title);
	}
}
