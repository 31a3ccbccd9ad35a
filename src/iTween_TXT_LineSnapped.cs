/*
 * Animates the Line Snapped text in two layers each time its object is enabled. OnEnable stops
 * tweens and resets alpha, scale and position. The next Update fades both layers in quickly and
 * out from 0.76 s to 1.26 s. Each layer grows from zero scale and slides down to y 0, with both
 * slides ending at 1.26 s. It also plays the first clip. The object turns itself off after just
 * over 1.5 s, and OnDisable repeats the reset.
 */
using UnityEngine;

/// <summary>
/// Fishs Legend - 배틀씬 'Item_Line Snapped' 출력물 컨트롤 스크립트 
/// </summary>
public class iTween_TXT_LineSnapped : MonoBehaviour 
{
	public GameObject[] _AlphaTarget;
	public GameObject[] _TransformTarget;

	private Vector3 _initValue = new Vector3();
	/// <summary>
	/// Both layers start hidden. With two entries, _AlphaTarget must hold at most two objects.
	/// </summary>
	private float[] _AlphaEachValue = new float[2]{ 0.0f, 0.0f};
	
	private bool _isOnEnable;
	private float _SFXvol;
	private float fTime;
	
	public AudioClip[] _SFXclip;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(_isOnEnable)
		{
			_isOnEnable = false;

			// Layer 0 fades in over 0.13 s, and layer 1 over 0.18 s below. Both fade out over 0.5
			// s starting at 0.76 s.
			iTween.ValueTo(gameObject, iTween.Hash("from", new Vector2(0, 0 ), 
				"to", new Vector2(0, 1 ), "time", 0.13f, "delay", 0.0f, "onupdate", "ChangeAlpha", "easetype", 
				                   iTween.EaseType.linear));

			iTween.ValueTo(gameObject, iTween.Hash("from", new Vector2(0, 1 ), 
				"to", new Vector2(0, 0 ), "time", 0.5f, "delay", 0.76f, "onupdate", "ChangeAlpha", "easetype", 
				                   iTween.EaseType.linear));

			iTween.ValueTo(gameObject, iTween.Hash("from", new Vector2(1, 0), 
				"to", new Vector2(1, 1), "time", 0.18f, "delay", 0, "onupdate", "ChangeAlpha", "easetype", iTween.EaseType.linear));
			
			iTween.ValueTo(gameObject, iTween.Hash("from", new Vector2(1, 1 ), 
				"to",  new Vector2(1, 0 ), "time", 0.5f, "delay", 0.76f, "onupdate", "ChangeAlpha", "easetype", 
				                   iTween.EaseType.linear));

			// Layer 0 slides from y 120 to 0 over the full 1.26 s while growing to full size in
			// the first 0.13 s.
			iTween.MoveTo(_TransformTarget[0], iTween.Hash("y", 0, "time", 1.26f, "delay", 0, "easetype", iTween.EaseType.linear, "islocal", true));
			iTween.ScaleTo(_TransformTarget[0], iTween.Hash("x", 1.0f, "y", 1.0f, "time", 0.13f, "delay", 0, "easetype", iTween.EaseType.linear, "islocal", true));
			
			// Layer 1 grows in its first 0.18 s, then slides from y 17 to 0 from 0.18 s to 1.26 s.
			iTween.MoveTo(_TransformTarget[1], iTween.Hash("y", 0, "time", 1.08f, "delay", 0.18f, "easetype", iTween.EaseType.linear, "islocal", true));
			iTween.ScaleTo(_TransformTarget[1], iTween.Hash("x", 1.0f, "y", 1.0f, "time", 0.18f, "delay", 0, "easetype", iTween.EaseType.linear, "islocal", true));

			_SFXvol = SettingData.Instance().soundVolume;
			// Needs at least one clip in _SFXclip.
			iTween.Stab(gameObject, iTween.Hash("delay", 0, "audioclip", _SFXclip[0], "pitch", 1, "volume", _SFXvol )); 

			fTime = 0;
		}

		// Self-disable comes about 0.24 s after the slides and fades end.
		if( fTime > 1.5f ) {
			gameObject.SetActive(false);
		}else{
			fTime += Time.deltaTime;
		}
	}  	
	
	void OnEnable(){
		iTweenStop();
		TargetInitialization();
		_isOnEnable = true;
	}
	
	void OnDisable()
	{
		iTweenStop();
		TargetInitialization();
		
		// Removes an AudioSource that iTween.Stab may have added, so each enable starts without
		// one.
		if(gameObject.GetComponent<AudioSource>() != null)
			Destroy(gameObject.GetComponent<AudioSource>());
	}	
	
	void ChangeAlpha(Vector2 _AlphaValue)
	{
		_AlphaTarget[(int)_AlphaValue.x].GetComponent<UISprite>().alpha = _AlphaValue.y;
	}
	
	private void TargetInitialization()
	{
		for(int i=0; i<_AlphaTarget.Length; i++)			
			_AlphaTarget[i].GetComponent<UISprite>().alpha = _AlphaEachValue[i];
		
		// Zero x and y scale hide both layers until their scale tweens run. The positions are the
		// slide start points.
		_initValue.Set( 0, 0, 1);          
		_TransformTarget[0].transform.localScale = _initValue;
		_TransformTarget[1].transform.localScale = _initValue;

		_initValue.Set( 0, 120, 0);
		_TransformTarget[0].transform.localPosition = _initValue;

		_initValue.Set( 0, 17, 0);
		_TransformTarget[1].transform.localPosition = _initValue;
	}
	
	private void iTweenStop()
	{
		iTween.Stop(gameObject);
		
		for(int i=0; i<_TransformTarget.Length; i++)			
			iTween.Stop(_TransformTarget[i]);
	}
}
