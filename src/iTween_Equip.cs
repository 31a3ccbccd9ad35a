/*
 * Plays a short equip effect each time the object is enabled. OnEnable stops old tweens, resets
 * every target to its start values and arms two flags. The next Update starts the stars, the alpha
 * tweens (routed through ChangeAlpha), the camera shake, the scale tweens and a sound at the
 * settings volume. Once the timer passes _endTime, the object turns itself off, stops the stars
 * and may tell the tutorial the equip step is done.
 */
using UnityEngine;

public class iTween_Equip : MonoBehaviour {
	
	public ParticleSystem _Star_Particle;
	
	public GameObject _Camera_shake;
	public GameObject[] _AlphaTarget;
	public GameObject[] _TransformTarget;
	
	public AudioClip[] _SFXclip;
	
	Vector3 _initValue = Vector3.zero;
	/// <summary>
	/// Start alphas for _AlphaTarget 0, 1 and 2: target 0 starts visible and the others start
	/// hidden.
	/// </summary>
	float[] _AlphaEachValue = new float[3] {1f, 0f, 0f};

	float _endTime = 1f;
	
	
	public UILabel UI_FontText;



	/// <summary>
	/// Set in OnEnable and cleared by the next Update, so the tweens start only once per enable.
	/// </summary>
	bool _isOnEnable;
	float _SFXvol;

	float _FTime;

	/// <summary>
	/// True while the lifetime timer runs.
	/// </summary>
	bool _isFTime;

	/// <summary>
	/// When true, finishing does not notify the tutorial.
	/// </summary>
	public bool bIsResultEffect = false;

	void Update()
	{
		if(_isFTime)
		{
			_FTime = _FTime + Time.deltaTime;

			if(_FTime > _endTime)
			{
				_FTime = 0f;	
				_isFTime = false;
				// Deactivating runs OnDisable, which stops the tweens and removes any AudioSource.
				gameObject.SetActive (false);
				_Star_Particle.Stop ();

				if(!bIsResultEffect  && TutorialMgr.Instance().IsPlayingTutorial(TutorialMgr.TutoStep.Step_004_First_Equip))
				{
					TutorialMgr.Instance().EquipIsDone();
				}
			}
		}
		if (_isOnEnable) {
				
			_isOnEnable = false;
				
			_Star_Particle.Play ();
				
				
			//Main Target
			iTween.ValueTo (gameObject, iTween.Hash ("from", new Vector2 (0, 0), "to", new Vector2 (0, 1), "time", 0.13f, "delay", 0f, "onupdate", "ChangeAlpha"));
			// In ChangeAlpha, x picks the target and y is its alpha. So target 1 jumps to 0.5 at
			// 0.07 s, then fades to 0 by 0.34 s.
			iTween.ValueTo (gameObject, iTween.Hash ("from", new Vector2 (1, 0.5f), "to", new Vector2 (1, 0), "time", 0.27f, "delay", 0.07f, "onupdate", "ChangeAlpha"));
			iTween.ValueTo (gameObject, iTween.Hash ("from", new Vector2 (2, 0), "to", new Vector2 (2, 1), "time", 0.03f, "delay", 0.03f, "onupdate", "ChangeAlpha"));
			// This tween starts at 0.06 s, just as the tween before it ends, so target 2 flashes
			// to 1 and back to 0.
			iTween.ValueTo (gameObject, iTween.Hash ("from", new Vector2 (2, 1), "to", new Vector2 (2, 0), "time", 0.07f, "delay", 0.03f * 2, "onupdate", "ChangeAlpha"));
				
			if (_Camera_shake != null) {
				// Shakes from the (0, -1500, 0) local position that TargetInitialization set.
				iTween.ShakePosition (_Camera_shake, iTween.Hash ("x", 40f, "y", 20f, "time", 0.2f, "islocal", true));
			}
				
			//transformTarget
			iTween.ScaleTo (_TransformTarget [0], iTween.Hash ("x", 1f, "y", 1f, "time", 0.13f, "delay", 0f, "islocal", true, "easetype", "easeOutBack"));
			// Target 0 settles from 1.5 to 1, and target 1 grows from zero to 6.58.
			iTween.ScaleTo (_TransformTarget [1], iTween.Hash ("x", 6.58f, "y", 6.58f, "time", 0.27f, "delay", 0.07f, "islocal", true, "easetype", "easeOutQuad"));
				
			// Read on every play, so a volume change takes effect the next time.
			_SFXvol = SettingData.Instance().soundVolume;
			//SFX
			iTween.Stab (gameObject, iTween.Hash ("delay", 0f, "audioclip", _SFXclip [0], "pitch", 1f, "volume", _SFXvol));
			
				
		}
	}
	
