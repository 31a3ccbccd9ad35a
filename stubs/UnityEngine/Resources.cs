// Stand-in for the Unity engine's Resources and TextAsset (the engine is not rebuilt): text assets from files, blank placeholders for the rest.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		byte[] data;
		public TextAsset() : this("") { }
		public TextAsset(string text) { data = Encoding.UTF8.GetBytes(text ?? ""); }
		internal TextAsset(byte[] bytes) { data = bytes; }
		public string text
		{
			get
			{
				int skip = data.Length >= 3 && data[0] == 0xEF && data[1] == 0xBB && data[2] == 0xBF ? 3 : 0;
				return Encoding.UTF8.GetString(data, skip, data.Length - skip);
			}
		}
		public byte[] bytes { get { return data; } }
		public override string ToString() { return text; }
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
		internal static void ClearCache() { cache.Clear(); }
		static readonly string[] extensions = { ".txt", ".json", ".bytes", ".csv", ".xml", "" };

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
		public static Object Load(string path, Type systemTypeInstance)
		{
			Type type = systemTypeInstance ?? typeof(Object);
			string baseName = Path.Combine(Application.dataPath, "Resources", path);
			if (type.IsAssignableFrom(typeof(TextAsset)) || type == typeof(TextAsset))
				foreach (string ext in extensions)
					if (File.Exists(baseName + ext)) return new TextAsset(File.ReadAllBytes(baseName + ext)) { name = Path.GetFileName(path) };
			if (type == typeof(TextAsset)) return null;
			if (cache.TryGetValue(path + "|" + type.FullName, out Object known) && known) return known;
			// A missing asset gives a blank placeholder here, cached per path and type, where
			// Unity's Resources.Load returns null.
			return cache[path + "|" + type.FullName] = Blank(path, type);
		}

		/// <summary>A blank placeholder for an asset that is absent: a prefab GameObject named after the path, or an empty asset.</summary>
		static Object Blank(string path, Type type)
		{
			string last = path.Substring(path.LastIndexOf('/') + 1);
			if (type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
			{
				var go = new GameObject(last) { placeholderDepth = 1, isAsset = true };
				Engine.objects.Remove(go);
				if (type == typeof(Object) || type == typeof(GameObject)) return go;
				return type == typeof(Transform) ? go.transform : go.GetComponent(type);
			}
			if (type.IsAbstract || type.GetConstructor(Type.EmptyTypes) == null) return null;
			var asset = (Object)Activator.CreateInstance(type);
			asset.name = last;
			return asset;
		}
		/// <summary>
		/// Only the single asset at the path itself is returned, where Unity loads every asset in
		/// the folder at that path.
		/// </summary>
		public static T[] LoadAll<T>(string path) where T : Object { T one = Load<T>(path); return one != null ? new[] { one } : new T[0]; }
		public static ResourceRequest LoadAsync(string path) { return LoadAsync(path, typeof(Object)); }
		public static ResourceRequest LoadAsync<T>(string path) where T : Object { return LoadAsync(path, typeof(T)); }
		public static ResourceRequest LoadAsync(string path, Type type)
		{
			var r = new ResourceRequest { loaded = Load(path, type) };
			r.Finish();
			return r;
		}
		public static AsyncOperation UnloadUnusedAssets() { var op = new AsyncOperation(); op.Finish(); return op; }
		/// <summary>
		/// Does nothing here, where Unity frees the asset's memory.
		/// </summary>
		public static void UnloadAsset(Object assetToUnload) { }
	}
}
