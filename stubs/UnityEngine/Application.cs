// Stand-in for the Unity engine's Application, Screen, SystemInfo and small platform services (the engine is not rebuilt).
using System;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17 }
	public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }
	public enum SystemLanguage { Chinese = 6, English = 10, French = 14, German = 15, Japanese = 22, Korean = 23, Spanish = 34, Unknown = 42 }
	public enum ScreenOrientation { Unknown = 0, Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, AutoRotation = 5, Landscape = 3 }
	public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }

	public static class Application
	{
		static string data, persistent;
		internal static bool quitRequested;
		public static string dataPath { get { return data ?? AppContext.BaseDirectory.TrimEnd('/', '\\'); } set { data = value; } }
		public static string persistentDataPath
		{
			get
			{
				// Unity gives an app-specific folder on the device; this stub uses a folder under
				// the system temp folder and creates it on every read.
				if (persistent == null) persistent = Path.Combine(Path.GetTempPath(), "unity-persistent");
				Directory.CreateDirectory(persistent);
				return persistent;
			}
			set { persistent = value; }
		}
		public static string streamingAssetsPath { get { return Path.Combine(dataPath, "StreamingAssets"); } }
		public static string temporaryCachePath { get { return Path.GetTempPath(); } }
		public static RuntimePlatform platform = RuntimePlatform.Android;
		/// <summary>
		/// isEditor, isMobilePlatform and isFocused have fixed answers here, where Unity reports
		/// the real state.
		/// </summary>
		public static bool isEditor { get { return false; } }
		public static bool isPlaying { get { return true; } }
		public static bool isMobilePlatform { get { return true; } }
		public static bool isFocused { get { return true; } }
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static string version = "1.0.0";
		public static string identifier = "com.game.client";
		public static string bundleIdentifier { get { return identifier; } }
		public static string productName = "Game";
		public static string companyName = "";
		public static string unityVersion { get { return "2017.4.0f1"; } }
		public static SystemLanguage systemLanguage = SystemLanguage.English;
		public static int targetFrameRate = -1;
		public static bool runInBackground;
		/// <summary>
		/// Unity closes the player, but here Quit only sets a flag that EngineHost.QuitRequested
		/// exposes and Engine.Reset clears.
		/// </summary>
		public static void Quit() { quitRequested = true; }
		/// <summary>
		/// Only prints the link to standard error; nothing is opened.
		/// </summary>
		public static void OpenURL(string url) { Console.Error.WriteLine("OpenURL: " + url); }
		internal static void ResetState() { quitRequested = false; }
	}

	public static class Screen
	{
		public static int width = 1280, height = 720;
		public static float dpi = 320f;
		public static int sleepTimeout = SleepTimeout.SystemSetting;
		public static ScreenOrientation orientation = ScreenOrientation.LandscapeLeft;
		public static bool fullScreen = true, autorotateToPortrait, autorotateToPortraitUpsideDown, autorotateToLandscapeLeft = true, autorotateToLandscapeRight = true;
		public static void SetResolution(int w, int h, bool full) { width = w; height = h; fullScreen = full; }
		public static void SetResolution(int w, int h, bool full, int preferredRefreshRate) { SetResolution(w, h, full); }
	}

	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier
		{
			get
			{
				string f = Path.Combine(Application.persistentDataPath, "device-id");
				// Unity reads this from the device, but the stub makes a random value once and
				// keeps it in a file under persistentDataPath.
				if (!File.Exists(f)) File.WriteAllText(f, Guid.NewGuid().ToString("N"));
				return File.ReadAllText(f).Trim();
			}
		}
		public static string deviceModel { get { return "Android Device"; } }
		public static string deviceName { get { return "Android"; } }
		public static string operatingSystem { get { return "Android OS 8.0.0 / API-26"; } }
		public static int systemMemorySize { get { return 4096; } }
		public static int graphicsMemorySize { get { return 1024; } }
		public static string graphicsDeviceName { get { return "Stand-in GPU"; } }
		public static int processorCount { get { return Environment.ProcessorCount; } }
	}

	public static class Handheld { public static void Vibrate() { } }

	public static class GUIUtility { public static string systemCopyBuffer = ""; }

	public static class Gizmos
	{
		public static Color color;
		public static void DrawIcon(Vector3 center, string name) { }
		public static void DrawIcon(Vector3 center, string name, bool allowScaling) { }
		public static void DrawLine(Vector3 from, Vector3 to) { }
		public static void DrawWireSphere(Vector3 center, float radius) { }
	}

	public static class RenderSettings
	{
		public static bool fog;
		public static Color fogColor;
		public static float fogDensity, fogStartDistance, fogEndDistance;
		public static Color ambientLight;
	}

	/// <summary>No Android runtime here: calls do nothing and answer the default value.</summary>
	public class AndroidJavaObject : IDisposable
	{
		public AndroidJavaObject(string className, params object[] args) { }
		public void Call(string methodName, params object[] args) { }
		public T Call<T>(string methodName, params object[] args) { return Default<T>(); }
		public void CallStatic(string methodName, params object[] args) { }
		public T CallStatic<T>(string methodName, params object[] args) { return default(T); }
		public T Get<T>(string fieldName) { return default(T); }
		public void Set<T>(string fieldName, T val) { }
		public T GetStatic<T>(string fieldName) { return Default<T>(); }
		public void SetStatic<T>(string fieldName, T val) { }
		public void Dispose() { }
		/// <summary>A Java object asked for is a blank one, so calls on it answer defaults too.</summary>
		static T Default<T>() { return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(null) : default(T); }
	}
	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
