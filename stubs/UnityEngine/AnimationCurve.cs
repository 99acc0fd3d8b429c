// Stand-in for the Unity engine (UnityEngine): AnimationCurve and Keyframe. Evaluate is the engine's cubic
// Hermite between neighbouring keys using their out/in tangents (an infinite tangent holds the left key's
// value); outside the keys the wrap modes clamp, loop or ping-pong.
using System;

namespace UnityEngine
{
/// <summary>
/// Keys are kept as a private copy sorted by time. Evaluate first wraps a time outside the keys by
/// the pre or post wrap mode, then clamps it to the end keys. Inside the keys it blends the two
/// keys that bracket the time.
/// </summary>
public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

[Serializable]
public struct Keyframe
{
	public float time, value, inTangent, outTangent;
	public Keyframe(float time, float value) { this.time = time; this.value = value; inTangent = 0f; outTangent = 0f; }
	public Keyframe(float time, float value, float inTangent, float outTangent) { this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent; }
}

[Serializable]
public class AnimationCurve
{
	[SerializeField] Keyframe[] keys_;
	public WrapMode preWrapMode = WrapMode.ClampForever, postWrapMode = WrapMode.ClampForever;

	public AnimationCurve() { keys_ = new Keyframe[0]; }
	public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

	public Keyframe[] keys {
		get { return (Keyframe[])keys_.Clone(); }
		set { keys_ = value == null ? new Keyframe[0] : (Keyframe[])value.Clone(); Array.Sort(keys_, (p, q) => p.time.CompareTo(q.time)); }
	}
	public int length { get { return keys_.Length; } }
	public Keyframe this[int index] { get { return keys_[index]; } }

	public int AddKey(float time, float value) { return AddKey(new Keyframe(time, value)); }
	public int AddKey(Keyframe key)
	{
		foreach (Keyframe k in keys_) if (k.time == key.time) return -1;
		var list = new System.Collections.Generic.List<Keyframe>(keys_) { key };
		keys = list.ToArray();
		return Array.FindIndex(keys_, k => k.time == key.time);
	}

	public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
	{
		float t = timeEnd == timeStart ? 0f : (valueEnd - valueStart) / (timeEnd - timeStart);
		return new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, t), new Keyframe(timeEnd, valueEnd, t, 0f));
	}
	public static AnimationCurve EaseInOut(float timeStart, float valueStart, float timeEnd, float valueEnd)
	{
		return new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, 0f), new Keyframe(timeEnd, valueEnd, 0f, 0f));
	}

	public float Evaluate(float time)
	{
		int n = keys_.Length;
		if (n == 0) return 0f;
		if (n == 1) return keys_[0].value;
		float t0 = keys_[0].time, t1 = keys_[n - 1].time, span = t1 - t0;
		if (time < t0) time = Wrap(preWrapMode, time, t0, span);
		else if (time > t1) time = Wrap(postWrapMode, time, t0, span);
		if (time <= t0) return keys_[0].value;
		if (time >= t1) return keys_[n - 1].value;
		int i = 1;
		while (keys_[i].time < time) i++;
		Keyframe a = keys_[i - 1], b = keys_[i];
		float dt = b.time - a.time;
		if (dt <= 0f) return b.value;
		if (float.IsInfinity(a.outTangent) || float.IsInfinity(b.inTangent)) return a.value;
		float s = (time - a.time) / dt, s2 = s * s, s3 = s2 * s;
		return (2f * s3 - 3f * s2 + 1f) * a.value + (s3 - 2f * s2 + s) * a.outTangent * dt
			+ (-2f * s3 + 3f * s2) * b.value + (s3 - s2) * b.inTangent * dt;
	}
	static float Wrap(WrapMode mode, float time, float start, float span)
	{
		if (span <= 0f) return start;
		if (mode == WrapMode.Loop) return start + Mathf.Repeat(time - start, span);
		if (mode == WrapMode.PingPong) return start + Mathf.PingPong(time - start, span);
		return time;
	}
}
}
