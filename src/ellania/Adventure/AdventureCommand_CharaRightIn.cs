/*
 * Creates a character and fades it in next to a fixed stop point. init creates the character whose
 * id is the first parameter and reads the stop x from the second. Each update advances the frame
 * by the animation speed, sets the sprite colour from getColor and places the character at the
 * stop point plus getPosition of that frame. The command ends once the frame passes
 * adventure_animation_frame_max_.
 */
using UnityEngine;

namespace ellania.Adventure
{
	/// <summary>
	/// アドベンチャーコマンド　右からキャラを浮かび出させる
	/// </summary>
	public class AdventureCommand_CharaRightIn : IAdventureCommand
	{
		tk2dSprite sprite_ = null;
		float frame_ = 0.0f;
		Vector3 stop_position_ = Vector3.zero;
		Transform character_transform_ = null;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public AdventureCommand_CharaRightIn()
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
			GameObject chara = in_owner.charactor_field.createCharacter(int.Parse(in_param1));

			character_transform_ = chara.transform;

			stop_position_ = new Vector3(float.Parse (in_param2, System.Globalization.CultureInfo.InvariantCulture), 0, 0);

			sprite_ = chara.GetComponent<tk2dSprite>();
			
			// The colour is set here so the sprite shows the frame-zero colour before the first
			// update; its position is set only from update onward.
			frame_ = 0f;
			sprite_.color = AdventureUtility.getColor(frame_);
		}
		
		/// <summary>
		/// 更新
		/// </summary>
		public void update()
		{
			frame_ += AdventureUtility.adventure_animation_speed;
			sprite_.color = AdventureUtility.getColor(frame_);
			
			character_transform_.localPosition = stop_position_ + AdventureUtility.getPosition(frame_);
		}
		
		/// <summary>
		/// コマンド終了判定
		/// </summary>
		/// <returns>終了 = true. 継続中 = false</returns>
		public bool trigger()
		{
			return AdventureUtility.adventure_animation_frame_max_ < frame_;
		}
		
		/// <summary>
		/// 終了処理
		/// </summary>
		public void final()
		{
			sprite_ = null;
			character_transform_ = null;
		}
	}

}
