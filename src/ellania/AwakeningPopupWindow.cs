/*
 * Popup window that also shows a consumption amount, written as plain decimal text by
 * setGrenAmount.
 */
using UnityEngine;

namespace ellania
{
	namespace Awakening
	{
		public class AwakeningPopupWindow : PopupWindow
		{
			[SerializeField]
			private TextMesh consumption_amount_ = null;

			public void setGrenAmount(int in_gren)
			{
				consumption_amount_.text = in_gren.ToString ();

			}
		}
	}
}
