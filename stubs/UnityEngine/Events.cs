// Stand-in for the Unity engine (UnityEngine): UnityEngine.Events, UnityEvent with listeners added in code
// and called in order by Invoke.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine.Events
{
public delegate void UnityAction();
public delegate void UnityAction<T0>(T0 arg0);
public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

public abstract class UnityEventBase
{
	/// <summary>
	/// Always 0 in this stub, which has no listeners set in the Inspector; Unity counts those
	/// persistent listeners.
	/// </summary>
	public int GetPersistentEventCount() { return 0; }
}
[Serializable]
public class UnityEvent : UnityEventBase
{
	readonly List<UnityAction> calls_ = new List<UnityAction>();
	public void AddListener(UnityAction call) { calls_.Add(call); }
	public void RemoveListener(UnityAction call) { calls_.Remove(call); }
	public void RemoveAllListeners() { calls_.Clear(); }
	public void Invoke() { foreach (UnityAction a in calls_.ToArray()) a(); }
}
[Serializable]
public abstract class UnityEvent<T0> : UnityEventBase
{
	readonly List<UnityAction<T0>> calls_ = new List<UnityAction<T0>>();
	public void AddListener(UnityAction<T0> call) { calls_.Add(call); }
	public void RemoveListener(UnityAction<T0> call) { calls_.Remove(call); }
	public void RemoveAllListeners() { calls_.Clear(); }
	public void Invoke(T0 arg0) { foreach (UnityAction<T0> a in calls_.ToArray()) a(arg0); }
}
[Serializable]
public abstract class UnityEvent<T0, T1> : UnityEventBase
{
	readonly List<UnityAction<T0, T1>> calls_ = new List<UnityAction<T0, T1>>();
	public void AddListener(UnityAction<T0, T1> call) { calls_.Add(call); }
	public void RemoveListener(UnityAction<T0, T1> call) { calls_.Remove(call); }
	public void RemoveAllListeners() { calls_.Clear(); }
	public void Invoke(T0 arg0, T1 arg1) { foreach (UnityAction<T0, T1> a in calls_.ToArray()) a(arg0, arg1); }
}
}
