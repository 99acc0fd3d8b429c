// Stand-in for the Unity engine (UnityEngine): AudioClip, sound data by its sample count and frequency only
// (no sound). Create makes one of a given length.
using System;

namespace UnityEngine
{
public class AudioClip : Object
{
	int samples_, channels_ = 1, frequency_ = 44100;
	public int samples { get { return samples_; } }
	public int channels { get { return channels_; } }
	public int frequency { get { return frequency_; } }
	public float length { get { return frequency_ > 0 ? (float)samples_ / frequency_ : 0f; } }

	public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
	{
		return new AudioClip { name = name, samples_ = lengthSamples, channels_ = channels, frequency_ = frequency };
	}
}

public class AudioListener : Behaviour
{
	public static float volume = 1f;
	public static bool pause;
}
}
