// Stand-in for the Unity engine's Debug log (the engine is not rebuilt): prints to standard error.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		/// <summary>Set false (tests) to silence Log and LogWarning; errors are still printed.</summary>
		public static bool logEnabled = true;
		public static bool isDebugBuild { get { return false; } }
		public static bool developerConsoleVisible;

		/// <summary>
		/// The context argument is ignored here, while Unity uses it to point at the object in the
		/// editor console.
		/// </summary>
		static void Write(string kind, object message, Object context)
		{
			Console.Error.WriteLine(kind + (message == null ? "Null" : message.ToString()));
		}
		public static void Log(object message) { if (logEnabled) Write("", message, null); }
		public static void Log(object message, Object context) { if (logEnabled) Write("", message, context); }
		public static void LogFormat(string format, params object[] args) { Log(string.Format(format, args)); }
		public static void LogWarning(object message) { if (logEnabled) Write("Warning: ", message, null); }
		public static void LogWarning(object message, Object context) { if (logEnabled) Write("Warning: ", message, context); }
		public static void LogWarningFormat(string format, params object[] args) { LogWarning(string.Format(format, args)); }
		public static void LogError(object message) { Write("Error: ", message, null); }
		public static void LogError(object message, Object context) { Write("Error: ", message, context); }
		public static void LogErrorFormat(string format, params object[] args) { LogError(string.Format(format, args)); }
		public static void LogException(Exception exception) { Write("Exception: ", exception, null); }
		public static void LogException(Exception exception, Object context) { Write("Exception: ", exception, context); }
		public static void Assert(bool condition) { if (!condition) LogError("Assertion failed"); }
		public static void Assert(bool condition, object message) { if (!condition) LogError("Assertion failed: " + message); }
		/// <summary>
		/// The DrawLine and DrawRay overloads and Break do nothing here, while Unity draws in the
		/// scene view and pauses the editor.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
		public static void DrawRay(Vector3 start, Vector3 dir) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
		public static void Break() { }
	}
}
