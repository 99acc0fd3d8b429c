/*
 * Brightens the background tint from black to white in steps of 0.1 per update, with alpha held at
 * 1, and reports completion once brightness reaches 1.
 */
using UnityEngine;

namespace ellania.Adventure {	
	public class AdventureCommand_BackgroundFadeIn : IAdventureCommand {
		private AdventureSystemMain owner_;
		private float color_;
		
		/// <summary>
		/// 初期化
		/// </summary>
		public void init(AdventureSystemMain in_owner, string in_param1, string in_param2) {
			owner_ = in_owner;
			color_ = 0f;
		}

		/// <summary>
		/// 更新
		/// </summary>
		public void update() {
			color_ += 0.1f;
			// Clamping to exactly 1 keeps the tint in range and lets trigger's check succeed.
			if(1.0f <= color_) {
				color_ = 1;
			}
			
			owner_.back_ground_field.bg_color = new Color(color_, color_, color_, 1.0f);
		}

		/// <summary>
		/// 終了判定
		/// </summary>
		public bool trigger() {
			return 1.0f <= color_;
		}

		/// <summary>
		/// 終了処理
		/// </summary>
		public void final() {
			owner_ = null;
		}
	}
}
