/*
 * Serializable pair of scene object references with no behaviour.
 */
using UnityEngine;

[System.Serializable]
public class Class_RoadGrp
{
	public GameObject		root;
	
	public GameObject       ContunueGrp;
}
