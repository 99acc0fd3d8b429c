using UnityEngine;
using System.Collections.Generic;
using MiniJSON;

namespace ellania.Boss {
/// <summary>
/// Item popup: sets the icon and name, then opens the base popup.
/// </summary>
public class BossInfoItemPopup : PopupWindow{

	[SerializeField]
	TextMesh	name_text_;

	[SerializeField]
	ItemIcon	icon_;

	public	void	Open(string in_message, string in_name, 
	                     List<KeyValuePair<ButtonType, tk2dButton.ButtonHandlerDelegate>> in_callback){
		// The icon is always set with the fixed arguments 0 and 4, whatever name is passed.
		icon_.setItem(0, 4);
		name_text_.text = in_name;
		base.Open (in_message, in_callback);
	}
}

}
