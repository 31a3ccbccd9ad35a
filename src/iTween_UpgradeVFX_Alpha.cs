/*
 * On enable, tweens the UIWidget alpha and the particle tint together: first from _To to _From in
 * 0.3 s, then from _From to _To over _Time seconds. The tint is the material's starting _TintColor
 * scaled by the current alpha. Disabling stops the tweens, sets alpha to _To, blacks out the tint
 * and clears the particles.
 */
#region Using Declarations
using UnityEngine;
#endregion

[RequireComponent (typeof (UIWidget))]
public class iTween_UpgradeVFX_Alpha : MonoBehaviour {

	[Range(0f,1f)]
	public	float		_From, _To;
	public	float		_Time, _Delay;
	
	bool				_isEnable	= false;
	public	ParticleSystem		_ParticleSystem;
	Color				_ParticleInitColor = new Color();
	
	void Awake()
	{
		_ParticleInitColor = _ParticleSystem.GetComponent<Renderer>().material.GetColor("_TintColor");
	}

	void Update ()
	{
		if (_isEnable)
		{
			_isEnable = false;
			// The first tween starts 1 s before the second; with _Delay 1.5 they begin at 0.5 s
			// and 1.5 s.
			iTween.ValueTo(gameObject,iTween.Hash("from", _To, "to", _From, "time", 0.3f, "delay", _Delay-1f , "onupdate", "ChangeAlpha"));
			iTween.ValueTo(gameObject,iTween.Hash("from", _From, "to", _To, "time", _Time, "delay", _Delay, "onupdate", "ChangeAlpha"));
			_ParticleSystem.Play();
		}
	}
	
	void OnEnable()
	{
		_isEnable = true;
	}
	
	void OnDisable()
	{
		iTween.Stop( gameObject );
		gameObject.GetComponent<UIWidget>().alpha = _To;
		_ParticleSystem.GetComponent<Renderer>().material.SetColor("_TintColor",Color.black);
		_ParticleSystem.Stop();
		_ParticleSystem.Clear();
	}
	
	void ChangeAlpha(float _AlphaValue)
	{
		this.gameObject.GetComponent<UIWidget>().alpha = _AlphaValue;
		// Multiplying a Color by a float scales every channel, so alpha 0.5 halves the tint, its
		// own alpha included.
		_ParticleSystem.GetComponent<Renderer>().material.SetColor("_TintColor",_ParticleInitColor*_AlphaValue);
	}
}
