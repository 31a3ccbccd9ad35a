// Stand-in for the Unity engine's video player (the engine is not rebuilt): it plays nothing.
// Prepare is done at once and a played video has ended at once, so callers that wait go on.
namespace UnityEngine.Video
{
	public enum VideoSource { VideoClip = 0, Url = 1 }
	public enum VideoAudioOutputMode { None = 0, AudioSource = 1, Direct = 2, APIOnly = 3 }

	public class VideoClip : Object { }

	public class VideoPlayer : Behaviour
	{
		public VideoClip clip;
		public VideoSource source;
		public VideoAudioOutputMode audioOutputMode = VideoAudioOutputMode.Direct;
		public bool playOnAwake = true;
		public double time;
		public bool isPrepared { get; private set; }
		public bool isPlaying => false;

		public void Prepare() { isPrepared = true; }
		public void Play() { isPrepared = true; time = 0; }
		public void EnableAudioTrack(ushort trackIndex, bool enabled) { }
		public void SetTargetAudioSource(ushort trackIndex, AudioSource source) { }
	}
}
