// Stand-in for the Unity engine's AnimationCurve and Keyframe (the engine is not rebuilt):
// keys evaluated with linear interpolation between them.
using System;

namespace UnityEngine
{
	[Serializable]
	public struct Keyframe
	{
		public float time, value;

		public Keyframe(float time, float value) { this.time = time; this.value = value; }
	}

	[Serializable]
	public class AnimationCurve
	{
		public Keyframe[] keys;

		public AnimationCurve(params Keyframe[] keys) { this.keys = keys ?? new Keyframe[0]; Array.Sort(this.keys, (a, b) => a.time.CompareTo(b.time)); }
		public AnimationCurve() : this(new Keyframe[0]) { }

		public float Evaluate(float t)
		{
			// A curve left blank by an absent asset maps time to itself.
			if (keys.Length == 0) return t;
			if (t <= keys[0].time) return keys[0].value;
			for (int i = 1; i < keys.Length; i++)
			{
				Keyframe a = keys[i - 1], b = keys[i];
				if (t <= b.time) return b.time > a.time ? a.value + (b.value - a.value) * (t - a.time) / (b.time - a.time) : b.value;
			}
			return keys[keys.Length - 1].value;
		}
	}
}
