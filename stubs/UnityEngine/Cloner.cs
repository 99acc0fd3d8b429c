// Stand-in for the Unity engine (UnityEngine): the copy behind Object.Instantiate. A GameObject (or a
// component's GameObject) is copied with its whole child tree: names, tags, layers, active flags, local
// placement, and each component's serialized fields (public ones and [SerializeField] ones, not
// [NonSerialized]): engine objects inside the copied tree are pointed at their copies, others are shared;
// arrays, lists and [Serializable] classes are copied deeply; other fields keep what the new component's
// constructor gave them. The copy is then woken (Awake/OnEnable) if active.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
static class Cloner
{
	static readonly Dictionary<Type, FieldInfo[]> fields_ = new Dictionary<Type, FieldInfo[]>();

	internal static Object Clone(Object original, Transform parent)
	{
		if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
		var map = new Dictionary<Object, Object>();
		if (original is GameObject || original is Component) {
			GameObject src = original as GameObject ?? ((Component)original).gameObject;
			GameObject copy = CopyTree(src, map);
			copy.name = src.name + "(Clone)";
			foreach (var kv in map) if (kv.Key is Component) CopyFields(kv.Key, kv.Value, map);
			if (parent != null) copy.transform.SetParent(parent, false);
			if (copy.activeInHierarchy) Wake(copy);
			return map[original];
		}
		Object o = (Object)Activator.CreateInstance(original.GetType(), true);
		map[original] = o;
		CopyFields(original, o, map);
		o.name = original.name + "(Clone)";
		if (o is ScriptableObject so) so.Wake();
		return o;
	}

	static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
	{
		var g = new GameObject(src.name, true);
		g.layer = src.layer; g.tag = src.tag; g.active_self_ = src.active_self_; g.hideFlags = src.hideFlags;
		map[src] = g;
		foreach (Component c in src.components_) {
			if (c.destroyed_) continue;
			Component n;
			if (c is Transform && c.GetType() == typeof(Transform)) n = g.transform;
			else { n = EngineLoop.Create(c.GetType()); g.Attach(n); if (n is MonoBehaviour mb) EngineLoop.behaviours_.Add(mb); }
			if (n is Behaviour b) b.enabled_ = ((Behaviour)c).enabled_;
			map[c] = n;
		}
		Transform st = src.transform, t = g.transform;
		t.local_position_ = st.local_position_; t.local_rotation_ = st.local_rotation_; t.local_scale_ = st.local_scale_;
		foreach (Transform ch in st.children_) {
			if (ch.destroyed_) continue;
			GameObject cc = CopyTree(ch.gameObject, map);
			cc.transform.parent_ = t;
			t.children_.Add(cc.transform);
		}
		return g;
	}

	static void Wake(GameObject g)
	{
		// every object of the copy is placed and filled before any Awake runs
		EngineLoop.HierarchyActiveChanged(g, true);
	}

	// The engine's own state holders keep all of their fields; the game's classes what the engine saves.
	static FieldInfo[] Fields(Type type)
	{
		FieldInfo[] fs;
		if (fields_.TryGetValue(type, out fs)) return fs;
		var list = new List<FieldInfo>();
		for (Type t = type; t != null && t != typeof(Object); t = t.BaseType) {
			if (t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour) || t == typeof(Transform) || t == typeof(ScriptableObject)) continue;
			bool engine = t.Assembly == typeof(Object).Assembly;
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				if (engine || (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && !f.IsNotSerialized && !f.IsInitOnly && Serializable(f.FieldType))
					list.Add(f);
		}
		return fields_[type] = list.ToArray();
	}
	static bool Serializable(Type t)
	{
		if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal)) return true;
		if (typeof(Object).IsAssignableFrom(t)) return true;
		if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
		if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
		if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsAbstract || t.IsPointer) return false;
		if (t.IsValueType) return true;
		return t.IsSerializable || t.IsDefined(typeof(SerializableAttribute), false);
	}

	static void CopyFields(object from, object to, Dictionary<Object, Object> map)
	{
		foreach (FieldInfo f in Fields(from.GetType())) f.SetValue(to, Value(f.GetValue(from), map, 0));
	}

	static object Value(object v, Dictionary<Object, Object> map, int depth)
	{
		if (v == null) return null;
		if (v is Object o) { Object m; return map.TryGetValue(o, out m) ? m : o; }
		Type t = v.GetType();
		if (t.IsPrimitive || t.IsEnum || v is string || v is decimal) return v;
		if (depth > 8) return null;
		if (v is Array a) {
			Array r = Array.CreateInstance(t.GetElementType(), a.Length);
			for (int i = 0; i < a.Length; i++) r.SetValue(Value(a.GetValue(i), map, depth + 1), i);
			return r;
		}
		if (v is IList l && t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) {
			var r = (IList)Activator.CreateInstance(t);
			foreach (object e in l) r.Add(Value(e, map, depth + 1));
			return r;
		}
		if (v is IDictionary d && t.GetConstructor(Type.EmptyTypes) != null) {
			var r = (IDictionary)Activator.CreateInstance(t);
			foreach (DictionaryEntry e in d) r[e.Key] = Value(e.Value, map, depth + 1);
			return r;
		}
		if (!Serializable(t)) return v;
		object c;
		if (t.IsValueType) c = v;
		else {
			try { c = Activator.CreateInstance(t, true); }
			catch (MissingMethodException) { c = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t); }
		}
		foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
			if ((f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && !f.IsNotSerialized && Serializable(f.FieldType))
				f.SetValue(c, Value(f.GetValue(v), map, depth + 1));
		return c;
	}
}
}
