/*
 * Ping-pongs a tk2d sprite's color between start_color_ and end_color_, taking time_ seconds each
 * way. A timer runs up to time_ and back down to zero, and the color is lerped by timer_/time_.
 */
using UnityEngine;

namespace ellania.Battle
{
	public class SpriteColorBlink : MonoBehaviour
	{
		[SerializeField]
		private tk2dSprite sprite_;
	
		[SerializeField]
		private Color start_color_ = Color.white;
		[SerializeField]
		private Color end_color_ = Color.white;
		[SerializeField]
		private float time_ = 1f;
		
		[SerializeField]
		private bool reset_on_enable_ = true;

		private float timer_;
		private bool timer_direction_;

		private void Start()
		{
			// Falls back to a sprite on the same object when none is assigned.
			if ( sprite_ == null )
			{
				sprite_ = GetComponent<tk2dSprite>();
			}
			ResetBlink();
		}
		
		private void Update()
		{
			if ( timer_direction_ )
			{
				timer_ -= Time.deltaTime;
				if ( timer_ <= 0f )
				{
					timer_ = 0f;
					timer_direction_ = false;
				}
			}
			else
			{
				timer_ += Time.deltaTime;
				if ( timer_ >= time_ )
				{
					timer_ = time_;
					timer_direction_ = true;
				}
			}

			if ( sprite_ != null )
			{
				sprite_.color = Color.Lerp( start_color_, end_color_, timer_ / time_ );
			}
		}

		private void OnEnable()
		{
			// With reset_on_enable_ false, re-enabling resumes the blink where it stopped instead
			// of restarting from start_color_.
			if ( reset_on_enable_ )
			{
				ResetBlink();
			}
		}

		private void ResetBlink()
		{
			timer_ = 0f;
			timer_direction_ = false;

			if ( sprite_ != null )
			{
				sprite_.color = start_color_;
			}
		}
	}
}
