// Stand-in for the Unity engine's scene manager (the engine is not rebuilt): scenes are built by code the host registers.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single = 0, Additive = 1 }

	public struct Scene
	{
		internal int handleValue;
		public int handle { get { return handleValue; } }
		public string name { get { return SceneManager.Find(handleValue)?.name ?? (handleValue == SceneManager.DontDestroyHandle ? "DontDestroyOnLoad" : null); } }
		/// <summary>
		/// The path is made up from the name here instead of being taken from the project as in
		/// Unity.
		/// </summary>
		public string path { get { return name == null ? null : "Assets/Scenes/" + name + ".unity"; } }
		public int buildIndex { get { return SceneManager.Find(handleValue)?.buildIndex ?? -1; } }
		public bool isLoaded { get { return SceneManager.Find(handleValue) != null; } }
		public bool IsValid() { return handleValue != 0; }
		public int rootCount { get { return GetRootGameObjects().Length; } }
		public GameObject[] GetRootGameObjects()
		{
			var list = new List<GameObject>();
			foreach (GameObject go in Engine.objects)
				if (!go.destroyed && go.transform.parentTransform == null && go.sceneHandle == handleValue) list.Add(go);
			return list.ToArray();
		}
		public override bool Equals(object o) { return o is Scene s && s.handleValue == handleValue; }
		public override int GetHashCode() { return handleValue; }
		public static bool operator ==(Scene a, Scene b) { return a.handleValue == b.handleValue; }
		public static bool operator !=(Scene a, Scene b) { return a.handleValue != b.handleValue; }
	}

	public static class SceneManager
	{
		internal const int DontDestroyHandle = -1;
		internal class Loaded { public int handle, buildIndex; public string name; }
		class Pending { public string name; public LoadSceneMode mode; public AsyncOperation op; }

		static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		static readonly List<string> buildList = new List<string>();
		static readonly List<Loaded> loaded = new List<Loaded>();
		static readonly List<Pending> pending = new List<Pending>();
		static int activeHandle, buildingHandle, nextHandle = 1;

		internal static int CurrentHandle { get { return buildingHandle != 0 ? buildingHandle : activeHandle; } }
		internal static Loaded Find(int handle) { return loaded.Find(l => l.handle == handle); }
		internal static Scene SceneOf(int handle) { return new Scene { handleValue = handle }; }

		/// <summary>For the host: registers the code that builds a scene's objects; the order of registration is the build index.</summary>
		public static void RegisterScene(string name, Action build)
		{
			builders[name] = build;
			if (!buildList.Contains(name)) buildList.Add(name);
		}

		public static int sceneCount { get { return loaded.Count; } }
		public static int sceneCountInBuildSettings { get { return buildList.Count; } }
		public static Scene GetActiveScene() { return SceneOf(activeHandle); }
		public static bool SetActiveScene(Scene scene)
		{
			if (!scene.isLoaded) return false;
			activeHandle = scene.handle;
			return true;
		}
		public static Scene GetSceneAt(int index) { return SceneOf(loaded[index].handle); }
		public static Scene GetSceneByName(string name) { Loaded l = loaded.Find(x => x.name == name); return SceneOf(l?.handle ?? 0); }
		public static Scene GetSceneByBuildIndex(int index) { Loaded l = loaded.Find(x => x.buildIndex == index); return SceneOf(l?.handle ?? 0); }

		public static void LoadScene(string sceneName) { LoadSceneAsync(sceneName, LoadSceneMode.Single); }
		public static void LoadScene(string sceneName, LoadSceneMode mode) { LoadSceneAsync(sceneName, mode); }
		public static void LoadScene(int sceneBuildIndex) { LoadScene(NameOf(sceneBuildIndex), LoadSceneMode.Single); }
		public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode) { LoadScene(NameOf(sceneBuildIndex), mode); }
		public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(sceneName, LoadSceneMode.Single); }
		public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) { return LoadSceneAsync(NameOf(sceneBuildIndex), LoadSceneMode.Single); }
		public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode) { return LoadSceneAsync(NameOf(sceneBuildIndex), mode); }
		/// <summary>The load happens at the start of the next frame (once allowSceneActivation is true).</summary>
		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
		{
			var op = new AsyncOperation();
			pending.Add(new Pending { name = sceneName, mode = mode, op = op });
			return op;
		}

		/// <summary>
		/// An index outside the registered scenes gives a name like #5, which Load then builds as
		/// an empty scene.
		/// </summary>
		static string NameOf(int index) { return index >= 0 && index < buildList.Count ? buildList[index] : "#" + index; }

		public static bool UnloadScene(string sceneName) { return Unload(loaded.FindLast(l => l.name == sceneName)); }
		public static bool UnloadScene(int sceneBuildIndex) { return Unload(loaded.FindLast(l => l.buildIndex == sceneBuildIndex)); }
		public static bool UnloadScene(Scene scene) { return Unload(Find(scene.handle)); }
		public static AsyncOperation UnloadSceneAsync(string sceneName) { return Done(UnloadScene(sceneName)); }
		public static AsyncOperation UnloadSceneAsync(int sceneBuildIndex) { return Done(UnloadScene(sceneBuildIndex)); }
		public static AsyncOperation UnloadSceneAsync(Scene scene) { return Done(UnloadScene(scene)); }

		static AsyncOperation Done(bool ok)
		{
			if (!ok) return null;
			var op = new AsyncOperation();
			op.Finish();
			return op;
		}

		static bool Unload(Loaded scene)
		{
			if (scene == null) return false;
			foreach (GameObject go in SceneOf(scene.handle).GetRootGameObjects()) Engine.DestroyNow(go);
			// The last loaded scene can be unloaded here, which leaves the active handle at 0,
			// where Unity refuses to unload the last loaded scene.
			loaded.Remove(scene);
			if (activeHandle == scene.handle) activeHandle = loaded.Count > 0 ? loaded[0].handle : 0;
			return true;
		}

		internal static void ProcessPending()
		{
			foreach (Pending p in pending.ToArray())
			{
				if (!p.op.allowSceneActivation) { p.op.prog = 0.9f; continue; }
				pending.Remove(p);
				Load(p.name, p.mode);
				p.op.Finish();
			}
		}

		static void Load(string name, LoadSceneMode mode)
		{
			if (mode == LoadSceneMode.Single)
			{
				foreach (GameObject go in Engine.objects.ToArray())
					if (!go.destroyed && go.transform.parentTransform == null && go.sceneHandle != DontDestroyHandle) Engine.DestroyNow(go);
				loaded.Clear();
			}
			var scene = new Loaded { handle = nextHandle++, name = name, buildIndex = buildList.IndexOf(name) };
			loaded.Add(scene);
			if (mode == LoadSceneMode.Single || activeHandle == 0 || Find(activeHandle) == null) { activeHandle = scene.handle; Time.levelLoadTime = Time.time; }
			builders.TryGetValue(name, out Action build);
			// For a scene not in the build, Unity logs an error and loads nothing, while here the
			// load goes ahead as an empty scene with only a warning.
			if (build == null) Debug.LogWarning("Scene '" + name + "' is not registered: loaded as an empty scene.");
			int prev = buildingHandle;
			buildingHandle = scene.handle;
			Engine.BeginDefer();
			try { build?.Invoke(); }
			catch (Exception e) { Debug.LogException(e); }
			finally { buildingHandle = prev; Engine.EndDefer(); }
		}

		internal static void ResetState()
		{
			loaded.Clear(); pending.Clear();
			activeHandle = buildingHandle = 0;
		}
	}
}
