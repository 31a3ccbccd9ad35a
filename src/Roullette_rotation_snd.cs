/*
 * Plays a looping spin sound whose pitch changes by state, set through SetSpinStats using the
 * readonly constants, which Update matches as the literal cases 0 to 3. Start plays the sound and
 * raises the pitch to the maximum before moving to loop. End lowers the pitch, and idle stops
 * playback.
 */
using UnityEngine;

public class Roullette_rotation_snd : MonoBehaviour
{
	//SFX [n_whistle_start_stop]
	
	//Stats
	public readonly int _idle = 0;
	public AudioSource _SFXsource;
	private int _SpinStats = 0;
	public readonly int _start 	= 1;
	public readonly int _loop 	= 2;
	public readonly int _end 	= 3;
	public float _PitchAdd 		= 1;

	public float _AdjustEndPitch = 0.3f;
	public float _minPitch = 0.5f;
	public float _maxPitch = 1.5f;
	
	void Awake()
	{
		// Needs an AudioSource on the same object, which starts stopped, silent and looping at
		// minimum pitch.
		_SFXsource = this.gameObject.GetComponent<AudioSource>();
		
		_SFXsource.Stop();
		_SFXsource.playOnAwake= false;
		_SFXsource.loop = true;
		_SFXsource.pitch = _minPitch;
		_SFXsource.volume = 0.0f;
	}

	void Update ()
	{
		switch(_SpinStats)
		{
		//Idle
		case 0:
			if(_SFXsource.isPlaying)
				_SFXsource.Stop();
			break;

			//시작
		case 1:
			if(!_SFXsource.isPlaying)
			{
				_SFXsource.volume = SettingData.Instance().soundVolume;
				_SFXsource.Play();
			}

			// With the defaults the pitch rises 1 per second from 0.5 to 1.5, taking about a
			// second. Idle doesn't reset pitch, so a later start resumes from where it was left.
			if(_SFXsource.pitch < _maxPitch)
			{
				_SFXsource.pitch += _PitchAdd*Time.deltaTime;
			}
			else if(_SFXsource.pitch >= _maxPitch)
			{
				_SFXsource.pitch = _maxPitch;
				_SpinStats = _loop;
			}
			break;
			
			//loop
		case 2:
			break;
			
			//end
		case 3:
			// The end ramp runs at _PitchAdd times _AdjustEndPitch, 0.3 per second by default, so
			// going from 1.5 to 0.5 takes about 3.3 seconds. Playback then continues at minimum
			// pitch until the state changes.
			if(_SFXsource.pitch > _minPitch)
			{
				_SFXsource.pitch -= (_PitchAdd*_AdjustEndPitch)*Time.deltaTime;
			}
			else if(_SFXsource.pitch <= _minPitch)
			{
				_SFXsource.pitch = _minPitch;
			}
			break;
		}
	}

	public void SetSpinStats(int _Stats)
	{
		_SpinStats = _Stats;
	}
}
