/*
 * Shows current and maximum AP, a fill gauge and a countdown to the next recovery. SetAP writes
 * the numbers, turns the recovery time into an absolute deadline and decides whether the countdown
 * runs. While it runs, Update calls setTimeCount every frame, which redraws the timer and adds one
 * AP each time the TimeLimitCalculation reports zero. setGauge follows every AP change.
 */
using UnityEngine;
using System;

namespace ellania.Portal {
	public class APController : MonoBehaviour {
		[SerializeField]
		private TextMesh _max_ap_num_text;
		[SerializeField]
		private TextMesh _current_ap_num_text;
		[SerializeField]
		private GameObject _time_count_down_group;
		[SerializeField]
		private TextMesh _ap_recovery_time;
		[SerializeField]
		private tk2dClippedSprite _gauge;
		[SerializeField]
		private int _recover_time_range = 8;
		
		private TimeLimitCalculation _time_calculation = new TimeLimitCalculation();
		
		private int _count_down_minites;
		private int _count_down_seconds;
		private long _end_time;

		private bool _is_count_down;
		private bool _is_count_up;
		
		
		public int _ap_max {
			get;
			private set;
		}
		
		public int _ap_current {
			get;
			private set;
		}
		
		public int _ap_recover_time_range {
			get { return _recover_time_range;}
		}
		
		public void SetAP(int in_current, int in_max, int in_max_recover_time){
			_ap_max = in_max;
			_ap_current = in_current;

			_max_ap_num_text.text = _ap_max.ToString();
			_current_ap_num_text.text = _ap_current.ToString();
			
			TimeLimitCalculation l_time_calculation = new TimeLimitCalculation();
			DateTime l_recover_end_date = DateTime.UtcNow.AddSeconds(in_max_recover_time);
			
			Debug.Log("l_recover_end_date : " + l_recover_end_date);
			
			// The deadline is stored as whole seconds after utc_time_default, the form
			// getTimeCountDown reads, so now plus 300 seconds becomes that instant's second count.
			_end_time = (long)l_recover_end_date.Subtract (l_time_calculation.utc_time_default).TotalSeconds;

			// Above the maximum the number turns yellow and no countdown runs; at exactly the
			// maximum it stays white but the timer is hidden too.
			if (_ap_current <= _ap_max) 
			{
				_current_ap_num_text.color = Color.white;
				_is_count_down = _ap_current < _ap_max ? true : false;
				_time_count_down_group.SetActive(_is_count_down);
			} 
			else 
			{
				_current_ap_num_text.color = Color.yellow;
				_is_count_down = false;
				_time_count_down_group.SetActive(false);
			}
			
	        setGauge();
		}
		
		void Update()
		{
			if(_is_count_down == true)
				setTimeCount();
		}
		
		//	タイマー処理	--------------------------------------
		private void setTimeCount()
		{
			_time_calculation.getTimeCountDown(_end_time, _recover_time_range, out _count_down_minites, out _count_down_seconds);
			
			// Seconds are padded to two digits and minutes are not, so 3 minutes 7 seconds shows
			// as 3:07.
			_ap_recovery_time.text = _count_down_minites.ToString () + ":" + (_count_down_seconds < 10 ? "0" + _count_down_seconds.ToString () : _count_down_seconds.ToString ());
			
			// _is_count_up latches so that all frames reading 0:00 add only one AP; any non-zero
			// reading clears it for the next cycle.
			if (_count_down_minites == 0 && _count_down_seconds == 0) {
				if (_is_count_up == false) {
					_is_count_up = true;
					
					_ap_current++;
					_current_ap_num_text.text = _ap_current.ToString();
					setGauge();
					
					if(_ap_current >= _ap_max){
						_is_count_down = false;
						_time_count_down_group.SetActive(false);
					}
				}
			} else {
				_is_count_up = false;
			}
		}

		private void setGauge()
		{
			// Float division gives the filled share, e.g. 3 of 10 AP clips the sprite to 0.3 of
			// its width, clamped to the 0 to 1 range.
			var l_gauge = (float)_ap_current / (float)_ap_max;
			
			if(l_gauge <= 0f)
				l_gauge = 0f;
			else if(l_gauge >= 1f)
				l_gauge = 1f;
			
			_gauge.ClipRect = new Rect(0f, 0f, l_gauge, 1f);
		}
	}
}
