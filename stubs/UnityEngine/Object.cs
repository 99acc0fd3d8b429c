// Stand-in for the Unity engine (UnityEngine): Object, the base of every engine object. Written from the
// callers in src/. A destroyed object compares equal to null; Instantiate copies an object tree (see Cloner).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
[Flags] public enum HideFlags { None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSaveInEditor = 4, NotEditable = 8, DontSaveInBuild = 16, DontUnloadUnusedAsset = 32, DontSave = 52, HideAndDontSave = 61 }

public class Object
{
	static int next_id_;
	int id_ = ++next_id_;
	string name_ = "";
	internal bool destroyed_;
	internal bool destroy_pending_;
	public HideFlags hideFlags;

	public virtual string name { get { return name_; } set { name_ = value; } }
	public int GetInstanceID() { return id_; }
	public override int GetHashCode() { return id_; }
	public override string ToString() { return name + " (" + GetType().FullName + ")"; }

	static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed_; }
	public static bool operator ==(Object a, Object b)
	{
		bool an = IsNull(a), bn = IsNull(b);
		if (an || bn) return an && bn;
		return ReferenceEquals(a, b);
	}
	public static bool operator !=(Object a, Object b) { return !(a == b); }
	public override bool Equals(object o)
	{
		if (o == null) return destroyed_;
		return o is Object u && this == u;
	}
	public static implicit operator bool(Object o) { return !IsNull(o); }

	public static Object Instantiate(Object original) { return Cloner.Clone(original, null); }
	public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
	{
		Object o = Cloner.Clone(original, null);
		Transform t = o is GameObject g ? g.transform : (o as Component)?.transform;
		if (t != null) { t.position = position; t.rotation = rotation; }
		return o;
	}
	public static T Instantiate<T>(T original) where T : Object { return (T)Cloner.Clone(original, null); }

	public static void Destroy(Object obj) { Destroy(obj, 0f); }
	public static void Destroy(Object obj, float t)
	{
		if (IsNull(obj)) return;
		if (t > 0f) { EngineLoop.DestroyLater(obj, Time.time + t); return; }
		if (obj.destroy_pending_) return;
		obj.destroy_pending_ = true;
		EngineLoop.pending_destroy_.Add(obj);
	}
	public static void DestroyImmediate(Object obj) { DestroyImmediate(obj, false); }
	/// <summary>
	/// This stub ignores allowDestroyingAssets and destroys any object. Unity refuses to destroy an
	/// asset unless that argument is true.
	/// </summary>
	public static void DestroyImmediate(Object obj, bool allowDestroyingAssets) { if (!IsNull(obj)) obj.DoDestroy(); }
	internal virtual void DoDestroy() { destroyed_ = true; }

	public static void DontDestroyOnLoad(Object target)
	{
		GameObject g = target as GameObject ?? (target as Component)?.gameObject;
		if (g != null) g.transform.root.gameObject.keep_on_load_ = true;
	}

	public static Object FindObjectOfType(Type type)
	{
		Object[] all = FindObjectsOfType(type);
		return all.Length > 0 ? all[0] : null;
	}
	public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
	public static Object[] FindObjectsOfType(Type type)
	{
		var list = new List<Object>();
		foreach (GameObject g in EngineLoop.objects_.ToArray()) {
			if (g.destroyed_ || !g.activeInHierarchy) continue;
			if (type.IsInstanceOfType(g)) list.Add(g);
			foreach (Component c in g.components_) if (type.IsInstanceOfType(c)) list.Add(c);
		}
		return list.ToArray();
	}
	public static T[] FindObjectsOfType<T>() where T : Object
	{
		Object[] all = FindObjectsOfType(typeof(T));
		T[] r = new T[all.Length];
		for (int i = 0; i < all.Length; i++) r[i] = (T)all[i];
		return r;
	}
}
}
