/*
 * Animates the Success text each time its object is enabled. OnEnable stops tweens and resets
 * alpha, scale and position. The next Update fades the text in over 0.18 s while it grows from
 * zero scale, then slides it from y 17 to 0 between 0.18 s and 1.26 s. It fades out from 0.76 s to
 * 1.26 s and plays the first clip. The object turns itself off after just over 3 s, so it stays
 * active but transparent for about 1.7 s after the fade ends.
 */
using UnityEngine;

/// <summary>
/// Fishs Legend - 배틀씬 'Success' 출력물 컨트롤 스크립트
/// </summary>
public class iTween_TXT_Sucess : MonoBehaviour 
{
	public GameObject[] _AlphaTarget;
	public GameObject[] _TransformTarget;

	private Vector3 _initValue = new Vector3();
	/// <summary>
	/// The text starts hidden. With two entries, _AlphaTarget must hold at most two objects.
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

			iTween.ValueTo(gameObject, iTween.Hash("from", new Vector2(0, 0 ), 
				"to", new Vector2(0, 1 ), "time", 0.18f, "delay", 0.0f, "onupdate", "ChangeAlpha", "easetype", 
				                   iTween.EaseType.linear));

			// The fade-out starts at 0.76 s, before the slide ends at 1.26 s, so the text fades as
			// it settles.
			iTween.ValueTo(gameObject, iTween.Hash("from", new Vector2(0, 1 ), 
				"to", new Vector2(0, 0 ), "time", 0.5f, "delay", 0.76f, "onupdate", "ChangeAlpha", "easetype", 
				                   iTween.EaseType.linear));

			iTween.MoveTo(_TransformTarget[0], iTween.Hash("y", 0, "time", 1.08f, "delay", 0.18f, "easetype", iTween.EaseType.linear, "islocal", true));
			iTween.ScaleTo(_TransformTarget[0], iTween.Hash("x", 1.0f, "y", 1.0f, "time", 0.18f, "delay", 0, "easetype", iTween.EaseType.linear, "islocal", true));

			_SFXvol = SettingData.Instance().soundVolume;
			// Needs at least one clip in _SFXclip.
			iTween.Stab(gameObject, iTween.Hash("delay", 0, "audioclip", _SFXclip[0], "pitch", 1, "volume", _SFXvol )); 

			fTime = 0;
		}

		// Waits longer than the 1.5 s used by the other text effects before turning off. OnDisable
		// then resets the object.
		if( fTime > 3.0f ) {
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

		// Zero x and y scale keep the text invisible until the scale tween starts, and y 17 is
		// where the slide begins.
		_initValue.Set( 0, 0, 1);		
		_TransformTarget[0].transform.localScale = _initValue;

		_initValue.Set( 0, 17, 0);
		_TransformTarget[0].transform.localPosition = _initValue;
	}
	
	private void iTweenStop()
	{
		iTween.Stop(gameObject);
		
		for(int i=0; i<_TransformTarget.Length; i++)			
			iTween.Stop(_TransformTarget[i]);
	}
}
