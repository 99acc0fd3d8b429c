/*
 * Spins the object a full turn every rotation_time_ seconds, reversed when rotation_direction_ is
 * set. It also pulses the sprite's alpha along a sine wave between alpha0_ and alpha1_ with period
 * alpha_time_.
 */
using UnityEngine;

namespace ellania.Battle
{
	public class TapObjectAnimation : MonoBehaviour
	{
		[SerializeField]
		private tk2dSprite sprite_;
		
		private Transform this_transform_;
		
		private float rotation_timer_;
		[SerializeField]
		private float rotation_time_	= 1f;
		
		[SerializeField]
		private bool rotation_direction_;
		
		private float alpha_timer_;
		[SerializeField]
		private float alpha0_;	// 0 <= a <= 1
		[SerializeField]
		private float alpha_time_		= 1f;
		[SerializeField]
		private float alpha1_			= 1f;

		private void Start()
		{
			this_transform_ = transform;
		}

		private void Update()
		{
			rotation_timer_ += Time.deltaTime;
			if ( rotation_timer_ >= rotation_time_ )
			{
				// Subtracting the period keeps leftover time, so the loop does not drift.
				rotation_timer_ -= rotation_time_;
			}
			
			float rotation_rate = rotation_timer_ / rotation_time_;
			if ( rotation_direction_ )
			{
				rotation_rate = 1f - ( rotation_rate );
			}
			
			this_transform_.localRotation = Quaternion.Euler( new Vector3( 0f, 0f, 360f * ( rotation_rate ) ) );
			
			alpha_timer_ += Time.deltaTime;
			if ( alpha_timer_ >= alpha_time_ )
			{
				alpha_timer_ -= alpha_time_;
			}
			
			// The sine term is mapped to 0..1: alpha is alpha1_ at a quarter period, alpha0_ at
			// three quarters, and their midpoint at the start.
			sprite_.color = new Color( 1f, 1f, 1f, alpha0_ + ( alpha1_ - alpha0_ ) * ( 1f + Mathf.Sin( Mathf.PI * 2f * ( alpha_timer_ / alpha_time_ ) ) ) * 0.5f );
		}
	}
}
