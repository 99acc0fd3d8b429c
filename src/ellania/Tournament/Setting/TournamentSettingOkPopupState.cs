/*
 * Shows a popup with a single OK button for the message of popup_type_ and finishes when OK is
 * pressed. Outside the tutorial the Android back key does the same; it is subscribed on entry and
 * unsubscribed on exit.
 */
using System.Collections.Generic;
using UnityEngine;
using ellania;
using HutongGames.PlayMaker;

namespace ellania.Tournament.Setting
{
    [HutongGames.PlayMaker.ActionCategoryAttribute("Tournament.Setting")]
    public class TournamentSettingOkPopupState : FsmStateAction
    {
        /// <summary>
        /// This is a public field, so it is set for each state in the FSM.
        /// </summary>
        public SettingPopup.Type popup_type_;

        public override void OnEnter()
        {
            string l_message = Singleton<SettingMain>.instance.popup.getMessage(popup_type_);
			
			List<KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>> l_buttons = new List<KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>>();
			l_buttons.Add(new KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>(PopupWindow.ButtonType.OK, _okCallback));
		
			GameSystem.instance.popup_window.Open(l_message, l_buttons);
			
			if(!Tutorial.TutorialController.isTutorial(ellania.Tutorial.TutorialController.sequential_id))
			{
				Singleton<SettingMain>.instance.android_back_key.back += _pushAndroidBack;
			}
        }
		
		public override void OnExit()
		{
			if(!Tutorial.TutorialController.isTutorial(ellania.Tutorial.TutorialController.sequential_id))
			{
				Singleton<SettingMain>.instance.android_back_key.back -= _pushAndroidBack;
			}
		}

        void _okCallback(tk2dButton in_source)
        {
			Finish();
            Singleton<SettingMain>.instance.playSe("select");
        }

        void _pushAndroidBack()
        {
			// The back key closes the popup itself, then runs the OK path with no source button.
			GameSystem.instance.popup_window.Close();
			_okCallback(null);
        }
    }
}
