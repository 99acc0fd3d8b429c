/*
 * A PlayMaker action that shows a one-button OK popup, taking its title and message from
 * TournamentPopup by text_id_, and finishes when OK is pressed. Outside the tutorial, the Android
 * back key also closes the popup and acts as OK.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ellania.Tournament {
	[HutongGames.PlayMaker.ActionCategory("Tournament")]
	public class TournamentOkPopupState : HutongGames.PlayMaker.FsmStateAction {

		public TournamentPopup.TextID text_id_;

		public override void OnEnter() {

			TournamentPopup.TextData data = Singleton<TournamentMain>.instance.popup.getTextData(text_id_);
			
			var button_list = new List<KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>>();
			button_list.Add(new KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>(PopupWindow.ButtonType.OK, _okCallback));

			GameSystem.instance.popup_window.Open(data.title_, Color.white, data.message_, button_list);

			// OnExit repeats this tutorial check before it removes the handler.
			if(!Tutorial.TutorialController.isTutorial(Tutorial.TutorialController.sequential_id)){
				Singleton<TournamentMain>.instance.android_back_key.back += _pushAndroidBack;
			}

		}

		public override void OnExit(){
			if(!Tutorial.TutorialController.isTutorial(Tutorial.TutorialController.sequential_id)){
				Singleton<TournamentMain>.instance.android_back_key.back -= _pushAndroidBack;
			}
		}

		private void _okCallback(tk2dButton in_source) {
			Finish();
			Singleton<TournamentMain>.instance.playSe("select");
		}

		private void _pushAndroidBack(){
			GameSystem.instance.popup_window.Close();
			// _okCallback does not read its source, so null is passed in place of a button.
			_okCallback(null);
		}
	}
}
