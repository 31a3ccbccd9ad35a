// Stand-in for the Unity engine's renderers, meshes and materials (the engine is not
// rebuilt): they keep what is set on them and draw nothing.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		public Texture mainTexture;
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

		public void SetColor(string name, Color value) => colors[name] = value;
		public Color GetColor(string name) => colors.TryGetValue(name, out Color c) ? c : Color.white;
		public void SetTextureOffset(string name, Vector2 value) { }
	}

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
	}

	public class MeshFilter : Component
	{
		Mesh m;
		public Mesh mesh { get => m ??= new Mesh(); set => m = value; }
	}

	// A renderer has one material slot, as the absent model would have given it.
	public class Renderer : Component
	{
		public bool enabled = true;
		Material[] mats = { new Material() };

		public Material material
		{
			get { if (mats.Length == 0) mats = new[] { new Material() }; return mats[0]; }
			set { if (mats.Length == 0) mats = new Material[1]; mats[0] = value; }
		}
		public Material[] materials { get => (Material[])mats.Clone(); set => mats = value ?? new Material[0]; }
	}

	public class SkinnedMeshRenderer : Renderer { }
}
