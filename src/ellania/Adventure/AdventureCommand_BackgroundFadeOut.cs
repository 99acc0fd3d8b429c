/*
 * Darkens the background tint from white to black in steps of 0.1 per update, with alpha held at
 * 1, and reports completion once brightness reaches 0.
 */
using UnityEngine;

namespace ellania.Adventure { 
	public class AdventureCommand_BackgroundFadeOut : IAdventureCommand
	{
		private AdventureSystemMain owner_;
		private float color_;
		
		/// <summary>
		/// 初期化
		/// </summary>
		public void init(AdventureSystemMain in_owner, string in_param1, string in_param2)
		{
			owner_ = in_owner;
			// Only the start value is set here; the tint first changes on the first update, which
			// already applies 0.9.
			color_ = 1.0f;
		}

		/// <summary>
		/// 更新
		/// </summary>
		public void update()
		{
			color_ -= 0.1f;
			if(color_ <= 0) {
				color_ = 0;
			}
			
			owner_.back_ground_field.bg_color = new Color(color_, color_, color_, 1.0f);
		}

		/// <summary>
		/// 終了判定
		/// </summary>
		public bool trigger()
		{
			return color_ <= 0;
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
