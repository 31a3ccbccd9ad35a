/*
 * On each enable, tweens the object to the x and y of _EndValue in local space over _Time with the
 * chosen ease, and plays _SFXclip if one is set. On disable it stops the tweens, snaps back to
 * _StartValue and removes the AudioSource that iTween.Stab adds. The object moves to _StartValue
 * only on disable, so its first run starts from its scene position.
 */
#region Using Declarations
using UnityEngine;
#endregion
public class iTween_winMove : MonoBehaviour
{
	public	float		_Delay, _DelaySFX;
	GameObject			_Go;
	public	Vector3		_StartValue, _EndValue;
	public	AudioClip	_SFXclip;
	
	float				_SFXvol;
	bool				_isEnabel	= false;
	
	public	float		_Time = 0.5f;
	public	iTween.EaseType _EaseType = iTween.EaseType.easeOutElastic;
	
	
	void Awake()
	{
		_Go = gameObject;
	}
	
	void Update ()
	{
		if (_isEnabel == true)
		{
			_isEnabel = false;
			iTween.MoveTo(_Go, iTween.Hash("x", _EndValue.x, "y",_EndValue.y, "time",_Time, "Delay",_Delay,"islocal",true, "easetype", _EaseType));
			
			_SFXvol = SettingData.Instance().soundVolume;
			
			if( _SFXclip )
				iTween.Stab( _Go,iTween.Hash("audioclip",_SFXclip,"pitch",1f,"volume",_SFXvol,"Delay",_DelaySFX) );
		}
	}
	
	void OnEnable()
	{
		_isEnabel = true;
	}
	
	void OnDisable()
	{
		iTween.Stop ( gameObject );
		_Go.transform.localPosition = _StartValue;
		
		try
		{
			// Any exception thrown while removing the AudioSource is swallowed.
			if (_Go.GetComponent<AudioSource>() != null)	Destroy (_Go.GetComponent<AudioSource>());
		}
		catch {}
	}
}
