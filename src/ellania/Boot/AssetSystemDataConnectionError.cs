/*
 * PlayMaker action that opens a popup showing error_message_ with one OK button. The action
 * finishes only when that button is pressed, so the FSM stays in this state until then.
 */
using HutongGames.PlayMaker;
using System.Collections.Generic;
using UnityEngine;

namespace ellania.Boot
{
	[ActionCategory("Boot")]
	public class AssetSystemDataConnectionError : FsmStateAction
	{
		public string error_message_ = "connection error.";
		
		public AssetSystemDataConnectionError()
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
