// Stand-in for the Unity engine (UnityEngine): ParticleSystem, a state holder (no particles are made). Play
// makes isPlaying true until duration plus startLifetime has passed on the frame loop's Time (for ever when it
// loops); with playOnAwake it starts when it is first seen awake.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
public class ParticleSystem : Component
{
	bool playing_, paused_, started_;
	float time_, sync_;
	public float duration { get; set; } = 5f;
	public bool loop { get; set; } = true;
	public bool playOnAwake { get; set; } = true;
	public float startSize { get; set; } = 1f;
	public float startSpeed { get; set; } = 5f;
	public float startLifetime { get; set; } = 5f;
	public Color startColor { get; set; } = Color.white;
	public int particleCount { get { return 0; } }

	void Advance()
	{
		float now = Time.time;
		if (!started_ && awoken_) { started_ = true; if (playOnAwake) { playing_ = true; time_ = 0f; sync_ = now; } }
		if (!playing_) return;
		time_ += now - sync_;
		sync_ = now;
		if (!loop && time_ >= duration + startLifetime) { playing_ = false; time_ = 0f; }
	}
	public bool isPlaying { get { Advance(); return playing_; } }
	public bool isPaused { get { Advance(); return paused_; } }
	public bool isStopped { get { Advance(); return !playing_ && !paused_; } }
	public float time { get { Advance(); return time_; } }

	IEnumerable<ParticleSystem> With(bool withChildren)
	{
		if (!withChildren) return new[] { this };
		return GetComponentsInChildren<ParticleSystem>(true);
	}
	public void Play() { Play(true); }
	public void Play(bool withChildren)
	{
		foreach (ParticleSystem p in With(withChildren)) {
			p.Advance(); p.started_ = true;
			if (!p.playing_) { p.playing_ = true; p.sync_ = Time.time; if (!p.paused_) p.time_ = 0f; }
			p.paused_ = false;
		}
	}
	public void Stop() { Stop(true); }
	public void Stop(bool withChildren) { foreach (ParticleSystem p in With(withChildren)) { p.started_ = true; p.playing_ = p.paused_ = false; p.time_ = 0f; } }
	public void Pause() { Pause(true); }
	public void Pause(bool withChildren)
	{
		foreach (ParticleSystem p in With(withChildren)) { p.Advance(); p.started_ = true; if (p.playing_) { p.playing_ = false; p.paused_ = true; } }
	}
}
}
