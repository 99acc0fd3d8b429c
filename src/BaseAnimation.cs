/*
 * Moves a timer along the key range of an AnimationCurve each frame, and subclasses read it to
 * drive a transform. Start caches the transform and disables the component. It then calls play
 * when auto_play_ is set. play and reverse reset the timer and enable the component, so Update
 * runs. Update advances or rewinds the timer by frame time times a speed. At the end it either
 * stops by disabling itself or wraps around.
 */
using UnityEngine;

public class BaseAnimation : MonoBehaviour, IAnimation
{
	protected Transform transform_;

	protected float timer_;

	protected bool reverse_;

	[SerializeField]
	protected AnimationCurve animation_;
	[SerializeField]
	protected bool auto_stop_;
	protected bool time_scale_ = true;
	[SerializeField]
	protected bool auto_play_ = true;
	[SerializeField]
	private float play_speed_ = 1.0f;
	[SerializeField]
	private float reverse_speed_ = 3.0f;


	virtual public void play()
	{
		reverse_ = false;
		enabled = true;
		timer_ = 0.0f;
	}

	virtual public void reverse()
	{
		reverse_ = true;
		enabled = true;
		// Reverse begins at the last key's time and counts down to zero, so the curve needs at
		// least one key.
		timer_ = animation_.keys[animation_.length-1].time;
	}

	virtual public bool isEnd()
	{
		// Auto-stop disables the component on reaching an end, so enabled serves as the running
		// flag.
		return !enabled;
	}


	public bool time_scale
	{
		set
		{
			time_scale_ = value;
		}
	}

	protected float timer
	{
		get{ return timer_; }
	}

	protected AnimationCurve animation_curve
	{
		get{ return animation_; }
	}

	protected float start_time
	{
		get{ return animation_.keys[0].time; }
	}

	protected float end_time
	{
		get{ return animation_.keys[animation_.length-1].time; }
	}


	protected virtual void Start()
	{
		transform_ = transform;

		// Keeps Update from running until play or reverse enables it.
		enabled = false;

		if( auto_play_ )
		{
			play();
		}
	}

	protected virtual void Update()
	{
		float end = animation_.keys[animation_.length-1].time;

		if( ! reverse_ )
		{
			// Unscaled delta time ignores game speed changes, including a timeScale of zero.
			float add_time = time_scale_ ? Time.deltaTime : Time.unscaledDeltaTime;
			timer_ += add_time * play_speed_;

			if( auto_stop_ )
			{
				if( end <= timer_ )
				{
					timer_ = end;
					enabled = false;
				}
			}
			else
			{
				// Looping drops any overshoot: with end 1.0, a timer of 1.02 restarts at 0.
				if( end < timer_ )
				{
					timer_ = 0.0f;
				}
			}
		}
		else
		{
			float sub_time = time_scale_ ? Time.deltaTime : Time.unscaledDeltaTime;
			// With default speeds, rewinding runs three times faster than playing.
			timer_ -= sub_time * reverse_speed_;
			if( auto_stop_ )
			{
				if( timer_ <= 0.0f )
				{
					timer_ = 0.0f;
					enabled = false;
				}
			}
			else
			{
				if( timer_ < 0.0f )
				{
					timer_ = end;
				}
			}
		}
	}
}
