using UnityEngine;

namespace ellania.Adventure
{
	/// <summary>
	/// アドベンチャーコマンド　キャラクターシェイク
	/// </summary>
	public class AdventureCommand_CharaShake : IAdventureCommand
	{
		/// キャラクタートランスフォーム
		Transform character_transform_ = null;

		/// 待ち時間
		int frame_ = 0;
	
		/// シェイク幅
		int size_ = 0;
		
		/// 終了フラグ
		bool is_end_ = false;

		/// 元の座標
		Vector3 base_position_ = Vector3.zero;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public AdventureCommand_CharaShake(int in_size)
		{
			// Amplitude comes from the constructor rather than the script, so each instance has a
			// fixed size.
			size_ = in_size;
		}
		
		/// <summary>
		/// 初期化
		/// </summary>
		/// <param name="in_owner">In_owner.</param>
		/// <param name="in_param1">In_param1.</param>
		/// <param name="in_param2">In_param2.</param>
		public void init(AdventureSystemMain in_owner, string in_param1, string in_param2)
		{
			character_transform_ = in_owner.charactor_field.getCharactor(int.Parse(in_param1)).transform;
			
			// Base position captured once; every frame is offset from it.
			base_position_ = character_transform_.localPosition;

			frame_ = 0;
			is_end_ = false;
		}
		
		/// <summary>
		/// 更新
		/// </summary>
		public void update()
		{
			frame_ ++;

			Vector3 pos = base_position_ + AdventureUtility.getRolling(AdventureUtility.adventure_shake_frame_max_, frame_, size_);

			// z is forced to 0, so any earlier depth is lost while shaking and afterward.
			character_transform_.localPosition = new Vector3(pos.x, pos.y, 0.0f);
			
			// Ends one frame after adventure_shake_frame_max_ is reached.
			if (AdventureUtility.adventure_shake_frame_max_ < frame_)
			{
				is_end_ = true;
			}
		}
		
		/// <summary>
		/// コマンド終了判定
		/// </summary>
		/// <returns>終了 = true. 継続中 = false</returns>
		public bool trigger()
		{
			return is_end_;
		}
		
		/// <summary>
		/// 終了処理
		/// </summary>
		public void final()
		{
			character_transform_ = null;
		}


	}

}
