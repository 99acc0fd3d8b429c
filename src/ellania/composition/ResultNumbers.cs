/*
 * Shows a current value and, when it is positive, an added amount with a symbol and bracket. The
 * symbol is placed left of the bracket by the width of the plus number's digits.
 */
using UnityEngine;

namespace ellania.composition
{
	public class ResultNumbers : MonoBehaviour
	{
		[SerializeField]
		private SpriteNumber now_data_, plus_data_;
		[SerializeField]
		private GameObject symbol_;
		[SerializeField]
		private Transform parenthe_;
		
		[SerializeField]
		private float right_margin_ = 4f;
		[SerializeField]
		private float parenthe_margin_ = 7f;

		float offset_;
		int digit_;

		public void SetData(int in_now, int in_plus)
		{
			now_data_.number = in_now;
			// The plus group only appears when in_plus is at least 1; with 0 only the current
			// value is shown.
			if(in_plus > 0)
			{
				Active(true);
				plus_data_.number = in_plus;
				offset_ = plus_data_.horizontal_offset;
				digit_ = plus_data_.valid_digit;
				// Example: with bracket x 100, margins 4 and 7, and two digits of offset 10, the
				// symbol lands at 100 - 4 - 7 - 20 = 69.
				symbol_.transform.localPosition = new Vector3(parenthe_.localPosition.x - right_margin_ - parenthe_margin_ - digit_ * offset_, symbol_.transform.localPosition.y, symbol_.transform.localPosition.z);
			}
			else
			{
				Active(false);
			}
		}

		void Active(bool in_flg)
		{
			plus_data_.gameObject.SetActive(in_flg);
			symbol_.SetActive(in_flg);
			parenthe_.gameObject.SetActive(in_flg);
		}
	}
}
