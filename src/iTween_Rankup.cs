/*
 * Plays a rank-up reveal each time the object is enabled, by resetting its UI targets to a hidden
 * start pose and then running timed fades, a slide, a scale pulse and sound stabs. OnEnable and
 * OnDisable stop all tweens and reset the targets. Update starts the sequence once per enable.
 */
using UnityEngine;

public class iTween_Rankup : MonoBehaviour {

	public GameObject[] _AlphaTarget;
	public GameObject _AddGrp;
	Vector3 _initValue= Vector3.zero;

	public GameObject[] _TransformTarget;

	bool _isOnEnable;

	public AudioClip[] _SFXclip;
	float _SFXvol;

	/// <summary>
	/// Never written here, so every entry stays 0 and the reset makes each alpha target fully
	/// transparent; more than five alpha targets would throw.
	/// </summary>
	float[] _AlphaEachValue = new float[5];
	 float targetX;
	 public GameObject particleGrp;

	/// <summary>
	/// Tweens start from Update rather than OnEnable, and only once per enable, because the flag is
	/// cleared first.
	/// </summary>
	void Update () {
		if(_isOnEnable){
			_isOnEnable=false;
			// Each Vector2 carries the target index in x and tweens only y from 0 to 1, so one
			// callback serves several targets: sprite 0 fades over 0–0.8s, sprite 1 over 1.0–1.5s
			// and index 2 over 1.5–1.66s.
			iTween.ValueTo(gameObject, iTween.Hash("from", new Vector2(0, 0) , "to", new Vector2(0, 1),"time", 0.8f, "delay", 0f,"onupdate","ChangeAlpha"));
			iTween.ValueTo(gameObject, iTween.Hash("from", new Vector2(1, 0) , "to", new Vector2(1, 1), "time", 0.5f, "delay", 1f,  "onupdate", "ChangeAlpha"));
			iTween.ValueTo(gameObject, iTween.Hash("from", new Vector2(2, 0) , "to", new Vector2(2, 1), "time", 0.16f, "delay", 1.5f,"onupdate", "ChangeAlpha_BtnGrp"));

			iTween.MoveTo(_TransformTarget[0], iTween.Hash("x", 0f, "time", 0.6f, "delay", 0, "easetype", "easeOutExpo"));

			// Scale is already reset to 1.5, so this tween holds it; the next one shrinks it to 1
			// from 0.8s and then shows _AddGrp.
			iTween.ScaleTo(_TransformTarget[1], iTween.Hash("x", 1.5f, "y", 1.5f, "time", 0.5f, "delay", 0.3f, "easetype", "easeOutElastic"));
			iTween.ScaleTo(_TransformTarget[1], iTween.Hash("x", 1f, "y", 1f, "time", 0.43f, "delay", 0.8f, "easetype", "easeInOutCubic","oncomplete" ,"TurnOnAdd" ,"oncompletetarget",gameObject));

			_SFXvol = SettingData.Instance().soundVolume;

			iTween.Stab(gameObject, iTween.Hash("delay", 0f, "audioclip", _SFXclip[0], "pitch", 1f, "volume", _SFXvol));
			iTween.Stab(gameObject, iTween.Hash("delay", 0.13f, "audioclip", _SFXclip[1], "pitch", 1f, "volume", _SFXvol));
			// Clip index 3 requires _SFXclip to hold at least four clips.
			iTween.Stab(gameObject, iTween.Hash("delay", 1.2f, "audioclip", _SFXclip[3], "pitch", 1f, "volume", _SFXvol));
		}
	}
	/// <summary>
	/// Stops and resets before setting the flag, so a re-enable replays from the start pose.
	/// </summary>
	void OnEnable(){
		iTweenStop ();
		TargetInitialization();
		_isOnEnable = true;
	}

	void OnDisable(){
		iTweenStop ();
		TargetInitialization ();

		if(gameObject.GetComponent<AudioSource>()!=null) {
			Destroy(gameObject.GetComponent<AudioSource>());
		}
	}

	void ChangeAlpha(Vector2 _AlphaValue){
		_AlphaTarget[(int)_AlphaValue.x].GetComponent<UISprite>().alpha = _AlphaValue.y;
	}

	void TurnOnAdd(){
		_AddGrp.SetActive (true);
	}

	void ChangeAlphaWidget(Vector2 _AlphaValue){
		_AlphaTarget[(int)_AlphaValue.x].GetComponent<UIWidget>().alpha = _AlphaValue.y;
	}

	/// <summary>
	/// The button group is inactive after a reset, so the first callback activates it and the
	/// particles.
	/// </summary>
	void ChangeAlpha_BtnGrp(Vector2 _AlphaValue){
		_AlphaTarget[(int)_AlphaValue.x].SetActive (true);
		_AlphaTarget[(int)_AlphaValue.x].GetComponent<UIWidget>().alpha = _AlphaValue.y;

		if(particleGrp.activeSelf==false)
			particleGrp.SetActive (true);

	}
	void TargetInitialization(){
		for(int i = 0 ; i<_AlphaTarget.Length; i++){
			// Indices 0 and 1 are treated as UISprite and the rest as UIWidget, matching the
			// callbacks that tween them.
			if(i>=2){
				_AlphaTarget[i].GetComponent<UIWidget>().alpha = _AlphaEachValue[i];
			}else{
				_AlphaTarget[i].GetComponent<UISprite>().alpha = _AlphaEachValue[i];
			}
		}
		_AlphaTarget[2].SetActive (false);
		_AddGrp.SetActive (false);

		// MoveTo later slides this target from x = -800 to x = 0.
		_TransformTarget[0].transform.localPosition = new Vector3(-800,0,0);
		_initValue.Set (1.5f,1.5f,1);
		_TransformTarget [1].transform.localScale = _initValue;
	}

	/// <summary>
	/// Stops tweens on this object and on every alpha and transform target.
	/// </summary>
	void iTweenStop(){
		iTween.Stop (gameObject);

		for (int i = 0; i < _AlphaTarget.Length; i++) {
			iTween.Stop(_AlphaTarget[i]);
		}
		for (int i = 0; i < _TransformTarget.Length; i++) {
			iTween.Stop(_TransformTarget[i]);
		}
	}
}
