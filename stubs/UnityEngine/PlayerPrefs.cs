// Stand-in for the Unity engine (UnityEngine): PlayerPrefs, kept in the file PlayerPrefs.txt under
// Application.persistentDataPath (one "kind<TAB>key<TAB>value" line each, kind i/f/s, escaped), read on first
// use and written by Save, by Application.Quit and when the process ends.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
public class PlayerPrefsException : Exception { public PlayerPrefsException(string m) : base(m) { } }

public static class PlayerPrefs
{
	static Dictionary<string, KeyValuePair<char, string>> prefs_;
	static bool dirty_;
	static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

	static Dictionary<string, KeyValuePair<char, string>> Prefs {
		get {
			if (prefs_ != null) return prefs_;
			prefs_ = new Dictionary<string, KeyValuePair<char, string>>();
			AppDomain.CurrentDomain.ProcessExit += (s, e) => Save();
			if (File.Exists(FilePath))
				foreach (string line in File.ReadAllLines(FilePath, Encoding.UTF8)) {
					string[] p = line.Split('\t');
					if (p.Length == 3 && p[0].Length == 1) prefs_[Unescape(p[1])] = new KeyValuePair<char, string>(p[0][0], Unescape(p[2]));
				}
			return prefs_;
		}
	}
	static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
	static string Unescape(string s)
	{
		var b = new StringBuilder();
		for (int i = 0; i < s.Length; i++) {
			char c = s[i];
			if (c == '\\' && i + 1 < s.Length) { c = s[++i]; b.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c); }
			else b.Append(c);
		}
		return b.ToString();
	}
	static void Set(string key, char kind, string value) { Prefs[key] = new KeyValuePair<char, string>(kind, value); dirty_ = true; }
	static bool Get(string key, char kind, out string value)
	{
		KeyValuePair<char, string> v;
		value = null;
		if (!Prefs.TryGetValue(key, out v) || v.Key != kind) return false;
		value = v.Value;
		return true;
	}

	public static void SetInt(string key, int value) { Set(key, 'i', value.ToString(CultureInfo.InvariantCulture)); }
	public static void SetFloat(string key, float value) { Set(key, 'f', value.ToString("R", CultureInfo.InvariantCulture)); }
	public static void SetString(string key, string value) { Set(key, 's', value ?? ""); }
	public static int GetInt(string key) { return GetInt(key, 0); }
	public static int GetInt(string key, int defaultValue) { string v; return Get(key, 'i', out v) ? int.Parse(v, CultureInfo.InvariantCulture) : defaultValue; }
	public static float GetFloat(string key) { return GetFloat(key, 0f); }
	public static float GetFloat(string key, float defaultValue) { string v; return Get(key, 'f', out v) ? float.Parse(v, CultureInfo.InvariantCulture) : defaultValue; }
	public static string GetString(string key) { return GetString(key, ""); }
	public static string GetString(string key, string defaultValue) { string v; return Get(key, 's', out v) ? v : defaultValue; }
	public static bool HasKey(string key) { return Prefs.ContainsKey(key); }
	public static void DeleteKey(string key) { if (Prefs.Remove(key)) dirty_ = true; }
	public static void DeleteAll() { Prefs.Clear(); dirty_ = true; }
	public static void Save()
	{
		if (prefs_ == null || !dirty_) return;
		var b = new StringBuilder();
		foreach (var kv in prefs_) b.Append(kv.Value.Key).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(kv.Value.Value)).Append('\n');
		File.WriteAllText(FilePath, b.ToString(), new UTF8Encoding(false));
		dirty_ = false;
	}
}
}
