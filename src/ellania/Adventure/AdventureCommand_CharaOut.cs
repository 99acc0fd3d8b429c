using UnityEngine;

namespace ellania.Adventure
{
	/// <summary>
	/// アドベンチャーコマンド　キャラを消えさせる
	/// </summary>
	public class AdventureCommand_CharaOut : IAdventureCommand
	{
		/// オーナー
		private AdventureSystemMain owner_ = null;

		/// キャラクターID
		private int character_id_ = 0;

		tk2dSprite sprite_ = null;
		float frame_ = 0.0f;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public AdventureCommand_CharaOut()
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
			character_id_ = int.Parse(in_param1);
			// The sprite comes from the shown character with the parsed id and fades from the maximum
			// frame down to below zero.
			GameObject chara = in_owner.charactor_field.getCharactor(character_id_).gameObject;
		
			sprite_ = chara.GetComponent<tk2dSprite>();
			
			frame_ = AdventureUtility.adventure_animation_frame_max_;
			sprite_.color = AdventureUtility.getColor(frame_);
		}
		
		/// <summary>
		/// 更新
		/// </summary>
		public void update()
		{
			frame_ -= AdventureUtility.adventure_animation_speed;
			sprite_.color = AdventureUtility.getColor(frame_);
		}
		
		/// <summary>
		/// コマンド終了判定
		/// </summary>
		/// <returns>終了 = true. 継続中 = false</returns>
		public bool trigger()
		{
			// Ends once frame_ drops below 0, which may be one speed step under it.
			return frame_ < 0;
		}
		
		/// <summary>
		/// 終了処理
		/// </summary>
		public void final()
		{
			// The id stored in init picks which character is deleted.
			owner_.charactor_field.deleteCharactor(character_id_);

			owner_ = null;
			sprite_ = null;
		}
	}

}
