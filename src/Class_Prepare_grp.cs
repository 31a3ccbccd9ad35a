/*
 * Serializable bundle of prepare-screen references; it holds no logic.
 */
using UnityEngine;

[System.Serializable]
public class Class_Prepare_grp{
	public GameObject go_btn_gofishing;
	public GameObject go_btn_gofishing_rival;
	public PrepareWindow_New m_PrepareWindow;
}
