/*
 * Slides the first target in from x = -750 to 0 over 0.3 s, then sends it toward x = 750 after 0.8
 * s, and plays the first sound clip if one is set. It deactivates its own object once more than 1
 * s has passed. Disabling stops all tweens, puts the target back at -750 and removes the
 * AudioSource that iTween.Stab adds.
 */
#region Using Declarations
using UnityEngine;
#endregion
public class iTween_TXT_Swipe_ani : MonoBehaviour
{
	public GameObject[]	_TransformTarget;
	public AudioClip[]	_SFXclip;
	
	bool		_isOnEnable;
	Vector3		_initValue	= Vector3.zero;
	float		_SFXvol;
	float		fTime;
	
	
	void Update()
	{
		if (_isOnEnable)
		{
			_isOnEnable = false;
			
			iTween.MoveTo(_TransformTarget[0], iTween.Hash ("x", 0f, "time", 0.3f, "delay", 0f,
				                                              "easetype", "easeInOutBack", "islocal", true
				                                              ));
			// The second MoveTo waits 0.8 s, so it starts after the 0.3 s entry has ended.
			iTween.MoveTo(_TransformTarget[0], iTween.Hash ("x", 750f, "time", 0.3f, "delay", 0.8f,
				                                              "easetype", "easeInOutBack", "islocal", true
				                                              ));
			
			if (_SFXclip.Length > 0)
			{
				_SFXvol = SettingData.Instance().soundVolume;
				iTween.Stab(gameObject,iTween.Hash("delay",0f,"audioclip",_SFXclip[0],"pitch",1.0f,"volume",_SFXvol));
			}
			fTime = 0f;
		}
		
		// fTime is zeroed on the frame the tweens start, so deactivation comes about 1 s later.
		if (fTime > 1.0f)
		{
			gameObject.SetActive(false);
		}
		else
		{
			fTime += Time.deltaTime;
		}
	}
	
	void OnEnable()
	{
		iTweenStop();
		TargetInitialization();
		_isOnEnable = true;
	}
	
	void OnDisable()
	{
		iTweenStop();
		TargetInitialization();
		
		if (gameObject.GetComponent<AudioSource>() != null)
		{
			Destroy (gameObject.GetComponent<AudioSource>());
		}
	}
	
	
	
	
	
	void TargetInitialization()
	{
		_initValue.Set(-750f,0f,0f);
		_TransformTarget[0].transform.localPosition = _initValue;
	}
	
	void iTweenStop()
	{
		iTween.Stop(gameObject);
		for (int index = 0; index < _TransformTarget.Length; index++)
		{
			iTween.Stop(_TransformTarget[index]);
		}
	}
}
