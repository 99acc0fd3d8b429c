using UnityEngine;

namespace ellania.Adventure
{
	/// <summary>
	/// 輝度変更コマンド
	/// </summary>
	public class AdventureCommand_Brightness : IAdventureCommand
	{
		/// オーナー
		private AdventureSystemMain owner_ = null;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public AdventureCommand_Brightness()
		{
			
		}

		/// 輝度
		private float brightness_ = 0;

		/// <summary>
		/// 初期化
		/// </summary>
		/// <param name="in_owner">オーナー</param>
		/// <param name="in_param1">輝度 (0-255)</param>
		/// <param name="in_param2">未使用</param>
		public void init(AdventureSystemMain in_owner, string in_param1, string in_param2)
		{
			owner_ = in_owner;

			// The script value is clamped to 0-255 and scaled to 0-1; for example 128 gives about
			// 0.502 and 300 gives 1.0. Text that is not an integer throws before the clamp.
			brightness_ = Mathf.Clamp(int.Parse(in_param1), 0, 255) / 255.0f;

			// Same value on all three channels, so only the brightness of the background tint
			// changes. The Color constructor used here leaves alpha at 1.
			owner_.back_ground_field.bg_color = new Color(brightness_, brightness_, brightness_);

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
			// The change is applied in full during init, so the command finishes at once.
			return true;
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
