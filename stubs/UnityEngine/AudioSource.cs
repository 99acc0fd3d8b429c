// Stand-in for the Unity engine (UnityEngine): AudioSource, a state holder (no sound). Play makes isPlaying
// true until the clip's length has passed on the frame loop's unscaled Time, unless it loops;
// Pause keeps the place and a later Play goes on from it; Stop rewinds.
using System;

namespace UnityEngine
{
public class AudioSource : Behaviour
{
	bool playing_;
	float start_, pos_;   // while playing, the place is now - start_; otherwise pos_

	public AudioClip clip { get; set; }
	public bool loop { get; set; }
	public float volume { get; set; } = 1f;

	float Length { get { return clip != null ? clip.length : 0f; } }
	void Advance()
	{
		if (!playing_) return;
		float p = Time.unscaledTime - start_, len = Length;
		if (len <= 0f || (!loop && p >= len)) { playing_ = false; pos_ = 0f; }
		else if (loop) { pos_ = p % len; }
		else pos_ = p;
	}

	public bool isPlaying { get { Advance(); return playing_; } }
	public float time {
		get { Advance(); return pos_; }
		set { Advance(); pos_ = Math.Max(0f, value); if (playing_) start_ = Time.unscaledTime - pos_; }
	}
	public int timeSamples {
		get { return clip != null ? (int)(time * clip.frequency) : 0; }
		set { time = clip != null && clip.frequency > 0 ? (float)value / clip.frequency : 0f; }
	}

	public void Play()
	{
		Advance();
		if (clip == null) return;
		playing_ = true;
		start_ = Time.unscaledTime - pos_;
	}
	public void Stop() { playing_ = false; pos_ = 0f; }
	public void Pause() { Advance(); playing_ = false; }
}
}
