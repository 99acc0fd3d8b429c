// Stand-in for the Unity engine (UnityEngine): the frame loop, which the host (host/) and tests tick.
//   EngineLoop.Tick()          runs one frame of EngineLoop.frameTime seconds (default 1/30 s);
//   EngineLoop.Tick(dt)        runs one frame of dt seconds (scaled by Time.timeScale);
//   EngineLoop.RunUntil(cond, maxFrames)  ticks until cond() is true (true) or maxFrames ran (false);
//   EngineLoop.SendToAll(name, arg)       calls a message (e.g. OnApplicationPause) on every active script;
//   EngineLoop.Reset()         destroys every object and clears the loop (between tests).
// A frame: time advances; FixedUpdate steps; Start for scripts not started yet; Update; Invoke timers;
// coroutines; LateUpdate; OnGUI; WaitForEndOfFrame coroutines; objects destroyed during the frame go
// (OnDisable, OnDestroy); a level asked for by Application.LoadLevel* is loaded.
// Inputs for the host/tests: Input.SetKey/SetMouseButton/mousePosition/AddTouch, GUI.Press,
// TouchScreenKeyboard.Type; content: Resources.NewPrefab/Register, Application.RegisterScene,
// AndroidJavaObject.Register (the Java side of plug-ins).
// Message methods (Awake, Start, Update, ...) are looked up by name through reflection, any access.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
public static class EngineLoop
{
	public static float frameTime = 1f / 30f;
	internal static readonly List<GameObject> objects_ = new List<GameObject>();
	internal static readonly List<MonoBehaviour> behaviours_ = new List<MonoBehaviour>();
	internal static readonly List<Object> pending_destroy_ = new List<Object>();
	static readonly List<KeyValuePair<Object, float>> timed_destroy_ = new List<KeyValuePair<Object, float>>();
	static readonly Dictionary<(Type, string), MethodInfo[]> methods_ = new Dictionary<(Type, string), MethodInfo[]>();
	static readonly Dictionary<string, Type> types_ = new Dictionary<string, Type>();
	internal static bool in_gui_;

	internal class Invocation { public string method; public float at; public float repeat; }

	public static void Tick() { Tick(frameTime); }
	public static void Tick(float dt)
	{
		Time.Advance(dt);
		while (Time.fixedTime + Time.fixedDeltaTime <= Time.time) {
			Time.fixedTime += Time.fixedDeltaTime;
			ForEach(b => { if (b.isActiveAndEnabled && b.started_) Send(b, "FixedUpdate"); });
			Resume(2);
		}
		// Start runs only after this frame's fixed steps, and FixedUpdate above requires started_,
		// so a newly added script misses FixedUpdate in its first frame; Unity calls Start before
		// a script's first FixedUpdate.
		ForEach(b => { if (b.isActiveAndEnabled && !b.started_) { b.started_ = true; Send(b, "Start"); } });
		ForEach(b => { if (b.isActiveAndEnabled && b.started_) Send(b, "Update"); });
		ForEach(RunInvokes);
		Resume(0);
		ForEach(b => { if (b.isActiveAndEnabled && b.started_) Send(b, "LateUpdate"); });
		in_gui_ = true;
		// OnGUI is called once per frame here, while Unity calls it several times a frame, for
		// layout, repaint and each input event.
		ForEach(b => { if (b.isActiveAndEnabled && b.started_) Send(b, "OnGUI"); });
		in_gui_ = false;
		GUI.EndFrame();
		Resume(1);
		for (int i = timed_destroy_.Count - 1; i >= 0; i--)
			if (timed_destroy_[i].Value <= Time.time) { Object.Destroy(timed_destroy_[i].Key); timed_destroy_.RemoveAt(i); }
		FlushDestroy();
		Application.LoadPending();
		Input.EndFrame();
	}

	public static bool RunUntil(Func<bool> condition, int maxFrames)
	{
		for (int i = 0; i < maxFrames; i++) {
			if (condition()) return true;
			Tick();
		}
		return condition();
	}

	public static void SendToAll(string methodName, object arg)
	{
		ForEach(b => { if (b.isActiveAndEnabled) b.gameObject.Deliver(methodName, arg); });
	}

	public static void Reset()
	{
		foreach (GameObject g in objects_.ToArray()) if (g.transform.parent == null) g.DoDestroy();
		objects_.Clear(); behaviours_.Clear(); pending_destroy_.Clear(); timed_destroy_.Clear();
	}

	internal static void FlushDestroy()
	{
		while (pending_destroy_.Count > 0) {
			Object o = pending_destroy_[0];
			pending_destroy_.RemoveAt(0);
			if (!o.destroyed_) o.DoDestroy();
		}
	}
	internal static void DestroyLater(Object o, float at) { timed_destroy_.Add(new KeyValuePair<Object, float>(o, at)); }

