// Stand-in for 2D Toolkit (tk2d) sprite animation: written from the callers in src/, not the real
// library. An animator plays a clip of its library on the frame loop (Update, Time.deltaTime), or
// through UpdateAnimation when a caller drives it; each frame sets the sprite beside it, and a clip
// that ends (Once, Single, RandomFrame) stops after its frames have run at its fps and calls
// AnimationCompleted.
using System;
using UnityEngine;

public class tk2dSpriteAnimationFrame
{
	public tk2dSpriteCollectionData spriteCollection;
	public int spriteId;
	public bool triggerEvent;
}

public class tk2dSpriteAnimationClip
{
	public enum WrapMode { Loop, Once, Single, RandomFrame }
	public string name;
	public tk2dSpriteAnimationFrame[] frames = new tk2dSpriteAnimationFrame[0];
	public float fps = 30f;
	public WrapMode wrapMode = WrapMode.Loop;
}

public class tk2dSpriteAnimation : MonoBehaviour
{
	public tk2dSpriteAnimationClip[] clips = new tk2dSpriteAnimationClip[0];

	public tk2dSpriteAnimationClip GetClipByName(string name)
	{
		foreach (tk2dSpriteAnimationClip clip in clips)
			if (clip != null && clip.name == name) return clip;
		return null;
	}
}

public class tk2dAnimatedSprite : tk2dSprite
{
	public delegate void AnimationEventDelegate(tk2dAnimatedSprite sprite, tk2dSpriteAnimationClip clip, tk2dSpriteAnimationFrame frame, int frameNum);
	public AnimationEventDelegate animationEventDelegate;
}

public class tk2dSpriteAnimator : MonoBehaviour
{
	public tk2dSpriteAnimation Library;
	public int DefaultClipId;
	public bool playAutomatically;
	public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip> AnimationCompleted;

	tk2dSpriteAnimationClip currentClip;
	float clipFps, clipTime;	// clipTime counts frames
	int frame = -1;
	bool playing;

	public tk2dSpriteAnimationClip CurrentClip { get { return currentClip; } }
	public bool Playing { get { return playing; } }
	public float ClipFps { get { return clipFps; } }

	public tk2dSpriteAnimationClip GetClipByName(string name) { return Library != null ? Library.GetClipByName(name) : null; }

	tk2dSpriteAnimationClip DefaultClip {
		get { return Library != null && DefaultClipId >= 0 && DefaultClipId < Library.clips.Length ? Library.clips[DefaultClipId] : null; }
	}

	void Start() { if (playAutomatically) Play(DefaultClip); }
	void Update() { UpdateAnimation(Time.deltaTime); }

	public void Play() { Play(currentClip ?? DefaultClip); }
	public void Play(string name) { Play(GetClipByName(name)); }

	/// <summary>A clip that is already playing goes on; Stop first to restart it.</summary>
	public void Play(tk2dSpriteAnimationClip clip)
	{
		if (playing && clip == currentClip) return;
		Play(clip, 0f, 0f);
	}

	/// <summary>Starts clipStartTime seconds in, at overrideFps (0 keeps the clip's fps).</summary>
	public void Play(tk2dSpriteAnimationClip clip, float clipStartTime, float overrideFps)
	{
		if (clip == null) return;
		float fps = overrideFps > 0f ? overrideFps : clip.fps;
		float start = clipStartTime * fps;
		if (clip.wrapMode == tk2dSpriteAnimationClip.WrapMode.RandomFrame && clip.frames.Length > 0)
			start = UnityEngine.Random.Range(0, clip.frames.Length);
		Begin(clip, fps, start);
	}

	public void PlayFromFrame(tk2dSpriteAnimationClip clip, int frame)
	{
		if (clip == null) return;
		Begin(clip, clip.fps, frame);
	}

	public void Stop() { playing = false; }

	void Begin(tk2dSpriteAnimationClip clip, float fps, float startFrame)
	{
		currentClip = clip;
		clipFps = fps;
		clipTime = startFrame;
		frame = -1;
		playing = true;
		ShowFrame((int)startFrame);
	}

	public void UpdateAnimation(float deltaTime)
	{
		if (!playing || currentClip == null) return;
		tk2dSpriteAnimationClip clip = currentClip;
		int count = clip.wrapMode == tk2dSpriteAnimationClip.WrapMode.Single ? 1 : clip.frames.Length;
		clipTime += deltaTime * clipFps;
		if (clip.wrapMode == tk2dSpriteAnimationClip.WrapMode.Loop) {
			if (count > 0) ShowFrame((int)(clipTime %= count));
			return;
		}
		if (clipTime < count) {
			ShowFrame((int)clipTime);
			return;
		}
		ShowFrame(count - 1);
		playing = false;
		if (AnimationCompleted != null) AnimationCompleted(this, clip);
	}

	void ShowFrame(int index)
	{
		if (index == frame || index < 0 || index >= currentClip.frames.Length) return;
		frame = index;
		tk2dSpriteAnimationFrame f = currentClip.frames[index];
		tk2dBaseSprite sprite = GetComponent<tk2dBaseSprite>();
		if (sprite == null) return;
		sprite.SetSprite(f.spriteCollection ?? sprite.Collection, f.spriteId);
		tk2dAnimatedSprite animated = sprite as tk2dAnimatedSprite;
		if (f.triggerEvent && animated != null && animated.animationEventDelegate != null)
			animated.animationEventDelegate(animated, currentClip, f, index);
	}
}
