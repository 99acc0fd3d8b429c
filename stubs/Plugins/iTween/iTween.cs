// Stand-in for iTween (the third-party Unity tweening plug-in): a tween is an iTween component on the
// object it moves, scales or counts a value for, run on the engine stand-in's frame loop over "time"
// seconds after "delay", eased by "easetype" (default easeOutExpo). Hash keys as the callers pass them:
// x, y, z, islocal, time, delay, easetype, from, to, onupdate(target), oncomplete(target); the messages
// go out with SendMessage (to the tweened object unless a target is given). A new tween of the same kind
// on an object replaces the running one; Stop ends all of them. Written from the callers in src/.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, spring, easeInQuad, easeOutCubic, easeOutExpo }

	enum Kind { Move, Scale, Value }

	Kind kind_;
	Hashtable args_;
	bool local_, started_, stopped_;
	float time_ = 1f, delay_, elapsed_;
	EaseType ease_ = EaseType.easeOutExpo;
	Vector3 from_, to_;
	float value_from_, value_to_;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	public static void MoveTo(GameObject target, Vector3 position, float time)
	{
		Launch(target, Hash("x", position.x, "y", position.y, "z", position.z, "time", time), Kind.Move);
	}
	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Move); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Scale); }
	public static void ValueTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Value); }

	/// <summary>Puts the object at the given place at once and moves it back to where it was.</summary>
	public static void MoveFrom(GameObject target, Hashtable args)
	{
		iTween t = Launch(target, args, Kind.Move);
		t.Begin();
		Vector3 back = t.from_;
		t.from_ = t.to_;
		t.to_ = back;
		t.Apply(0f);
	}

	public static void Stop(GameObject target)
	{
		foreach (iTween t in target.GetComponents<iTween>()) t.End();
	}

	static iTween Launch(GameObject target, Hashtable args, Kind kind)
	{
		foreach (iTween old in target.GetComponents<iTween>()) if (old.kind_ == kind) old.End();
		iTween t = target.AddComponent<iTween>();
		t.kind_ = kind;
		t.args_ = args;
		t.local_ = args.ContainsKey("islocal") && (bool)args["islocal"];
		if (args.ContainsKey("time")) t.time_ = Convert.ToSingle(args["time"]);
		if (args.ContainsKey("delay")) t.delay_ = Convert.ToSingle(args["delay"]);
		if (args.ContainsKey("easetype")) t.ease_ = (EaseType)args["easetype"];
		return t;
	}

	void End()
	{
		stopped_ = true;
		Destroy(this);
	}

	Vector3 Current {
		get {
			if (kind_ == Kind.Scale) return transform.localScale;
			return local_ ? transform.localPosition : transform.position;
		}
		set {
			if (kind_ == Kind.Scale) transform.localScale = value;
			else if (local_) transform.localPosition = value;
			else transform.position = value;
		}
	}

	void Begin()
	{
		started_ = true;
		if (kind_ == Kind.Value) {
			value_from_ = Convert.ToSingle(args_["from"]);
			value_to_ = Convert.ToSingle(args_["to"]);
			return;
		}
		from_ = to_ = Current;
		for (int i = 0; i < 3; i++) {
			string axis = "xyz".Substring(i, 1);
			if (args_.ContainsKey(axis)) to_[i] = Convert.ToSingle(args_[axis]);
		}
	}

	void Apply(float e)
	{
		if (kind_ != Kind.Value) {
			Current = Vector3.LerpUnclamped(from_, to_, e);
			return;
		}
		Send("onupdate", value_from_ + (value_to_ - value_from_) * e);
	}

	void Send(string key, object value)
	{
		if (!args_.ContainsKey(key)) return;
		GameObject to = args_[key + "target"] as GameObject;
		(to != null ? to : gameObject).SendMessage((string)args_[key], value, SendMessageOptions.DontRequireReceiver);
	}

	void Update()
	{
		if (stopped_) return;
		if (delay_ > 0f) {
			delay_ -= Time.deltaTime;
			if (delay_ > 0f) return;
		}
		if (!started_) Begin();
		elapsed_ += Time.deltaTime;
		float p = time_ > 0f ? Mathf.Clamp01(elapsed_ / time_) : 1f;
		Apply(p >= 1f ? 1f : Ease(ease_, p));
		if (p < 1f) return;
		End();
		Send("oncomplete", null);
	}

	static float Ease(EaseType type, float t)
	{
		switch (type) {
		case EaseType.spring:
			// Overshoots the end and settles on it as the swing dies out.
			return 1f - (1f - t) * (1f - t) * Mathf.Cos(t * Mathf.PI * 3f);
		case EaseType.easeInQuad:
			return t * t;
		case EaseType.easeOutCubic:
			return 1f - (1f - t) * (1f - t) * (1f - t);
		case EaseType.easeOutExpo:
			return 1f - Mathf.Pow(2f, -10f * t);
		}
		return t;
	}
}
