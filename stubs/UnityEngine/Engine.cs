// Stand-in for the Unity engine: time, input, saved preferences, the application, the device and the
// log. What a device or player would report is set by the host.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		internal static int frameCount_;
		static float time_;
		static float deltaTime_;

		public static float timeScale = 1f;

		public static float time
		{
			get { return time_; }
		}

		public static float deltaTime
		{
			get { return deltaTime_; }
		}

		public static int frameCount
		{
			get { return frameCount_; }
		}

		internal static void advance(float frameTime)
		{
			deltaTime_ = frameTime * timeScale;
			time_ += deltaTime_;
		}

		internal static void reset()
		{
			frameCount_ = 0;
			time_ = 0f;
			deltaTime_ = 0f;
			timeScale = 1f;
		}
	}

	public enum KeyCode
	{
		Tab = 9,
		Escape = 27,
		Space = 32,
		C = 99,
		X = 120,
		Z = 122,
		Menu = 319,
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> down_ = new HashSet<KeyCode>();
		static bool mouseDown_;
		static bool mouseUp_;

		public static Vector3 mousePosition;

		// The host presses or releases the mouse (a touch) at a screen point for the next frame.
		public static void PressMouse(Vector3 position)
		{
			mousePosition = position;
			mouseDown_ = true;
		}

		public static void ReleaseMouse(Vector3 position)
		{
			mousePosition = position;
			mouseUp_ = true;
		}

		public static bool GetMouseButtonDown(int button)
		{
			return button == 0 && mouseDown_;
		}

		public static bool GetMouseButtonUp(int button)
		{
			return button == 0 && mouseUp_;
		}

		// The host presses a key for the next frame.
		public static void PressKey(KeyCode key)
		{
			down_.Add(key);
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return down_.Contains(key);
		}

		public static bool GetKey(KeyCode key)
		{
			return down_.Contains(key);
		}

		internal static void endFrame()
		{
			down_.Clear();
			mouseDown_ = mouseUp_ = false;
		}
	}

	// Kept in memory for the run, as the device would keep them between runs.
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> prefs_ = new Dictionary<string, object>();

		public static bool HasKey(string key)
		{
			return prefs_.ContainsKey(key);
		}

		public static int GetInt(string key)
		{
			return GetInt(key, 0);
		}

		public static int GetInt(string key, int defaultValue)
		{
			object value;
			return prefs_.TryGetValue(key, out value) && value is int ? (int)value : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			prefs_[key] = value;
		}

		public static float GetFloat(string key, float defaultValue)
		{
			object value;
			return prefs_.TryGetValue(key, out value) && value is float ? (float)value : defaultValue;
		}

		public static void SetFloat(string key, float value)
		{
			prefs_[key] = value;
		}

		public static string GetString(string key)
		{
			object value;
			return prefs_.TryGetValue(key, out value) && value is string ? (string)value : "";
		}

		public static void SetString(string key, string value)
		{
			prefs_[key] = value;
		}

		public static void DeleteAll()
		{
			prefs_.Clear();
		}
	}

	public enum RuntimePlatform
	{
		IPhonePlayer = 8,
		Android = 11,
	}

	public enum SystemLanguage
	{
		English = 10,
		French = 14,
		German = 15,
		Italian = 21,
		Japanese = 22,
		Spanish = 34,
		Unknown = 42,
	}

	public static class Application
	{
		internal static string loadedLevelName_ = "";

		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static SystemLanguage systemLanguage = SystemLanguage.Japanese;

		public static string loadedLevelName
		{
			get { return loadedLevelName_; }
		}

		// What the game asked the device to open, for the host to read.
		public static readonly List<string> OpenedURLs = new List<string>();

		public static void OpenURL(string url)
		{
			OpenedURLs.Add(url);
		}

		public static bool QuitRequested;

		public static void Quit()
		{
			QuitRequested = true;
		}

		// A level loads at the end of the frame: a whole load first destroys every object not kept by
		// DontDestroyOnLoad, then the host's builder for that level (Host.Levels) creates its objects.
		public static AsyncOperation LoadLevelAsync(string name)
		{
			return Host.loadLevel(name, false);
		}

		public static void LoadLevelAdditive(string name)
		{
			LoadLevelAdditiveAsync(name);
		}

		public static AsyncOperation LoadLevelAdditiveAsync(string name)
		{
			return Host.loadLevel(name, true);
		}

		internal static void reset()
		{
			loadedLevelName_ = "";
			OpenedURLs.Clear();
			QuitRequested = false;
			platform = RuntimePlatform.Android;
			systemLanguage = SystemLanguage.Japanese;
		}
	}

	public static class Screen
	{
		public static int width = 960;
		public static int height = 640;
	}

	// Assets under a Resources folder: text files in the Resources folder beside the game's assembly.
	public static class Resources
	{
		public static Object Load(string path)
		{
			string file = System.IO.Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
			if (!System.IO.File.Exists(file)) {
				return null;
			}
			return new TextAsset { name = path, text = System.IO.File.ReadAllText(file) };
		}

		public static AsyncOperation UnloadUnusedAssets()
		{
			return new AsyncOperation { isDone_ = true };
		}
	}

	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier = "0123456789abcdef0123456789abcdef";
		public static string deviceModel = "Android device";
	}

	// Prints each line and keeps it in Lines, so the host can read what the game logged.
	public static class Debug
	{
		public static readonly List<string> Lines = new List<string>();

		static void write(string kind, object message)
		{
			string line = kind + message;
			Lines.Add(line);
			Console.WriteLine(line);
		}

		public static void Log(object message)
		{
			write("", message);
		}

		public static void Log(object message, Object context)
		{
			write("", message);
		}

		public static void LogWarning(object message)
		{
			write("Warning: ", message);
		}

		public static void LogWarning(object message, Object context)
		{
			write("Warning: ", message);
		}

		public static void LogError(object message)
		{
			write("Error: ", message);
		}

		public static void LogError(object message, Object context)
		{
			write("Error: ", message);
		}

		public static void Break()
		{
			write("", "Break");
		}
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero
		{
			get { return new Vector3(0f, 0f, 0f); }
		}

		public static Vector3 one
		{
			get { return new Vector3(1f, 1f, 1f); }
		}

		public static float Distance(Vector3 a, Vector3 b)
		{
			Vector3 d = a - b;
			return (float)System.Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
		}

		public static Vector3 operator +(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public override string ToString()
		{
			return "(" + x + ", " + y + ", " + z + ")";
		}
	}

	public struct Quaternion
	{
		public float w;

		public static Quaternion identity
		{
			get { return new Quaternion { w = 1f }; }
		}
	}
}
