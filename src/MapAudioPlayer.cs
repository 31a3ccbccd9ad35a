/*
 * Plays random ambient clips from mapSnd on the attached AudioSource with a pause between them:
 * the first after 5 seconds, later ones 3 to 8 seconds after the previous clip ends. Volume
 * follows the music volume setting each frame.
 */
using UnityEngine;

public class MapAudioPlayer : MonoBehaviour {
	public AudioClip[] mapSnd;
	float sndTimer = 0;
	bool sndPlay = false;
	float nextSndTime = 5f; // first play
	void Start () {
		if ( SettingData.Instance() != null )
		{
			this.GetComponent<AudioSource>().volume = SettingData.Instance().soundVolume;
		}
	}
	void Update () {
		if ( SettingData.Instance() != null )
		{
			if ( this.GetComponent<AudioSource>().volume != SettingData.Instance().musicVolume )
			{
				this.GetComponent<AudioSource>().volume = SettingData.Instance().musicVolume;
			}
		}
		if ( sndPlay ==true )
		{
			if ( this.GetComponent<AudioSource>().isPlaying == false )
			{
				sndPlay = false;
				sndTimer = 0f;
				nextSndTime = 3f+(Random.value)*5f;
			}
		}
		else
		{
			sndTimer += Time.deltaTime;
			if ( sndTimer >= nextSndTime )
			{
				// Random.value times the length is rounded, so it can equal the length and is
				// clamped; with 4 clips 0.9 gives 3.6, rounds to 4, and becomes 3.
				int sndIdx = Mathf.RoundToInt( (Random.value)*mapSnd.Length );
				if ( sndIdx >= mapSnd.Length )
					sndIdx = mapSnd.Length-1;
				this.GetComponent<AudioSource>().volume = SettingData.Instance().musicVolume;
				this.GetComponent<AudioSource>().clip = mapSnd[sndIdx];
				this.GetComponent<AudioSource>().Play();
				sndPlay = true;
			}
		}
	}
}
