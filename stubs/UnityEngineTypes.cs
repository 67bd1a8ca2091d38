// Stand-in for the Unity engine (UnityEngine): not the engine, a small player loop that the host and tests drive.
// This file: value types, simple components and assets, and the static services (Time, Input, PlayerPrefs ...).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator *(float d, Vector3 a) { return a * d; }

		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z); }
	}

	// Only stored and copied; nothing here rotates.
	public struct Quaternion
	{
		public float x, y, z, w;

		public static Quaternion identity { get { return new Quaternion { w = 1 }; } }
	}

	public struct Bounds
	{
		public Vector3 center, size;

		public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
	}

	public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }
	public enum KeyCode { None, Escape, Menu }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
		/// <summary>
		/// Settable and only stored here; Unity's Renderer.bounds is read-only and computed from
		/// the mesh and the transform.
		/// </summary>
		public Bounds bounds { get; set; }
	}

	public class Mesh : Object
	{
		/// <summary>
		/// Only stored here; in Unity a mesh's bounds follow from its vertices once recalculated.
		/// </summary>
		public Bounds bounds { get; set; }
	}

	public class MeshFilter : Component
	{
		public Mesh mesh { get; set; } = new Mesh();
	}

	public class Material : Object
	{
	}

	public class AudioClip : Object
	{
		public float length { get; set; }

		public AudioClip() { }
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1;
		public float minDistance { get; set; } = 1;

		public void Play() { Console.WriteLine("[sound] " + (clip != null ? clip.name : "(no clip)")); }
	}

	public class Light : Behaviour
	{
	}

	// Orthographic only: the camera's position is the centre of the screen.
	public class Camera : Behaviour
	{
		private int _pixelHeight;

		public float orthographicSize { get; set; } = 5;

		// Screen.height unless set.
		public int pixelHeight
		{
			get { return _pixelHeight > 0 ? _pixelHeight : Screen.height; }
			set { _pixelHeight = value; }
		}

		private float UnitsPerPixel { get { return orthographicSize * 2f / pixelHeight; } }
		private Vector3 HalfScreen { get { return new Vector3(Screen.width / 2f, Screen.height / 2f, 0); } }

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 d = p - transform.position;
			return new Vector3(d.x / UnitsPerPixel, d.y / UnitsPerPixel, d.z) + HalfScreen;
		}

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 d = p - HalfScreen;
			return new Vector3(d.x * UnitsPerPixel, d.y * UnitsPerPixel, d.z) + transform.position;
		}
	}

	public static class Time
	{
		public static float time { get { return (float)Player.now; } }
	}

	// Fixed seed, so runs repeat; Player.Reset starts the sequence over.
	public static class Random
	{
		private const int Seed = 12345;
		private static System.Random _rng = new System.Random(Seed);

		internal static void Reseed() { _rng = new System.Random(Seed); }

		public static int Range(int min, int max) { return max <= min ? min : _rng.Next(min, max); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	// Keys, touches and clicks given by the host are down for the next stepped frame only.
	public static class Input
	{
		private static readonly HashSet<KeyCode> _keys = new HashSet<KeyCode>();
		private static bool _touch, _click;

		public static void Press(KeyCode key) { _keys.Add(key); }
		public static void Touch() { _touch = true; }
		public static void Click() { _click = true; }

		internal static void Clear()
		{
			_keys.Clear();
			_touch = _click = false;
		}

		public static bool GetKeyDown(KeyCode key) { return _keys.Contains(key); }
		public static int touchCount { get { return _touch ? 1 : 0; } }
		public static bool GetMouseButton(int button) { return button == 0 && _click; }
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; } = "";
		public static bool HasQuit;
		/// <summary>
		/// Settable here and reachable by local network until set otherwise; in Unity this is
		/// read-only and reports the device's real connection.
		/// </summary>
		public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

		// Happens at the end of the current (or next) stepped frame: see Player.Step.
		public static void LoadLevel(string name) { Player.pendingLevel = name; }

		public static void Quit()
		{
			Console.WriteLine("Application.Quit");
			HasQuit = true;
		}
	}

	public static class Screen
	{
		/// <summary>
		/// Settable, starting at 800 by 480; in Unity Screen.width and Screen.height are read-only
		/// and give the real display size.
		/// </summary>
		public static int width { get; set; } = 800;
		public static int height { get; set; } = 480;
	}

	public static class SystemInfo
	{
		/// <summary>
		/// Settable with a fixed value here; in Unity this property is read-only and differs from
		/// device to device.
		/// </summary>
		public static string deviceUniqueIdentifier { get; set; } = "stand-in-device-0001";
	}

	public static class iPhoneKeyboard
	{
		public static bool autorotateToPortrait { get; set; }
		public static bool autorotateToPortraitUpsideDown { get; set; }
		public static bool autorotateToLandscapeLeft { get; set; }
		public static bool autorotateToLandscapeRight { get; set; }
	}

	// Kept in memory only. A value stored as another type reads as the default.
	public static class PlayerPrefs
	{
		private static readonly Dictionary<string, object> _values = new Dictionary<string, object>();

		public static bool HasKey(string key) { return _values.ContainsKey(key); }
		public static void DeleteKey(string key) { _values.Remove(key); }
		public static void DeleteAll() { _values.Clear(); }

		public static void SetString(string key, string value) { _values[key] = value; }
		public static void SetInt(string key, int value) { _values[key] = value; }
		public static void SetFloat(string key, float value) { _values[key] = value; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }
		public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
		public static float GetFloat(string key, float defaultValue) { return Get(key, defaultValue); }

		private static T Get<T>(string key, T defaultValue)
		{
			object v;
			return _values.TryGetValue(key, out v) && v is T ? (T)v : defaultValue;
		}
	}

	// No Java here: each call prints "[java] <class>.<method>(<args>)" and returns the answer set for it.
	public class AndroidJavaObject : IDisposable
	{
		private static readonly Dictionary<string, object> _answers = new Dictionary<string, object>();
		private readonly string _name;

		public static void SetAnswer(string className, string method, object value)
		{
			_answers[className + "." + method] = value;
		}

		public AndroidJavaObject(string className, params object[] args) { _name = className; }

		public void Dispose() { }
		public override string ToString() { return _name; }

		public void CallStatic(string method, params object[] args) { Answer<object>(method, args); }
		public T CallStatic<T>(string method, params object[] args) { return Answer<T>(method, args); }

		// An object field with no answer set stands for itself: ToString gives the field's name.
		public T GetStatic<T>(string field)
		{
			if (typeof(T) == typeof(AndroidJavaObject) && !_answers.ContainsKey(_name + "." + field))
			{
				Answer<object>(field, new object[0]);
				return (T)(object)new AndroidJavaObject(field);
			}
			return Answer<T>(field, new object[0]);
		}

		private T Answer<T>(string method, object[] args)
		{
			Console.WriteLine("[java] " + _name + "." + method + "(" + string.Join(", ", args.Select(a => a ?? "null")) + ")");
			object v;
			if (!_answers.TryGetValue(_name + "." + method, out v) || v == null)
				return default(T);
			if (v is T)
				return (T)v;
			return (T)Convert.ChangeType(v, typeof(T));
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
