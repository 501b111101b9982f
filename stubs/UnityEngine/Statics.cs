// Engine stand-in for Unity's static services: Input, Time, Screen, Application, Resources, Physics2D,
// Debug, Cursor, QualitySettings, GUIUtility, and the small types they use (Resolution, Touch, KeyCode, WWW).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public enum KeyCode
	{
		None, Backspace, Tab, Return, Escape, Space, Delete, UpArrow, DownArrow, LeftArrow, RightArrow,
		Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		F1, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
		LeftShift, RightShift, LeftControl, RightControl, LeftAlt, RightAlt, KeypadEnter,
		Mouse0, Mouse1, Mouse2
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public TouchPhase phase { get; set; }
		public Vector2 position { get; set; }
		public int fingerId { get; set; }
	}

	public static class Input
	{
		public static Vector3 mousePosition { get { return EngineHost.MousePosition; } }
		public static bool GetMouseButtonDown(int button) { return Engine.In(Engine.mouseDown, button); }
		public static bool GetMouseButtonUp(int button) { return Engine.In(Engine.mouseUp, button); }
		public static bool GetMouseButton(int button) { return Engine.In(Engine.mouseHeld, button); }
		public static bool GetKeyDown(KeyCode key) { return Engine.keysDown.Contains(key); }
		public static bool GetKeyDown(string name) { return Engine.keysDown.Contains(Engine.KeyFromName(name)); }
		/// <summary>
		/// GetKey reads the same set as GetKeyDown and so gives the same answer, while Unity's
		/// GetKey stays true for as long as the key is held.
		/// </summary>
		public static bool GetKey(KeyCode key) { return Engine.keysDown.Contains(key); }
		public static bool GetKey(string name) { return GetKeyDown(name); }
		/// <summary>
		/// This always returns false, while Unity reports true in the frame a key is released.
		/// </summary>
		public static bool GetKeyUp(KeyCode key) { return false; }
		public static bool anyKeyDown { get { return Engine.keysDown.Count > 0 || Engine.mouseDown[0] || Engine.mouseDown[1] || Engine.mouseDown[2]; } }
		/// <summary>
		/// Every axis reads 0 here, while Unity returns the input value of the named axis.
		/// </summary>
		public static float GetAxis(string axisName) { return 0f; }
		// A tablet's finger: while the left button is held, one touch at the pointer.
		public static Touch[] touches { get { return touchCount == 0 ? new Touch[0] : new[] { GetTouch(0) }; } }
		public static int touchCount { get { return Engine.mouseHeld[0] ? 1 : 0; } }
		public static Touch GetTouch(int index)
		{
			if (index < 0 || index >= touchCount) throw new ArgumentOutOfRangeException("index");
			TouchPhase phase = Engine.mouseDown[0] ? TouchPhase.Began : mousePosition != Engine.lastMousePosition ? TouchPhase.Moved : TouchPhase.Stationary;
			return new Touch { phase = phase, position = mousePosition, fingerId = 0 };
		}
	}

	public static class Time
	{
		public static float time { get { return (float)Engine.time; } }
		public static float deltaTime { get { return EngineHost.FrameTime * timeScale; } }
		public static float unscaledDeltaTime { get { return EngineHost.FrameTime; } }
		public static float unscaledTime { get { return (float)Engine.unscaledTime; } }
		public static float realtimeSinceStartup { get { return (float)Engine.unscaledTime; } }
		public static float timeSinceLevelLoad { get { return (float)(Engine.time - Engine.levelLoadTime); } }
		public static float fixedDeltaTime = 0.02f;
		public static float timeScale = 1f;
		public static int frameCount { get { return Engine.frame; } }
	}

	public struct Resolution
	{
		public int width { get; set; }
		public int height { get; set; }
		public int refreshRate { get; set; }
		public override string ToString() { return width + " x " + height + " @ " + refreshRate + "Hz"; }
	}

	public static class Screen
	{
		internal static int w = 1280, h = 800;
		internal static bool full;
		public static int width { get { return w; } }
		public static int height { get { return h; } }
		public static bool fullScreen { get { return full; } set { full = value; } }
		public static float dpi { get { return 96f; } }
		public static Resolution currentResolution { get { return new Resolution { width = 1280, height = 800, refreshRate = 60 }; } }
		public static Resolution[] resolutions
		{
			get
			{
				return new Resolution[] {
					new Resolution { width = 1024, height = 640, refreshRate = 60 },
					new Resolution { width = 1024, height = 768, refreshRate = 60 },
					new Resolution { width = 1280, height = 720, refreshRate = 60 },
					new Resolution { width = 1280, height = 800, refreshRate = 60 },
					new Resolution { width = 1920, height = 1080, refreshRate = 60 } };
			}
		}
		public static void SetResolution(int width, int height, bool fullscreen) { w = width; h = height; full = fullscreen; }
		public static void SetResolution(int width, int height, bool fullscreen, int preferredRefreshRate) { SetResolution(width, height, fullscreen); }
		internal static void Reset() { w = 1280; h = 800; full = false; }
	}

	public enum RuntimePlatform { WindowsPlayer, OSXPlayer, LinuxPlayer, Android, IPhonePlayer }

	public static class Application
	{
		public static string persistentDataPath
		{
			get
			{
				string p = EngineHost.DataPath;
				if (string.IsNullOrEmpty(p))
				{
					p = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
					if (string.IsNullOrEmpty(p)) p = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".tvgame");
					EngineHost.DataPath = p;
				}
				Directory.CreateDirectory(p);
				return p;
			}
		}
		public static string dataPath { get { return AppContext.BaseDirectory; } }
		public static int targetFrameRate = -1;
		public static bool runInBackground;
		public static bool isPlaying { get { return true; } }
		public static bool isMobilePlatform { get { return false; } }
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		public static string version { get { return "1.0"; } }
		/// <summary>
		/// The address is only written to the console, while Unity opens it in the system's
		/// browser.
		/// </summary>
		public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }
		public static void Quit() { EngineHost.QuitRequested = true; }
	}

	public static class Resources
	{
		static string Dir { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

		public static Object Load(string path)
		{
			foreach (string ext in new[] { ".xml", ".txt", ".bytes", "" })
			{
				string f = Path.Combine(Dir, path + ext);
				if (File.Exists(f)) return new TextAsset(File.ReadAllText(f)) { name = Path.GetFileName(path) };
			}
			return null;
		}
		public static Object Load(string path, Type type) { return Typed(path, type); }
		public static T Load<T>(string path) where T : Object { return (T)Typed(path, typeof(T)); }

		static Object Typed(string path, Type type)
		{
			string n = Path.GetFileName(path.TrimEnd('/'));
			// A blank asset is returned whether or not any file exists at the path, while Unity's
			// Resources.Load returns null for a missing asset.
			if (type == typeof(Sprite)) return Sprite.Blank(n);
			if (type == typeof(Texture2D) || type == typeof(Texture)) return new Texture2D(100, 100) { name = n };
			if (type == typeof(AudioClip)) return new AudioClip { name = n };
			if (type == typeof(Material)) return new Material { name = n };
			Object o = Load(path);
			return type.IsInstanceOfType(o) ? o : null;
		}

		// Blank sprites named by the lines of Resources/<path>.sprites.txt, in order.
		public static T[] LoadAll<T>(string path) where T : Object
		{
			string f = Path.Combine(Dir, path.TrimEnd('/') + ".sprites.txt");
			if (typeof(T) != typeof(Sprite) && typeof(T) != typeof(Object) || !File.Exists(f)) return new T[0];
			List<T> r = new List<T>();
			foreach (string line in File.ReadAllLines(f))
			{
				string n = line.Trim();
				if (n.Length > 0) r.Add((T)(Object)Sprite.Blank(n));
			}
			return r.ToArray();
		}
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
	}

	public struct RaycastHit2D
	{
		public Collider2D collider { get; internal set; }
		public Vector2 point { get; internal set; }
		public Transform transform { get { return collider != null ? collider.transform : null; } }
		/// <summary>
		/// This is always null, while Unity gives the Rigidbody2D attached to the hit collider.
		/// </summary>
		public Rigidbody2D rigidbody { get { return null; } }
		public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
	}

	public class Rigidbody2D : Component { }

	public static class Physics2D
	{
		// A point pick: the object the host put under the pointer, if it is active and its collider enabled.
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) { return Engine.PointerHit(origin); }
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance) { return Engine.PointerHit(origin); }
		/// <summary>
		/// Direction, distance and layerMask are ignored in all three overloads, while Unity casts
		/// along the direction, limits the cast to the distance and filters hits by layer.
		/// </summary>
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask) { return Engine.PointerHit(origin); }
	}

	public enum CursorMode { Auto, ForceSoftware }

	public static class Cursor
	{
		public static bool visible = true;
		internal static Texture2D current;
		/// <summary>
		/// Only the texture is kept; the hotspot and cursor mode are ignored, while Unity applies
		/// both when it sets the cursor.
		/// </summary>
		public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode) { current = texture; }
	}

	public static class QualitySettings
	{
		internal static int level = 5;
		public static void SetQualityLevel(int index) { level = index; }
		/// <summary>
		/// The applyExpensiveChanges argument is ignored, while Unity uses it to decide whether to
		/// apply costly changes such as anti-aliasing.
		/// </summary>
		public static void SetQualityLevel(int index, bool applyExpensiveChanges) { level = index; }
		public static int GetQualityLevel() { return level; }
		public static int vSyncCount;
	}

	public static class GUIUtility
	{
		public static int hotControl = 0;
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void Log(object message, Object context) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
		public static void LogError(object message, Object context) { Console.WriteLine("Error: " + message); }
		public static void LogException(Exception exception) { Console.WriteLine("Exception: " + exception); }
		public static void LogFormat(string format, params object[] args) { Console.WriteLine(format, args); }
	}

	// No network here: a request finishes at once with an error and loads no image.
	public class WWW : IDisposable
	{
		public string url { get; private set; }
		public WWW(string url) { this.url = url; }
		public bool isDone { get { return true; } }
		public string error { get { return "no network"; } }
		public string text { get { return ""; } }
		public byte[] bytes { get { return new byte[0]; } }
		public Texture2D texture { get { return new Texture2D(1, 1); } }
		public void LoadImageIntoTexture(Texture2D tex) { }
		public void Dispose() { }
	}
}
