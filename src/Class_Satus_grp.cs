/*
 * Serializable bundle of a root object and its label references.
 */
using UnityEngine;

[System.Serializable]
public class Class_Satus_grp
{
	public GameObject		root;
	public GameObject[] 	SPLabel;
	public UILabel			TPLabel;
	public UILabel			S1Label;
	public UILabel			S2Label;	
}
