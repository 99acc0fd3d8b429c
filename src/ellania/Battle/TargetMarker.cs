/*
 * Animates a target marker. The circle sprite turns with a decreasing z angle once per
 * circle_rotate_time_. All arrow sprites move together from start_position_ to end_position_ while
 * shifting color, then jump back. PlayChangeAnimation pops the whole marker up from zero to full
 * scale.
 */
using UnityEngine;

namespace ellania.Battle
{
	public class TargetMarker : MonoBehaviour
	{
		[SerializeField]
		private tk2dSprite circle_;

		private float circle_rotate_timer_;
		
		[SerializeField]
		private float circle_rotate_time_ = 1f;
		
		[SerializeField]
		private tk2dSprite[] arrows_ = new tk2dSprite[ 0 ];
		
		private float arrow_move_timer_;
		
		[SerializeField]
		private float arrow_move_time_ = 1f;
		
		[SerializeField]
		[CallMethod( "UpdateStartPosition" )]
		private Vector3 start_position_ = Vector3.zero;
		
		[SerializeField]
		private Vector3 end_position_ = Vector3.zero;
		
		[SerializeField]
		private Color start_color_ = Color.white;
		
		[SerializeField]
		private Color end_color_ = Color.white;
		
		[SerializeField]
		private float scale_animation_time_ = 0.3f;
		
		private float scale_animation_timer_;

		public void PlayChangeAnimation()
		{
			scale_animation_timer_ = scale_animation_time_;
			transform.localScale = Vector3.zero;
		}

		private void Update()
		{
			circle_rotate_timer_ += Time.deltaTime;
			// A while loop wraps the timer even when one frame spans several periods.
			while ( circle_rotate_timer_ > circle_rotate_time_ )
			{
				circle_rotate_timer_ -= circle_rotate_time_;
			}
			circle_.transform.localRotation = Quaternion.Euler( new Vector3( 0f, 0f, 360f * ( 1f - ( circle_rotate_timer_ / circle_rotate_time_ ) ) ) );
			
			arrow_move_timer_ += Time.deltaTime;
			while ( arrow_move_timer_ > arrow_move_time_ )
			{
				arrow_move_timer_ -= arrow_move_time_;
			}
			
			float movement_rate = arrow_move_timer_ / arrow_move_time_;
			
			Vector3 position = Vector3.Lerp( start_position_, end_position_, movement_rate );
			Color arrow_color = Color.Lerp( start_color_, end_color_, movement_rate );
			for ( int i = 0; i < arrows_.Length; ++i )
			{
				tk2dSprite arrow = arrows_[ i ];
				
				arrow.transform.localPosition = position;
				arrow.color = arrow_color;
			}
			
			// The timer is clamped at 0 and never goes negative, so this branch runs every frame
			// and holds scale at one after the pop. With a time of 0.3, 0.15 remaining gives scale
			// 0.5.
			if ( scale_animation_timer_ >= 0f )
			{
				scale_animation_timer_ -= Time.deltaTime;
				if ( scale_animation_timer_ < 0f )
				{
					scale_animation_timer_ = 0f;
				}
				
				transform.localScale = Vector3.one * ( 1f - scale_animation_timer_ / scale_animation_time_ );
			}
		}
	}
}