	static void ForEach(Action<MonoBehaviour> a)
	{
		foreach (MonoBehaviour b in behaviours_.ToArray()) if (!b.destroyed_) a(b);
	}
	static void Resume(int phase)
	{
		foreach (MonoBehaviour b in behaviours_.ToArray()) {
			if (b.destroyed_ || b.coroutines_.Count == 0) continue;
			foreach (Coroutine c in b.coroutines_.ToArray()) if (c.Ready(phase)) c.Step();
		}
	}
	static void RunInvokes(MonoBehaviour b)
	{
		if (b.invokes_.Count == 0 || !b.gameObject.activeInHierarchy) return;
		foreach (Invocation i in b.invokes_.ToArray()) {
			if (i.at > Time.time || !b.invokes_.Contains(i)) continue;
			if (i.repeat > 0f) i.at += i.repeat; else b.invokes_.Remove(i);
			Send(b, i.method);
			if (b.destroyed_) return;
		}
	}

	// --- objects and components
	internal static Component Create(Type type)
	{
		return (Component)Activator.CreateInstance(type, true);
	}
	internal static Type FindType(string name)
	{
		Type t;
		if (types_.TryGetValue(name, out t)) return t;
		foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies()) {
			t = a.GetType(name);
			if (t == null) foreach (Type x in SafeTypes(a)) if (x.Name == name) { t = x; break; }
			if (t != null) break;
		}
		return types_[name] = t;
	}
	static Type[] SafeTypes(Assembly a)
	{
		try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return Array.FindAll(e.Types, x => x != null); }
	}

	internal static void Added(Component c)
	{
		if (c is MonoBehaviour mb) behaviours_.Add(mb);
		if (c.gameObject.activeInHierarchy) Wake(c);
	}
	static void Wake(Component c)
	{
		if (!c.awoken_) {
			c.awoken_ = true;
			if (c is MonoBehaviour) Send(c, "Awake");
		}
		if (c is Behaviour b && !c.destroyed_ && b.enabled_ && !b.on_enabled_ && c.gameObject.activeInHierarchy) {
			b.on_enabled_ = true;
			if (c is MonoBehaviour) Send(c, "OnEnable");
		}
	}
	static void Sleep(Component c)
	{
		if (c is Behaviour b && b.on_enabled_) {
			b.on_enabled_ = false;
			if (c is MonoBehaviour) Send(c, "OnDisable");
		}
	}
	internal static void Refresh(Behaviour b)
	{
		if (b.game_object_ == null || b.destroyed_) return;
		if (b.isActiveAndEnabled) Wake(b); else Sleep(b);
	}
	internal static void HierarchyActiveChanged(GameObject g, bool active)
	{
		foreach (Component c in g.components_.ToArray()) {
			if (active) Wake(c);
			else {
				Sleep(c);
				if (c is MonoBehaviour mb) mb.StopAllCoroutines();
			}
		}
		foreach (Transform ch in g.transform.children_.ToArray())
			if (ch.gameObject.activeSelf) HierarchyActiveChanged(ch.gameObject, active);
	}

	internal static void DestroyGameObject(GameObject g)
	{
		if (g.destroyed_) return;
		if (g.activeInHierarchy) foreach (Component c in g.components_.ToArray()) Sleep(c);
		foreach (Transform ch in g.transform.children_.ToArray()) DestroyGameObject(ch.gameObject);
		foreach (Component c in g.components_.ToArray()) {
			if (c.awoken_ && c is MonoBehaviour) Send(c, "OnDestroy");
			Finish(c);
		}
		Transform t = g.transform;
		if (t.parent_ != null) t.parent_.children_.Remove(t);
		g.destroyed_ = true;
		objects_.Remove(g);
	}
	internal static void DestroyComponent(Component c)
	{
		if (c is Transform) { Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead."); return; }
		Sleep(c);
		if (c.awoken_ && c is MonoBehaviour) Send(c, "OnDestroy");
		c.game_object_?.components_.Remove(c);
		Finish(c);
	}
	static void Finish(Component c)
	{
		if (c is MonoBehaviour mb) {
			mb.StopAllCoroutines();
			mb.invokes_.Clear();
			behaviours_.Remove(mb);
		}
		c.destroyed_ = true;
	}

	// --- messages
	internal static MethodInfo Message(Type type, string name, object arg)
	{
		var key = (type, name);
		MethodInfo[] ms;
		if (!methods_.TryGetValue(key, out ms)) {
			var list = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1 && !m.ContainsGenericParameters) list.Add(m);
			methods_[key] = ms = list.ToArray();
		}
		MethodInfo zero = null;
		foreach (MethodInfo m in ms) {
			ParameterInfo[] ps = m.GetParameters();
			if (ps.Length == 0) { if (zero == null) zero = m; continue; }
			if (arg == null ? !ps[0].ParameterType.IsValueType || Nullable.GetUnderlyingType(ps[0].ParameterType) != null : ps[0].ParameterType.IsInstanceOfType(arg)) return m;
		}
		return zero;
	}
	internal static object Send(Object target, string name)
	{
		MethodInfo m = Message(target.GetType(), name, null);
		if (m == null || m.GetParameters().Length != 0) return null;
		object r = Call(target, m, null);
		if (r is IEnumerator e && target is MonoBehaviour mb && !mb.destroyed_) mb.StartCoroutine(e);
		return r;
	}
	internal static object Call(object target, MethodInfo m, object[] args)
	{
		try {
			return m.Invoke(target, args);
		} catch (TargetInvocationException e) {
			Debug.LogException(e.InnerException ?? e);
			return null;
		}
	}
}
}
