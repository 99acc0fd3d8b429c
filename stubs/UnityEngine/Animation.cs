// Stand-in for the Unity engine (UnityEngine): Animation, AnimationState and AnimationClip, state holders
// (nothing is moved). A playing state's time runs on the frame loop's Time; a clip that neither loops nor
// clamps forever stops (and rewinds) once its length has passed, so isPlaying is true until then. Stop halts
// the states and leaves their time where it was; with playAutomatically the default clip starts when the
// object is first seen awake.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
public class AnimationClip : Object
{
	public float length { get; set; }
	public float frameRate { get; set; } = 60f;
	public WrapMode wrapMode { get; set; }
}

[Serializable]
public class AnimationState
{
	public string name;
	public AnimationClip clip;
	public float speed = 1f, weight = 1f;
	public WrapMode wrapMode;
	bool enabled_;
	float time_, sync_;

	internal void Advance()
	{
		if (!enabled_) return;
		float now = Time.time;
		time_ += (now - sync_) * speed;
		sync_ = now;
		WrapMode m = wrapMode != WrapMode.Default ? wrapMode : clip != null ? clip.wrapMode : WrapMode.Default;
		if (m != WrapMode.Loop && m != WrapMode.PingPong && m != WrapMode.ClampForever && time_ >= length) { enabled_ = false; time_ = 0f; }
	}
	public bool enabled { get { Advance(); return enabled_; } set { Advance(); enabled_ = value; sync_ = Time.time; } }
	public float time { get { Advance(); return time_; } set { Advance(); time_ = value; } }
	public float length { get { return clip != null ? clip.length : 0f; } }
	public float normalizedTime { get { return length > 0f ? time / length : 0f; } set { time = value * length; } }
}

public class Animation : Behaviour, IEnumerable
{
	List<AnimationState> states_ = new List<AnimationState>();
	bool started_;
	public AnimationClip clip { get; set; }
	public bool playAutomatically { get; set; } = true;

	List<AnimationState> States()
	{
		if (clip != null && states_.Find(s => s.clip == clip) == null) AddClip(clip, clip.name);
		if (!started_ && awoken_) {
			started_ = true;
			if (playAutomatically && enabled && clip != null) Play(clip.name);
		}
		return states_;
	}
	public AnimationState this[string name] { get { return States().Find(s => s.name == name); } }
	public IEnumerator GetEnumerator() { return States().ToArray().GetEnumerator(); }
	public int GetClipCount() { return States().Count; }
	public void AddClip(AnimationClip clip, string newName)
	{
		states_.RemoveAll(s => s.name == newName);
		states_.Add(new AnimationState { name = newName, clip = clip, wrapMode = clip != null ? clip.wrapMode : WrapMode.Default });
	}
	public AnimationClip GetClip(string name) { AnimationState s = this[name]; return s != null ? s.clip : null; }

	public bool isPlaying { get { foreach (AnimationState s in States()) if (s.enabled) return true; return false; } }
	public bool IsPlaying(string name) { AnimationState s = this[name]; return s != null && s.enabled; }

	public bool Play() { started_ = true; return clip != null && Play(clip.name); }
	public bool Play(string animation)
	{
		started_ = true;
		AnimationState state = this[animation];
		if (state == null) { Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!"); return false; }
		foreach (AnimationState s in states_) if (s != state) s.enabled = false;
		if (!state.enabled) state.enabled = true;
		return true;
	}
	public void Stop() { started_ = true; foreach (AnimationState s in states_) s.enabled = false; }
	public void Stop(string name) { AnimationState s = this[name]; if (s != null) s.enabled = false; }
}
}
