/*
 * Takes a shown character out while fading it. init looks up the character by id, sets the stop
 * point LOWER_POSTION below its current local position and starts the frame at
 * adventure_animation_frame_max_. Each update lowers the frame by the animation speed, sets the
 * colour from getColor and sets the position to the stop point minus getPositionY. trigger ends
 * the command once the frame drops below zero, and final deletes the character by its saved id.
 */
using UnityEngine;

namespace ellania.Adventure
{
	/// <summary>
	/// アドベンチャーコマンド　下にキャラを消えさせる
	/// </summary>
	public class AdventureCommand_CharaLowerOut : IAdventureCommand
	{
		/// <summary>
		/// Offset in local units, added to y only.
		/// </summary>
		const float LOWER_POSTION = -300.0f;

		AdventureSystemMain owner_ = null;
		int character_id_ = 0;

		tk2dSprite sprite_ = null;
		float frame_ = 0.0f;
		Vector3 stop_position_ = Vector3.zero;
		Transform character_transform_ = null;
		
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public AdventureCommand_CharaLowerOut()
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
			
			GameObject chara = owner_.charactor_field.getCharactor(character_id_).gameObject;
			
			character_transform_ = chara.transform;
			
			// Only y changes: a character at (120, 0, 0) gets a stop point of (120, -300, 0),
			// while x and z are kept as they were.
			stop_position_ = new Vector3(character_transform_.localPosition.x, character_transform_.localPosition.y + LOWER_POSTION, character_transform_.localPosition.z);
			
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
			
			character_transform_.localPosition = stop_position_ - AdventureUtility.getPositionY(frame_);
		}
		
		/// <summary>
		/// コマンド終了判定
		/// </summary>
		/// <returns>終了 = true. 継続中 = false</returns>
		public bool trigger()
		{
			return frame_ < 0;
		}
		
		/// <summary>
		/// 終了処理
		/// </summary>
		public void final()
		{
			owner_.charactor_field.deleteCharactor(character_id_);
			owner_ = null;
			sprite_ = null;
			character_transform_ = null;
		}
	}
	
}
