// Stand-in for the Unity engine (UnityEngine): AssetBundle. A bundle file is plain text naming the objects it
// holds, one a line, the first being the main asset: "name" or "name=resources/path"; each object is taken
// from the Resources registry (Resources.Register) by that path (default: the name). Scenes are not
// written. AssetBundleRequest hands over one object once done.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
public class AssetBundle : Object
{
	readonly List<KeyValuePair<string, string>> entries_ = new List<KeyValuePair<string, string>>();

	public static AssetBundle CreateFromMemoryImmediate(byte[] binary)
	{
		var b = new AssetBundle();
		string text = new UTF8Encoding(false).GetString(binary ?? new byte[0]).TrimStart('\uFEFF');
		foreach (string raw in text.Split('\n')) {
			string line = raw.Trim();
			if (line.Length == 0 || line.StartsWith("#")) continue;
			int eq = line.IndexOf('=');
			string name = eq < 0 ? line : line.Substring(0, eq).Trim();
			b.entries_.Add(new KeyValuePair<string, string>(name, eq < 0 ? name : line.Substring(eq + 1).Trim()));
		}
		return b;
	}
	public static AssetBundleCreateRequest CreateFromMemory(byte[] binary)
	{
		var r = new AssetBundleCreateRequest { assetBundle = CreateFromMemoryImmediate(binary) };
		r.Finish();
		return r;
	}
	public static AssetBundle CreateFromFile(string path) { return File.Exists(path) ? CreateFromMemoryImmediate(File.ReadAllBytes(path)) : null; }
	public static AssetBundle LoadFromFile(string path) { return CreateFromFile(path); }

	public Object mainAsset { get { return entries_.Count > 0 ? Resources.Load(entries_[0].Value) : null; } }
	string Find(string name)
	{
		foreach (var e in entries_)
			if (e.Key == name || Path.GetFileNameWithoutExtension(e.Key) == name || Path.GetFileName(e.Key) == name) return e.Value;
		return null;
	}
	public bool Contains(string name) { return Find(name) != null; }
	public Object Load(string name) { return Load(name, typeof(Object)); }
	public Object Load(string name, Type type) { string p = Find(name); return p == null ? null : Resources.Load(p, type); }
	public T Load<T>(string name) where T : Object { return (T)Load(name, typeof(T)); }
	public Object LoadAsset(string name) { return Load(name, typeof(Object)); }
	public Object LoadAsset(string name, Type type) { return Load(name, type); }
	public T LoadAsset<T>(string name) where T : Object { return (T)Load(name, typeof(T)); }
	public Object[] LoadAll() { return LoadAll(typeof(Object)); }
	public Object[] LoadAll(Type type)
	{
		var list = new List<Object>();
		foreach (var e in entries_) { Object o = Resources.Load(e.Value, type); if (o != null) list.Add(o); }
		return list.ToArray();
	}
	public Object[] LoadAllAssets() { return LoadAll(); }
	public AssetBundleRequest LoadAsync(string name, Type type)
	{
		var r = new AssetBundleRequest { asset = Load(name, type) };
		r.Finish();
		return r;
	}
	public AssetBundleRequest LoadAssetAsync(string name, Type type) { return LoadAsync(name, type); }
	public string[] GetAllAssetNames() { return entries_.ConvertAll(e => e.Key).ToArray(); }
	public void Unload(bool unloadAllLoadedObjects) { destroyed_ = true; }
}

public class AssetBundleRequest : AsyncOperation
{
	public Object asset { get; internal set; }
	public Object[] allAssets { get { return asset == null ? new Object[0] : new[] { asset }; } }
}
public class AssetBundleCreateRequest : AsyncOperation
{
	public AssetBundle assetBundle { get; internal set; }
}

public static class Caching
{
	public static bool ready { get { return true; } }
	public static bool enabled = true;
	public static bool CleanCache() { return true; }
	public static bool IsVersionCached(string url, int version) { return false; }
}
}
