using UnityEngine;

namespace ellania.Adventure
{
	/// <summary>
	/// アドベンチャーコマンド　フラッシュ
	/// </summary>
	public class AdventureCommand_Flash : IAdventureCommand
	{
		/// フラッシュの回数
		private const int FLASH_MAX = 3;

		/// フラッシュのアルファ値
		private const float ALPHA = 1.0f;

		/// フラッシュタイム
		private const float FLASH_TIME = 0.1f;

		/// オーナー
		AdventureSystemMain owner_ = null;

		/// ホワイトフェード
		FadeQuad white_fade_ = null;

		/// カウンター
		int counter_ = 0;

		/// 終了フラグ
		bool end_ = false;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public AdventureCommand_Flash()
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

			white_fade_ = owner_.back_ground_field.back_change_white_fade;

			// Moves the white quad forward to z -2 so the flash draws in front; final puts it back
			// at zero.
			white_fade_.transform.localPosition = new Vector3(0, 0, -2.0f); 	// ちらつとくので手前に表示
		}
		
		/// <summary>
		/// 更新
		/// </summary>
		public void update()
		{
			_flashUpdate();
		}
		
		/// <summary>
		/// コマンド終了判定
		/// </summary>
		/// <returns>終了 = true. 継続中 = false</returns>
		public bool trigger()
		{
			return end_;
		}
		
		/// <summary>
		/// 終了処理
		/// </summary>
		public void final()
		{
			// Resets the counters so the same instance can be run again.
			counter_ = 0;
			end_ = false;

			// Clears the white quad, so the last flash does not stay on screen.
			white_fade_.SetAlpha(0.0f);
			white_fade_.transform.localPosition = Vector3.zero; 	// 元の位置に戻す
		}

		/// <summary>
		/// フラッシュ更新
		/// </summary>
		void _flashUpdate()
		{
			// No new flash starts while one is still fading.
			if(white_fade_.is_fadeing)
			{
				return;
			}

			if(counter_ < FLASH_MAX)
			{
				// Each flash snaps back to transparent, then fades up to full white over 0.1
				// seconds.
				white_fade_.SetAlpha(0.0f);
				white_fade_.FadeAlphaTo(ALPHA, FLASH_TIME);
				counter_ ++;
			}
			else
			{
				// After three flashes the next idle frame ends the command, so the last flash has
				// finished its fade.
				end_ = true;
			}
		}
	}

}
