/*
 * Moves the adventure camera between a main and a sub layout by playing a set of position
 * animations and a viewport animation forward or in reverse. setCameraEvent maps a command string
 * to a state and starts the animations only when that state changes. resetCamera snaps everything
 * back and clears the state, and is_animation lets callers wait until the animations have
 * finished.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace ellania.Adventure {
	/// <summary>
	/// アドベンチャーカメラ.
	/// </summary>
	public class AdventureCameraField : MonoBehaviour {
		private enum CameraState {
			Main			= 0,
			Sub				= 1,
			Nune			= 2,
		};
		
		[SerializeField]
		private List<GameObject> camera_list_ = new List<GameObject>();	// カメラリスト
		[SerializeField]
		private List<TranslationAnimation> animation_list_;				// 座標アニメリスト
		[SerializeField]
		private tk2dCameraViewportRegionAnimation viewport_animation_;	// カメラのビューポートアニメ
		private CameraState state_;										// 内部ステータス
		

		/// <summary>
		/// True while any position animation or the viewport animation has not reached its end;
		/// false only once all of them report isEnd.
		/// </summary>
		public bool is_animation {
			get {
				bool flg = false;
				foreach(var animation in animation_list_) {
					if(animation.isEnd() == false) {
						flg = true;
						break;
					}
				}
				
				if(viewport_animation_.isEnd() == false) {
					flg = true;
				}
		
				return flg;
			}
		}
		
		public List<GameObject> camera_list {
			get { return camera_list_; }
		}
		
		/// <summary>
		/// カメラリセット
		/// </summary>
		public void resetCamera()	{
			foreach(var animation in animation_list_) {
				animation.gameObject.transform.localPosition = animation.base_position;
			}
			viewport_animation_.reset();
			// Nune matches neither command, so after a reset the next MAIN or SUB always counts as
			// a change and starts its animation.
			state_ = CameraState.Nune;
		}

		/// <summary>
		/// カメライベントの指定
		/// </summary>
		/// <param name='in_event'>
		/// カメライベントの指定
		/// ・コマンド
		/// 		カメラの移動：MAIN
		/// 		３バトル時のカメラ移動：SUB
		/// </param>
		public void setCameraEvent(string in_event) {
			CameraState set_state = CameraState.Nune;
			
			// コマンドチェック
			if(in_event.Equals("MAIN"))	{ set_state = CameraState.Main; }
			if(in_event.Equals("SUB"))	{ set_state = CameraState.Sub; }
			
			// A repeated command is ignored, so SUB followed by SUB plays forward only once. Any
			// other string maps to Nune, which is recorded as the state but starts no animation.
			if(state_ != set_state) {
				_setState(set_state);
				return;
			}
		}

		/// <summary>
		/// 指定されたカメラオブジェクトを返す
		/// </summary>
		/// <param name="in_index">カメラインデックス</param>
		public GameObject getCameraObject(int in_index) {
			return camera_list_[in_index];
		}
		
		/// <summary>
		/// 状態設定.
		/// </summary>
		/// <param name="in_state">In_state.</param>
		private void _setState(CameraState in_state)	{
			state_ = in_state;
			
			// Sub plays the animations forward and Main reverses them, so MAIN after SUB runs them
			// back toward their start.
			if(state_ == CameraState.Sub) {
				foreach(var animation in animation_list_) {
					animation.play();
				}
				
				viewport_animation_.play();
			}
			if(state_ == CameraState.Main)	{
				foreach(var animation in animation_list_) {
					animation.reverse();
				}
				
				viewport_animation_.reverse();
			}
		}
	};
}
