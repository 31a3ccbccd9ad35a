// Stand-in for the Unity engine's legacy Animation, AnimationState and AnimationClip (the engine is
// not rebuilt): clips and states keep their values, nothing moves, and a clip played on an active
// object plays for its length in simulated time (an absent clip has none, so it has ended at once
// and callers that wait go on).
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8, Clamp = 1 }

	public class AnimationClip : Object
	{
		public float length;
	}

	public class AnimationState
	{
		public AnimationClip clip;
		public float speed = 1f;
		public float time;
		internal float ends;	// Time.time when the played clip ends

		public float length => clip != null ? clip.length : 0f;
		public float normalizedTime
		{
			get => length > 0f ? time / length : 0f;
			set => time = value * length;
		}
	}

	public class Animation : Behaviour
	{
		public AnimationClip clip;
		public bool playAutomatically = true;
		public WrapMode wrapMode;
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		// A state the absent asset would hold is made when asked for by name.
		public AnimationState this[string name]
		{
			get
			{
				if (!states.TryGetValue(name, out AnimationState s))
					states[name] = s = new AnimationState { clip = clip != null && clip.name == name ? clip : null };
				return s;
			}
		}

		public bool isPlaying { get { foreach (AnimationState s in states.Values) if (Time.time < s.ends) return true; return false; } }
		public bool IsPlaying(string name) => states.TryGetValue(name, out AnimationState s) && Time.time < s.ends;

		public bool Play() => clip != null && Play(clip.name);
		public bool Play(string animation)
		{
			if (!gameObject.activeInHierarchy) return false;	// as the engine, an inactive object plays nothing
			AnimationState s = this[animation];
			s.time = 0f;
			s.ends = Time.time + s.length;
			return true;
		}

		public void Stop() { foreach (AnimationState s in states.Values) s.time = s.ends = 0f; }
		public void Rewind() { foreach (AnimationState s in states.Values) s.time = 0f; }
		public void Sample() { }

		public void AddClip(AnimationClip clip, string newName)
		{
			this[newName].clip = clip;
		}

		public void AddClip(AnimationClip clip, string newName, int firstFrame, int lastFrame) => AddClip(clip, newName);

		public AnimationClip GetClip(string name) => states.TryGetValue(name, out AnimationState s) ? s.clip : null;
	}
}
