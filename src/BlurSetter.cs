using UnityEngine;

/// <summary>
/// Blurs the lobby background while a menu view lies over it: the blurred copy fades in and out.
/// </summary>
public class BlurSetter : MonoBehaviour
{
	public TweenAlpha tweenBlur;

	public void PlayForward()
	{
		tweenBlur.gameObject.SetActive(true);
		tweenBlur.PlayForward();
	}

	public void PlayReverse()
	{
		tweenBlur.PlayReverse();
	}
}
