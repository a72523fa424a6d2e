// Stand-in for Unity's player services (Input, Screen, Application, Time, PlayerPrefs, Resources, Debug, the
// on-screen keyboard and the Android bridge), written from the game's scripts; the host sets what a device
// would. Not Unity.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXEditor, OSXPlayer, WindowsPlayer, OSXWebPlayer, OSXDashboardPlayer, WindowsWebPlayer, WindowsEditor,
		IPhonePlayer, Android, FlashPlayer
	}

	public enum SystemLanguage { English }
	public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight }
	public enum KeyCode { None, Escape }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum WrapMode { Default, Once, Loop, PingPong, ClampForever }
	public enum TouchScreenKeyboardType { Default }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	/// <summary>Set by the host for one frame (the tilt stays until it is set again).</summary>
	public static class Input
	{
		static bool mouseDown;
		static KeyCode keyDown;
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		public static Vector3 mousePosition;
		public static Vector3 acceleration;
		public static Touch[] touches = new Touch[0];

		/// <summary>
		/// Only button 0 can be pressed here; Unity also reports the other mouse buttons.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
		public static bool GetKeyDown(KeyCode key) { return key == keyDown && key != KeyCode.None; }
		/// <summary>
		/// An axis the host did not set reads 0; Unity throws for an axis not defined in its input
		/// settings.
		/// </summary>
		public static float GetAxis(string axis) { float v; return axes.TryGetValue(axis, out v) ? v : 0; }

		public static void PressMouse(Vector3 position) { mousePosition = position; mouseDown = true; }
		public static void PressKey(KeyCode key) { keyDown = key; }
		public static void SetAxis(string axis, float value) { axes[axis] = value; }

		internal static void ClearFrame()
		{
			mouseDown = false;
			keyDown = KeyCode.None;
			axes.Clear();
			touches = new Touch[0];
		}

		internal static void Reset()
		{
			ClearFrame();
			mousePosition = acceleration = new Vector3(0, 0, 0);
		}
	}

	public static class Screen
	{
		public static int width = 600;
		public static int height = 900;
		public static bool showCursor = true;
		public static bool lockCursor;
		public static ScreenOrientation orientation;
		public static int sleepTimeout;
	}

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.WindowsPlayer;
		public static int targetFrameRate = -1;
		public static SystemLanguage systemLanguage = SystemLanguage.English;

		public static bool isEditor
		{
			get { return platform == RuntimePlatform.WindowsEditor || platform == RuntimePlatform.OSXEditor; }
		}

		/// <summary>There is no browser: the address is printed.</summary>
		public static void OpenURL(string url) { Engine.Print("OpenURL " + url); }

		public static void Quit()
		{
			Engine.Print("Application.Quit");
			Engine.QuitRequested = true;
		}

		public static void LoadLevelAdditive(string name) { Engine.LoadScene(name); }

		public static void LoadLevel(string name)
		{
			Engine.DestroyAllNow();
			Engine.LoadScene(name);
		}
	}

	/// <summary>Counted from the frames run, not the wall clock.</summary>
	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime;
		public static float time { get { return (float)Engine.time; } }
		public static float realtimeSinceStartup { get { return (float)Engine.realtime; } }
	}

	/// <summary>In memory, for the process.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public static int GetInt(string key) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : 0; }
		public static float GetFloat(string key) { object v; return values.TryGetValue(key, out v) && v is float ? (float)v : 0; }
		public static string GetString(string key) { object v; return values.TryGetValue(key, out v) && v is string ? (string)v : string.Empty; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteAll() { values.Clear(); }
	}

	public static class Resources
	{
		/// <summary>What the host registered under that name, else null.</summary>
		public static Object Load(string name) { Object o; return Engine.resources.TryGetValue(name, out o) ? o : null; }
	}

	/// <summary>One line each on standard output.</summary>
	public static class Debug
	{
		public static void Log(object message) { Engine.Print("" + message); }
		public static void LogWarning(object message) { Engine.Print("Warning: " + message); }
		public static void LogError(object message) { Engine.Print("Error: " + message); }
	}

	/// <summary>The on-screen keyboard: the host types into the open one.</summary>
	public class TouchScreenKeyboard
	{
		public static TouchScreenKeyboard current;
		public string text;
		public bool done;

		/// <summary>
		/// Only the text is kept; the keyboard type and the flags are ignored, where Unity uses
		/// them to choose the keyboard shown.
		/// </summary>
		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType type, bool autocorrection, bool multiline, bool secure, bool alert, string textPlaceholder)
		{
			Engine.Print("Keyboard opened");
			current = new TouchScreenKeyboard { text = text };
			return current;
		}
	}

	/// <summary>The Android bridge: there is no Android here, so each call prints the Java call it stands for.</summary>
	public class AndroidJavaObject
	{
		protected readonly string javaName;

		public AndroidJavaObject(string className, params object[] args)
		{
			javaName = className;
			Engine.Print("Java: new " + className + "(" + Join(args) + ")");
		}

		protected AndroidJavaObject(string javaName, bool quiet) { this.javaName = javaName; }

		protected static string Join(object[] args) { return string.Join(", ", args.Select(a => a is AndroidJavaObject ? ((AndroidJavaObject)a).javaName : "\"" + a + "\"")); }

		/// <summary>
		/// Every call gives default(T), that is 0, false or null, except when an AndroidJavaObject
		/// is asked for: that gives a new object named after the call. Unity returns what the Java
		/// side returned.
		/// </summary>
		protected T Result<T>(string call)
		{
			Engine.Print("Java: " + call);
			return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(call, true) : default(T);
		}

		public T Call<T>(string method, params object[] args) { return Result<T>(javaName + "." + method + "(" + Join(args) + ")"); }
		public void Call(string method, params object[] args) { Result<object>(javaName + "." + method + "(" + Join(args) + ")"); }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className, true) { }
		public T GetStatic<T>(string field) { return Result<T>(javaName + "." + field); }
		public T CallStatic<T>(string method, params object[] args) { return Call<T>(method, args); }
	}
}
