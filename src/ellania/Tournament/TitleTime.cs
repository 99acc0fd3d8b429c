/*
 * Shows a time number and shifts the labels around it so they stay clear of the digits. Awake
 * records each label's starting x. setTime moves the first label left and the rest right by
 * space_x_ for each digit beyond the first.
 */
using UnityEngine;

namespace ellania.Tournament {
	/// <summary>
	/// コンティニューまでの時間表示クラス
	/// </summary>
	public class TitleTime : MonoBehaviour {

		[SerializeField]
		private Transform[] label_trans_;
		[SerializeField]
		private NumberSpriteManager num_;

		[SerializeField]
		private float space_x_ = 10.0f;


		private float[] label_first_pos_x_;

		private void Awake() {
			label_first_pos_x_ = new float[label_trans_.Length];
			for(int i = 0; i < label_trans_.Length; ++i) {
				label_first_pos_x_[i] = label_trans_[i].localPosition.x;
			}
		}

		/// <summary>
		/// 時間をセットする
		/// </summary>
		public void setTime(int in_time) {
			// Values are clamped to the range 1 through Constants.kMaxTournamentTime before
			// display.
			if(in_time <= 0) { in_time = 1; }
			if(in_time > Constants.kMaxTournamentTime) { in_time = Constants.kMaxTournamentTime; }
			
			num_.SetNumberSprite(in_time);

			int digit_count = in_time.ToString().Length;
			// With the default of 10, a value of 25 has two digits, so the labels move 10 units;
			// 125 would move them 20.
			float space_x = space_x_ * (digit_count - 1);
			for(int i = 0; i < label_trans_.Length; ++i) {
				Vector3 pos = label_trans_[i].localPosition;
				float x = (i == 0) ? label_first_pos_x_[i] - space_x : label_first_pos_x_[i] + space_x;
				label_trans_[i].localPosition = new Vector3(x, pos.y, pos.z);
			}
		}
		
		
	}
}
