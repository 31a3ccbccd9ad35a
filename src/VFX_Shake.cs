/*
 * Jitters this transform's local position around the point it had at Awake. A timed first shake
 * takes priority; otherwise the continuous _ShakeValue is used.
 */
using UnityEngine;

public class VFX_Shake : MonoBehaviour {

	private Vector3	_InitPos;
	
	public float		_ShakeValue;
	private float		_ShakeFirstValue;
	private float		_ShakeFirstDuration;
	
	void Awake()
	{
		_InitPos	= transform.localPosition;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(_ShakeFirstValue > 0.0f)
		{
			transform.localPosition	= _InitPos + Random.insideUnitSphere *_ShakeFirstValue;
			// A duration of zero or less leaves the first shake running until StopShakeFirst is
			// called.
			if(_ShakeFirstDuration > 0.0f)
			{
				_ShakeFirstDuration	-= Time.deltaTime;
				if(_ShakeFirstDuration <= 0.0f)
				{
					StopShakeFirst();
				}
			}
		}	
		else if(_ShakeValue > 0.0f)
		{
			transform.localPosition	= _InitPos + Random.insideUnitSphere *_ShakeValue;
		}
	}
	
	public void SetShakeVal( float val )
	{
		// Maps val linearly: 0.7 gives 0 and 1.0 gives 9. Below 0.7 the value is negative, so the
		// positive check in Update ignores it.
		float tempVal 	= ( val - 0.7f )*30.0f;
		_ShakeValue			= tempVal;
	}
	
	public void ResetShakeVal()
	{
		// The position is restored only when a shake value was set.
		if(_ShakeValue != 0.0f)
		{
			_ShakeValue	= 0.0f;
			transform.localPosition	= _InitPos ;		
		}
	}
	
	public void SetShakeFirst(float val, float duration)
	{
		_ShakeFirstValue	= val;
		_ShakeFirstDuration	= duration;
	}
	
	public void StopShakeFirst()
	{
		if(_ShakeFirstValue != 0.0f)
		{
			_ShakeFirstValue	= 0.0f;
			transform.localPosition	= _InitPos ;			
		}
	}
}
