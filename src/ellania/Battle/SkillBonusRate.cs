using UnityEngine;

namespace ellania.Battle {
	/// <summary>
	/// スキルボーナスレート
	/// </summary>
	public class SkillBonusRate : MonoBehaviour {
		// 数値:
		[SerializeField]
		private SpriteNumberLite number_ = null;

		// 「+」記号:
		[SerializeField]
		private tk2dSprite plus_ = null;

		// 「%」記号:
		[SerializeField]
		private tk2dSprite percent_ = null;

		/// <summary>
		/// 色を取得/設定する
		/// </summary>
		public Color color {
			// The number's color stands for the whole display, which holds because the setter
			// writes the same color to all three parts.
			get {
				return this.number_.color;
			}
			set {
				this.SetColor(value);
			}
		}

		/// <summary>
		/// 数値を設定する
		/// </summary>
		/// <param name="number">数値</param>
		public void Set(int number) {
			// 数値
			this.number_.number = number;

			// 「+」記号の位置を設定する
			var plus_position = this.plus_.transform.localPosition;
			// The plus sign goes to the left edge of the number, which means the number grows
			// leftward from its own position; so '+' stays next to the first digit whatever the
			// digit count.
			plus_position.x = this.number_.transform.localPosition.x - this.number_.GetDrawWidth();
			this.plus_.transform.localPosition = plus_position;
		}

		/// <summary>
		/// 色を設定する
		/// </summary>
		/// <param name="color">色</param>
		private void SetColor(Color color) {
			// 数値
			this.number_.color = color;

			// 「+」記号
			this.plus_.color = color;

			// 「%」記号
			this.percent_.color = color;
		}
	}
}
