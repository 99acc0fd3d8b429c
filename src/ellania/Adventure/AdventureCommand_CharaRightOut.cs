/*
 * Takes a shown character out by running the right-entry animation in reverse. init finds the
 * character by id, keeps its current local position as the stop point and starts the frame at
 * adventure_animation_frame_max_. Each update lowers the frame by the animation speed, sets the
 * colour from getColor and sets the position to the stop point plus getPosition. trigger reports
 * done below zero, and final deletes the character from the field by the saved id.
 */
using UnityEngine;

namespace ellania.Adventure
{
	/// <summary>
	/// アドベンチャーコマンド　右にキャラを消えさせる
	/// </summary>
	public class AdventureCommand_CharaRightOut : IAdventureCommand
	{
		AdventureSystemMain owner_ = null;
		int character_id_ = 0;

		tk2dSprite sprite_ = null;
		float frame_ = 0.0f;
		Vector3 stop_position_ = Vector3.zero;
		Transform character_transform_ = null;
		
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public AdventureCommand_CharaRightOut()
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
			
			// The stop point is read before any movement, so the offset is applied around where
			// the character stood when the command began.
			stop_position_ = character_transform_.localPosition;
			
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
			
			character_transform_.localPosition = stop_position_ + AdventureUtility.getPosition(frame_);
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
			// Removal needs owner_ and character_id_ from init, so final must not run before init.
			owner_.charactor_field.deleteCharactor(character_id_);
			owner_ = null;
			sprite_ = null;
			character_transform_ = null;
		}
	}
	
}
