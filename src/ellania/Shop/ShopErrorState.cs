/*
 * A PlayMaker shop state that, on entering, logs the message held by the client communication
 * object and shows it in the game's popup window with a single OK button; pressing OK finishes the
 * state.
 */
using UnityEngine;
using System.Collections.Generic;
using HutongGames.PlayMaker;

namespace ellania.Shop
{    /// <summary>
	/// Shop System - エラー表示
	/// </summary>
	[ActionCategory("Shop")]
	public class ShopErrorState : FsmStateAction
	{
		/// <summary>
		/// 開始初期化
		/// </summary>
		public override void OnEnter()
		{
			var l_message = GameSystem.instance.cliant_comm.getMessage();
			Debug.Log("l_message:" + l_message);
			
			var l_button_list = new List<KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>>();
			l_button_list.Add(new KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>(PopupWindow.ButtonType.OK, _pushCallback));
			GameSystem.instance.popup_window.Open(l_message, l_button_list);
		}
		
		private void _pushCallback(tk2dButton in_source)
		{
			Finish();
		}
	}	
}
