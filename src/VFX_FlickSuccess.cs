/*
 * Plays the flick-success effect. While enabled, Update keeps both scale tweens playing forward
 * and counts time, and shows the percentage group once more than _ActiveTimePercentageGrp seconds
 * have passed. SetFlickSucceDisable resets the timer, the tweens and the group, so the next enable
 * replays the effect from the start.
 */
using UnityEngine;

/// <summary>
/// Fishs Legend - 배틀씬 'FlickSuccess' 출력물 컨트롤 스크립트
/// </summary>
public class VFX_FlickSuccess : MonoBehaviour 
{
	public TweenScale _SpriteRoundBarScale;
	public TweenScale _SpriteRoundFrameScale;
	public GameObject _PercentageGrp;

	private float _FTime;
	public float _ActiveTimePercentageGrp;
	private bool _isEnable;

	public UISprite sprite_round_bar;
	public UILabel label_Percentage_Value;

	// Use this for initialization
	void Awake () {
		_FTime = 0;
		_isEnable = false;

		_SpriteRoundBarScale.ResetToBeginning();
		_SpriteRoundFrameScale.ResetToBeginning();
		_PercentageGrp.SetActive(false);
	}

	void Update () 
	{
		if(_isEnable)
		{
			_FTime += Time.deltaTime;
			
			// PlayForward is called on every enabled frame, not only once.
			_SpriteRoundBarScale.PlayForward();
			_SpriteRoundFrameScale.PlayForward();
			
			if(_FTime > _ActiveTimePercentageGrp)
			{
				_PercentageGrp.SetActive(true);
			}
		}
	}
	
	public void SetFlickSucceEnable()
	{
		_isEnable = true;
	}

	public void SetFlickSucceDisable()
	{
		_FTime = 0;
		_isEnable = false;

		_SpriteRoundBarScale.ResetToBeginning();
		_SpriteRoundFrameScale.ResetToBeginning();
		_PercentageGrp.SetActive(false);
	}
}
