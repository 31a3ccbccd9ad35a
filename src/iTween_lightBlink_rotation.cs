/*
 * Rotates the object about its local Z axis at a constant rate without stopping. It restarts from
 * a stored angle on each enable and returns to that angle on disable.
 */
#region Using Declarations
using UnityEngine;
#endregion
public class iTween_lightBlink_rotation : MonoBehaviour
{
	bool 	_isOnEnable = false;
	bool	_isInitAngle = false;
	Vector3	_initAngle = Vector3.zero;
	
	public	float	_Time = 50f;
	[Range(-1,1)]
	public 	float	_Direction = -1.0f;

	
	void Update()
	{
		if (_isOnEnable == true)
		{
			_isOnEnable = false;
			
			// iTween.RotateBy counts in whole turns, so with the defaults the object makes one
			// turn every 50 s, the sign of _Direction choosing the way.
			iTween.RotateBy(gameObject, iTween.Hash("z", _Direction , "time", _Time, "delay", 0f,
			                                        "islocal", true, "looptype", "loop","easetype","linear"));
		}
	}
	
	void OnEnable()
	{
		if (!_isInitAngle)
		{
			_initAngle = gameObject.transform.localEulerAngles;
			_isOnEnable = true;
		}
		
		iTween.Stop ( gameObject );
		gameObject.transform.localEulerAngles = _initAngle;
		_isOnEnable = true;
	}
	
	void OnDisable()
	{
		iTween.Stop ( gameObject );
		gameObject.transform.localEulerAngles = _initAngle;
	}
}
