/*
 * Opens a congratulation popup with a white title and a single OK button on entry. The state waits
 * until OK is pressed, which plays the select sound and finishes; there is no back-key or update
 * handling.
 */
using UnityEngine;
using System.Collections.Generic;
using HutongGames.PlayMaker;

namespace ellania.Home
{
	[ActionCategory("Home")]
	public class HomeTournamentResultPopupState : FsmStateAction
	{
		public HomeTournamentResultPopupState() {}

		public override void OnEnter()
		{
			_openWindow();
		}

		private void _openWindow()
		{
			string title = "おめでとうございます！";
			string message = "第一次予選を通過しました！\n\n予選通過報酬はプレゼントボックスからご確認ください。\n\n次予選も頑張ってください！";

			var CallbackList = new List< KeyValuePair< PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate > >();
			CallbackList.Add( new KeyValuePair< PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate >( PopupWindow.ButtonType.OK, _OKCallback ) );

			GameSystem.instance.popup_window.Open(
					title, 
					Color.white, 
					message, 
					CallbackList 
			);
		}

		private void _OKCallback(tk2dButton in_source)
		{
			ellania.Portal.HomeMain.instance.playSe("select");

			Finish();
		}
	}
}
