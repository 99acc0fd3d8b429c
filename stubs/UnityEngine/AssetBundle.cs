// Stand-in for the Unity engine (UnityEngine): AssetBundle. A bundle file is plain text naming the objects it
// holds, one a line, the first being the main asset: "name" or "name=resources/path", an object taken from
// the Resources registry (Resources.Register) by that path (default: the name), or "name:Type Component...",
// a blank object of that type made at its first load (a GameObject prefab holding the components named
// after it and a child object for each "Name/", a 4x4 Texture2D, a one-sample AudioClip, an empty TextAsset
// or ScriptableObject); a load asking for another type gets null, or the GameObject's component of that
// type. Scenes are not written. AssetBundleRequest hands over one object once done. Blank(type, name) makes
// such a blank asset for the host too.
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
	readonly Dictionary<string, Object> blanks_ = new Dictionary<string, Object>();

	public static AssetBundle CreateFromMemoryImmediate(byte[] binary)
	{
		var b = new AssetBundle();
		string text = new UTF8Encoding(false).GetString(binary ?? new byte[0]).TrimStart('\uFEFF');
		foreach (string raw in text.Split('\n')) {
			string line = raw.Trim();
			if (line.Length == 0 || line.StartsWith("#")) continue;
			int eq = line.IndexOf('='), colon = line.IndexOf(':');
			int cut = eq >= 0 ? eq : colon;
			string name = cut < 0 ? line : line.Substring(0, cut).Trim();
			b.entries_.Add(new KeyValuePair<string, string>(name, cut < 0 ? name : eq >= 0 ? line.Substring(eq + 1).Trim() : line.Substring(colon)));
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

	public Object mainAsset { get { return entries_.Count > 0 ? Get(entries_[0], typeof(Object)) : null; } }
	KeyValuePair<string, string>? Find(string name)
	{
		foreach (var e in entries_)
			if (e.Key == name || Path.GetFileNameWithoutExtension(e.Key) == name || Path.GetFileName(e.Key) == name) return e;
		return null;
	}
	Object Get(KeyValuePair<string, string> e, Type type)
	{
		if (!e.Value.StartsWith(":")) return Resources.Load(e.Value, type);
		Object o;
		if (!blanks_.TryGetValue(e.Key, out o)) blanks_[e.Key] = o = Blank(Path.GetFileNameWithoutExtension(e.Key), e.Value.Substring(1).Split(' ', StringSplitOptions.RemoveEmptyEntries));
		return Resources.Fit(o, type);
	}
	static Object Blank(string name, string[] types)
	{
		Type type = TypeNamed(types[0]);
		if (type != typeof(GameObject)) return Blank(type, name);
		GameObject g = Resources.NewPrefab(name);
		for (int i = 1; i < types.Length; i++)
			if (types[i].EndsWith("/")) new GameObject(types[i].TrimEnd('/')).transform.parent = g.transform;
			else g.AddComponent(TypeNamed(types[i]));
		return g;
	}
	/// <summary>A blank asset of the type (not a GameObject), named, as a bundle makes it; the host's
	/// placeholders for a scene's asset fields are made the same way.</summary>
	public static Object Blank(Type type, string name)
	{
		Object o;
		if (typeof(Texture).IsAssignableFrom(type)) o = new Texture2D(4, 4);
		else if (type == typeof(AudioClip)) o = AudioClip.Create(name, 1, 1, 44100, false);
		else if (typeof(ScriptableObject).IsAssignableFrom(type)) o = ScriptableObject.CreateInstance(type);
		else o = (Object)Activator.CreateInstance(type, true);
		o.name = name;
		return o;
	}
	static Type TypeNamed(string name) { return typeof(Object).Assembly.GetType("UnityEngine." + name) ?? EngineLoop.FindType(name); }
	public bool Contains(string name) { return Find(name) != null; }
	public Object Load(string name) { return Load(name, typeof(Object)); }
	public Object Load(string name, Type type) { var e = Find(name); return e == null ? null : Get(e.Value, type); }
	public T Load<T>(string name) where T : Object { return (T)Load(name, typeof(T)); }
	public Object LoadAsset(string name) { return Load(name, typeof(Object)); }
	public Object LoadAsset(string name, Type type) { return Load(name, type); }
	public T LoadAsset<T>(string name) where T : Object { return (T)Load(name, typeof(T)); }
	public Object[] LoadAll() { return LoadAll(typeof(Object)); }
	public Object[] LoadAll(Type type)
	{
		var list = new List<Object>();
		foreach (var e in entries_) { Object o = Get(e, type); if (o != null) list.Add(o); }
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
