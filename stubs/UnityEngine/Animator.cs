// Stand-in for the Unity engine (UnityEngine): Animator, a state holder (nothing is moved). Its controller's
// first clip is the state it plays from when it is first seen awake; the state's normalized time runs on the
// frame loop's Time times speed (speed 0 holds it). Without a controller the state info is empty.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
public class RuntimeAnimatorController : Object
{
	public AnimationClip[] animationClips = new AnimationClip[0];
}

public struct AnimatorStateInfo
{
	public float normalizedTime, length;
	public bool loop;
	public string name;
	public bool IsName(string n) { return name == n; }
}

public class Animator : Behaviour
{
	float speed_ = 1f, time_, sync_;
	bool started_;
	public RuntimeAnimatorController runtimeAnimatorController { get; set; }

	AnimationClip Clip {
		get { var c = runtimeAnimatorController; return c != null && c.animationClips != null && c.animationClips.Length > 0 ? c.animationClips[0] : null; }
	}
	void Advance()
	{
		float now = Time.time;
		if (!started_) {
			if (!awoken_ || Clip == null) return;
			started_ = true; time_ = 0f; sync_ = now;
		}
		if (enabled) time_ += (now - sync_) * speed_;
		sync_ = now;
	}
	public float speed { get { return speed_; } set { Advance(); speed_ = value; } }

	public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
	{
		Advance();
		AnimationClip c = Clip;
		if (c == null || !started_) return new AnimatorStateInfo();
		return new AnimatorStateInfo {
			name = c.name, length = c.length, normalizedTime = c.length > 0f ? time_ / c.length : 0f,
			loop = c.wrapMode == WrapMode.Loop || c.wrapMode == WrapMode.PingPong };
	}
}
}
