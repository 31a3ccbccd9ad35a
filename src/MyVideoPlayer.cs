/*
 * Plays a VideoClip through this object's VideoPlayer, with its audio sent to an AudioSource added
 * at run time. It sets bEndPlay once playback stops, so callers can poll that flag to learn when
 * the clip has ended.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Video;

public class MyVideoPlayer : MonoBehaviour
{

	private VideoClip videoToPlay;
	private VideoPlayer videoPlayer;
	private VideoSource videoSource;
	private AudioSource audioSource;
	public bool bEndPlay = false;
	private float m_fVolume;


	public void StartVideoPlay( VideoClip vClip, float volume )
	{
		bEndPlay = false;
		videoToPlay = vClip;
		m_fVolume = volume;
		// bEndPlay is cleared before the coroutine starts, so a poll made before setup finishes
		// does not see the last run's result.
		StartCoroutine(playVideo());
	}

	IEnumerator playVideo()
	{	


		yield return new WaitForEndOfFrame();
		
		// This GameObject must already have a VideoPlayer; one is never added here.
		videoPlayer = gameObject.GetComponent<VideoPlayer>();
		audioSource = gameObject.AddComponent<AudioSource>();
		
		audioSource.volume = m_fVolume;
		videoPlayer.playOnAwake = false;
		audioSource.playOnAwake = false;
		
		videoPlayer.source = VideoSource.VideoClip;
		videoPlayer.audioOutputMode = VideoAudioOutputMode.AudioSource;
		videoPlayer.EnableAudioTrack (0, true);
		videoPlayer.SetTargetAudioSource (0, audioSource);
		
		videoPlayer.clip = videoToPlay;
		
		videoPlayer.Prepare();
		
		while (!videoPlayer.isPrepared)
		{
			Debug.Log("Preparing Video");
			yield return null;
		}
		
		Debug.Log("Done Preparing Video");
		
		videoPlayer.Play();
		// A volume of zero or less leaves the AudioSource unstarted, so the video plays silently.
		if( m_fVolume > 0.0f ){
			audioSource.Play();
		}
		
		Debug.Log("Playing Video");

		// isPlaying turns false when the clip ends, is stopped or is paused, and any of these sets
		// bEndPlay.
		while (videoPlayer.isPlaying)
		{
			Debug.LogWarning("Video Time: " +Mathf.FloorToInt((float)videoPlayer.time));
			yield return null;
		}
		
		Debug.Log("Done Playing Video");
		bEndPlay = true;
	}

}
