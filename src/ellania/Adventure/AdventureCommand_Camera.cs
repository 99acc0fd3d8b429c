using UnityEngine;

namespace ellania.Adventure
{
	/// <summary>
	/// アドベンチャーコマンド　カメラ
	/// </summary>
	public class AdventureCommand_Camera : IAdventureCommand
	{
		AdventureSystemMain owner_ = null;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public AdventureCommand_Camera()
		{
			
		}

		/// <summary>
		/// 初期化
		/// </summary>
		/// <param name="in_owner">In_owner.</param>
		/// <param name="in_param1">In_param1.</param>
		/// <param name="in_param2">In_param2.</param>
		public void init(AdventureSystemMain in_owner, string in_param1, string in_param2)
		{
			owner_ = in_owner;

			// in_param1 is passed straight to the camera field as the event name; in_param2 is
			// ignored.
			owner_.camera_field.setCameraEvent(in_param1);
		}

		/// <summary>
		/// 更新
		/// </summary>
		public void update()
		{
			
		}

		/// <summary>
		/// コマンド終了判定
		/// </summary>
		/// <returns>終了 = true. 継続中 = false</returns>
		public bool trigger()
		{
			// Waits until the camera field reports that its animation has stopped.
			return !owner_.camera_field.is_animation;
		}

		/// <summary>
		/// 終了処理
		/// </summary>
		public void final()
		{
			owner_ = null;
		}
	}
}
