/*
 * Popup variant with a title: open writes the title text, then hands the message and button list
 * to the base Open.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ellania.Training
{
	public class TrainingProductionPopupWindow : PopupWindow
	{
		public FadeQuad popup_mask_;
		[SerializeField]
		private TextMesh title_mesh_;
		
		public void open(string in_title, string in_message, List<KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>> list)
		{
			title_mesh_.text = in_title;
			Open(in_message, list);
		}
	}
}
