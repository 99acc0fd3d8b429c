/*
 * Shows the player's rank with an experience gauge, and AP with a gauge and a countdown text.
 * setAp stores two times whose difference is the remaining recovery time in milliseconds. Update
 * lowers that difference by one second for each full second of frame time and redraws the text.
 * The component disables itself once AP is at or above max, which stops Update until setAp enables
 * it again.
 */
using UnityEngine;

namespace ellania.Portal
{
	public class StatusWindow : MonoBehaviour
	{
		/// <summary>
		/// Milliseconds per second; times here are in milliseconds.
		/// </summary>
		const int kSec = 1000;

		[SerializeField] private SpriteNumber current_runk_;
		[SerializeField] private SpriteScaleBarGauge exp_gauge_;

		[SerializeField] private SpriteNumber current_ap_;
		[SerializeField] private SpriteNumber max_ap_;
		[SerializeField] private SpriteScaleBarGauge ap_gauge_;
		[SerializeField] private TextMesh ap_recovery_time_text_;

		/// <summary>
		/// The countdown shown is base_time_ minus ap_recovery_time_; Update lowers base_time_.
		/// </summary>
		long base_time_ = 0;
		long ap_recovery_time_ = 0;
		float temp_time_ = 0.0f;

		public void setRank(int in_rank, int in_current, int in_next)
		{
			current_runk_.number = in_rank;
			// Floating-point division, so the gauge fills in proportion. For
			// example, 50/100 gives 0.5 and 100/100 gives 1. If in_next is 0, the gauge is 0.
			exp_gauge_.length = in_next > 0 ? (float)in_current / in_next : 0.0f;
		}

		public void setAp(int in_current, int in_max, long in_time, long in_current_time)
		{
			current_ap_.number = in_current;
			max_ap_.number = in_max;

			// Also floating-point division, so the gauge fills in proportion to in_max. If
			// in_max is 0, the gauge is 0.
			ap_gauge_.length = in_max > 0 ? (float)in_current / in_max : 0.0f;

			ap_recovery_time_ = in_time;
			base_time_ = in_current_time;
			// Clears the sub-second accumulator so the first tick comes one full second after this
			// call.
			temp_time_ = 0.0f;

			// The return value becomes enabled, so Update runs only while AP is below max.
			enabled = _setRemainderTimeText(base_time_ - ap_recovery_time_);
		}

		void Update()
		{
			temp_time_ += Time.deltaTime;
			if (temp_time_ >= 1.0f)
			{
				// Subtracts one instead of resetting, keeping the remainder; for example, 1.25
				// becomes 0.25.
				temp_time_--;
				base_time_ -= kSec;
				enabled = _setRemainderTimeText(base_time_ - ap_recovery_time_);
			}
		}

		private bool _setRemainderTimeText(long in_time)
		{
			// The text is shown and the countdown continues only while current AP is below max;
			// otherwise the text is hidden.
			if (current_ap_.number < max_ap_.number)
			{
				ap_recovery_time_text_.gameObject.SetActive(true);
				ap_recovery_time_text_.text = _getRemainderTime(base_time_ - ap_recovery_time_);
				return true;
			}
			else
				ap_recovery_time_text_.gameObject.SetActive(false);

			return false;
		}

		private string _getRemainderTime(long in_time)
		{
			if (in_time <= 0)
				return "あと 0:00";

			// For example, 125000 ms gives sec 125 and min 2, shown as "あと 2:05". Minutes are
			// taken modulo 10, and values at or below 0 show 0:00.
			long sec = in_time / kSec;
			long min = sec / 60;
			return string.Concat("あと ", min % 10, ":", (sec % 60).ToString("D2"));
		}
	}
}
