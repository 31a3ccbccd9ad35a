/*
 * Keeps two snapshots of this object's local position, Euler rotation and scale, album as index 0
 * and tension as index 1, and applies either one on request. GetTransformValue copies the current
 * transform into a slot and SetTransformValue writes a slot back, so a slot holds zero vectors
 * until it is captured or set in the inspector. Any other index does nothing.
 */
#region Using Declarations
using UnityEngine;
#endregion
public class Fish_Initialization : MonoBehaviour {
	
	public Vector3 _AlbumPosition;
	public Vector3 _AlbumRotation;
	public Vector3 _AlbumScale;
	public Vector3 _TensionPosition;
	public Vector3 _TensionRotation;
	public Vector3 _TensionScale;
	
	public void GetTransformValue( int index )
	{
		switch(index)
		{
			case 0:
			_AlbumPosition = gameObject.transform.localPosition;
			_AlbumRotation = gameObject.transform.localEulerAngles;
			_AlbumScale = gameObject.transform.localScale;
			break;
			
			case 1:
			_TensionPosition = gameObject.transform.localPosition;
			_TensionRotation = gameObject.transform.localEulerAngles;
			_TensionScale = gameObject.transform.localScale;
			break;
		}
	}
	
	public void SetTransformValue( int index )
	{
		switch(index)
		{
			case 0:
			gameObject.transform.localPosition =  _AlbumPosition;
			gameObject.transform.localEulerAngles = _AlbumRotation;
			gameObject.transform.localScale = _AlbumScale;
			break;
			
			case 1:
			gameObject.transform.localPosition =  _TensionPosition;
			gameObject.transform.localEulerAngles = _TensionRotation;
			gameObject.transform.localScale = _TensionScale;
			break;
		}
	}
}
