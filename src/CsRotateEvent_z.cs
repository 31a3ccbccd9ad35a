/*
 * Spins the object about its own negative Z axis, one full turn every RotateTime seconds, and
 * snaps it back to the identity rotation on the first frame after each enable.
 */
using UnityEngine;

public class csRotateEvent_z : MonoBehaviour {

    public float RotateTime = 4;
	private float mRotateTimeValue = 0f;
	bool bEnable = false;
	void Update() 
    {
		if( bEnable == true ) {
			bEnable = false;
			transform.localRotation = Quaternion.identity;
		}
		
		mRotateTimeValue = (Time.deltaTime * 360) / RotateTime;
		transform.Rotate(new Vector3(0f,0f,-1f) * mRotateTimeValue);
    }
	
	void OnEnable()
	{
		bEnable = true;
	}
}
