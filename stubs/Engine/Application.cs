// Stand-in for Unity's Application, Time, Debug, PlayerPrefs, Resources, Input and Screen: the player
// settings and the phone's network switch are the host's, prefs live in a file under persistentDataPath. Not Unity's code.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		static string dataFolder;
		public static string productName { get; set; }
		public static string version { get; set; }
		public static string bundleIdentifier { get; set; }
		public static string dataPath { get { return Path.Combine(AppContext.BaseDirectory, "Data"); } }
		/// <summary>
		/// Settable here, and each set reloads PlayerPrefs from that folder; Unity's
		/// persistentDataPath is read-only.
		/// </summary>
		public static string persistentDataPath
		{
			get { return dataFolder; }
			set { dataFolder = value; PlayerPrefs.Load(); }
		}
		public static NetworkReachability internetReachability
		{
			get { return Engine.reachability; }
			set { Engine.reachability = value; }
		}
		public static string loadedLevelName { get { return Engine.levelName; } }

		public static void OpenURL(string url) { Debug.Log("Opening " + url); }
		public static void Quit() { Engine.quitting = true; }
		public static void LoadLevel(int index) { Engine.LoadLevel(Engine.SceneName(index)); }
		public static void LoadLevel(string name) { Engine.LoadLevel(name); }
		public static AsyncOperation LoadLevelAsync(string name)
		{
			AsyncOperation op = new AsyncOperation { scene = name };
			Engine.loads.Add(op);
			return op;
		}
	}

	public static class Time
	{
		public static float deltaTime { get { return Engine.deltaTime; } }
		public static float timeScale { get { return Engine.timeScale; } set { Engine.timeScale = value; } }
		public static float timeSinceLevelLoad { get { return Engine.levelTime; } }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, string> prefs;

		static Dictionary<string, string> Prefs
		{
			get { return prefs ?? (prefs = new Dictionary<string, string>()); }
		}
		static string PrefsFile { get { return Application.persistentDataPath == null ? null : Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

		internal static void Load()
		{
			prefs = File.Exists(PrefsFile) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(PrefsFile)) : null;
		}
		static void Save()
		{
			if (PrefsFile == null)
				return;
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(PrefsFile, JsonSerializer.Serialize(Prefs));
		}
		/// <summary>
		/// Every set or delete writes the whole file at once, unlike Unity, which writes prefs to
		/// disk on PlayerPrefs.Save or when the app quits.
		/// </summary>
		static void Set(string key, string value) { Prefs[key] = value; Save(); }
		static string Get(string key, char type)
		{
			string v;
			return Prefs.TryGetValue(key, out v) && v[0] == type ? v.Substring(2) : null;
		}

		public static void SetString(string key, string value) { Set(key, "s:" + value); }
		public static void SetInt(string key, int value) { Set(key, "i:" + value.ToString(CultureInfo.InvariantCulture)); }
		public static void SetFloat(string key, float value) { Set(key, "f:" + value.ToString("R", CultureInfo.InvariantCulture)); }
		public static string GetString(string key) { return Get(key, 's') ?? ""; }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue)
		{
			string v = Get(key, 'i');
			return v == null ? defaultValue : int.Parse(v, CultureInfo.InvariantCulture);
		}
		public static float GetFloat(string key)
		{
			string v = Get(key, 'f');
			return v == null ? 0f : float.Parse(v, CultureInfo.InvariantCulture);
		}
		public static bool HasKey(string key) { return Prefs.ContainsKey(key); }
		public static void DeleteKey(string key) { Prefs.Remove(key); Save(); }
		// For the host's prefs command: every key with its value.
		public static IEnumerable<KeyValuePair<string, string>> All()
		{
			List<string> keys = new List<string>(Prefs.Keys);
			keys.Sort(StringComparer.Ordinal);
			foreach (string k in keys)
				yield return new KeyValuePair<string, string>(k, Prefs[k].Substring(2));
		}
	}

	public class TextAsset : Object
	{
		public string text { get; private set; }
		public TextAsset(string text) { this.text = text; }
	}

	public static class Resources
	{
		// Resources/<path>.xml beside the build, as a TextAsset; null when there is none.
		public static Object Load(string path)
		{
			// Only an .xml file under Resources is found, always as a TextAsset, unlike Unity,
			// which loads any asset type.
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".xml");
			return File.Exists(file) ? new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) } : null;
		}
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		static Touch[] current;
		// The touches of this frame, set by the host.
		public static Touch[] touches { get { return current ?? new Touch[0]; } set { current = value; } }
		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int index) { return touches[index]; }
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 1280 by 720, unlike Unity, which reports the device's screen size.
		/// </summary>
		public const int width = 1280, height = 720;
		public static int sleepTimeout { get; set; }
	}
}
