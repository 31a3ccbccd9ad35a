using UnityEngine;

/// <summary>
/// Fishs Legend - 배틀씬 'Fish On' 출력물 컨트롤 스크립트
/// </summary>
public class FishOnAniEvent : MonoBehaviour {

	private AudioSource audio;
	
	/// <summary>
	/// Called at the end of the animation to hide the caption.
	/// </summary>
	public void OnFinishAni(){		
		BattleUI.Instance().iTween_TXT_FishOn.SetActive(false);
	}

	void OnEnable(){
		// The AudioSource is looked up once and reused on later enables.
		if(audio == null)
			audio = GetComponent<AudioSource>();

		// Volume is read at each enable so setting changes apply on replay.
		audio.volume = SettingData.Instance().soundVolume;
		audio.Play();
	}
}
