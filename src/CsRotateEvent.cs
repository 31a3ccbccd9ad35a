/*
 * Spins the object about its own up axis, one full turn every RotateTime seconds, and snaps it
 * back to the identity rotation on the first frame after each enable.
 */
using UnityEngine;

public class csRotateEvent : MonoBehaviour {

    public float RotateTime = 4;
	private float mRotateTimeValue = 0f;
	bool bEnable = false;
	void Update() 
    {
		if( bEnable == true ) {
			bEnable = false;
			transform.localRotation = Quaternion.identity;
		}
		
		// Degrees for this frame: a 0.02 s frame with RotateTime 4 gives 0.02 * 360 / 4 = 1.8.
		mRotateTimeValue = (Time.deltaTime * 360) / RotateTime;
        transform.Rotate(Vector3.up * mRotateTimeValue);
    }
	
	void OnEnable()
	{
		bEnable = true;
	}
}
