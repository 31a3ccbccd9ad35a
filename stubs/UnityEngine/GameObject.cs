// Stand-in for the Unity engine's GameObject (the engine is not rebuilt): name, active flag, tag, layer, components.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Tracks a named object's components, active flag, tag, layer and scene; the constructor
	/// registers it in Engine.objects, which Find and the tag searches scan in list order, and adds
	/// a Transform before other components, since transform reads components[0]. activeInHierarchy
	/// walks up the parent transforms, and SetActive calls Engine.PropagateActive only when that
	/// result flips.
	/// </summary>
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfFlag = true;
		internal int sceneHandle;
		internal int placeholderDepth; // 0: a real object; n > 0: a blank placeholder, n levels deep
		internal bool isAsset; // a prefab asset outside the scenes (Resources): never active, not found
		string tagName = "Untagged";
		public int layer;
		public bool isStatic;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, null) { }
		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			sceneHandle = SceneManagement.SceneManager.CurrentHandle;
			Engine.objects.Add(this);
			Engine.AddComponent(this, typeof(Transform));
			if (components != null) foreach (Type t in components) AddComponent(t);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		/// <summary>
		/// Any string is accepted and null becomes Untagged; Unity throws when the tag is not
		/// defined in the project's tag list.
		/// </summary>
		public string tag { get { return tagName; } set { tagName = value ?? "Untagged"; } }
		public bool CompareTag(string tag) { return tagName == tag; }
		public bool activeSelf { get { return activeSelfFlag; } }
		public bool activeInHierarchy
		{
			get
			{
				if (!activeSelfFlag || isAsset) return false;
				Transform p = transform.parentTransform;
				return p == null || p.gameObject.activeInHierarchy;
			}
		}
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
		public UnityEngine.SceneManagement.Scene scene { get { return SceneManagement.SceneManager.SceneOf(transform.root.gameObject.sceneHandle); } }

		public void SetActive(bool value)
		{
			if (destroyed || activeSelfFlag == value) return;
			bool was = activeInHierarchy;
			activeSelfFlag = value;
			if (was != activeInHierarchy) Engine.PropagateActive(this, !was);
		}

		// ---- components ----
		public T AddComponent<T>() where T : Component { return (T)Engine.AddComponent(this, typeof(T)); }
		public Component AddComponent(Type componentType) { return Engine.AddComponent(this, componentType); }

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type)
		{
			foreach (Component c in components) if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			// On a placeholder (placeholderDepth above 0), a missing component that
			// Engine.CanCreate allows is added on demand instead of giving null; Unity's lookups
			// never add components.
			if (placeholderDepth > 0 && Engine.CanCreate(type)) return Engine.AddComponent(this, type);
			return null;
		}
		public Component GetComponent(string type)
		{
			foreach (Component c in components) if (c.GetType().Name == type && !c.destroyed) return c;
			return null;
		}
		public bool TryGetComponent<T>(out T component) { component = GetComponent<T>(); return component != null; }

		public T[] GetComponents<T>() { return Engine.Collect<T>(this, false, false, true); }
		public void GetComponents<T>(List<T> results) { results.Clear(); results.AddRange(GetComponents<T>()); }
		public Component[] GetComponents(Type type) { return (Component[])Engine.Collect(type, this, false, false, true); }

		public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
		public T GetComponentInChildren<T>(bool includeInactive) { return (T)(object)GetComponentInChildren(typeof(T), includeInactive); }
		public Component GetComponentInChildren(Type type) { return GetComponentInChildren(type, false); }
		public Component GetComponentInChildren(Type type, bool includeInactive)
		{
			Array a = Engine.Collect(type, this, true, includeInactive, false);
			if (a.Length > 0) return (Component)a.GetValue(0);
			if (placeholderDepth > 0 && Engine.CanCreate(type)) return Engine.AddComponent(this, type);
			return null;
		}
		public T[] GetComponentsInChildren<T>() { return Engine.Collect<T>(this, true, false, false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return Engine.Collect<T>(this, true, includeInactive, false); }
		public void GetComponentsInChildren<T>(bool includeInactive, List<T> result) { result.Clear(); result.AddRange(GetComponentsInChildren<T>(includeInactive)); }
		public Component[] GetComponentsInChildren(Type type) { return GetComponentsInChildren(type, false); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive) { return (Component[])Engine.Collect(type, this, true, includeInactive, false); }

		public T GetComponentInParent<T>() { return (T)(object)GetComponentInParent(typeof(T)); }
		public Component GetComponentInParent(Type type)
		{
			for (Transform t = transform; t != null; t = t.parentTransform)
				if (t.gameObject.activeInHierarchy)
					foreach (Component c in t.gameObject.components) if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			return null;
		}
		public T[] GetComponentsInParent<T>() { return GetComponentsInParent<T>(false); }
		public T[] GetComponentsInParent<T>(bool includeInactive)
		{
			var list = new List<T>();
			for (Transform t = transform; t != null; t = t.parentTransform)
				if (includeInactive || t.gameObject.activeInHierarchy)
					foreach (Component c in t.gameObject.components) if (c is T x && !c.destroyed) list.Add(x);
			return list.ToArray();
		}

		// ---- find ----
		public static GameObject Find(string name)
		{
			if (string.IsNullOrEmpty(name)) return null;
			bool rooted = name[0] == '/';
			string path = rooted ? name.Substring(1) : name;
			int slash = path.IndexOf('/');
			string first = slash < 0 ? path : path.Substring(0, slash);
			foreach (GameObject go in Engine.objects.ToArray())
			{
				if (go.destroyed || !go.activeInHierarchy) continue;
				if (rooted && go.transform.parentTransform != null) continue;
				if (go.name != first) continue;
				if (slash < 0) return go;
				Transform t = go.transform.Find(path.Substring(slash + 1));
				if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
			}
			return null;
		}
		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
		public static GameObject FindGameObjectWithTag(string tag)
		{
			GameObject[] all = FindGameObjectsWithTag(tag);
			return all.Length > 0 ? all[0] : null;
		}
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			var list = new List<GameObject>();
			// A tag that is not defined gives an empty array here; Unity throws.
			foreach (GameObject go in Engine.objects) if (!go.destroyed && go.activeInHierarchy && go.tagName == tag) list.Add(go);
			return list.ToArray();
		}

		// ---- messages ----
		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			if (!Engine.SendTo(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
		public void BroadcastMessage(string methodName) { BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName, object parameter) { BroadcastMessage(methodName, parameter, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }
		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
		{
			bool any = false;
			foreach (GameObject go in Engine.Subtree(this, false)) any |= Engine.SendTo(go, methodName, parameter);
			if (!any && options == SendMessageOptions.RequireReceiver) Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
		}
		public void SendMessageUpwards(string methodName) { SendMessageUpwards(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessageUpwards(string methodName, object value) { SendMessageUpwards(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessageUpwards(string methodName, SendMessageOptions options) { SendMessageUpwards(methodName, null, options); }
		public void SendMessageUpwards(string methodName, object value, SendMessageOptions options)
		{
			bool any = false;
			for (Transform t = transform; t != null; t = t.parentTransform) any |= Engine.SendTo(t.gameObject, methodName, value);
			if (!any && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessageUpwards " + methodName + " has no receiver!");
		}
	}
}
