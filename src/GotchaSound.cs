/*
 * Plays the box bounce sound either at pitch 1 or at the configurable lightPitch.
 */
using UnityEngine;

public class GotchaSound : MonoBehaviour {

	public float lightPitch;

	public void BoxBounceSound() {
		SoundManager.Instance ().PlaySndOne (SoundManager.eSoundIndex.BoxBounce, 1);
	}
	
	public void BoxBounceLightSound()
	{
		SoundManager.Instance ().PlaySndOne (SoundManager.eSoundIndex.BoxBounce, lightPitch);

	}

}
