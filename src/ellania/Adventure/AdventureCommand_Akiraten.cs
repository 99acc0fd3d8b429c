/*
 * Fades the background's white overlay to a target alpha and finishes when that fade stops; the
 * overlay itself runs the fade, so update has nothing to do.
 */
using UnityEngine;

namespace ellania.Adventure {
	public class AdventureCommand_Akiraten : IAdventureCommand
	{
		private AdventureSystemMain owner_;
		private FadeQuad white_fade_;
		
		/// <summary>
		/// 初期化
		/// </summary>
		public void init(AdventureSystemMain in_owner, string in_param1, string in_param2) {
			owner_ = in_owner;
			
			white_fade_ = owner_.back_ground_field.back_change_white_fade;
			
			// Both values parse with the invariant culture, so "0.5" reads the same on any locale.
			// Alpha is clamped to 0 to 1 and time to 0 to 10, so "15" becomes 10.
			float out_alpha = Mathf.Clamp(float.Parse(in_param1, System.Globalization.CultureInfo.InvariantCulture), 0.0f, 1.0f);
			float time = Mathf.Clamp(float.Parse(in_param2, System.Globalization.CultureInfo.InvariantCulture),0f , 10f);
			// A zero time only logs an error; the fade is still started.
			if(time == 0f)
			{
				Debug.LogError("背景明転時間 0 は終了しないよ？");
			}
			
			white_fade_.FadeAlphaTo(out_alpha, time);
		}

		/// <summary>
		/// 更新
		/// </summary>
		public void update() {
		}

		/// <summary>
		/// 終了判定
		/// </summary>
		public bool trigger() {
			return !white_fade_.is_fading;
		}

		/// <summary>
		/// 終了処理
		/// </summary>
		public void final() {
			white_fade_ = null;
			owner_ = null;
		}
	}
}
