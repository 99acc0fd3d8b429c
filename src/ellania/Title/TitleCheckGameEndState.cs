/*
 * Asks the player to confirm quitting with a yes/no popup from the game system. Yes plays a sound
 * and finishes the state. No, or the Android back key, plays the cancel sound, unhooks the back
 * key and stores "Cancel", which OnUpdate sends once the popup is no longer active.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ellania.Title
{
	[HutongGames.PlayMaker.ActionCategory("Title")]
	public class TitleCheckGameEndState : HutongGames.PlayMaker.FsmStateAction
	{
		private GameSystem game_system_ = null;
		private TitleMain title_main_ = null;
		private string event_name_ = string.Empty;

		public override void OnEnter()
		{
			game_system_ = GameSystem.instance;
			title_main_ = TitleMain.instance;

			// Hooked here and removed in _noCallback, so both "no" paths, the button and _back,
			// drop the subscription.
			title_main_.android_back_key.back += _back;

			string message = "ゲームを終了します。\nよろしいですか？";
			List<KeyValuePair<PopupWindow.ButtonType,tk2dButton.ButtonHandlerDelegate>> delegate_list = new List<KeyValuePair<PopupWindow.ButtonType,tk2dButton.ButtonHandlerDelegate>>();
			delegate_list.Add(new KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>(PopupWindow.ButtonType.NO,_noCallback));
			delegate_list.Add(new KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>(PopupWindow.ButtonType.YES,_yesCallback));
			game_system_.popup_window.Open(message,delegate_list);
		}

		public override void OnUpdate()
		{
			if (game_system_.popup_window.gameObject.activeSelf == false)
			{
				Fsm.Event(event_name_);
			}
		}

		private void _yesCallback(tk2dButton in_source)
		{
			title_main_.playSe("select");
			Finish();
		}

		private void _noCallback(tk2dButton in_source)
		{
			title_main_.android_back_key.back -= _back;

			title_main_.playSe("cancel");
			event_name_ = "Cancel";
		}

		/// <summary>
		/// Back acts as "no" and also closes the popup itself, since no button press closed it.
		/// </summary>
		private void _back()
		{
			_noCallback(null);
			game_system_.popup_window.Close();
		}
	}
}
