// Stand-in for the Unity engine's AudioSource and AudioClip (the engine is not rebuilt): a source
// keeps its settings and plays no sound. A clip "ends" at once, so only a looping source that was
// played and not stopped counts as playing.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		public bool playOnAwake = true;
		bool playing;

		public bool isPlaying => playing && loop && clip != null && enabled;

		public void Play() { playing = true; }
		public void PlayOneShot(AudioClip clip) { }
		public void PlayOneShot(AudioClip clip, float volumeScale) { }
		public void Stop() { playing = false; }
		public void Pause() { playing = false; }
	}
}
