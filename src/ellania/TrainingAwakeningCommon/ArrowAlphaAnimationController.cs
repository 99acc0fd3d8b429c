/*
 * Pulses a sprite's alpha along a sine wave, advancing by a fixed step every frame.
 */
using UnityEngine;

namespace ellania.TrainingAwakeningCommon {
	public class ArrowAlphaAnimationController : MonoBehaviour {
		public ArrowAlphaAnimationController()
		{
			speed_counter_ = 0.0f;
		}

		[SerializeField] tk2dSprite sprite_;
		[SerializeField] float alpha_speed_ = 1.0f;
		[SerializeField] float alpha_min_ = 0.3f;

		float speed_counter_;

		void Update()
		{
			// The counter is in degrees, grows by alpha_speed_ each frame, and resets to 0 once it
			// reaches 360.
			speed_counter_ += alpha_speed_;
			if( speed_counter_ >= 360.0f ) {
				speed_counter_ = 0.0f;
			}

			// Alpha is 0.5 + alpha_min_ + sin/2. With the default 0.3 it swings from 0.3 to 1.3.
			sprite_.color = new Color( 1.0f, 1.0f, 1.0f , 0.5f + alpha_min_ + Mathf.Sin( speed_counter_ * Mathf.PI / 180.0f ) / 2.0f);
		}
	}
}
