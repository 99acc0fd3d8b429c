/*
 * Shakes one or all adventure cameras around their starting positions for a fixed number of
 * updates. init records each chosen camera's transform and position, adding the UI camera
 * alongside any other camera. update places each recorded camera at its start plus a rolling
 * offset from AdventureUtility. trigger reports completion once the frame count passes the shake
 * length.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ellania.Adventure {
	/// <summary>
	/// キャラクタ全体を振動させる
	/// </summary>
	public class AdventureCommand_AllShake : IAdventureCommand {
		private const int ui_camera_id_    = 2; // UI用のカメラのID.
		private AdventureSystemMain owner_;
		private int frame_;								// フレームカウント
		private int size_;								// 移動レンジ
		private bool is_end_;							// 終了フラグ
		private List<AdventureCameraData> adventure_camera_data_list_ = new List<AdventureCameraData>(); // 各カメラのデータ
		
		/// <summary>
		/// in_size is the range passed to AdventureUtility.getRolling on every frame.
		/// </summary>
		public AdventureCommand_AllShake(int in_size) {
			size_ = in_size;
		}
		
		/// <summary>
		/// 初期化
		/// </summary>
		public void init(AdventureSystemMain in_owner, string in_param1, string in_param2) {
			 owner_ = in_owner;
			
			int camera_id = int.Parse(in_param1);
			// An out-of-range ID only logs an error and then falls into the all-cameras branch
			// below.
			if(camera_id < 0 ||ui_camera_id_ < camera_id)
			{
				Debug.LogError("***** ID : " + camera_id + " Error!! カメラIDは0が最小、" + ui_camera_id_.ToString() + "が最大です. *****");
			}
			
			// カメラが指定されていないなら全カメラ、指定ならその番号のカメラを追加
			if(camera_id == 0 || camera_id == 1)
			{
				// ID 0 or 1 selects that one camera; setAdventureCameraData adds the UI camera
				// with it.
				setAdventureCameraData(camera_id);
			}
			else
			{
				// ID 2 or any other value takes every camera in the list. With three cameras the
				// UI camera is recorded three times, each entry holding the same start position
				// and receiving the same offset.
				for(int i = 0 ; i < in_owner.camera_field.camera_list.Count; i ++)
				{
					setAdventureCameraData(i);
				}
			}
			
			frame_ = 0;
			is_end_ = false;
		}

		/// <summary>
		/// 更新
		/// </summary>
		public void update() {
			// Counting before use means the first offset is computed for frame 1.
			frame_++;
			
			foreach(var data in adventure_camera_data_list_)
			{
				// The offset is added to the stored start position rather than the current one, so
				// movement never accumulates across frames; z is set to 0 whatever the start was.
				var roll_vec = data.base_position_ + AdventureUtility.getRolling(AdventureUtility.adventure_shake_frame_max_, frame_, size_);
				// カメラに値を反映
				data.camera_transform_.localPosition = new Vector3(roll_vec.x, roll_vec.y, 0);
			}
			
			// フレーム判定 演出時間を超えたら終了
			if(AdventureUtility.adventure_shake_frame_max_ < frame_)
			{
				// Set on the first update where frame_ exceeds the maximum, that is after the
				// maximum plus one updates.
				is_end_ = true;
			}
		}

		/// <summary>
		/// 終了判定
		/// </summary>
		public bool trigger() {
			return is_end_;
		}

		/// <summary>
		/// 終了処理
		/// </summary>
		public void final() {
			owner_ = null;
			adventure_camera_data_list_.Clear();
		}
		
		/// <summary>
		/// 揺らす各カメラの情報を設定する
		/// </summary>
		private void setAdventureCameraData(int in_camera_id) {
			AdventureCameraData  camera_data = new AdventureCameraData();
			
			// カメラ情報を記憶
			camera_data.base_position_ = owner_.camera_field.camera_list[in_camera_id].transform.localPosition;
			camera_data.camera_transform_ = owner_.camera_field.camera_list[in_camera_id].transform;
			
			// カメラ情報をリストに追加
			adventure_camera_data_list_.Add(camera_data);
			
			// UI用のカメラの場合はここまで
			if(in_camera_id == ui_camera_id_) {
				return;
			}
			
			// UI用のカメラ情報を記憶
			AdventureCameraData ui_camera_data = new AdventureCameraData();
			ui_camera_data.base_position_ = owner_.camera_field.camera_list[ui_camera_id_].transform.localPosition;
			ui_camera_data.camera_transform_ = owner_.camera_field.camera_list[ui_camera_id_].transform;
			
			// UI用のカメラのデータをリストに追加
			adventure_camera_data_list_.Add(ui_camera_data);
		}
	}
	
	/// <summary>
	/// 座標を設定する用
	/// </summary>
	public class AdventureCameraData {
		public Transform camera_transform_;
		public Vector3 base_position_ = Vector3.zero;
	}
}
