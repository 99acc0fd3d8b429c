// Stand-in for the Unity engine (UnityEngine): GameObject, a named, tagged, layered holder of components
// with a Transform. Activation drives Awake/OnEnable/OnDisable (see EngineLoop); Find looks among active
// objects; SendMessage/BroadcastMessage call methods by name through reflection.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

public sealed class GameObject : Object
{
	internal readonly List<Component> components_ = new List<Component>();
	internal bool active_self_ = true;
	internal bool keep_on_load_;
	internal bool asset_;
	Transform transform_;
	public int layer;
	public string tag = "Untagged";

	public GameObject() : this("New Game Object") { }
	public GameObject(string name) : this(name, true) { }
	public GameObject(string name, params Type[] components) : this(name, true)
	{
		foreach (Type t in components) AddComponent(t);
	}
	internal GameObject(string name, bool register)
	{
		this.name = name;
		transform_ = new Transform();
		transform_.game_object_ = this;
		components_.Add(transform_);
		EngineLoop.objects_.Add(this);
	}

	public Transform transform { get { return transform_; } }
	public GameObject gameObject { get { return this; } }
	public bool activeSelf { get { return active_self_; } }
	public bool activeInHierarchy {
		get { return !destroyed_ && !asset_ && active_self_ && (transform_.parent_ == null || transform_.parent_.gameObject.activeInHierarchy); }
	}
	public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
	/// <summary>
	/// Only the strings are compared here, since this stub keeps no tag list; Unity reports an
	/// error for a tag that is not defined in the project.
	/// </summary>
	public bool CompareTag(string t) { return tag == t; }

	public void SetActive(bool value)
	{
		if (value == active_self_) return;
		bool was = activeInHierarchy;
		active_self_ = value;
		bool now = activeInHierarchy;
		if (was != now) EngineLoop.HierarchyActiveChanged(this, now);
	}
	public void SetActiveRecursively(bool state)
	{
		SetActive(state);
		foreach (Transform c in transform_.children_.ToArray()) c.gameObject.SetActiveRecursively(state);
	}

	public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
	public Component AddComponent(Type type)
	{
		if (typeof(Transform).IsAssignableFrom(type) && type.IsInstanceOfType(transform_)) return transform_;
		Component c = EngineLoop.Create(type);
		Attach(c);
		foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
			foreach (Type rt in rc.types_) if (rt != null && GetComponent(rt) == null) AddComponent(rt);
		EngineLoop.Added(c);
		return c;
	}
	public Component AddComponent(string className)
	{
		Type t = EngineLoop.FindType(className);
		return t == null ? null : AddComponent(t);
	}
	internal void Attach(Component c)
	{
		c.game_object_ = this;
		if (c is Transform t) {
			// A RectTransform (or other Transform kind) takes over the plain one.
			t.parent_ = transform_.parent_; t.children_.AddRange(transform_.children_);
			foreach (Transform ch in t.children_) ch.parent_ = t;
			if (t.parent_ != null) { int i = t.parent_.children_.IndexOf(transform_); t.parent_.children_[i] = t; }
			t.local_position_ = transform_.local_position_; t.local_rotation_ = transform_.local_rotation_; t.local_scale_ = transform_.local_scale_;
			components_[components_.IndexOf(transform_)] = t;
			transform_ = t;
			return;
		}
		components_.Add(c);
	}

	public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
	public Component GetComponent(Type type)
	{
		foreach (Component c in components_) if (!c.destroyed_ && type.IsInstanceOfType(c)) return c;
		return null;
	}
	public Component GetComponent(string type)
	{
		foreach (Component c in components_) if (!c.destroyed_ && (c.GetType().Name == type || c.GetType().FullName == type)) return c;
		return null;
	}
	public T[] GetComponents<T>() { return Cast<T>(GetComponents(typeof(T))); }
	public Component[] GetComponents(Type type)
	{
		var list = new List<Component>();
		foreach (Component c in components_) if (!c.destroyed_ && type.IsInstanceOfType(c)) list.Add(c);
		return list.ToArray();
	}
	public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
	public T GetComponentInChildren<T>(bool includeInactive) { return (T)(object)GetComponentInChildren(typeof(T), includeInactive); }
	public Component GetComponentInChildren(Type type) { return GetComponentInChildren(type, false); }
	public Component GetComponentInChildren(Type type, bool includeInactive)
	{
		var list = new List<Component>();
		Collect(type, includeInactive, list, true);
		return list.Count > 0 ? list[0] : null;
	}
	public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
	public T[] GetComponentsInChildren<T>(bool includeInactive) { return Cast<T>(GetComponentsInChildren(typeof(T), includeInactive)); }
	public Component[] GetComponentsInChildren(Type type) { return GetComponentsInChildren(type, false); }
	public Component[] GetComponentsInChildren(Type type, bool includeInactive)
	{
		var list = new List<Component>();
		Collect(type, includeInactive, list, false);
		return list.ToArray();
	}
	bool Collect(Type type, bool inactive, List<Component> list, bool first)
	{
		if (!inactive && !activeInHierarchy) return false;
		foreach (Component c in components_)
			if (!c.destroyed_ && type.IsInstanceOfType(c)) { list.Add(c); if (first) return true; }
		foreach (Transform ch in transform_.children_)
			if (ch.gameObject.Collect(type, inactive, list, first) && first) return true;
		return false;
	}
	public T GetComponentInParent<T>() { return (T)(object)GetComponentInParent(typeof(T)); }
	public Component GetComponentInParent(Type type)
	{
		for (Transform t = transform_; t != null; t = t.parent_) {
			if (!t.gameObject.activeInHierarchy) continue;
			Component c = t.gameObject.GetComponent(type);
			if (c != null) return c;
		}
		return null;
	}
	public T[] GetComponentsInParent<T>() { return GetComponentsInParent<T>(false); }
	public T[] GetComponentsInParent<T>(bool includeInactive)
	{
		var list = new List<Component>();
		for (Transform t = transform_; t != null; t = t.parent_)
			if (includeInactive || t.gameObject.activeInHierarchy) list.AddRange(t.gameObject.GetComponents(typeof(T)));
		return Cast<T>(list.ToArray());
	}
	static T[] Cast<T>(Component[] a)
	{
		T[] r = new T[a.Length];
		for (int i = 0; i < a.Length; i++) r[i] = (T)(object)a[i];
		return r;
	}

