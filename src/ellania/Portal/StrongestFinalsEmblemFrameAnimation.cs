/*
 * Loops a reveal effect on the emblem frame while playing. Update steps a four-state machine:
 * reset the frame, grow its clip height each frame until full, start the alpha animation, then
 * wait for it to end and start over. playAnimation and stopAnimation only toggle the flag and
 * reset the clip; state_ is left as is, so playback resumes from the stored state.
 */
using UnityEngine;

namespace ellania.Portal {
	/// <summary>
	/// 格ノ戦告知時のエンブレムフレームアニメーション
	/// </summary>
	public class StrongestFinalsEmblemFrameAnimation : MonoBehaviour {
		private enum AnimationState {
			Init,
			ClippedAnimation,
			AlphaAnimationPlay,
			AlphaAnimationIsPlay,
		}

		[SerializeField]
		private tk2dClippedSprite frame_;
		
		/// <summary>
		/// 加算する大きさ
		/// </summary>
		[SerializeField]
		private float add_frame_height_value_ = 0.1f;
		
		/// <summary>
		/// アニメーション状態
		/// </summary>
		private AnimationState state_;

		/// <summary>
		/// α値のアニメーション
		/// </summary>
		private tk2dSpriteAlphaAnimation alpha_animation_;

		/// <summary>
		/// frame_のクリップアニメーション再生中か
		/// </summary>
		private bool is_play_clipped_animation_;
		
		/// <summary>
		/// アニメーション再生中か
		/// </summary>
		private bool is_play_animation_;
		
		/// <summary>
		/// アニメーションを再生する
		/// </summary>
		public void playAnimation() {
			// Starting from zero height makes the frame grow in from nothing.
			frame_.ClipRect = new Rect(0, 0, 1, 0);
			is_play_animation_ = true;
		}
		
		/// <summary>
		/// アニメーションを停止させる
		/// </summary>
		public void stopAnimation() {
			is_play_animation_ = false;
			_playAnimationInit();
		}
		
		void Awake() {
			alpha_animation_ = frame_.GetComponent<tk2dSpriteAlphaAnimation>();
		}
		
		void Update () {
			
			if(!is_play_animation_) {
				return;
			}
			
			_playAnimationState();
		}
		
		private void _playAnimationState() {
			switch(state_) {
			case AnimationState.Init:
				_playAnimationInit();
				state_ = AnimationState.ClippedAnimation;
				break;
			case AnimationState.ClippedAnimation:
				_playClippedAnimation();
				if(!is_play_clipped_animation_) {
					state_ = AnimationState.AlphaAnimationPlay;
				}
				break;
			case AnimationState.AlphaAnimationPlay:
				_playAlphaAnimation();
				state_ = AnimationState.AlphaAnimationIsPlay;
				break;
			case AnimationState.AlphaAnimationIsPlay:
				// After the alpha animation ends the cycle returns to Init, so the effect repeats
				// until stopAnimation.
				if(alpha_animation_.isEnd()) {
					state_ = AnimationState.Init;
				}
				break;
			}
		}
		
		private void _playAnimationInit() {
			frame_.ClipRect = new Rect(0, 0, 1, 0);
			frame_.color = Color.white;
			is_play_clipped_animation_ = false;
		}
		
		private void _playClippedAnimation() {
			is_play_clipped_animation_ = true;
			var height = frame_.ClipRect.height;
			// Each frame adds add_frame_height_value_; with 0.1 the frame fills in about ten
			// frames, and the last step may leave a height a little above 1.
			height += add_frame_height_value_;
			if(height >= 1.0f) {
				is_play_clipped_animation_ = false;
			}
			frame_.ClipRect = new Rect(0, 0, 1, height);
		}
		
		private void _playAlphaAnimation() {
			alpha_animation_.play();
		}
	}
}
