/*
 * A PopupWindow variant that, after the base class builds the message and buttons, moves the
 * message text and button group to local positions set in the inspector, both defaulting to the
 * origin.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ellania.ChangeName {
public class NameConfirmPopupWindow : PopupWindow{
	[SerializeField]
	private Transform	message_text_trans_ = null;
	[SerializeField]
	private Transform	button_group_trans_ = null;

	[SerializeField]
	private	Vector3	message_text_posision_ = Vector3.zero;
	[SerializeField]
	private	Vector3	button_group_posision_ = Vector3.zero;
	protected override void setWindow (string in_message, List<KeyValuePair<ButtonType,tk2dButton.ButtonHandlerDelegate>> in_callback)
	{
		base.setWindow (in_message, in_callback);

		message_text_trans_.localPosition = message_text_posision_;
		button_group_trans_.localPosition = button_group_posision_;
	}
}
}
