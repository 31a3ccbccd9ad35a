/*
 * Plays a meter animation driven by two public flags that other code sets. _isFlick restarts the
 * enlarged meter tween with its start sound. _isFlickEnd runs a one-second ending in which the
 * meter hides, two dissolve boxes play their tweens, bubbles burst and the end sound plays. Update
 * consumes each flag, so setting it once triggers one run. InitMeter returns every part to its
 * idle state and runs on Awake.
 */
#region Using Declarations
using UnityEngine;
#endregion
public class VFX_MeterFlickAction : MonoBehaviour
{
	public	bool				_isFlick;
	public	bool				_isFlickEnd;
	public	TweenPosition		_Meter_ani;
	public	TweenPosition		_Dissolve_Box_L;
	public	TweenPosition		_Dissolve_Box_R;
	public	AudioSource			_SoundGO_Meter_Start;
	public	AudioSource			_SoundGO_Flick_end;
	public	ParticleSystem		_Bubble_ParticleSystem;
	
	float _FTime = 0f;
	float _SFXvol;
	
	
	void Awake()
	{
		InitMeter();
	}

	void Update()
	{
		if (_isFlick)
		{
			_isFlick = false;
			
			// The meter starts at double size; the ending sequence sets it back to one.
			_Meter_ani.transform.localScale = new Vector3(2f,2f,2f);
			_Meter_ani.enabled = true;
			_Meter_ani.ResetToBeginning();
			_Meter_ani.PlayForward();
			
			_SFXvol = SettingData.Instance().soundVolume;
			_SoundGO_Meter_Start.volume = _SFXvol;
			// Stop before Play restarts the sound from its beginning even if it is still playing.
			_SoundGO_Meter_Start.Stop();
			_SoundGO_Meter_Start.Play();
		}
		
		if (_isFlickEnd)
		{
			// _FTime is exactly zero only on the first ending frame, because both the end of the
			// sequence and InitMeter reset it to 0.
			if ( _FTime == 0f )
			{
				_Meter_ani.gameObject.SetActive(false);
				_Meter_ani.transform.localScale = Vector3.one;
				_Meter_ani.ResetToBeginning();
				
				_Dissolve_Box_L.gameObject.SetActive(true);
				_Dissolve_Box_R.gameObject.SetActive(true);
				_Dissolve_Box_L.enabled = true;
				_Dissolve_Box_R.enabled = true;
				_Dissolve_Box_L.ResetToBeginning();
				_Dissolve_Box_R.ResetToBeginning();
				_Dissolve_Box_L.PlayForward();
				_Dissolve_Box_R.PlayForward();
				
				_Bubble_ParticleSystem.Stop();
				_Bubble_ParticleSystem.Clear();
				_Bubble_ParticleSystem.Play();
				
				_SFXvol = SettingData.Instance().soundVolume;
				_SoundGO_Flick_end.volume = _SFXvol;
				_SoundGO_Flick_end.Stop();
				_SoundGO_Flick_end.Play();
			}
			
			_FTime += Time.deltaTime;
			// After 0.2 s the meter returns, centred, while the boxes keep moving.
			if (_FTime > 0.2f && !_Meter_ani.gameObject.activeSelf)
			{
				_Meter_ani.transform.localPosition = Vector3.zero;
				_Meter_ani.gameObject.SetActive(true);
			}
			
			// After 1 s the ending finishes: the flag is cleared and the boxes are hidden, ready
			// for the next _isFlickEnd.
			if (_FTime > 1f)
			{
				_FTime = 0f;
				_isFlickEnd = false;
				_Bubble_ParticleSystem.Stop();
				_Bubble_ParticleSystem.Clear();
				
				_Dissolve_Box_L.gameObject.SetActive(false);
				_Dissolve_Box_R.gameObject.SetActive(false);
				_Dissolve_Box_L.ResetToBeginning();
				_Dissolve_Box_R.ResetToBeginning();
			}
		}
	}
	
	
	public void InitMeter()
	{
		_FTime = 0f;
		_isFlick = false;
		_isFlickEnd = false;

		_Meter_ani.enabled = false;
		_Meter_ani.ResetToBeginning();
		_Meter_ani.transform.localPosition = Vector3.zero;
		_Meter_ani.transform.localScale = Vector3.one;
		_Meter_ani.gameObject.SetActive(true);
		
		_Dissolve_Box_L.enabled = false;
		_Dissolve_Box_R.enabled = false;
		_Dissolve_Box_L.ResetToBeginning();
		_Dissolve_Box_R.ResetToBeginning();
		_Dissolve_Box_L.gameObject.SetActive(false);
		_Dissolve_Box_R.gameObject.SetActive(false);
		
		_SoundGO_Meter_Start.Stop();
		// Turned off so the sounds and bubbles play only when this script starts them.
		_SoundGO_Meter_Start.playOnAwake = false;
		_SoundGO_Meter_Start.loop = false;
		
		_SoundGO_Flick_end.Stop();
		_SoundGO_Flick_end.playOnAwake = false;
		_SoundGO_Flick_end.loop = false;
		
		_Bubble_ParticleSystem.Stop();
		_Bubble_ParticleSystem.playOnAwake = false;
		_Bubble_ParticleSystem.loop = false;
		_Bubble_ParticleSystem.Clear();
	}
}
