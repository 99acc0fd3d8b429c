using UnityEngine;

namespace ellania.Adventure
{
	/// <summary>
	/// アドベンチャーコマンド　キャラを浮かび出させる
	/// </summary>
	public class AdventureCommand_CharaIn : IAdventureCommand
	{
		tk2dSprite sprite_ = null;
		float frame_ = 0.0f;
		
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public AdventureCommand_CharaIn()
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
			// Creates a new character whose id is parsed from in_param1; in_param2 is its resting
			// x, with y and z fixed at 0.
			GameObject chara = in_owner.charactor_field.createCharacter(int.Parse(in_param1));

			chara.transform.localPosition = new Vector3(float.Parse (in_param2, System.Globalization.CultureInfo.InvariantCulture), 0, 0);

			sprite_ = chara.GetComponent<tk2dSprite>();
			
			frame_ = 0f;
			// The colour for frame 0 is set right away, so the sprite never shows at its default
			// colour for a frame.
			sprite_.color = AdventureUtility.getColor(frame_);
		}
		
		/// <summary>
		/// 更新
		/// </summary>
		public void update()
		{
			frame_ += AdventureUtility.adventure_animation_speed;
			sprite_.color = AdventureUtility.getColor(frame_);
		}
		
		/// <summary>
		/// コマンド終了判定
		/// </summary>
		/// <returns>終了 = true. 継続中 = false</returns>
		public bool trigger()
		{
			// Strict comparison: the last update may push frame_ past the maximum, and the colour
			// is sampled there too.
			return AdventureUtility.adventure_animation_frame_max_ < frame_;
		}
		
		/// <summary>
		/// 終了処理
		/// </summary>
		public void final()
		{
			sprite_ = null;
		}
	}

}
