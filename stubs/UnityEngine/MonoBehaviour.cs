// Stand-in for the Unity engine (UnityEngine): MonoBehaviour, the base of the game's scripts. Its message
// methods (Awake, Start, Update...) are found by name and called by EngineLoop; Invoke and coroutines are
// run by EngineLoop each frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
public class MonoBehaviour : Behaviour
{
	internal bool started_;
	internal readonly List<Coroutine> coroutines_ = new List<Coroutine>();
	internal readonly List<EngineLoop.Invocation> invokes_ = new List<EngineLoop.Invocation>();
	public bool useGUILayout = true;

	public static void print(object message) { Debug.Log(message); }

	public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, -1f); }
	public void InvokeRepeating(string methodName, float time, float repeatRate)
	{
		invokes_.Add(new EngineLoop.Invocation { method = methodName, at = Time.time + Math.Max(0f, time), repeat = repeatRate });
	}
	public void CancelInvoke() { invokes_.Clear(); }
	public void CancelInvoke(string methodName) { invokes_.RemoveAll(i => i.method == methodName); }
	public bool IsInvoking() { return invokes_.Count > 0; }
	public bool IsInvoking(string methodName) { return invokes_.Exists(i => i.method == methodName); }

	public Coroutine StartCoroutine(IEnumerator routine) { return StartCoroutine(routine, null); }
	public Coroutine StartCoroutine_Auto(IEnumerator routine) { return StartCoroutine(routine, null); }
	public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
	public Coroutine StartCoroutine(string methodName, object value)
	{
		MethodInfo m = EngineLoop.Message(GetType(), methodName, value);
		if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
		IEnumerator e = EngineLoop.Call(this, m, m.GetParameters().Length == 0 ? null : new object[] { value }) as IEnumerator;
		return e == null ? null : StartCoroutine(e, methodName);
	}
	Coroutine StartCoroutine(IEnumerator routine, string name)
	{
		if (routine == null) throw new NullReferenceException("routine is null");
		if (game_object_ == null || !game_object_.activeInHierarchy) {
			// Unity's message names the game object here, but this stub puts in the coroutine's
			// method name instead, or nothing when it was started from an IEnumerator.
			Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
			return null;
		}
		var c = new Coroutine(this, routine, name);
		coroutines_.Add(c);
		c.Step();
		return c;
	}
	public void StopCoroutine(IEnumerator routine) { foreach (Coroutine c in coroutines_.ToArray()) if (c.root_ == routine) c.Stop(); }
	public void StopCoroutine(Coroutine routine) { if (routine != null) routine.Stop(); }
	public void StopCoroutine(string methodName) { foreach (Coroutine c in coroutines_.ToArray()) if (c.name_ == methodName) c.Stop(); }
	public void StopAllCoroutines() { foreach (Coroutine c in coroutines_.ToArray()) c.Stop(); }
}
}
