/*
 * While enabled, replays a firework particle burst and its sound at a random local spot, once per
 * sound length plus a random pause. Each spot lies within ±_randX horizontally and ±_randY
 * vertically, so with the defaults x falls in -200 to 200 and y in -100 to 100.
 */
#region Using Declarations
using UnityEngine;
#endregion
public class Particle_firework : MonoBehaviour
{
	public ParticleSystem	_Particle;
	public AudioSource	_AudioSource;
	
	float 	_FTime	=	0f;
	Vector3	_RandomPos;
	bool	_isEnabel;
	float	LoopTime;
	
	public float 	_randX = 200f;
	public float 	_randY = 100f;
	
	void Start ()
	{
		_RandomPos = new Vector3(Random.Range(-_randX,_randX),Random.Range(-_randY,_randY),0f);
		
		_Particle.transform.localPosition = _RandomPos;
		
		_Particle.playOnAwake = true;
		_Particle.loop = false;
		_AudioSource.playOnAwake = true;
		_AudioSource.loop = false;
		
		_FTime = 0f;
		// The first wait is the clip length plus up to 0.5 s; later waits add up to 0.6 s.
		LoopTime = _AudioSource.clip.length + Random.Range(0f,0.5f);
	}

	void Update ()
	{
		if (_isEnabel)
		{
			// Volume follows the settings every frame, so a change applies in the middle of the
			// show.
			_AudioSource.volume = SettingData.Instance().soundVolume;
			
			_FTime += Time.deltaTime;
			if (_FTime > LoopTime)
			{
				_FTime = 0f;
				_Particle.Stop();
				_RandomPos = new Vector3(Random.Range(-_randX,_randX),Random.Range(-_randY,_randY),0f);
				_Particle.transform.localPosition = _RandomPos;
				_Particle.Play();
				_AudioSource.Stop();
				_AudioSource.Play();
				LoopTime = _AudioSource.clip.length + Random.Range(0f,0.6f);
			}
		}
	}
	
	void OnEnable()
	{
		_isEnabel = true;
	}
	
	void OnDisable()
	{
		_isEnabel = false;
		// Resetting the timer makes the next enable wait a full LoopTime before its first burst.
		_FTime = 0f;
	}
}
