// Stand-in for the Unity engine's ParticleSystem (the engine is not rebuilt): it keeps its
// settings and emits nothing.
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		public float startDelay;
		public bool loop = true;
		public bool playOnAwake = true;

		public void Play() { }
		public void Play(bool withChildren) { }
		public void Stop() { }
		public void Stop(bool withChildren) { }
		public void Pause() { }
		public void Pause(bool withChildren) { }
		public void Clear() { }
		public void Clear(bool withChildren) { }
		public void Simulate(float t, bool withChildren, bool restart) { }
	}
}