	public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
	public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
	public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
	public void SendMessage(string methodName, object value, SendMessageOptions options)
	{
		if (!Deliver(methodName, value) && options == SendMessageOptions.RequireReceiver)
			Debug.LogError("SendMessage " + methodName + " has no receiver!");
	}
	public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
	{
		bool any = false;
		for (Transform t = transform_; t != null; t = t.parent_) any |= t.gameObject.Deliver(methodName, value);
		if (!any && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver!");
	}
	public void BroadcastMessage(string methodName) { BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver); }
	public void BroadcastMessage(string methodName, object parameter) { BroadcastMessage(methodName, parameter, SendMessageOptions.RequireReceiver); }
	public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }
	public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
	{
		if (!Broadcast(methodName, parameter) && options == SendMessageOptions.RequireReceiver)
			Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
	}
	bool Broadcast(string m, object p)
	{
		if (!activeInHierarchy) return false;
		bool any = Deliver(m, p);
		foreach (Transform ch in transform_.children_.ToArray()) any |= ch.gameObject.Broadcast(m, p);
		return any;
	}
	internal bool Deliver(string methodName, object value)
	{
		bool any = false;
		foreach (Component c in components_.ToArray()) {
			if (c.destroyed_ || !(c is MonoBehaviour mb)) continue;
			MethodInfo m = EngineLoop.Message(c.GetType(), methodName, value);
			if (m == null) continue;
			any = true;
			object r = EngineLoop.Call(c, m, m.GetParameters().Length == 0 ? null : new object[] { value });
			if (r is IEnumerator e) mb.StartCoroutine(e);
		}
		return any;
	}

	public static GameObject Find(string name)
	{
		if (string.IsNullOrEmpty(name)) return null;
		string path = name.TrimStart('/');
		int slash = path.IndexOf('/');
		string first = slash < 0 ? path : path.Substring(0, slash);
		foreach (GameObject g in EngineLoop.objects_) {
			if (g.destroyed_ || !g.activeInHierarchy || g.name != first) continue;
			if (name.StartsWith("/") && g.transform_.parent_ != null) continue;
			if (slash < 0) return g;
			Transform t = g.transform_.Find(path.Substring(slash + 1));
			if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
		}
		return null;
	}
	public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
	public static GameObject FindGameObjectWithTag(string tag)
	{
		GameObject[] a = FindGameObjectsWithTag(tag);
		return a.Length > 0 ? a[0] : null;
	}
	/// <summary>
	/// Any tag string is accepted here, and an unknown one gives an empty array, unlike Unity,
	/// which throws a UnityException for an undefined tag.
	/// </summary>
	public static GameObject[] FindGameObjectsWithTag(string tag)
	{
		var list = new List<GameObject>();
		foreach (GameObject g in EngineLoop.objects_) if (!g.destroyed_ && g.activeInHierarchy && g.tag == tag) list.Add(g);
		return list.ToArray();
	}

	public Renderer renderer { get { return GetComponent<Renderer>(); } }
	public Collider collider { get { return GetComponent<Collider>(); } }
	public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }
	public Camera camera { get { return GetComponent<Camera>(); } }
	public Animation animation { get { return GetComponent<Animation>(); } }
	public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
	public AudioSource audio { get { return GetComponent<AudioSource>(); } }

	internal override void DoDestroy() { EngineLoop.DestroyGameObject(this); }
}
}
