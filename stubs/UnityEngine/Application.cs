// Stand-in for the Unity engine (UnityEngine): Application. The player is an Android one. Its folders sit
// under a data folder from the setting UNITY_DATA_PATH (default: <temp>/unity-data): persistent/, cache/,
// StreamingAssets/ and Data/. Levels come from a registry that the host or a test fills with
// RegisterScene(name, build); a level is loaded at the end of the frame: the objects not kept by
// DontDestroyOnLoad go, then the build action makes the new ones. A level not registered loads nothing and
// says so. levelRequested tells the host of each request.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
/// <summary>
/// A load request is only recorded here; LoadPending later runs the registered build action and,
/// unless additive, first destroys the unkept root objects.
/// </summary>
public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

public static class Application
{
	public delegate void LogCallback(string condition, string stackTrace, LogType type);
	static LogCallback log_callback_;
	public static event LogCallback logMessageReceived;
	public static void RegisterLogCallback(LogCallback handler) { log_callback_ = handler; }
	internal static void Logged(string text, string trace, LogType type)
	{
		log_callback_?.Invoke(text, trace, type);
		logMessageReceived?.Invoke(text, trace, type);
	}

	public static RuntimePlatform platform = RuntimePlatform.Android;
	/// <summary>
	/// isEditor is fixed at false in this stub, whereas Unity reports whether the code runs in the
	/// editor.
	/// </summary>
	public static bool isEditor { get { return false; } }
	public static bool isPlaying { get { return true; } }
	public static bool isMobilePlatform { get { return true; } }
	public static int targetFrameRate = -1;
	public static bool runInBackground;
	public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
	public static bool HasProLicense() { return false; }

	public static string dataFolder {
		get {
			string p = Environment.GetEnvironmentVariable("UNITY_DATA_PATH");
			return string.IsNullOrEmpty(p) ? Path.Combine(Path.GetTempPath(), "unity-data") : p;
		}
	}
	static string Folder(string name) { string p = Path.Combine(dataFolder, name); Directory.CreateDirectory(p); return p.Replace('\\', '/'); }
	public static string persistentDataPath { get { return Folder("persistent"); } }
	public static string temporaryCachePath { get { return Folder("cache"); } }
	public static string streamingAssetsPath { get { return Folder("StreamingAssets"); } }
	public static string dataPath { get { return Folder("Data"); } }

	/// <summary>
	/// OpenURL only logs the address here; Unity hands it to the platform to open.
	/// </summary>
	public static void OpenURL(string url) { Debug.Log("Application.OpenURL: " + url); }
	public static bool isQuitting { get; private set; }
	/// <summary>
	/// Unlike Quit in a Unity player, this does not end the process: it sends OnApplicationQuit,
	/// saves PlayerPrefs and sets isQuitting.
	/// </summary>
	public static void Quit()
	{
		Debug.Log("Application.Quit");
		EngineLoop.SendToAll("OnApplicationQuit", null);
		PlayerPrefs.Save();
		isQuitting = true;
	}

	// --- levels
	static readonly List<string> scene_names_ = new List<string>();
	static readonly Dictionary<string, Action> scenes_ = new Dictionary<string, Action>();
	public static event Action<string> levelRequested;
	public static string requestedLevelName { get; private set; }
	public static string loadedLevelName { get; private set; } = "";
	public static int loadedLevel { get; private set; }
	public static int levelCount { get { return scene_names_.Count; } }
	public static bool isLoadingLevel { get { return pending_ != null; } }

	public static void RegisterScene(string name, Action build)
	{
		if (!scenes_.ContainsKey(name)) scene_names_.Add(name);
		scenes_[name] = build;
	}
	public static bool CanStreamedLevelBeLoaded(string levelName) { return scenes_.ContainsKey(levelName); }
	public static bool CanStreamedLevelBeLoaded(int levelIndex) { return levelIndex >= 0 && levelIndex < scene_names_.Count; }

	class Load { public string name; public bool additive; public AsyncOperation op; }
	static Load pending_;

	public static void LoadLevel(string name) { Request(name, false); }
	public static void LoadLevel(int index) { Request(Name(index), false); }
	public static void LoadLevelAdditive(string name) { Request(name, true); }
	public static void LoadLevelAdditive(int index) { Request(Name(index), true); }
	public static AsyncOperation LoadLevelAsync(string name) { return Request(name, false); }
	public static AsyncOperation LoadLevelAsync(int index) { return Request(Name(index), false); }
	public static AsyncOperation LoadLevelAdditiveAsync(string name) { return Request(name, true); }
	static string Name(int index) { return index >= 0 && index < scene_names_.Count ? scene_names_[index] : "#" + index; }

	static AsyncOperation Request(string name, bool additive)
	{
		requestedLevelName = name;
		levelRequested?.Invoke(name);
		var op = new AsyncOperation();
		if (!scenes_.ContainsKey(name)) {
			Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
			return op;
		}
		pending_ = new Load { name = name, additive = additive, op = op };
		return op;
	}

	internal static void LoadPending()
	{
		Load l = pending_;
		if (l == null) return;
		if (!l.op.allowSceneActivation) { l.op.progress_ = 0.9f; return; }
		pending_ = null;
		if (!l.additive) {
			foreach (GameObject g in EngineLoop.objects_.ToArray())
				if (!g.destroyed_ && g.transform.parent == null && !g.keep_on_load_ && !g.asset_) g.DoDestroy();
			loadedLevelName = l.name;
			loadedLevel = scene_names_.IndexOf(l.name);
			Time.level_start_ = Time.time;
		}
		try { scenes_[l.name]?.Invoke(); } catch (Exception e) { Debug.LogException(e); }
		l.op.Finish();
		if (!l.additive) EngineLoop.SendToAll("OnLevelWasLoaded", loadedLevel);
	}
}
}
