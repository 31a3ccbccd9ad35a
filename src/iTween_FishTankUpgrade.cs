using UnityEngine;

/// <summary>
/// Fish-tank upgrade animation of the upgrade popup: each time it is shown the tank swells past its
/// size and settles back, with the upgrade sound.
/// </summary>
public class iTween_FishTankUpgrade : MonoBehaviour
{
	public float _Time = 0.6f;
	public float _Delay;
	public float _PeakScale = 1.3f;
	public AudioClip _SFXclip = null;

	private Vector3 _BaseScale;
	private bool _isEnable;

	void Awake()
	{
		_BaseScale = transform.localScale;
	}

	void OnEnable()
	{
		_isEnable = true;
	}

	void Update()
	{
		if (!_isEnable)
			return;
		_isEnable = false;

		transform.localScale = _BaseScale * _PeakScale;
		iTween.ScaleTo(gameObject, iTween.Hash("scale", _BaseScale, "time", _Time, "delay", _Delay, "islocal", true, "easetype", iTween.EaseType.easeOutElastic));
		if (_SFXclip != null)
			iTween.Stab(gameObject, iTween.Hash("audioclip", _SFXclip, "pitch", 1f, "volume", SettingData.Instance().soundVolume, "delay", _Delay));
	}

	void OnDisable()
	{
		iTween.Stop(gameObject);
		transform.localScale = _BaseScale;
	}
}
