/*
 * Same sine alpha pulse on a clipped sprite. By default it is faster, 20 degrees per frame, and
 * brighter, ranging from 0.6 to 1.6.
 */
using UnityEngine;

// 経験値周りの点滅処理
namespace ellania.TrainingAwakeningCommon {
	public class ExpBarAlphaAnimationController : MonoBehaviour {
		public ExpBarAlphaAnimationController()
		{
			speed_counter_ = 0.0f;
		}

		[SerializeField] tk2dClippedSprite sprite_;
		[SerializeField] float alpha_speed_ = 20.0f;
		[SerializeField] float alpha_min_ = 0.6f;

		float speed_counter_;

		void Update()
		{
			speed_counter_ += alpha_speed_;
			// Resetting to 0 rather than subtracting 360 means a speed that does not divide 360
			// shifts the phase slightly on each wrap.
			if( speed_counter_ >= 360.0f ) {
				speed_counter_ = 0.0f;
			}

			sprite_.color = new Color( 1.0f, 1.0f, 1.0f , 0.5f + alpha_min_ + Mathf.Sin( speed_counter_ * Mathf.PI / 180.0f ) / 2.0f);
		}
	}
}
