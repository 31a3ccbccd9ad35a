using UnityEngine;

/// <summary>
/// Plays the sound effects: one channel for effects that can loop or be stopped, one for the reel
/// winding, and one for overlapping one-shots. Clips load from Resources/Sound by index name and
/// play at the sound volume from the settings.
/// </summary>
public class SoundManager : MonoBehaviour
{
	public enum eSoundIndex
	{
		PressButton = 0,
		RodCast,
		LureShot,
		LureFall,
		Bite,
		FishGuard,
		FishFall,
		ReelWind,
		ReelRelease,
		Repair,
		Reward,
		BoxBounce,
		BlockCrazy,
	}

	AudioClip[] clips;
	AudioSource sndSource;
	AudioSource reelSource;
	AudioSource oneShotSource;
	float volume = 1f;

	private static SoundManager inst = null;
	public static SoundManager Instance()
	{
		if (inst == null)
		{
			inst = FindObjectOfType(typeof(SoundManager)) as SoundManager;
			// Created on first use when no scene holds one, and kept across scenes.
			if (inst == null)
			{
				GameObject go = new GameObject("SoundManager");
				DontDestroyOnLoad(go);
				inst = go.AddComponent<SoundManager>();
			}
		}
		return inst;
	}

	void Awake()
	{
		inst = this;
		string[] names = System.Enum.GetNames(typeof(eSoundIndex));
		clips = new AudioClip[names.Length];
		for (int i = 0; i < names.Length; i++)
			clips[i] = Resources.Load<AudioClip>("Sound/" + names[i]);

		sndSource = gameObject.AddComponent<AudioSource>();
		reelSource = gameObject.AddComponent<AudioSource>();
		reelSource.clip = clips[(int)eSoundIndex.ReelWind];
		oneShotSource = gameObject.AddComponent<AudioSource>();
		SetVolume(SettingData.Instance().soundVolume);
	}

	void OnDestroy()
	{
		if (inst == this)
			inst = null;
	}

	public void SetVolume(float fVolume)
	{
		volume = fVolume;
		sndSource.volume = volume;
		reelSource.volume = volume;
		oneShotSource.volume = volume;
	}

	/// <summary>
	/// Plays on the main effect channel, replacing what it was playing.
	/// </summary>
	public void PlaySnd(eSoundIndex index, bool bLoop)
	{
		sndSource.Stop();
		sndSource.clip = clips[(int)index];
		sndSource.loop = bLoop;
		sndSource.volume = volume;
		sndSource.Play();
	}

	/// <summary>
	/// The reel winding keeps playing while it is called again; other sounds overlap at the given
	/// pitch.
	/// </summary>
	public void PlaySndOne(eSoundIndex index, float pitch = 1f)
	{
		if (index == eSoundIndex.ReelWind)
		{
			if (!reelSource.isPlaying)
			{
				reelSource.pitch = pitch;
				reelSource.Play();
			}
			return;
		}
		oneShotSource.pitch = pitch;
		oneShotSource.PlayOneShot(clips[(int)index], volume);
	}

	public void PlayFishFallSound()
	{
		PlaySndOne(eSoundIndex.FishFall);
	}

	public bool IsPlaySnd()
	{
		return sndSource.isPlaying;
	}

	public void StopSnd()
	{
		sndSource.Stop();
	}

	public void StopSnd_ReelWind()
	{
		reelSource.Stop();
	}
}
