/*
 * Animates the Bonus text each time its object is enabled. OnEnable stops running tweens and
 * resets alpha and position, then the next Update starts a fade-in, a delayed fade-out, a rise and
 * a sound. OnDisable does the same reset so the next enable starts clean.
 */
using UnityEngine;

/// <summary>
/// Fishs Legend - 배틀씬 'Bonus' 출력물 컨트롤 스크립트
/// </summary>
public class iTween_TXT_Bonus : MonoBehaviour 
{
	public GameObject[] _AlphaTarget;
	public GameObject[] _TransformTarget;

	private Vector3 _initValue = new Vector3();
	/// <summary>
	/// Start alpha for each alpha target. With one entry, _AlphaTarget must hold at most one
	/// object.
	/// </summary>
	private float[] _AlphaEachValue = new float[1]{ 0 };
	
	private bool _isOnEnable;
	private float _SFXvol;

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

			// Alpha goes from 0 to 1 over 0.4 s, then from 1 to 0 starting at 1.0 s, so the text
			// is gone about 1.5 s after it starts.
			iTween.ValueTo(gameObject, iTween.Hash("from", new Vector2(0, 0), 
				"to", new Vector2(0, 1), "time", 0.4f, "delay", 0, "onupdate", "ChangeAlpha", "easetype", iTween.EaseType.easeOutQuad));
			
			iTween.ValueTo(gameObject, iTween.Hash("from", new Vector2(0, 1 ), 
				"to",  new Vector2(0, 0 ), "time", 0.5f, "delay", 1.0f, "onupdate", "ChangeAlpha", "easetype", iTween.EaseType.easeInQuad));

			// Rises from the reset y of -300 to 0 over 0.6 s.
			iTween.MoveTo(_TransformTarget[0], iTween.Hash("y", 0, "time", 0.6f, "delay", 0, "easetype", iTween.EaseType.easeOutBack, "islocal", true));

			_SFXvol = SettingData.Instance().soundVolume;
			iTween.Stab(gameObject, iTween.Hash("delay", 0, "audioclip", _SFXclip[0], "pitch", 1, "volume", _SFXvol )); 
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
		
		// iTween.Stab adds an AudioSource when none is present. This removes it so each enable
		// starts without one.
		if(gameObject.GetComponent<AudioSource>() != null)
			Destroy(gameObject.GetComponent<AudioSource>());
	}	
	
	/// <summary>
	/// iTween calls this by name with x as the alpha target index and y as its alpha.
	/// </summary>
	void ChangeAlpha(Vector2 _AlphaValue)
	{
		_AlphaTarget[(int)_AlphaValue.x].GetComponent<UISprite>().alpha = _AlphaValue.y;
	}
	
	private void TargetInitialization()
	{
		for(int i=0; i<_AlphaTarget.Length; i++)			
			_AlphaTarget[i].GetComponent<UISprite>().alpha = _AlphaEachValue[i];

		_initValue.Set( 0, -300, 0 );
		_TransformTarget[0].transform.localPosition = _initValue;
	}
	
	private void iTweenStop()
	{
		iTween.Stop(gameObject);
		
		for(int i=0; i<_TransformTarget.Length; i++)			
			iTween.Stop(_TransformTarget[i]);
	}
}
