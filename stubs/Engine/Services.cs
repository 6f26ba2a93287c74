// Stand-in for the engine's services: Time, Debug, PlayerPrefs (kept in a file), Application,
// Screen, Input (fed by the player), Camera, Resources and the share-intent bridge.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
	/// <summary>
	/// Time moves only when the frame loop calls Advance with a fixed step, so time and
	/// realtimeSinceStartup follow frames rather than the wall clock, unlike Unity. The other
	/// classes keep static state that the player's commands set and that callers can read back,
	/// such as logged errors, opened URLs and recorded Android calls.
	/// </summary>
	public static class Time
	{
		static float scale = 1;
		public static float timeScale { get { return scale; } set { scale = Math.Max(0, value); } }
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float time { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		public static int frameCount { get { return Runtime.frame; } }

		internal static void Advance(float step)
		{
			unscaledDeltaTime = step;
			deltaTime = step * scale;
			time += deltaTime;
			realtimeSinceStartup += step;
		}
	}

	public static class Debug
	{
		/// <summary>Where log lines go; the player prints them on standard error.</summary>
		public static TextWriter Output = Console.Error;
		public static readonly List<string> Errors = new List<string>();

		public static void Log(object message) { Output.WriteLine(message); }
		public static void LogWarning(object message) { Output.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Errors.Add(message + ""); Output.WriteLine("Error: " + message); }
	}

	/// <summary>Preferences kept as JSON in a file under Application.persistentDataPath.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, JsonElement> values;
		static string loadedFrom;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

		static Dictionary<string, JsonElement> Values
		{
			get
			{
				if (values == null || loadedFrom != FilePath)
				{
					loadedFrom = FilePath;
					values = File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath)) : new Dictionary<string, JsonElement>();
				}
				return values;
			}
		}

		/// <summary>
		/// Each set rewrites the whole file at once, unlike Unity, which writes preferences to disk
		/// on Save or on quit.
		/// </summary>
		static void Set(string key, object v) { Values[key] = JsonSerializer.SerializeToElement(v); Save(); }

		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { return Values.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.Number ? (int)v.GetDouble() : defaultValue; }
		public static float GetFloat(string key) { return GetFloat(key, 0); }
		public static float GetFloat(string key, float defaultValue) { return Values.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.Number ? (float)v.GetDouble() : defaultValue; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { return Values.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.String ? v.GetString() : defaultValue; }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteKey(string key) { Values.Remove(key); Save(); }
		public static void DeleteAll() { Values.Clear(); Save(); }

		public static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
		}
	}

	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer }

	public static class Application
	{
		public static string persistentDataPath = Path.Combine(Path.GetTempPath(), "game-data");
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static bool isEditor = false;
		public static int loadedLevel { get { return 0; } }
		public static readonly List<string> OpenedUrls = new List<string>();
		public static bool QuitRequested;

		/// <summary>
		/// The index is ignored and the same scene is rebuilt at the end of the frame, and
		/// loadedLevel always gives 0, unlike Unity.
		/// </summary>
		public static void LoadLevel(int index) { Runtime.RequestReload(); }
		/// <summary>Ends the app once: every live script gets OnApplicationQuit, as in the engine.</summary>
		public static void Quit()
		{
			if (QuitRequested) return;
			QuitRequested = true;
			Debug.Log("Application.Quit");
			Runtime.BroadcastAll("OnApplicationQuit");
		}

		public static void OpenURL(string url)
		{
			OpenedUrls.Add(url);
			Console.WriteLine("OpenURL " + url);
		}

		/// <summary>Writes a blank one-pixel PNG where the game will look for the screenshot.</summary>
		public static void CaptureScreenshot(string filename)
		{
			Directory.CreateDirectory(persistentDataPath);
			File.WriteAllBytes(Path.Combine(persistentDataPath, filename), Convert.FromBase64String(
				"iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8/5+hHgAHggJ/PchI7wAAAABJRU5ErkJggg=="));
		}
	}

	public static class Screen
	{
		public static int width = 1080;
		public static int height = 1920;
		public static float dpi = 400;
	}

	public enum KeyCode { None, Escape = 27, Space = 32, Return = 13 }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	/// <summary>Pointer, touch and key state, set by the player's commands: each held finger is
	/// a touch, and the first one is also the mouse.</summary>
	public static class Input
	{
		class Finger { public int id; public Vector2 position; public TouchPhase phase; }

		public static Vector3 mousePosition;
		public static Vector3 acceleration;
		public static bool multiTouchEnabled = true;
		static readonly List<Finger> fingers = new List<Finger>();
		static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		static bool down, up;
		static int nextId;

		/// <summary>
		/// Only button 0 is tracked, so other buttons always read false, unlike Unity.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && fingers.Any(f => f.phase != TouchPhase.Ended); }
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		public static int touchCount { get { return fingers.Count; } }

		public static Touch GetTouch(int index)
		{
			var f = fingers[index];
			return new Touch { fingerId = f.id, position = f.position, phase = f.phase };
		}

		/// <summary>Puts a finger down; its id is handed back for the moves and the lift.</summary>
		public static int PointerDown(Vector2 at)
		{
			var f = new Finger { id = nextId++, position = at, phase = TouchPhase.Began };
			fingers.Add(f);
			if (fingers.Count == 1) { mousePosition = at; down = true; }
			return f.id;
		}

		public static void PointerMove(int id, Vector2 at)
		{
			var f = fingers.FirstOrDefault(x => x.id == id);
			if (f == null) return;
			f.position = at;
			f.phase = TouchPhase.Moved;
			if (f == fingers[0]) mousePosition = at;
		}

		public static void PointerUp(int id)
		{
			var f = fingers.FirstOrDefault(x => x.id == id);
			if (f == null) return;
			f.phase = TouchPhase.Ended;
			if (f == fingers[0]) up = true;
		}

		public static void PressKey(KeyCode key) { keysDown.Add(key); }

		internal static void Reset() { fingers.Clear(); keysDown.Clear(); down = up = false; }

		internal static void EndFrame()
		{
			down = false;
			up = false;
			fingers.RemoveAll(f => f.phase == TouchPhase.Ended);
			foreach (var f in fingers) f.phase = TouchPhase.Stationary;
			keysDown.Clear();
		}
	}

	public sealed class Camera : Behaviour
	{
		public static Camera main
		{
			get
			{
				var cams = Runtime.ActiveObjects().SelectMany(o => o.GetComponents<Camera>()).Where(c => c.enabled).ToList();
				// With no enabled camera tagged MainCamera this falls back to any enabled camera,
				// where Unity gives null.
				return cams.FirstOrDefault(c => c.tag == "MainCamera") ?? cams.FirstOrDefault();
			}
		}

		/// <summary>World space is screen space here, so the point comes back as it is.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
		public Vector3 WorldToScreenPoint(Vector3 position) { return position; }
	}

	public static class RectTransformUtility
	{
		public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam)
		{
			// The camera argument is ignored, whereas Unity uses it to project the rectangle for
			// canvases that are not screen-space overlay.
			return rect.WorldRect.Contains(screenPoint);
		}
	}

	/// <summary>Assets registered by folder, as the engine's Resources folders hold them.</summary>
	public static class Resources
	{
		static readonly Dictionary<string, List<Object>> folders = new Dictionary<string, List<Object>>();

		/// <summary>Registers an asset under a folder; an object tree registered here is kept
		/// across scene loads.</summary>
		public static void Register(string path, Object asset)
		{
			if (asset is GameObject go) foreach (var o in go.Subtree(true)) o.asset = true;
			if (!folders.TryGetValue(path, out var list)) folders[path] = list = new List<Object>();
			if (!list.Contains(asset)) list.Add(asset);
		}

		public static Object[] LoadAll(string path, Type systemTypeInstance)
		{
			var found = folders.TryGetValue(path, out var list) ? list.Where(a => a && systemTypeInstance.IsInstanceOfType(a)).ToList() : new List<Object>();
			var array = Array.CreateInstance(systemTypeInstance, found.Count);
			for (int i = 0; i < found.Count; i++) array.SetValue(found[i], i);
			return (Object[])array;
		}
	}

	/// <summary>The Java bridge: no device is here, so each call is recorded and printed, and
	/// objects are handed back so that the calls can be chained.</summary>
	public class AndroidJavaObject : IDisposable
	{
		public static readonly List<string> Calls = new List<string>();
		internal readonly string className;

		public AndroidJavaObject(string className, params object[] args) : this(className) { Record("new", args); }
		internal AndroidJavaObject(string className) { this.className = className; }
		protected void Record(string method, object[] args)
		{
			var line = className + "." + method + "(" + string.Join(", ", args.Select(a => a is AndroidJavaObject j ? j.className : a + "")) + ")";
			Calls.Add(line);
			Console.WriteLine("Android " + line);
		}

		public FieldType GetStatic<FieldType>(string fieldName)
		{
			Record(fieldName, new object[0]);
			if (typeof(FieldType) == typeof(string)) return (FieldType)(object)(className + "." + fieldName);
			return (FieldType)(object)new AndroidJavaObject(className + "." + fieldName);
		}

		public ReturnType Call<ReturnType>(string methodName, params object[] args)
		{
			Record(methodName, args);
			// The object itself is cast to ReturnType, so asking for a string or number throws
			// InvalidCastException, where Unity hands back the Java result.
			return (ReturnType)(object)this;
		}

		public void Call(string methodName, params object[] args) { Record(methodName, args); }

		public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
		{
			Record(methodName, args);
			return (ReturnType)(object)new AndroidJavaObject(className + "." + methodName + "()");
		}

		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }

	}
}
