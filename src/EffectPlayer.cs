/*
 * Plays one SoundManager clip, either at once or after a delay counted down in frame time; a
 * delayed play is dropped if Cancel is set or the object is disabled first.
 */
using UnityEngine;
using System.Collections;

public class EffectPlayer : MonoBehaviour 
{
	public SoundManager.eSoundIndex playClip;
	public float delay;
	[Range(0, 1)]
	public float pitch;
	public bool playOnEnable;	

	public bool Cancel { get; set; }

	void OnEnable()
	{
		if(playOnEnable)
		{
			StartCoroutine(PlaySound());
		}
	}
	
	void OnDisable()
	{
		StopAllCoroutines();
	}
	
	public void Play()
	{
		StopAllCoroutines();
		StartCoroutine(PlaySound());
	}
	
	public void PlayNow()
	{
		StopAllCoroutines();
		SoundManager.Instance().PlaySndOne(playClip);
	}

	IEnumerator PlaySound()
	{
		float dtime = delay;
		Cancel = false;		
		// Waits at least one frame, even when delay is 0 or below.
		do
		{
			yield return null;
			dtime -= Time.deltaTime;
		}while(dtime > 0);
		
		if(!Cancel)
		{
			SoundManager.Instance().PlaySndOne(playClip);
		}
	}
}
