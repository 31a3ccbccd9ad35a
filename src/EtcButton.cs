/*
 * Holds references to a mask, menu buttons, a rotation tween and per-button position tweens for an
 * extra-options menu.
 */
using UnityEngine;

public class EtcButton : MonoBehaviour
{

	public GameObject goMask;
	public GameObject[] goButtons;
	public TweenRotation tweenRotation;

	TweenPosition[] buttonTp;

	void Awake()
	{
	}

	void OnDisable()
	{
	}

	public void OnClickEtc(GameObject go)
	{
	}

	void ToggleEtcMenu()
	{
	}

	public void OnClickMask()
	{
	}
}
