/*
 * Runs CheckFull each time the object is enabled.
 */
using UnityEngine;



public class CheckFishTankFull : MonoBehaviour {

	public GameObject goFullAlert;

	void OnEnable () {
		CheckFull();
	}
	
	public void CheckFull () 
	{
	}
}
