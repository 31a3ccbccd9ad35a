// Stand-in for the Unity engine's Vector4 (the engine is not rebuilt).
using System;

namespace UnityEngine
{
	[Serializable]
	public struct Vector4
	{
		public float x, y, z, w;

		public Vector4(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public static Vector4 zero => new Vector4(0f, 0f, 0f, 0f);
	}
}
