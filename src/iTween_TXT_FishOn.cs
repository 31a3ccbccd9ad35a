/*
 * Animates the Fish On text in three layers each time its object is enabled. OnEnable stops tweens
 * and resets alpha and scale. The next Update fades each layer from its start alpha to 0 at
 * staggered delays, grows all three from zero scale to 2.2, and plays a sound if a clip is set.
 * The object turns itself off once just over 1.5 s have passed, and OnDisable then resets it for
 * the next enable.
 */
using UnityEngine;

/// <summary>
/// Fishs Legend - 배틀씬 'Item_Fish On' 출력물 컨트롤 스크립트 
/// </summary>
public class iTween_TXT_FishOn : MonoBehaviour 
{
	public GameObject[] _AlphaTarget;
	public GameObject[] _TransformTarget;

	private Vector3 _initValue = new Vector3();
	/// <summary>
	/// Start alpha for each layer, and these match the from values of the fades below. _AlphaTarget
	/// must hold at most three objects.
	/// </summary>
	private float[] _AlphaEachValue = new float[3]{ 1.0f, 0.5f, 0.3f };
	
	private bool _isOnEnable;
	private float _SFXvol;
	private float fTime;
	
	public AudioClip[] _SFXclip;

	// Update is called once per frame
	void Update () 
	{
		if(_isOnEnable)
		{
			_isOnEnable = false;

			// Layer 0 fades from 0.3 s to 0.66 s, layer 1 from 0.51 s to 0.82 s, and layer 2 from
			// 0.75 s to 1.0 s.
			iTween.ValueTo(gameObject, iTween.Hash("from", new Vector2(0, 1 ), 
				"to", new Vector2(0, 0 ), "time", 0.36f, "delay", 0.3f, "onupdate", "ChangeAlpha", "easetype", 
				                   iTween.EaseType.easeInQuad));
			iTween.ValueTo(gameObject, iTween.Hash("from", new Vector2(1, 0.5f ), 
				"to", new Vector2(1, 0 ), "time", 0.31f, "delay", 0.51f, "onupdate", "ChangeAlpha", "easetype", 
				                   iTween.EaseType.easeInQuad));
			iTween.ValueTo(gameObject, iTween.Hash("from", new Vector2(2, 0.3f ), 
				"to", new Vector2(2, 0 ), "time", 0.25f, "delay", 0.75f, "onupdate", "ChangeAlpha", "easetype", 
				                   iTween.EaseType.easeInQuad));
			
			// All three start growing at once but finish at 0.66 s, 0.83 s and 1.0 s.
			iTween.ScaleTo(_TransformTarget[0], iTween.Hash("x", 2.2f, "y", 2.2f, "time", 0.66f, "delay", 0, "easetype", 
				iTween.EaseType.easeOutQuad));
			iTween.ScaleTo(_TransformTarget[1], iTween.Hash("x", 2.2f, "y", 2.2f, "time", 0.83f, "delay", 0, "easetype", 
				                                                iTween.EaseType.easeOutQuad));
			iTween.ScaleTo(_TransformTarget[2], iTween.Hash("x", 2.2f, "y", 2.2f, "time", 1.0f, "delay", 0, "easetype", 
				                                                iTween.EaseType.easeOutQuad));
			// The sound plays only when at least one clip is assigned.
			if( _SFXclip.Length > 0 ) {
				_SFXvol = SettingData.Instance().soundVolume;
				iTween.Stab(gameObject, iTween.Hash("delay", 0, "audioclip", _SFXclip[0], "pitch", 1, "volume", _SFXvol )); 
			}

			// Restarts the timer on the frame the tweens start, so the 1.5 s limit counts from
			// then.
			fTime = 0;
		}

		// Turning the object off runs OnDisable, which stops the tweens and resets the layers.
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
	}	
	
	void ChangeAlpha(Vector2 _AlphaValue)
	{
		_AlphaTarget[(int)_AlphaValue.x].GetComponent<UISprite>().alpha = _AlphaValue.y;
	}
	
	private void TargetInitialization()
	{
		for(int i=0; i<_AlphaTarget.Length; i++)			
			_AlphaTarget[i].GetComponent<UISprite>().alpha = _AlphaEachValue[i];
		
		// x and y start at zero so the layers grow from nothing, and z stays 1.
		_initValue.Set( 0, 0, 1);		
		_TransformTarget[0].transform.localScale = _initValue;
		_TransformTarget[1].transform.localScale = _initValue;
		_TransformTarget[2].transform.localScale = _initValue;
	}
	
	private void iTweenStop()
	{
		iTween.Stop(gameObject);
		
		for(int i=0; i<_TransformTarget.Length; i++)			
			iTween.Stop(_TransformTarget[i]);
	}
}
