/*
 * Each time the object is enabled, shakes its local position by _ShakeValue for _Time seconds
 * after _Delay. On disable it returns the object to the position recorded in Awake.
 */
#region Using Declarations
using UnityEngine;
#endregion
public class iTween_Shake : MonoBehaviour
{
	bool 		_isEnable = false;
	Vector3 	_InitPos;
	
	public	float		_Delay;
	public	Vector2		_ShakeValue;
	public	float		_Time = 0.2f;
	
	
	void Awake()
	{
		_InitPos = gameObject.transform.localPosition;
		// Calling OnDisable here stops any tween and applies the recorded position before the
		// first enable.
		OnDisable();
	}
	
	void Update()
	{
		if (_isEnable == true)
		{
			_isEnable = false;
			iTween.ShakePosition
			(gameObject, iTween.Hash (
				"x", _ShakeValue.x,
				"y", _ShakeValue.y,
				"time", _Time,
				"delay", _Delay,
				"islocal", true
				));
		}
	}
	
	void OnEnable()
	{
		_isEnable = true;
	}
	
	void OnDisable()
	{
		iTween.Stop ( gameObject );
		gameObject.transform.localPosition = _InitPos;
	}
}
