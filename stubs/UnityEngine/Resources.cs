// Stand-in for the Unity engine (UnityEngine): Resources. Assets come from a registry that the host or a
// test fills with Resources.Register(path, asset) (path without extension, as Load takes it). A registered
// GameObject becomes a prefab: out of the scene (not found, not ticked, kept over level loads); build it
// with Resources.NewPrefab(name) and parent its children before adding their components, so that none of
// them wakes. Instantiate makes live copies. A path not
// registered is looked for as a file under <data folder>/Resources (Application.dataFolder) and read as a
// TextAsset.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
public static class Resources
{
	static readonly Dictionary<string, Object> assets_ = new Dictionary<string, Object>();
	public static string folder { get { return Path.Combine(Application.dataFolder, "Resources"); } }

	public static GameObject NewPrefab(string name) { var g = new GameObject(name); g.asset_ = true; return g; }
	public static void Register(string path, Object asset)
	{
		if (asset is GameObject g && !g.asset_) {
			bool was = g.activeInHierarchy;
			g.asset_ = true;
			if (was) EngineLoop.HierarchyActiveChanged(g, false);
		}
		if (asset != null && string.IsNullOrEmpty(asset.name)) asset.name = Path.GetFileName(path);
		assets_[path] = asset;
	}
	public static void Unregister(string path) { assets_.Remove(path); }

	public static Object Load(string path) { return Load(path, typeof(Object)); }
	public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
	public static Object Load(string path, Type systemTypeInstance)
	{
		Object o;
		if (!assets_.TryGetValue(path, out o) || o == null) o = ReadText(path);
		return Fit(o, systemTypeInstance);
	}
	internal static Object Fit(Object o, Type type)
	{
		if (o == null || type == null || type.IsInstanceOfType(o)) return o;
		if (o is GameObject g && typeof(Component).IsAssignableFrom(type)) return g.GetComponent(type);
		return null;
	}
	static TextAsset ReadText(string path)
	{
		string dir = Path.GetDirectoryName(Path.Combine(folder, path));
		if (!Directory.Exists(dir)) return null;
		string name = Path.GetFileName(path);
		foreach (string f in Directory.GetFiles(dir, name + ".*"))
			if (Path.GetFileNameWithoutExtension(f) == name) return new TextAsset(File.ReadAllBytes(f)) { name = name };
		return null;
	}

	public static Object[] LoadAll(string path) { return LoadAll(path, typeof(Object)); }
	public static T[] LoadAll<T>(string path) where T : Object { return Array.ConvertAll(LoadAll(path, typeof(T)), o => (T)o); }
	public static Object[] LoadAll(string path, Type systemTypeInstance)
	{
		var list = new List<Object>();
		string prefix = path.Length == 0 || path.EndsWith("/") ? path : path + "/";
		foreach (var kv in assets_)
			if (kv.Key == path || kv.Key.StartsWith(prefix)) { Object o = Fit(kv.Value, systemTypeInstance); if (o != null) list.Add(o); }
		string dir = Path.Combine(folder, path);
		if (Directory.Exists(dir) && (systemTypeInstance == null || systemTypeInstance.IsAssignableFrom(typeof(TextAsset))))
			foreach (string f in Directory.GetFiles(dir, "*", SearchOption.AllDirectories)) {
				string rel = Path.GetRelativePath(folder, f).Replace('\\', '/');
				rel = rel.Substring(0, rel.Length - Path.GetExtension(rel).Length);
				if (!assets_.ContainsKey(rel)) list.Add(new TextAsset(File.ReadAllBytes(f)) { name = Path.GetFileName(rel) });
			}
		return list.ToArray();
	}
	public static Object LoadAssetAtPath(string assetPath, Type type) { return Load(Path.ChangeExtension(assetPath, null), type); }
	public static void UnloadAsset(Object assetToUnload) { }
	public static AsyncOperation UnloadUnusedAssets() { var op = new AsyncOperation(); op.Finish(); return op; }
}
}
