/*
 * Switches the reel flick effects on and off: a vignette tween, a particle group, and the reel
 * panel shake strength, which VFX_Shake applies each frame.
 */
using UnityEngine;

public class VFX_ReelFlickAction : MonoBehaviour {

	public bool _isFlickVignette;
	public bool _isFlick;
	public GameObject _Flick_particle_grp;
	public TweenAlpha	_FlickCamVignette_Sprite;
	public VFX_Shake	_Reel_Panel;

	void Awake()
	{
		InitReelFlickAction();
	}

	public void SetFlickVagentte(bool bFlickVignette)
	{
		_isFlickVignette	=bFlickVignette;
		// The tween is started or reset only when the visibility actually changes, so repeated
		// calls do not restart it.
		if(_isFlickVignette)
		{
			if(!_FlickCamVignette_Sprite.gameObject.activeSelf)
			{
				_FlickCamVignette_Sprite.gameObject.SetActive(true);
				_FlickCamVignette_Sprite.PlayForward();
			}
		}
		else
		{
			if(_FlickCamVignette_Sprite.gameObject.activeSelf)
			{
				_FlickCamVignette_Sprite.gameObject.SetActive(false);
				_FlickCamVignette_Sprite.ResetToBeginning();
			}	
		}
	}

	public void SetFlick(bool bFlick)
	{
		_isFlick			=bFlick;
		if(_isFlick)
		{
			_Flick_particle_grp.SetActive(true);
			// A positive _ShakeValue makes VFX_Shake jitter the panel every frame, and zero stops
			// it.
			_Reel_Panel._ShakeValue	= 6.0f;
		}
		else
		{
			_Flick_particle_grp.SetActive(false);
			_Reel_Panel._ShakeValue	= 0.0f;
		}
	}

	public void InitReelFlickAction()
	{
		_isFlickVignette	=false;
		_isFlick			=false;

		_FlickCamVignette_Sprite.ResetToBeginning();
		_Flick_particle_grp.SetActive(false);
		_Reel_Panel._ShakeValue	= 0.0f;
	}
}
