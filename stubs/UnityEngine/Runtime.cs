// Stand-in for Unity's runtime services (Time, Application, Screen, Debug, PlayerPrefs, Random,
// Input, Resources) and the host's side of them (Host: output, settings, input), written from what
// the game's scripts call. Settings are environment variables; README.md lists them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	/// <summary>The host's side: where printed lines go, the settings, and the player's input.</summary>
	public static class Host
	{
		public static TextWriter Out = Console.Out;
		public static void Print(string line) { Out.WriteLine(line); Out.Flush(); }
		public static string Setting(string name, string fallback = null) =>
			Environment.GetEnvironmentVariable(name) is string v && v != "" ? v : fallback;
		public static bool Online = Setting("GAME_OFFLINE") != "1";

		public static void PressKey(KeyCode key) => Input.down.Add(key);
		/// <summary>One frame of the pointer: a touch in the given phase that also drives the mouse.</summary>
		public static void Pointer(Vector2 position, TouchPhase phase)
		{
			Input.touchList.Clear();
			Input.touchList.Add(new Touch { position = position, phase = phase });
			Input.mousePosition = position;
			if (phase == TouchPhase.Began) Input.mouseDown = true;
			if (phase == TouchPhase.Ended) Input.mouseUp = true;
			Input.pointerSet = true;
		}
	}

	public static class Time
	{
		static double now, realTime;
		public static float timeScale = 1;
		public static float time => (float)now;
		internal static double timeAsDouble => now;
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime => Engine.FrameSeconds;
		public static float fixedDeltaTime = 0.02f;
		public static float realtimeSinceStartup => (float)realTime;
		public static int frameCount { get; private set; }
		internal static void BeginFrame()
		{
			frameCount++;
			deltaTime = Engine.FrameSeconds * timeScale;
			now += deltaTime;
			realTime += Engine.FrameSeconds;
		}
		internal static void Reset() { now = realTime = 0; timeScale = 1; deltaTime = 0; frameCount = 0; }
	}

	public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		public static int targetFrameRate = 60;
		public static string loadedLevelName => Engine.loadedLevel >= 0 ? Engine.Scenes[Engine.loadedLevel].Name : "";
		public static void LoadLevel(int index) => Engine.RequestLoad(index);
		public static void LoadLevel(string name) => Engine.RequestLoad(name);
		/// <summary>
		/// Only prints the address; Unity opens it in the device's browser.
		/// </summary>
		public static void OpenURL(string url) => Host.Print("OpenURL " + url);
		public static void Quit() { Host.Print("Application.Quit"); Engine.QuitRequested = true; }
		public static string persistentDataPath => Directory.CreateDirectory(Host.Setting("GAME_DATA",
			Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".zombierun"))).FullName;
		public static NetworkReachability internetReachability =>
			Host.Online ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
	}

	public static class SleepTimeout { public const int NeverSleep = -1, SystemSetting = -2; }

	public static class Screen
	{
		/// <summary>
		/// The size is fixed at 1080 by 1920; Unity reports the real screen or window.
		/// </summary>
		public static int width => 1080;
		public static int height => 1920;
		public static int sleepTimeout = SleepTimeout.SystemSetting;
	}

	public static class Debug
	{
		public static void Log(object message) => Host.Print("Log: " + message);
		public static void LogWarning(object message) => Host.Print("Warning: " + message);
		public static void LogError(object message) => Host.Print("Error: " + message);
		public static void LogException(Exception e) => Host.Print("Exception: " + e);
	}

	/// <summary>Kept in a file under persistentDataPath, written at the end of a frame that changed it.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;
		static bool changed;
		static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");
		static Dictionary<string, string> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, string>();
				if (File.Exists(FilePath))
					foreach (var line in File.ReadAllLines(FilePath))
					{
						int tab = line.IndexOf('\t');
						if (tab > 0) values[Uri.UnescapeDataString(line[..tab])] = Uri.UnescapeDataString(line[(tab + 1)..]);
					}
				return values;
			}
		}
		internal static void Reload() { values = null; changed = false; }
		static void Set(string key, string value) { Values[key] = value; changed = true; }
		static string Get(string key) => Values.TryGetValue(key, out var v) ? v : null;

		public static int GetInt(string key, int fallback = 0) => int.TryParse(Get(key), out int v) ? v : fallback;
		public static string GetString(string key, string fallback = "") => Get(key) ?? fallback;
		public static void SetInt(string key, int value) => Set(key, value.ToString(CultureInfo.InvariantCulture));
		public static void SetString(string key, string value) => Set(key, value ?? "");
		public static void Save() { changed = true; SaveIfChanged(); }
		internal static void SaveIfChanged()
		{
			if (!changed || values == null) return;
			changed = false;
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllLines(FilePath, values.Select(p => Uri.EscapeDataString(p.Key) + "\t" + Uri.EscapeDataString(p.Value)));
		}
	}

	/// <summary>Seeded by the setting GAME_SEED when it is set.</summary>
	public static class Random
	{
		static System.Random rng;
		static System.Random Rng => rng ??= Host.Setting("GAME_SEED") is string s ? new System.Random(int.Parse(s)) : new System.Random();
		internal static void Reseed() => rng = null;
		public static int Range(int min, int max) => max <= min ? min : Rng.Next(min, max);
		/// <summary>
		/// NextDouble is below 1, so max itself never comes out here; Unity's float Range and value
		/// can return max and 1.
		/// </summary>
		public static float Range(float min, float max) => min + (float)Rng.NextDouble() * (max - min);
		public static float value => (float)Rng.NextDouble();
	}

	public enum KeyCode { Escape = 27, Space = 32 }
	public enum TouchPhase { Began, Moved, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
		internal static readonly List<Touch> touchList = new List<Touch>();
		internal static bool mouseDown, mouseUp, pointerSet;
		public static Vector3 mousePosition { get; internal set; }

		static readonly Dictionary<string, KeyCode> names = new Dictionary<string, KeyCode>(StringComparer.OrdinalIgnoreCase)
			{ ["escape"] = KeyCode.Escape, ["space"] = KeyCode.Space };
		public static KeyCode KeyFromName(string name) =>
			names.TryGetValue(name, out var k) ? k : throw new ArgumentException("No key is called " + name + "; the keys are escape and space.");

		// A key press lasts one frame: down and held in it, up in the next.
		public static bool GetKeyDown(KeyCode key) => down.Contains(key);
		public static bool GetKeyDown(string name) => GetKeyDown(KeyFromName(name));
		/// <summary>
		/// Held means only the frame of the press here, the same as GetKeyDown; in Unity GetKey
		/// stays true on every frame the key is held.
		/// </summary>
		public static bool GetKey(KeyCode key) => down.Contains(key);
		public static bool GetKey(string name) => GetKey(KeyFromName(name));
		/// <summary>
		/// Any button but Jump gives false here; Unity throws for a button the input settings do
		/// not define.
		/// </summary>
		public static bool GetButton(string name) => name == "Jump" ? GetKey(KeyCode.Space) : false;
		public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
		public static bool GetMouseButtonUp(int button) => button == 0 && mouseUp;
		public static int touchCount => touchList.Count;
		public static Touch[] touches => touchList.ToArray();

		internal static void EndFrame()
		{
			down.Clear();
			mouseDown = mouseUp = false;
			if (!pointerSet || touchList.Count > 0 && touchList[0].phase == TouchPhase.Ended) touchList.Clear();
			pointerSet = false;
		}
		internal static void Reset() { EndFrame(); touchList.Clear(); mousePosition = Vector3.zero; }
	}

	/// <summary>Reads a registry that the host fills with its assets by path.</summary>
	public static class Resources
	{
		public static readonly Dictionary<string, Object> Registry = new Dictionary<string, Object>();
		public static Object Load(string path) => Registry.TryGetValue(path, out var o) ? o : null;
		public static void UnloadUnusedAssets() { }
	}
}
