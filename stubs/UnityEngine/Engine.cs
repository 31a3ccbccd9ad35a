// Stand-in for the Unity engine's runtime (the engine is not rebuilt): object registry, lifecycle messages, coroutines, the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>The host's handle on the engine: runs frames and starts clean.</summary>
	public static class EngineHost
	{
		public static string DataPath { get { return Application.dataPath; } set { Application.dataPath = value; } }
		public static string PersistentDataPath { get { return Application.persistentDataPath; } set { Application.persistentDataPath = value; } }
		public static bool QuitRequested { get { return Application.quitRequested; } }

		public static void RunFrame() { Engine.RunFrame(); }
		public static void RunFrames(int n) { for (int i = 0; i < n; i++) Engine.RunFrame(); }
		public static void RunSeconds(float s)
		{
			int n = (int)Math.Ceiling(s / Time.FrameStep - 1e-4);
			RunFrames(Math.Max(1, n));
		}
		public static void Reset() { Engine.Reset(); }
		/// <summary>Sends OnApplicationPause(paused) to every active component, as the engine does when the app goes to the background and back.</summary>
		public static void ApplicationPause(bool paused) { Engine.SendToAll("OnApplicationPause", paused); }
	}

	internal static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Component> components = new List<Component>();
		internal static readonly List<KeyValuePair<Object, float>> pendingDestroy = new List<KeyValuePair<Object, float>>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
		static readonly List<Component> deferred = new List<Component>();
		static int deferDepth;
		static readonly Assembly stubAssembly = typeof(Engine).Assembly;

		internal class InvokeEntry { public MonoBehaviour target; public string method; public float due, rate; }

		// ---- reflection ----
		static readonly Dictionary<(Type, string), MethodInfo> methodCache = new Dictionary<(Type, string), MethodInfo>();
		static MethodInfo FindMethod(Type type, string name)
		{
			if (methodCache.TryGetValue((type, name), out MethodInfo m)) return m;
			for (Type t = type; t != null && m == null && t != typeof(Component); t = t.BaseType)
				foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (mi.Name == name && mi.GetParameters().Length <= 1 && !mi.ContainsGenericParameters) { m = mi; break; }
			methodCache[(type, name)] = m;
			return m;
		}

		internal static object CallMethod(Component c, string name, object arg, out bool found)
		{
			MethodInfo m = FindMethod(c.GetType(), name);
			found = m != null;
			if (m == null) return null;
			ParameterInfo[] ps = m.GetParameters();
			object[] args = null;
			if (ps.Length == 1)
			{
				Type pt = ps[0].ParameterType;
				args = new[] { arg == null && pt.IsValueType ? Activator.CreateInstance(pt) : arg };
			}
			try { return m.Invoke(c, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
			catch (ArgumentException e) { Debug.LogException(e); }
			return null;
		}
		static void Message(Component c, string name) { CallMethod(c, name, null, out bool _); }

		internal static bool SendTo(GameObject go, string name, object arg)
		{
			if (IsGone(go) || !go.activeInHierarchy) return false;
			bool any = false;
			foreach (Component c in go.components.ToArray())
				if (!c.destroyed) { CallMethod(c, name, arg, out bool f); any |= f; }
			return any;
		}

		static bool IsGone(Object o) { return Object.IsNull(o); }

		// ---- components and lifecycle ----
		internal static bool CanCreate(Type type)
		{
			return typeof(Component).IsAssignableFrom(type) && !type.IsAbstract && !type.ContainsGenericParameters && type != typeof(Transform);
		}

		internal static Component AddComponent(GameObject go, Type type)
		{
			if (type == typeof(Transform) && go.components.Count > 0) return go.transform;
			if (type == null || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract)
			{
				Debug.LogError("AddComponent: cannot add " + type);
				return null;
			}
			Component c = Create(go, type);
			if (c == null || c is Transform) return c;
			if (deferDepth > 0) { c.pendingAwake = true; deferred.Add(c); return c; }
			FillPlaceholders(c);
			if (go.activeInHierarchy && !c.destroyed) Activate(c);
			return c;
		}

		static Component Create(GameObject go, Type type)
		{
			GameObject prev = Component.constructingOwner;
			Component.constructingOwner = go;
			Component c;
			try { c = (Component)Activator.CreateInstance(type, true); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); return null; }
			finally { Component.constructingOwner = prev; }
			c.owner = go;
			go.components.Add(c);
			components.Add(c);
			return c;
		}

		static void Activate(Component c)
		{
			if (!c.awoken) { c.awoken = true; Message(c, "Awake"); }
			if (c.destroyed || !c.owner.activeInHierarchy) return;
			if (!(c is Behaviour b) || b.enabledFlag) Enable(c);
		}
		internal static void Enable(Component c)
		{
			if (c.enableCalled) return;
			c.enableCalled = true;
			Message(c, "OnEnable");
		}
		internal static void Disable(Component c)
		{
			if (!c.enableCalled) return;
			c.enableCalled = false;
			Message(c, "OnDisable");
		}

		internal static void BeginDefer() { deferDepth++; }
		internal static void EndDefer()
		{
			if (--deferDepth > 0) return;
			while (deferred.Count > 0)
			{
				Component[] list = deferred.ToArray();
				deferred.Clear();
				foreach (Component c in list) c.pendingAwake = false;
				foreach (Component c in list) if (!c.destroyed) FillPlaceholders(c);
				foreach (Component c in list) if (!c.destroyed && c.owner.activeInHierarchy) Activate(c);
			}
		}

		/// <summary>Runs OnEnable/OnDisable (and a first Awake) down the subtree of go after its active state changed.</summary>
		internal static void PropagateActive(GameObject go, bool nowActive)
		{
			foreach (GameObject g in Subtree(go, false))
				foreach (Component c in g.components.ToArray())
				{
					if (c.destroyed || c.pendingAwake || g.activeInHierarchy != nowActive) continue;
					if (nowActive) Activate(c);
					else
					{
						Disable(c);
						if (c is MonoBehaviour mb) StopCoroutines(mb, co => true);
					}
				}
		}

		internal static List<GameObject> Subtree(GameObject root, bool includeInactive)
		{
			var list = new List<GameObject>();
			var stack = new Stack<Transform>();
			stack.Push(root.transform);
			while (stack.Count > 0)
			{
				Transform t = stack.Pop();
				list.Add(t.gameObject);
				for (int i = t.children.Count - 1; i >= 0; i--)
					if (includeInactive || t.children[i].gameObject.activeSelfFlag) stack.Push(t.children[i]);
			}
			return list;
		}

		internal static Array Collect(Type type, GameObject go, bool children, bool includeInactive, bool selfOnly)
		{
			var list = new List<Component>();
			includeInactive |= go.transform.root.gameObject.isAsset;
			IEnumerable<GameObject> gos = selfOnly ? new[] { go } : (IEnumerable<GameObject>)Subtree(go, includeInactive);
			foreach (GameObject g in gos)
			{
				if (!selfOnly && !includeInactive && !g.activeInHierarchy) continue;
				foreach (Component c in g.components) if (!c.destroyed && type.IsInstanceOfType(c)) list.Add(c);
			}
			Array arr = Array.CreateInstance(typeof(Component).IsAssignableFrom(type) ? type : typeof(Component), list.Count);
			for (int i = 0; i < list.Count; i++) arr.SetValue(list[i], i);
			return arr;
		}
		internal static T[] Collect<T>(GameObject go, bool children, bool includeInactive, bool selfOnly)
		{
			var list = new List<T>();
			foreach (Component c in Collect(typeof(T), go, children, includeInactive, selfOnly)) list.Add((T)(object)c);
			return list.ToArray();
		}

		// ---- blank placeholders ----
		internal static bool IsSerialized(FieldInfo f)
		{
			return !f.IsStatic && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), false));
		}

		/// <summary>
		/// In Unity, a serialized reference that nothing was assigned to stays null. Here, each
		/// such empty field of a game type gets filled: with a blank asset, a new child GameObject,
		/// that child's Transform, or a component added on the child. Each placeholder sits one
		/// level deeper than its owner. Components on an object of depth 2 or more get no
		/// placeholders, which ends the chain: a component on a root gets a depth-1 child, whose
		/// own components get depth-2 children that are left unfilled.
		/// </summary>
		static void FillPlaceholders(Component c)
		{
			int depth = c.owner.placeholderDepth;
			if (depth >= 2) return;
			for (Type t = c.GetType(); t != null && t.Assembly != stubAssembly; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					Type ft = f.FieldType;
					if (!IsSerialized(f) || f.GetValue(c) != null) continue;
					if (ft == typeof(AnimationCurve)) { f.SetValue(c, new AnimationCurve()); continue; }
					if (typeof(Object).IsAssignableFrom(ft) && !typeof(Component).IsAssignableFrom(ft) && ft != typeof(GameObject) && !ft.IsAbstract && ft.GetConstructor(Type.EmptyTypes) != null)
					{ f.SetValue(c, Activator.CreateInstance(ft)); continue; } // a blank asset (clip, texture, material...)
					if (ft != typeof(GameObject) && ft != typeof(Transform) && !CanCreate(ft)) continue;
					var ph = new GameObject(f.Name) { placeholderDepth = depth + 1 };
					ph.sceneHandle = c.owner.sceneHandle;
					ph.transform.SetParent(c.owner.transform, false);
					object v = ft == typeof(GameObject) ? ph : ft == typeof(Transform) ? ph.transform : (object)AddComponent(ph, ft);
					f.SetValue(c, v);
				}
		}

		// ---- instantiate ----
		internal static Object Clone(Object original, Transform parent, bool worldStays, KeyValuePair<Vector3, Quaternion>? place)
		{
			if (IsGone(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? (original as Component)?.gameObject;
			if (src == null) return original.CloneAsset();
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			var pairs = new List<KeyValuePair<Component, Component>>();
			GameObject copy = CopyTree(src, map, pairs);
			copy.name = src.name + "(Clone)";
			foreach (var p in pairs) CopyFields(p.Key, p.Value, map);
			Transform ct = copy.transform, st = src.transform;
			if (parent != null && !worldStays) ct.SetParent(parent, false);
			else
			{
				ct.position = st.position; ct.rotation = st.rotation;
				if (parent != null) ct.SetParent(parent, true);
			}
			if (place.HasValue) { ct.position = place.Value.Key; ct.rotation = place.Value.Value; }
			if (copy.activeInHierarchy)
				foreach (GameObject g in Subtree(copy, false))
					foreach (Component c in g.components.ToArray())
					{
						if (c is Transform || c.destroyed) continue;
						if (deferDepth > 0) { c.pendingAwake = true; deferred.Add(c); }
						else if (g.activeInHierarchy) Activate(c);
					}
			return map[original];
		}

		static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
		{
			var go = new GameObject(src.name) { placeholderDepth = src.placeholderDepth, layer = src.layer, tag = src.tag, isStatic = src.isStatic };
			go.activeSelfFlag = src.activeSelfFlag;
			map[src] = go;
			Transform s = src.transform, t = go.transform;
			map[s] = t;
			t.localPosition = s.localPosition; t.localRotation = s.localRotation; t.localScale = s.localScale;
			foreach (Component c in src.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component d = Create(go, c.GetType());
				if (d == null) continue;
				map[c] = d;
				pairs.Add(new KeyValuePair<Component, Component>(c, d));
			}
			foreach (Transform child in s.children)
			{
				if (child.destroyed) continue;
				GameObject cc = CopyTree(child.gameObject, map, pairs);
				cc.transform.parentTransform = t;
				t.children.Add(cc.transform);
			}
			return go;
		}

		static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
		{
			if (src is Behaviour sb) ((Behaviour)dst).enabledFlag = sb.enabledFlag;
			for (Type t = src.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				// For types declared in this stub assembly, every field is copied, not only the
				// serialized ones as Unity's Instantiate copies. Game types get only fields that
				// pass IsSerialized and UnitySerializable.
				bool all = t.Assembly == stubAssembly;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsLiteral || (!all && (!IsSerialized(f) || !UnitySerializable(f.FieldType)))) continue;
					f.SetValue(dst, CopyValue(f.GetValue(src), map, 0));
				}
			}
		}

		static bool UnitySerializable(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsArray) return t.GetArrayRank() == 1 && UnitySerializable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return UnitySerializable(t.GetGenericArguments()[0]);
			if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsAbstract) return false;
			return t.IsValueType ? t.Assembly != typeof(object).Assembly || t.IsPrimitive : t.IsDefined(typeof(SerializableAttribute), false) && !t.IsGenericType;
		}

		static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
		{
			if (v == null || v is string || v.GetType().IsValueType) return v;
			if (v is Object o) return map.TryGetValue(o, out Object c) ? c : o;
			// Unity clones nested serializable data at every level it serializes. Past depth 4,
			// this stub instead hands the copy the same object as the original.
			if (depth > 4) return v;
			if (v is Array a)
			{
				Array r = (Array)a.Clone();
				for (int i = 0; i < r.Length && a.Rank == 1; i++) r.SetValue(CopyValue(a.GetValue(i), map, depth + 1), i);
				return r;
			}
			Type t = v.GetType();
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				var r = (IList)Activator.CreateInstance(t);
				foreach (object e in (IList)v) r.Add(CopyValue(e, map, depth + 1));
				return r;
			}
			if (t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly && !(v is Delegate))
			{
				object r = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
				for (Type b = t; b != null && b != typeof(object); b = b.BaseType)
					foreach (FieldInfo f in b.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						f.SetValue(r, CopyValue(f.GetValue(v), map, depth + 1));
				return r;
			}
			return v;
		}

		// ---- destroy ----
		internal static void DestroyNow(Object obj)
		{
			if (IsGone(obj) || obj.dying) return;
			if (obj is GameObject go) DestroyGameObject(go);
			else if (obj is Transform t) Debug.LogError("Destroying the Transform component is not allowed; destroy the GameObject " + t.name + " instead.");
			else if (obj is Component c) DestroyComponent(c);
			else obj.destroyed = true;
		}

		static void DestroyGameObject(GameObject go)
		{
			List<GameObject> all = Subtree(go, true);
			foreach (GameObject g in all) g.dying = true;
			if (go.activeInHierarchy)
				foreach (GameObject g in all)
					if (g.activeInHierarchy)
						foreach (Component c in g.components.ToArray()) Disable(c);
			Transform p = go.transform.parentTransform;
			if (p != null) { p.children.Remove(go.transform); go.transform.parentTransform = null; }
			foreach (GameObject g in all)
			{
				foreach (Component c in g.components.ToArray()) Release(c);
				g.destroyed = true;
			}
			objects.RemoveAll(g => g.destroyed);	// once for the whole subtree
			components.RemoveAll(c => c.destroyed);
		}

		static void DestroyComponent(Component c)
		{
			c.dying = true;
			Disable(c);
			Release(c);
			c.owner.components.Remove(c);
			components.Remove(c);
		}

		static void Release(Component c)
		{
			if (c.awoken) Message(c, "OnDestroy");
			c.destroyed = true;
			if (c is MonoBehaviour mb)
			{
				StopCoroutines(mb, co => true);
				invokes.RemoveAll(i => i.target == (object)mb);
			}
		}

		// ---- coroutines ----
		internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine, string methodName)
		{
			if (routine == null) { Debug.LogError("StartCoroutine: routine is null"); return null; }
			if (IsGone(mb) || !mb.owner.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
				return null;
			}
			var co = new Coroutine { owner = mb, routine = routine, methodName = methodName };
			co.stack.Push(routine);
			coroutines.Add(co);
			Step(co);
			return co;
		}

		internal static void StopCoroutines(MonoBehaviour mb, Predicate<Coroutine> which)
		{
			foreach (Coroutine co in coroutines.ToArray())
				if (co.owner == (object)mb && which(co)) { co.done = true; coroutines.Remove(co); }
		}

		static void Step(Coroutine co)
		{
			while (!co.done)
			{
				IEnumerator top = co.stack.Peek();
				bool moved;
				try { moved = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); moved = false; co.stack.Clear(); }
				if (co.done) return;
				if (!moved)
				{
					if (co.stack.Count > 0) co.stack.Pop();
					if (co.stack.Count == 0) { co.done = true; coroutines.Remove(co); return; }
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
				if (y is Coroutine sub && sub.done) continue;
				co.waitFor = y;
				co.waitFrame = Time.frameCount;
				if (y is WaitForSeconds w) co.waitUntil = Time.time + w.seconds;
				return;
			}
		}

		static bool Ready(Coroutine co)
		{
			object y = co.waitFor;
			if (y is WaitForEndOfFrame) return false;
			if (y is Coroutine sub) return sub.done;
			if (Time.frameCount <= co.waitFrame) return false;
			if (y is AsyncOperation op) return op.isDone;
			if (y is WaitForSeconds) return Time.time >= co.waitUntil - 1e-5f;
			return true;
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.done) continue;
				if (IsGone(co.owner) || !co.owner.owner.activeInHierarchy) { co.done = true; coroutines.Remove(co); continue; }
				if (endOfFrame ? co.waitFor is WaitForEndOfFrame : Ready(co)) { co.waitFor = null; Step(co); }
			}
		}

		// ---- the frame ----
		static bool inFrame;

		internal static void RunFrame()
		{
			if (inFrame) return;
			inFrame = true;
			try
			{
				Time.Advance();
				SceneManagement.SceneManager.ProcessPending();
				Input.BeginFrame();
				foreach (Component c in components.ToArray())
					if (!c.started && c.enableCalled && !c.destroyed) { c.started = true; Message(c, "Start"); }
				// Unity runs FixedUpdate zero or more times per frame by its fixed timestep; this
				// loop runs it exactly once per frame.
				Broadcast("FixedUpdate", 1);
				Broadcast("Update", 2);
				RunInvokes();
				RunCoroutines(false);
				Broadcast("LateUpdate", 4);
				// With no rendering, WaitForEndOfFrame waiters resume right after LateUpdate in
				// the same frame, where Unity resumes them after the frame is drawn. Ready never
				// releases them, so only this pass does.
				RunCoroutines(true);
				ProcessDestroys();
				Input.EndFrame();
			}
			finally { inFrame = false; }
		}

		/// <summary>Sends a frame message (bit 1 FixedUpdate, 2 Update, 4 LateUpdate) to the started components whose type has it.</summary>
		static void Broadcast(string message, int bit)
		{
			foreach (Component c in components.ToArray())
			{
				if (c.frameMethods < 0)
					c.frameMethods = (FindMethod(c.GetType(), "FixedUpdate") != null ? 1 : 0) | (FindMethod(c.GetType(), "Update") != null ? 2 : 0) | (FindMethod(c.GetType(), "LateUpdate") != null ? 4 : 0);
				if ((c.frameMethods & bit) != 0 && c.started && c.enableCalled && !c.destroyed) Message(c, message);
			}
		}

		static void RunInvokes()
		{
			foreach (InvokeEntry e in invokes.ToArray())
			{
				if (e.due > Time.time + 1e-5f || !invokes.Contains(e)) continue;
				if (IsGone(e.target)) { invokes.Remove(e); continue; }
				if (e.rate > 0f) e.due += e.rate; else invokes.Remove(e);
				Message(e.target, e.method);
			}
		}

		static void ProcessDestroys()
		{
			var due = pendingDestroy.FindAll(p => p.Value <= Time.time + 1e-5f);
			pendingDestroy.RemoveAll(p => p.Value <= Time.time + 1e-5f);
			foreach (var p in due) DestroyNow(p.Key);
		}

		internal static void SendToAll(string message, object arg)
		{
			foreach (Component c in components.ToArray())
				if (!c.destroyed && c.owner.activeInHierarchy && FindMethod(c.GetType(), message) != null) CallMethod(c, message, arg, out bool _);
		}

		internal static void Reset()
		{
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && go.transform.parentTransform == null) DestroyNow(go);
			objects.Clear(); components.Clear(); coroutines.Clear(); invokes.Clear(); pendingDestroy.Clear(); deferred.Clear();
			deferDepth = 0;
			Time.Reset();
			Random.InitState(0); WellRandom.Well512.Seed(0);	// with simulated time, a run is repeatable
			Input.Reset();
			SceneManagement.SceneManager.ResetState();
			Application.ResetState();
			PlayerPrefs.ResetCache();
			Resources.ClearCache();
		}
	}
}
