// Stand-in for the Unity host (the player program that starts the game; the engine is not rebuilt): sets the data folders, loads the first scene, runs frames and turns typed commands into input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

namespace Host
{
	public static class Program
	{
		/// <summary>Arguments: [--server URL] [--save DIR] [--verbose]. Commands are read from standard input, one per line.</summary>
		public static int Main(string[] args)
		{
			string save = Environment.GetEnvironmentVariable("GAME_SAVE_DIR");
			if (string.IsNullOrEmpty(save)) save = "save";
			Debug.logEnabled = false;
			for (int i = 0; i < args.Length; i++)
			{
				if (args[i] == "--server" && i + 1 < args.Length) Environment.SetEnvironmentVariable("GAME_SERVER_URL", args[++i]);
				else if (args[i] == "--save" && i + 1 < args.Length) save = args[++i];
				else if (args[i] == "--verbose") Debug.logEnabled = true;
			}
			var log = new CommandLog(Console.Error);
			Console.SetError(log);
			Boot.Start(save);
			string line;
			while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null)
			{
				log.Command = line.Trim();
				if (!Commands.Run(line, Console.Out)) break;
			}
			return 0;
		}
	}

	/// <summary>The engine's log (standard error): what a command's frames log is headed by that command.</summary>
	sealed class CommandLog : TextWriter
	{
		readonly TextWriter inner;
		string command;
		public CommandLog(TextWriter inner) { this.inner = inner; }
		public string Command { set { command = value; } }
		public override System.Text.Encoding Encoding { get { return inner.Encoding; } }
		public override void Write(char value) { Head(); inner.Write(value); }
		public override void WriteLine(string value) { Head(); inner.WriteLine(value); }
		void Head()
		{
			if (command != null) inner.WriteLine("while '" + command + "':");
			command = null;
		}
	}

	/// <summary>The start as the host does it; tests call it too.</summary>
	public static class Boot
	{
		/// <summary>The build's first scene: the start-up clip, then LogoScene2 and Title_New (which holds GameMain).</summary>
		public const string FirstScene = "Splash";

		/// <summary>Starts clean, sets the data folder (Resources/Data next to the program unless given) and the save folder, registers the scene table, loads the first scene and runs a frame.</summary>
		public static void Start(string saveDir, string dataPath = null)
		{
			EngineHost.Reset();
			ResetStatics();
			EngineHost.DataPath = dataPath ?? AppContext.BaseDirectory.TrimEnd('/', '\\');
			EngineHost.PersistentDataPath = Path.GetFullPath(saveDir);
			SceneTable.RegisterAll();
			SceneManager.LoadScene(FirstScene);
			EngineHost.RunFrame();
		}

		/// <summary>A start is a new process: the game's singletons (GlobalData, SettingData, each component's
		/// instance, MonoSingleton's) and the signed-in player start over, as the engine does in EngineHost.Reset.
		/// Settings, tables and caches (values, strings, arrays, collections) are left as they are.</summary>
		static void ResetStatics()
		{
			var types = new List<Type>(typeof(GameMain).Assembly.GetTypes());
			types.RemoveAll(t => t.ContainsGenericParameters);
			foreach (Type t in types.ToArray())
				if (t.BaseType != null && t.BaseType.IsConstructedGenericType && !types.Contains(t.BaseType)) types.Add(t.BaseType);
			foreach (Type t in types)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsLiteral && !f.IsInitOnly && (t.IsConstructedGenericType || !(f.FieldType.IsValueType || f.FieldType == typeof(string) || typeof(System.Collections.IEnumerable).IsAssignableFrom(f.FieldType))))
						f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
			Kakaogame.SDK.KGLocalPlayer.currentPlayer = null;
		}
	}

	/// <summary>The typed commands: what a user does on the device, and `screen`, the renderer's stand-in.</summary>
	public static class Commands
	{
		/// <summary>Frames run after each command so the game reacts.</summary>
		public static int FramesAfter = 10;
		static Vector2 lastTouch;

		/// <summary>Runs one command line; false when the run should end (quit).</summary>
		public static bool Run(string line, TextWriter o)
		{
			string[] w = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0 || w[0].StartsWith("#")) return true;
			string rest = w.Length > 2 ? w[2] : null;
			string[] a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			try
			{
				switch (w[0])
				{
					case "quit": return false;
					case "screen": Screen(o); return true;
					case "frames": EngineHost.RunFrames(int.Parse(w[1])); return true;
					case "wait": EngineHost.RunSeconds(float.Parse(w[1], CultureInfo.InvariantCulture)); return true;
					case "press": Press(w[1], rest); break;
					case "type": TypeText(w[1], rest ?? ""); break;
					case "touch": Touch(F(a[1]), F(a[2]), Enum.Parse<TouchPhase>(a[3], true)); break;
					case "swipe": Swipe(a); break;
					case "hold": Hold(a); break;
					case "slide": Slide(a[1], F(a[2])); break;
					case "drag": Drag(a[1], F(a[2]), a.Length > 3 ? F(a[3]) : 0f); break;
					case "key": Input.PressKey(Enum.Parse<KeyCode>(w[1], true)); break;
					default: o.WriteLine("unknown command: " + w[0] + " (frames, wait, press, type, slide, drag, key, touch, swipe, hold, screen, quit)"); return true;
				}
			}
			catch (TargetInvocationException e)
			{
				o.WriteLine("error in '" + line.Trim() + "': " + (e.InnerException ?? e));
			}
			catch (Exception e)
			{
				o.WriteLine("error in '" + line.Trim() + "': " + e.Message);
			}
			EngineHost.RunFrames(FramesAfter);
			return !EngineHost.QuitRequested;
		}

		static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

		/// <summary>The current scenes, then each active UILabel's text with its object path.</summary>
		public static void Screen(TextWriter o)
		{
			var names = new List<string>();
			for (int i = 0; i < SceneManager.sceneCount; i++) names.Add(SceneManager.GetSceneAt(i).name);
			o.WriteLine("scene: " + SceneManager.GetActiveScene().name + " (loaded: " + string.Join(", ", names) + ")");
			foreach (UILabel l in Object.FindObjectsOfType<UILabel>())
				if (!string.IsNullOrEmpty(l.text)) o.WriteLine(PathOf(l.transform) + ": " + l.text.Replace("\n", "\\n"));
		}

		public static string PathOf(Transform t)
		{
			string p = t.name;
			for (t = t.parent; t != null; t = t.parent) p = t.name + "/" + p;
			return p;
		}

		/// <summary>
		/// `press Component.Method [button]`: calls the handler of the active component as the wired button would
		/// (UIButtonMessage sends the button's GameObject; a toggle's handler reads UIToggle.current).
		/// A bool, int or string handler takes the word after the method as its value. A button that names an
		/// object of the scene (a name or path, see Find) is that object, and the component is the one it or a
		/// parent holds (a row's); a path whose last name is not there makes that button under the object before it.
		/// </summary>
		static void Press(string target, string button)
		{
			int dot = target.LastIndexOf('.');
			if (dot < 0) throw new ArgumentException("press Component.Method [button]");
			Type type = FindType(target.Substring(0, dot));
			var c = Object.FindObjectOfType(type) as Component;
			if (c == null) throw new InvalidOperationException("no active " + type.Name);
			string name = target.Substring(dot + 1);
			MethodInfo m = null;
			for (Type t = type; m == null && t != null; t = t.BaseType)
				foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (mi.Name == name && mi.GetParameters().Length <= 1) { m = mi; break; }
			if (m == null) throw new MissingMethodException(type.Name, name);
			ParameterInfo[] ps = m.GetParameters();
			Type pt = ps.Length == 1 ? ps[0].ParameterType : null;
			object arg = null;
			GameObject b = null;
			if (pt == typeof(GameObject) || pt == null && button != null)
			{
				b = ButtonObject(c, button ?? name);
				c = b.GetComponentInParent(type) ?? c;
			}
			if (pt == typeof(GameObject)) arg = b;
			else if (pt == typeof(bool)) arg = bool.Parse(button ?? "true");
			else if (pt == typeof(int)) arg = int.Parse(button ?? "0");
			else if (pt == typeof(string)) arg = button;
			else if (pt != null) throw new ArgumentException(name + " takes a " + pt.Name);
			else if (button != null)
			{
				// A toggle: the first press ticks it, later ones flip it.
				UIToggle tg = b.GetComponent<UIToggle>();
				if (tg == null) tg = b.AddComponent<UIToggle>();
				else tg.value = !tg.value;
				UIToggle.current = tg;
			}
			m.Invoke(c, pt == null ? null : new[] { arg });
		}

		static Type FindType(string name)
		{
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
				foreach (Type t in a.GetTypes())
					if (t.Name == name && typeof(Component).IsAssignableFrom(t)) return t;
			throw new ArgumentException("no component type " + name);
		}

		/// <summary>The button: an object of that name under the component's object, else the scene's object of that name or
		/// path, else made under the component's object (or under the object the path names before its last name).</summary>
		static GameObject ButtonObject(Component c, string name)
		{
			Transform t = FindDeep(c.transform, name);
			if (t != null) return t.gameObject;
			GameObject go = Find(name);
			if (go != null) return go;
			int slash = name.LastIndexOf('/');
			if (slash > 0)
			{
				GameObject row = Find(name.Substring(0, slash));
				if (row == null) throw new ArgumentException("no active object " + name.Substring(0, slash));
				t = row.transform;
			}
			go = new GameObject(name.Substring(slash + 1));
			go.transform.SetParent(t ?? c.transform, false);
			go.AddComponent<BoxCollider>();	// an NGUI button takes its touches through its collider
			return go;
		}

		/// <summary>The active object at that path of names (its first name anywhere, as `screen` shows them); a name with
		/// #N is the Nth object of that name there (rows made from one prefab share their name).</summary>
		static GameObject Find(string path)
		{
			List<Transform> found = null;
			foreach (string part in path.Split('/'))
			{
				string[] p = part.Split('#');
				var next = new List<Transform>();
				if (found == null) { foreach (GameObject g in Object.FindObjectsOfType<GameObject>()) if (g.name == p[0]) next.Add(g.transform); }
				else foreach (Transform t in found) foreach (Transform ch in t) if (ch.name == p[0] && ch.gameObject.activeInHierarchy) next.Add(ch);
				int n = p.Length < 2 ? 0 : int.Parse(p[1]);
				found = n == 0 ? next : next.Count >= n ? next.GetRange(n - 1, 1) : new List<Transform>();
			}
			return found.Count > 0 ? found[0].gameObject : null;
		}

		static Transform FindDeep(Transform t, string name)
		{
			foreach (Transform ch in t)
			{
				if (ch.name == name) return ch;
				Transform r = FindDeep(ch, name);
				if (r != null) return r;
			}
			return null;
		}

		/// <summary>`type path text`: the input field at that object path (or the active object of that name) gets the text.</summary>
		static void TypeText(string path, string text)
		{
			GameObject go = GameObject.Find(path);
			if (go == null) throw new ArgumentException("no active object " + path);
			UIInput input = go.GetComponent<UIInput>();
			if (input == null) throw new ArgumentException(path + " has no UIInput");
			input.value = text;
		}

		/// <summary>`slide path value`: the slider (or progress bar) there is dragged to that value (0 to 1); its onChange runs.</summary>
		static void Slide(string path, float value)
		{
			GameObject go = Find(path);
			UIProgressBar bar = go == null ? null : go.GetComponent<UIProgressBar>();
			if (bar == null) throw new ArgumentException("no active slider " + path);
			bar.value = value;
		}

		/// <summary>`drag path dx [dy]`: the scroll view there is pressed, moved by that much and let go (its drag-finished callback runs).</summary>
		static void Drag(string path, float dx, float dy)
		{
			GameObject go = Find(path);
			UIScrollView view = go == null ? null : go.GetComponent<UIScrollView>();
			if (view == null) throw new ArgumentException("no active scroll view " + path);
			view.Press(true);
			view.MoveRelative(new Vector3(dx, dy, 0f));
			view.Press(false);
		}

		static void Touch(float x, float y, TouchPhase phase)
		{
			var pos = new Vector2(x, y);
			Input.SetTouch(new UnityEngine.Touch { fingerId = 0, position = pos, rawPosition = pos, phase = phase, tapCount = 1, deltaTime = Time.FrameStep, deltaPosition = phase == TouchPhase.Began ? Vector2.zero : pos - lastTouch });
			lastTouch = pos;
		}

		/// <summary>`swipe x1 y1 x2 y2`: a touch that begins at the first point and moves to the second over five frames.</summary>
		static void Swipe(string[] w)
		{
			Vector2 a = new Vector2(F(w[1]), F(w[2])), b = new Vector2(F(w[3]), F(w[4]));
			Touch(a.x, a.y, TouchPhase.Began);
			EngineHost.RunFrame();
			for (int i = 1; i <= 5; i++)
			{
				Vector2 p = Vector2.Lerp(a, b, i / 5f);
				Touch(p.x, p.y, TouchPhase.Moved);
				EngineHost.RunFrame();
			}
			Touch(b.x, b.y, TouchPhase.Ended);
		}

		/// <summary>`hold SECONDS [x y]`: a touch held still for that long, then let go.</summary>
		static void Hold(string[] w)
		{
			float s = F(w[1]);
			if (w.Length > 3) lastTouch = new Vector2(F(w[2]), F(w[3]));
			Touch(lastTouch.x, lastTouch.y, TouchPhase.Began);
			EngineHost.RunSeconds(s);
			Touch(lastTouch.x, lastTouch.y, TouchPhase.Ended);
		}
	}
}
