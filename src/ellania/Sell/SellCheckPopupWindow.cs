/*
 * Confirmation popup for selling: it shows the sale and ring totals, adds a warning line only when
 * the ring total is positive, then opens the base popup with the given buttons.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ellania.Sell
{
	public class SellCheckPopupWindow : PopupWindow
	{
		[SerializeField]
		GameObject warning_object_;


		[SerializeField]
		TextMesh gren_num_;

		[SerializeField]
		TextMesh ring_num_;

		[SerializeField]
		Transform message_root_;

		public void open(int in_sell, int in_ring , sellType in_sell_type, List<KeyValuePair<ButtonType, tk2dButton.ButtonHandlerDelegate>> list)
		{
			// Only the warning text depends on sell type; the confirmation message is fixed.
			var in_warning_message = in_sell_type == sellType.BattlePiece ? "レア以上のバトルピースが含まれています。" : "レア以上のカードが含まれています。";
			open(in_sell, in_ring, in_warning_message, "よろしいですか？", list);
		}		
		
		public void open(int in_sell, int in_ring, string in_warning_message, string in_message, List<KeyValuePair<ButtonType, tk2dButton.ButtonHandlerDelegate>> list)
		{
			gren_num_.text = in_sell.ToString();
			ring_num_.text = in_ring.ToString();
			// A positive ring total shows the warning and puts the message root at the origin;
			// otherwise the warning hides and the message root moves up 19 units.
			if(0 < in_ring)
			{
				warning_object_.GetComponent<TextMesh>().text = in_warning_message;
				warning_object_.SetActive(true);
				message_root_.localPosition = new Vector3();
			}
			else
			{
				warning_object_.SetActive(false);
				message_root_.localPosition = new Vector3(0,19,0); 
			}
			Open(in_message, list);
		}

		protected override void setWindow(string in_message, List<KeyValuePair<ButtonType, tk2dButton.ButtonHandlerDelegate>> in_callback)
		{
			// Each button gets both the caller's handler and pushCallback; the list must hold no
			// more entries than button_list_ has buttons.
			callback_list_ = in_callback;
			int count = 0;
			foreach(var obj in callback_list_)
			{
				button_list_[count].gameObject.SetActive(true);
				button_list_[count].ButtonPressedEvent += obj.Value;
				button_list_[count].ButtonPressedEvent += pushCallback;
				++count;
			}
		}
	}
}
