/*
 * PlayMaker action that shows error_message_ in a popup with a single OK button. Pressing it is
 * the only path to Finish, so the state machine waits here until the player confirms.
 */
using System.Collections.Generic;
using HutongGames.PlayMaker;
using UnityEngine;

namespace ellania.Boot
{
	[ActionCategory("Boot")]
	public class BootErrorState : FsmStateAction
	{
		public string error_message_ = "connection error.";
		
		public BootErrorState()
		{
		}

		public override void OnEnter()
		{
			List<KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>> list = new List<KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>>();
			list.Add( new KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>( PopupWindow.ButtonType.OK, _pushCallback) );
			GameSystem.instance.popup_window.Open( error_message_, list );
		}

		private void _pushCallback( tk2dButton in_source )
		{
			Finish();
		}
	}
}
