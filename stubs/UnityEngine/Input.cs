// Stand-in for the Unity engine's Input (the engine is not rebuilt): the host injects touches, mouse and keys; Down/Up last one frame.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// The host queues touches, mouse buttons and keys; BeginFrame makes them current, and EndFrame
	/// clears Down and Up, drops ended touches, sets the rest Stationary and queues releases for
	/// pressed keys.
	/// </summary>
	public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }
	public enum KeyCode { None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32, Alpha0 = 48, Alpha1 = 49, A = 97, D = 100, S = 115, W = 119, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, Menu = 319, Mouse0 = 323, Mouse1 = 324, Mouse2 = 325 }
	public enum DeviceOrientation { Unknown = 0, Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, FaceUp = 5, FaceDown = 6 }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position, rawPosition, deltaPosition;
		public float deltaTime, pressure;
		public int tapCount;
		public TouchPhase phase;
	}

	public static class Input
	{
		static readonly List<Touch> touchList = new List<Touch>();
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> queuedDown = new HashSet<KeyCode>(), queuedUp = new HashSet<KeyCode>();
		static readonly List<Touch> queuedTouches = new List<Touch>();
		static bool touchesQueued;

		public static bool multiTouchEnabled = true;
		public static bool simulateMouseWithTouches = true;
		/// <summary>
		/// Unity reports the device's touch support, orientation and typed text; this stub always
		/// gives true, LandscapeLeft and an empty string.
		/// </summary>
		public static bool touchSupported { get { return true; } }
		public static Vector3 mousePosition { get; private set; }
		public static Vector3 acceleration { get; set; }
		public static DeviceOrientation deviceOrientation { get { return DeviceOrientation.LandscapeLeft; } }
		public static bool anyKey { get { return held.Count > 0; } }
		public static bool anyKeyDown { get { return down.Count > 0; } }
		public static string inputString { get { return ""; } }

		public static Touch[] touches { get { return touchList.ToArray(); } }
		public static int touchCount { get { return touchList.Count; } }
		public static Touch GetTouch(int index) { return touchList[index]; }

		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
		public static bool GetMouseButton(int button) { return held.Contains(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonDown(int button) { return down.Contains(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonUp(int button) { return up.Contains(KeyCode.Mouse0 + button); }
		/// <summary>
		/// Named buttons and axes are not read: these always give false and 0, where Unity reads
		/// the Input Manager.
		/// </summary>
		public static bool GetButtonDown(string buttonName) { return false; }
		public static float GetAxis(string axisName) { return 0f; }

		// ---- for the host ----
		/// <summary>The touches of the next frame (they stay until changed or cleared).</summary>
		public static void SetTouch(params Touch[] list) { queuedTouches.Clear(); queuedTouches.AddRange(list); touchesQueued = true; }
		public static void SetTouch(int fingerId, Vector2 position, TouchPhase phase)
		{
			SetTouch(new Touch { fingerId = fingerId, position = position, rawPosition = position, phase = phase, tapCount = 1, deltaTime = Time.FrameStep });
		}
		public static void ClearTouches() { queuedTouches.Clear(); touchesQueued = true; }
		/// <summary>Mouse position and button for the next frame: down and up are seen for that frame only.</summary>
		public static void SetMouse(Vector3 position, int button, bool pressed)
		{
			mousePosition = position;
			KeyCode k = KeyCode.Mouse0 + button;
			if (pressed && !held.Contains(k)) queuedDown.Add(k);
			if (!pressed && held.Contains(k)) queuedUp.Add(k);
		}
		public static void SetMouse(Vector3 position) { mousePosition = position; }
		/// <summary>The key goes down in the next frame and up in the one after (Escape is the back key).</summary>
		public static void PressKey(KeyCode key) { queuedDown.Add(key); }

		internal static void BeginFrame()
		{
			if (touchesQueued) { touchList.Clear(); touchList.AddRange(queuedTouches); touchesQueued = false; }
			foreach (KeyCode k in queuedDown) { down.Add(k); held.Add(k); }
			foreach (KeyCode k in queuedUp) { up.Add(k); held.Remove(k); }
			queuedDown.Clear(); queuedUp.Clear();
		}
		internal static void EndFrame()
		{
			touchList.RemoveAll(t => t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled);
			for (int i = 0; i < touchList.Count; i++) { Touch t = touchList[i]; t.phase = TouchPhase.Stationary; t.deltaPosition = Vector2.zero; touchList[i] = t; }
			foreach (KeyCode k in down) if (k < KeyCode.Mouse0) queuedUp.Add(k);
			down.Clear(); up.Clear();
		}
		internal static void Reset()
		{
			touchList.Clear(); held.Clear(); down.Clear(); up.Clear(); queuedDown.Clear(); queuedUp.Clear(); queuedTouches.Clear();
			touchesQueued = false; mousePosition = Vector3.zero;
		}
	}
}
