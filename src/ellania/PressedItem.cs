/*
 * Repeats on_pressed_ while a tk2dUIItem is held: after one second of pressing, it invokes the
 * event every half second. The item's release event resets both timers.
 */
using UnityEngine;

namespace ellania {
	/**
	 * @brief プレスを感知し、指定された関数を連続的に呼び出して処理を行わせる
	 */
	public class PressedItem : MonoBehaviour {
		private const float PRESSED_START_TIME = 1.0f;			//!< 長押しをしたと認識するまでの時間
		private const float CALL_FUNCTION_INTERVAL = 0.5f;		//!< 関数を連続的に呼ぶ間隔
		private const float wait_ = 0.0f;						//!< 非アクティブ状態の時間

        public UnityEngine.Events.UnityEvent on_pressed_;   //!< 長押しした時に呼びたい関数

		[SerializeField] private tk2dUIItem ui_item_;
		private float pressed_current_time_;					//!< 長押しした経過時間
		private float pressed_interval_time_;					//!< 間隔のカウント 


		/*
		 * @brief 初期化関数
		 */
		private void Start() {
			ui_item_.OnRelease += _reset;
		}

		/*
		 * @brief 毎フレーム呼ばれる関数
		 */
		private void Update(){
			// プレスしているか
			if(false == ui_item_.IsPressed) {
				return;
			}
			
            // 何秒間長押ししたか
            pressed_current_time_ += Time.deltaTime;

            //　１秒以内なら
            if (pressed_current_time_ < PRESSED_START_TIME) {
                return;
            }

			// 関数呼び出しのインターバルを計算
			pressed_interval_time_ += Time.deltaTime;
            // インターバルが0.5秒以下なら帰る
			if(pressed_interval_time_ < CALL_FUNCTION_INTERVAL) {
				return;
			}
			// Reset to zero rather than reduced by the interval, so any frame time past 0.5 s is
			// dropped.
			pressed_interval_time_ = 0.0f;

			// デリゲートに渡した処理を行わせる
            if(null != on_pressed_) {
                on_pressed_.Invoke();
			}
		}

		/*
		 * @brief 破棄
		 */
		private void OnDestory(){
			ui_item_.OnRelease -= _reset;
		}

		/*
		 * @brief プレスカウントをリセット　リリース時に呼ばれる
		 */
		private void _reset(){
			pressed_current_time_ = 0.0f;
			pressed_interval_time_ = 0.0f;
		}
	}
}
