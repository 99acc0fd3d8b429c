/*
 * PlayMaker action that shows error_message_ in the shared GameSystem popup with one OK button and
 * finishes only when that button is pressed, so the state stays active until then.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using ellania;
using MiniJSON;
using ellania.Tutorial;
using ellania.State;
using System.Collections.Generic;

namespace ellania.Title
{
	/// <summary>
	/// assetのロードに失敗した場合の表示
	/// </summary>
	[ActionCategory("Title")]
	public class AssetSystemDataDownloadErrorState : FsmStateAction
	{
		/// <summary>
		/// Public field; this default text is shown unless another value is assigned.
		/// </summary>
		public string error_message_ = "connection error.";

		public override void OnEnter()
		{
			List<KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>> list = new List<KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>>();
			list.Add(new KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>( PopupWindow.ButtonType.OK, _pushCallback) );

			GameSystem.instance.popup_window.Open( error_message_, list );
		}

		private void _pushCallback(tk2dButton in_source)
		{
			Finish();
		}
	}
}
