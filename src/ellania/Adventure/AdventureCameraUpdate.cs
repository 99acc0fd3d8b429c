using UnityEngine;

namespace ellania.Adventure {
	/// <summary>
	/// アドベンチャー用カメラ更新クラス
	/// </summary>
	public class AdventureCameraUpdate : MonoBehaviour {
		/// <summary>
		/// viewport X 座標
		/// viewport Y 座標
		/// viewport 横幅
		/// viewport 縦幅
		/// </summary>
		public float viewport_x_;
		public float viewport_y_;
		public float viewport_w_ = 1.0f;
		public float viewport_h_ = 1.0f;
		
		private tk2dCamera tk2d_camera_;
			
		/// <summary>
		/// 初期化
		/// </summary>
		private void Awake() {
			tk2d_camera_ = gameObject.GetComponent<tk2dCamera>();
		}

		/// <summary>
		/// 更新
		/// </summary>
		private void Update () {
			// Reapplied every frame so changes to the public viewport fields show up. The defaults
			// (0, 0, 1, 1) cover the whole screen.
			tk2d_camera_.CameraSettings.rect = new Rect(viewport_x_, viewport_y_, viewport_w_, viewport_h_);
		}
	}
}
