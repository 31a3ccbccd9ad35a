// Stand-in for the Unity engine's Time (the engine is not rebuilt): simulated, each frame advances by a fixed step.
namespace UnityEngine
{
	public static class Time
	{
		public const float FrameStep = 1f / 30f;
		public static float timeScale = 1f;
		public static float fixedDeltaTime = 0.02f;
		public static float maximumDeltaTime = 0.3333333f;
		public static int captureFramerate;
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float smoothDeltaTime { get { return deltaTime; } }
		public static float fixedTime { get { return time; } }
		public static float time { get; internal set; }
		public static float unscaledTime { get; internal set; }
		public static float realtimeSinceStartup { get { return unscaledTime; } }
		public static float timeSinceLevelLoad { get { return time - levelLoadTime; } }
		public static int frameCount { get; internal set; }
		internal static float levelLoadTime;

		internal static void Advance()
		{
			frameCount++;
			unscaledDeltaTime = FrameStep;
			// Each frame is FrameStep long whatever the real time, captureFramerate or
			// maximumDeltaTime, where Unity measures the real frame time.
			deltaTime = FrameStep * timeScale;
			unscaledTime += unscaledDeltaTime;
			time += deltaTime;
		}
		internal static void Reset()
		{
			timeScale = 1f; fixedDeltaTime = 0.02f;
			deltaTime = unscaledDeltaTime = time = unscaledTime = levelLoadTime = 0f;
			frameCount = 0;
		}
	}
}