	void OnEnable () {
		// Stops any running tweens before the reset, so they cannot overwrite the start values.
		iTweenStop ();
		
		TargetInitialization ();
		
		_isOnEnable = true;
		_FTime = 0f;
		_isFTime = true;

		if(UI_FontText != null)
			UI_FontText.text = RF2UI_Control.instance ().m_UI_SystemFont.GetStore_Equip (5);
	}
	
	void OnDisable () {
		_FTime = 0f;
		iTweenStop ();
		
		if (gameObject.GetComponent<AudioSource> () != null) {
			Destroy (gameObject.GetComponent<AudioSource> ());
		}
	}
	
	/// <summary>
	/// Any index other than 0, 1 or 2 is ignored.
	/// </summary>
	void ChangeAlpha (Vector2 _AlphaValue) {
		switch ((int)_AlphaValue.x) {
		case 0:
			_AlphaTarget[(int)_AlphaValue.x].GetComponent<UIWidget>().alpha = _AlphaValue.y;
			break;
		case 1:
			_AlphaTarget [(int)_AlphaValue.x].GetComponent<UISprite> ().alpha = _AlphaValue.y;
			break;
		case 2:
			if(_AlphaTarget[(int)_AlphaValue.x].GetComponent<UITexture>() != null)
				_AlphaTarget[(int)_AlphaValue.x].GetComponent<UITexture>().alpha = _AlphaValue.y;
			if (_AlphaTarget [(int)_AlphaValue.x].GetComponent<UISprite> () != null)
				_AlphaTarget [(int)_AlphaValue.x].GetComponent<UISprite> ().alpha = _AlphaValue.y;
			break;
		}
	}
	
	void TargetInitialization () {
		// Restarts the system at time zero without its children, so Play starts from the
		// beginning.
		_Star_Particle.Simulate (0, false, true);

		_Star_Particle.startDelay = 0.16f;

		_AlphaTarget [0].GetComponent<UIWidget> ().alpha = _AlphaEachValue [0];

		_AlphaTarget [1].GetComponent<UISprite> ().alpha = _AlphaEachValue [1];
		if (_AlphaTarget [2].GetComponent<UITexture> () != null) {
			_AlphaTarget [2].GetComponent<UITexture> ().alpha = _AlphaEachValue [2];
		} else if (_AlphaTarget [2].GetComponent<UISprite> () != null) {
			_AlphaTarget [2].GetComponent<UISprite> ().alpha = _AlphaEachValue [2];
		}

		// _initValue is reused as a scratch vector for both settings.
		_initValue.Set (0, -1500, 0);
		if (_Camera_shake != null) {
			_Camera_shake.transform.localPosition = _initValue;
		}
		
		_initValue.Set (1.5f, 1.5f, 1);
		_TransformTarget [0].transform.localScale = _initValue;
		
		_TransformTarget [1].transform.localScale = Vector3.zero;
	}


	
	void iTweenStop () {
		iTween.Stop (gameObject);
		
		// Also stops tweens running on the transform targets and the camera object.
		for(int i=0; i<_TransformTarget.Length; i++)		iTween.Stop (_TransformTarget[i]);
		if(_Camera_shake != null)	iTween.Stop (_Camera_shake);
	}
}
