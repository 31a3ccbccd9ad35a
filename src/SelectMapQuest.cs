/*
 * Bundles a quest bar sprite and count label; no logic.
 */
using UnityEngine;

public class SelectMapQuest : MonoBehaviour {
	public UISprite sprBar;
	public UILabel labCount;	
}
