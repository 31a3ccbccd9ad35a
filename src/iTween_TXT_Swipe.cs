/*
 * While enabled, makes the first target in _TransformTarget squash and stretch in a loop, its
 * scale moving linearly from (1.02, 0.98) to (0.98, 1.02) and back, 0.24 s each way. Enabling and
 * disabling both stop tweens on this object and on every target, then reset the starting scale.
 */
#region Using Declarations
using UnityEngine;
#endregion
public class iTween_TXT_Swipe : MonoBehaviour
{
	public GameObject[] _TransformTarget;
	
	bool		_isOnEnable;
	Vector3		_initValue	= Vector3.zero;
	
	
	void Update()
	{
		if (_isOnEnable)
		{
			_isOnEnable = false;
			// Only x and y are tweened, so z stays at the 1 set by TargetInitialization.
			iTween.ScaleTo(_TransformTarget[0], iTween.Hash ("x", 0.98f, "y", 1.02f,
			                                                 "time", 0.24f, "delay", 0,
			                                                 "easetype", "linear","islocal", true,
			                                                 "looptype","pingPong"));
		}
	}
	
	void OnEnable()
	{
		iTweenStop();
		TargetInitialization();
		_isOnEnable = true;
	}
	
	void OnDisable()
	{
		iTweenStop();
		TargetInitialization();
	}
	
	
	
	void TargetInitialization()
	{
		_initValue.Set(1.02f,0.98f,1f);
		_TransformTarget[0].transform.localScale = _initValue;
	}
	
	void iTweenStop()
	{
		iTween.Stop(gameObject);
		for (int index = 0; index < _TransformTarget.Length; index++)
		{
			iTween.Stop(_TransformTarget[index]);
		}
	}
}
