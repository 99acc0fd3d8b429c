/*
 * Drives the special attack gauge bar and its background animation from a current and maximum
 * value. The animation takes the ratio, and a maximum of 0 or less gives a rate of 0 instead of
 * dividing. Example: 3 of 12 gives 0.25.
 */
using UnityEngine;
using ellania.Battle;

namespace ellania.Tournament.Setting
{
	/// <summary>
	/// 特攻ゲージ.
	/// </summary>
	public class CaltavanGauge : MonoBehaviour {
		[SerializeField] private ClippedSpriteBarGauge main_gauge_;//ゲージ本体.
		[SerializeField] private GutsGaugeAnimation guts_gauge_animation_;//背景アニメーション.

		//初期化.
		public void Initialize(){
			guts_gauge_animation_.Initalize ();
		}

		//ゲージ更新.
		public void setGuts( int in_guts, int in_max ){
			main_gauge_.max = in_max;
			main_gauge_.now = in_guts;
			guts_gauge_animation_.SetRate (in_max > 0 ? (float)in_guts / (float)in_max : 0.0f);
		}
	}
}
