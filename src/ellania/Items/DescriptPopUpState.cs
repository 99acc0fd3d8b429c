/*
 * Shows the selected item's name in orange as the title and its text as the message in the shared
 * popup window, with one OK button. OK, the back button, the listener's back and the Android back
 * key all play the select sound and send Back.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using System.Collections.Generic;
using ellania.Portal;

namespace ellania.Items
{
	[ActionCategory("Menu")]
	public class DescriptPopUpState : FsmStateAction
	{
		private	CreateItemMain		item_main_;

		public DescriptPopUpState()
		{

		}
		
		public override void OnEnter()
		{
			item_main_ = Singleton< CreateItemMain >.instance;
			item_main_.back_button.OnClick += _back;
			item_main_.event_listenr.back += _back;
			item_main_.android_back_key.back += _back;

			List< KeyValuePair< PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate > > l_params =
				new List< KeyValuePair< PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate > >();
			l_params.Add( new KeyValuePair< PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate > ( PopupWindow.ButtonType.OK, _pushOkButton ) );
			
			string title = "<color=orange>" + item_main_.select_data.name + "</color>";
			string message = item_main_.select_data.text;
			GameSystem.instance.popup_window.Open( title, Color.white, message, l_params );
		}

		public override void OnExit()
		{
			item_main_.back_button.OnClick -= _back;
			item_main_.event_listenr.back -= _back;
			item_main_.android_back_key.back -= _back;
			// Exit disables the list mask collider, which ItemsMainState's exit had enabled.
			item_main_.list_mask_collider.enabled = false;
		}

		private void _pushOkButton( tk2dButton in_button )
		{
			item_main_.playSe( "select" );
			Fsm.Event( "Back" );
		}

		private void _back()
		{
			_pushOkButton( null );
			
			// The back routes close the popup themselves; the OK button route does not call Close
			// here.
			GameSystem.instance.popup_window.Close();
		}
	}
}
