/*
 * Turns touch input into orbiting and zooming of two target objects, but only while the UI reports
 * this object as pressed. One-finger drags rotate _OrbitTargetX about its X axis and _OrbitTargetY
 * about its Y axis. Two fingers scale _OrbitTargetX by comparing the finger spacing with the
 * previous frame's, and a double tap resets both targets.
 */
#region Using Declarations
using UnityEngine;
#endregion
public class Fish_OrbitControl : MonoBehaviour
{
	public GameObject 	_OrbitTargetX;
	public GameObject	_OrbitTargetY;
	
	private Vector2		_PrePoint;
	private float		_initTouchDist;
	private float		_fTime;
	private	bool		_isDoubleTab;
	
	private	bool		_isPress;
	
	
	void Update()
	{
		// _fTime counts the seconds since the last touch began and stops counting once it passes
		// 0.5.
		if (_fTime < 0.5f)	_fTime += Time.deltaTime;
		
		if (_isPress)
		{
			if (_isDoubleTab)
			{
				_OrbitTargetX.transform.localRotation = Quaternion.identity;
				_OrbitTargetX.transform.localScale = Vector3.one;
				_OrbitTargetY.transform.localRotation = Quaternion.identity;
				_isDoubleTab = false;
			}
			
			int touchCount = Input.touchCount;
			
			if (touchCount == 0 || touchCount > 2)
				return;
			
			if (touchCount == 1)
			{
				Touch curTouch = Input.GetTouch(0);
				
				if (curTouch.phase == TouchPhase.Began)
				{
					// A touch that begins within 0.3 s of the previous one marks a double tap; the
					// reset itself runs at the top of the next Update.
					if (_fTime < 0.3f)
					{
						_isDoubleTab = true;
						_fTime = 0f;
					}
					else
					{
						_fTime = 0f;
					}
					
					_PrePoint = curTouch.position;
				}
				
				if (curTouch.phase == TouchPhase.Moved)
				{
					// Pixels dragged divided by 1.5 give degrees, so a 30-pixel vertical drag
					// turns _OrbitTargetX by 20 degrees.
					_OrbitTargetX.transform.Rotate((_PrePoint.y - curTouch.position.y) / 1.5f, 0, 0);
					_OrbitTargetY.transform.Rotate(0, (_PrePoint.x - curTouch.position.x) / 1.5f, 0);
					_PrePoint = curTouch.position;
				}
			}
			
			if (touchCount > 1)
			{
				// The spread is compared with the previous frame's, and the scale moves by 0.1 per
				// frame, held at roughly 0.5 to 2.
				if (Vector2.Distance(Input.GetTouch(0).position, Input.GetTouch(1).position) > _initTouchDist)
				{
					if (_OrbitTargetX.transform.localScale.x < 2f)	_OrbitTargetX.transform.localScale += new Vector3(0.1f,0.1f,0.1f);
				}
				else if (Vector2.Distance(Input.GetTouch(0).position, Input.GetTouch(1).position) < _initTouchDist)
				{
					if (_OrbitTargetX.transform.localScale.x > 0.5f)	_OrbitTargetX.transform.localScale -= new Vector3(0.1f,0.1f,0.1f);
				}
				
				_initTouchDist = Vector2.Distance(Input.GetTouch(0).position, Input.GetTouch(1).position);
			}
		}
	}
	
	void Start()
	{
	}
	
	/// <summary>
	/// Receives the UI press message; touches are ignored while it is false.
	/// </summary>
	void OnPress ( bool _isDown )
	{
		_isPress = _isDown;
	}
}
