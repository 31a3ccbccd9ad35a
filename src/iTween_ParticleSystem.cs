/*
 * Restarts its particle system from the beginning each time the object is enabled, rewinding in
 * OnEnable and playing on the next Update.
 */
#region Using Declarations
using UnityEngine;
#endregion
public class iTween_ParticleSystem : MonoBehaviour
{
	public	ParticleSystem		_ParticleSystem;
	
	bool	_isEnable	= false;
	
	
	void Start ()
	{
		_ParticleSystem.Stop();
	}
	
	void Update ()
	{
		if (_isEnable)
		{
			_isEnable = false;
			_ParticleSystem.Play();
		}
	}
	
	void OnEnable()
	{
		_isEnable = true;
		// Simulating zero time with restart set rewinds the system to its start.
		_ParticleSystem.Simulate(0f,false,true);
	}
}
