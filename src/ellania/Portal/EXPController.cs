/*
 * Shows experience progress: SetEXP stores current and maximum, then writes the remaining amount
 * as text and clips the gauge sprite to the filled share.
 */
using UnityEngine;

namespace ellania.Portal {
	public class EXPController : MonoBehaviour {
		[SerializeField]
		private tk2dClippedSprite _gauge;
		[SerializeField]
		private TextMesh _next_exp;


		public int _exp_max {
			get;
			private set;
		}
		
		public int _exp_current {
			get;
			private set;
		}
		
		public void SetEXP(int in_current, int in_max)
		{
			_exp_max = in_max;
			_exp_current = in_current;

			setNextEXP();

			setGauge();
		}
		
		private void setGauge()
		{
			var l_gauge = (float)_exp_current / (float)_exp_max;
			
			if(l_gauge <= 0f)
				l_gauge = 0f;
			else if(l_gauge >= 1f)
				l_gauge = 1f;
			
			_gauge.ClipRect = new Rect(0f, 0f, l_gauge, 1f);
		}
		
		private void setNextEXP()
		{
			// The remainder is clamped at zero, so 80 of 100 shows 20 and 120 of 100 shows 0.
			var l_next = _exp_max - _exp_current;
			
			if(l_next < 0)
				l_next = 0;
			
			_next_exp.text = string.Empty + l_next;
		}
	}
}
