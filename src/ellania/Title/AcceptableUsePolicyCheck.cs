/*
 * Agreement popup layout that also places its yes and no buttons mirrored about x = 0.
 */
using UnityEngine;

namespace ellania.Title
{
	public class AcceptableUsePolicyCheck : PopupWindowParameter
 	{
		[SerializeField]
		private Transform yes_button_;
		[SerializeField]
		private Transform no_button_;
		[SerializeField]
		private float button_x_ = 125.0f;

		public void updateButton(){
			var tmp_pos = yes_button_.transform.localPosition;
			// With button_x_ at 125, yes goes to x -125 and no goes to 125; y is kept and z is
			// forced to -1.
			yes_button_.transform.localPosition = new Vector3( -button_x_ , tmp_pos.y , -1.0f );
			tmp_pos = no_button_.transform.localPosition;
			no_button_.transform.localPosition = new Vector3(	button_x_ , tmp_pos.y , -1.0f );

		}
	}
}
