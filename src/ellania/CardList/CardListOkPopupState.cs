/*
 * Shows a popup with a single OK button, its text looked up by the configured popup type, and
 * finishes the state when OK is pressed or the Android back key is used.
 */
using UnityEngine;
using System.Collections.Generic;
using HutongGames.PlayMaker;

namespace ellania.CardList
{
	[ActionCategory("CardList")]
	public class CardListOkPopupState : FsmStateAction {
		public CardListPopup.Type popup_type_;

		public override void OnEnter()
		{
			string message = Singleton<CardListMain>.instance.popup.getMessage(popup_type_);
			List<KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>> list = new List<KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>>();
			list.Add(new KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>(PopupWindow.ButtonType.OK, _okCallback));
			GameSystem.instance.popup_window.Open(message, list);
			// The back-key handler lives only while the popup is open and is removed in OnExit, so
			// the two must stay paired.
			Singleton<CardListMain>.instance.card_list_holder.android_back_key.back += _pushAndroidBack;
		}

		public override void OnExit()
		{
			Singleton<CardListMain>.instance.card_list_holder.android_back_key.back -= _pushAndroidBack;
		}

		void _okCallback(tk2dButton in_source)
		{
			this.Finish();
			Singleton<CardListMain>.instance.playSe("select");
		}

		void _pushAndroidBack()
		{
			// The back key does not go through the OK button, so the popup is closed here before
			// the shared OK path finishes the state.
			GameSystem.instance.popup_window.Close();
			_okCallback(null);
		}
	}
}
