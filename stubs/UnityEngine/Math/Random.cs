// Stand-in for the Unity engine's Random (the engine is not rebuilt): System.Random underneath.
namespace UnityEngine
{
	public static class Random
	{
		static System.Random rng = new System.Random();

		public static void InitState(int seed) { rng = new System.Random(seed); }

		// The int overload excludes max; the float one includes it.
		public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);
		public static float Range(float min, float max) => min + (max - min) * value;
		public static float value => (float)(rng.Next(0, 16777217) / 16777216.0);

		static Vector3 onUnitSphere
		{
			get
			{
				float zz = Range(-1f, 1f), a = Range(0f, 2f * Mathf.PI), r = Mathf.Sqrt(1f - zz * zz);
				return new Vector3(Mathf.Cos(a) * r, Mathf.Sin(a) * r, zz);
			}
		}

		public static Vector3 insideUnitSphere => onUnitSphere * Mathf.Pow(value, 1f / 3f);

		public static Quaternion rotation
		{
			get
			{
				// Uniform random rotation (Shoemake).
				float u1 = value, u2 = Range(0f, 2f * Mathf.PI), u3 = Range(0f, 2f * Mathf.PI);
				float a = Mathf.Sqrt(1f - u1), b = Mathf.Sqrt(u1);
				return new Quaternion(a * Mathf.Sin(u2), a * Mathf.Cos(u2), b * Mathf.Sin(u3), b * Mathf.Cos(u3));
			}
		}
	}
}
