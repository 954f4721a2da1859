// Stand-in for the Unity engine (UnityEngine): Application, Screen, Time, Input, PlayerPrefs, settings.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine {

public static class Application {
	public static string loadedLevelName { get { return Engine.level ?? ""; } }
	public static string persistentDataPath { get { return Engine.dataPath; } }
	/// <summary>
	/// Always reports Android, unlike Unity, which reports the platform actually running.
	/// </summary>
	public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
	public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }
	public static int targetFrameRate = -1;
	public static void LoadLevel (string name) { Engine.pendingLevel = name; }
	public static void OpenURL (string url) { Host.OpenedUrls.Add(url); }
	public static void Quit () {
		Host.QuitRequested = true;
		foreach (MonoBehaviour mb in Engine.behaviours.ToArray()) Engine.Send(mb, "OnApplicationQuit");
	}
	/// <summary>
	/// Writes no file, unlike Unity, which saves a screenshot.
	/// </summary>
	public static void CaptureScreenshot (string filename) { }
}

public static class Screen {
	/// <summary>
	/// Fixed at 1280 by 720, where Unity reports the real screen size.
	/// </summary>
	public static int width { get { return 1280; } }
	public static int height { get { return 720; } }
}

public static class Time {
	internal static float scaled, unscaled;
	public static float timeScale = 1;
	public static float time { get { return scaled; } }
	public static float deltaTime { get { return Engine.Step * timeScale; } }
	public static float realtimeSinceStartup { get { return unscaled; } }
}

public static class Input {
	internal static bool mouseDown, mouseHeld;
	internal static List<KeyCode> keysUp = new List<KeyCode>();
	internal static Vector3 mouse;
	public static Vector3 mousePosition { get { return mouse; } }
	public static bool GetMouseButton (int button) { return button == 0 && mouseHeld; }
	public static bool GetMouseButtonDown (int button) { return button == 0 && mouseDown; }
	public static bool GetKeyUp (KeyCode key) { return keysUp.Contains(key); }
}

public static class PlayerPrefs {
	static Dictionary<string, object> prefs = new Dictionary<string, object>();
	static string File { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }
	internal static void Load () {
		prefs.Clear();
		if (!System.IO.File.Exists(File)) return;
		foreach (KeyValuePair<string, string[]> kv in JsonSerializer.Deserialize<Dictionary<string, string[]>>(System.IO.File.ReadAllText(File))) {
			if (kv.Value[0] == "i") prefs[kv.Key] = int.Parse(kv.Value[1], CultureInfo.InvariantCulture);
			else prefs[kv.Key] = kv.Value[1];
		}
	}
	public static void Save () {
		Dictionary<string, string[]> d = new Dictionary<string, string[]>();
		foreach (KeyValuePair<string, object> kv in prefs)
			d[kv.Key] = new string[] { kv.Value is int ? "i" : "s", Convert.ToString(kv.Value, CultureInfo.InvariantCulture) };
		Directory.CreateDirectory(Application.persistentDataPath);
		System.IO.File.WriteAllText(File, JsonSerializer.Serialize(d));
	}
	static T Get<T> (string key, T defaultValue) { object v; return prefs.TryGetValue(key, out v) && v is T ? (T)v : defaultValue; }
	/// <summary>
	/// Every set writes the whole file at once, whereas Unity keeps changes in memory until Save or
	/// a normal quit.
	/// </summary>
	static void Set (string key, object value) { prefs[key] = value; Save(); }
	public static int GetInt (string key) { return Get(key, 0); }
	public static int GetInt (string key, int defaultValue) { return Get(key, defaultValue); }
	public static void SetInt (string key, int value) { Set(key, value); }
	public static string GetString (string key, string defaultValue) { return Get(key, defaultValue); }
	public static void SetString (string key, string value) { Set(key, value); }
	public static void DeleteKey (string key) { prefs.Remove(key); Save(); }
}

public static class QualitySettings {
	static int level;
	public static void SetQualityLevel (int index) { level = index; }
}

public static class RenderSettings {
	public static Color ambientLight = new Color(0.2f, 0.2f, 0.2f, 1);
}

}
