/*
 * Draws the Gizmo_cross.psd icon at this object in the scene view.
 */
using UnityEngine;

public class Temp_Gizmo : MonoBehaviour {

	void OnDrawGizmos()
	{
		Gizmos.DrawIcon(transform.position,"Gizmo_cross.psd",true);
	}
}
