/*
 * Slides an object into its resting local position from a start point set by distance_ and angle_,
 * easing out over time_ seconds, and can fade it in from transparent. Set runs on every enable: it
 * computes both endpoints once, rewinds the timer and places the object at the start. Initialize
 * registers the component with a ManualUpdater. ManualUpdate advances the timer by the given
 * delta, moves the object and, at time_, disables the component and raises on_end.
 */
using UnityEngine;
using System;

namespace ellania.Battle
{
	public class SkillSuperCooperationSlideAnimation : ManualUpdateMonoBehaviour
	{
		public event System.Action on_end;
		
		private Transform this_transform_;
		
		private float timer_;
		
		private ColorController color_controller_;
		
		[SerializeField]
		private float distance_;
		
		[SerializeField]
		private float angle_;
		
		private Vector3 from_		= Vector3.zero;
		
		private Vector3 to_			= Vector3.zero;
		
		[SerializeField]
		private float time_			= 1f;
		public float time { get { return time_; } set { time_ = value; } }
		
		[SerializeField]
		private bool fadein_;
		public bool fadein { get { return fadein_; } set { fadein_ = value; } }
		
		public void Initialize( ManualUpdater updater )
		{
			updater.RegisterObject( this );
		}
		
		public void Set()
		{
			// The endpoints are computed only on the first Set, so later changes to distance_,
			// angle_ or the resting position are not picked up.
			if ( this_transform_ == null )
			{
				this_transform_ = this.transform;
				
				to_ = this_transform_.localPosition;
				
				float radian	= Mathf.Deg2Rad * angle_;
				float c			= Mathf.Cos( radian );
				float s			= Mathf.Sin( radian );
				// Example: angle_ 0 and distance_ 2 give from_ = to_ + (2, 0, 0), so the object
				// slides in from the right.
				from_ = to_ + new Vector3( c * distance_, s * distance_, 0f );
			}
			
			timer_ = 0f;
			
			this_transform_.localPosition = from_;
			
			// The ColorController is added once and then reused; if fadein_ is later false, an
			// existing controller resets alpha to 1.
			if ( fadein_ && color_controller_ == null )
			{
				color_controller_ = base.gameObject.AddComponent<ColorController>();
				color_controller_.CacheControlTargets();
			}
			
			if ( color_controller_ != null )
			{
				color_controller_.SetColor( ( color ) =>
				{
					color.a = fadein_ ? 0f : 1f;
					return color;
				});
			}
			
			base.enabled = true;
		}
		
		private void UpdatePosition()
		{
			float t = timer_ / time_;
			t = TimeFunc.OutQuad( t );
			
			Vector3 position = Vector3.Lerp( from_, to_, t );
			this_transform_.localPosition = position;
		}
		
		private void UpdateFadein()
		{
			if ( color_controller_ != null )
			{
				float alpha = timer_ / time_;
				
				color_controller_.SetColor( ( color ) =>
				{
					color.a = Mathf.Lerp( 0f, 1f, alpha );
					return color;
				});
			}
		}
		
		private void OnEnable()
		{
			Set();
		}
		
		public override void ManualUpdate( float delta_time )
		{
			bool end = false;
			
			timer_ += delta_time;
			// Clamping timer_ to time_ makes the last frame land exactly on to_ and full alpha.
			if ( timer_ >= time_ )
			{
				timer_ = time_;
				end = true;
			}
			
			UpdatePosition();
			
			if ( fadein_ )
			{
				UpdateFadein();
			}
			
			if ( end )
			{
				base.enabled = false;
				if ( on_end != null ) on_end();
			}
			
		}
	}
}
