/*
 * Asks the player, through a YES/NO popup, whether to skip the scenario, and pauses any playing
 * movie while the popup is open. YES calls AdventureSystemMain.skip, and NO or the Android back
 * key plays the cancel sound and sends FINISHED. Leaving the state resumes the movie and unhooks
 * the back key.
 */
using UnityEngine;
using System.Collections.Generic;
using HutongGames.PlayMaker;

namespace ellania.Adventure
{
    [ActionCategory("Adventure")]
    public class SkipPopupState : AdventureStateBase
    {
        AdventureSystemMain adv_system_;
        /**
        * @brief OnEnter.
        */
        public override void OnEnter()
        {
            base.OnEnter();
            adv_system_ = adventure_ctl_.adventure_system_main;

            // Pauses through the movie object, while OnExit resumes through its player.
            if (adv_system_.movie_object.is_playing)
            {
                adv_system_.movie_object.movie.Pause(true);
            }

            // The back key is disabled while the handler is added and enabled afterwards; OnExit
            // removes the handler and leaves the key disabled.
            adv_system_.android_back_key.enabled = false;
            adv_system_.android_back_key.back += _pushAndroidBackKey;
            adv_system_.android_back_key.enabled = true;

            List<KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>> delegate_list =
                        new List<KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>>();
            
            delegate_list.Add(new KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>(
                            PopupWindow.ButtonType.NO,
                            _pushNoButton));
            delegate_list.Add(new KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>(
                            PopupWindow.ButtonType.YES,
                            _pushYesButton));

            GameSystem.instance.popup_window.Open("シナリオをスキップしますか？", delegate_list);
        }

        /**
         * @brief OnExit.
         */
        public override void OnExit()
        {
            if (adv_system_.movie_object.is_playing)
            {
                adv_system_.movie_object.movie.mana_player.Pause(false);
            }

            adv_system_.android_back_key.back -= _pushAndroidBackKey;
            adv_system_.android_back_key.enabled = false;
        }

        private void _pushYesButton(tk2dButton in_button)
        {
            // skip acts only if the main FSM's active state is named Skip and does nothing
            // otherwise.
            adventure_ctl_.adventure_system_main.skip();
        }

        private void _pushNoButton(tk2dButton in_button)
        {
            GameSystem.instance.audio_system.PlaySe("cancel");
            Fsm.Event("FINISHED");
        }

        private void _pushAndroidBackKey()
        {
            // The back key closes the popup itself, since no popup button was pressed, then
            // follows the NO path.
            GameSystem.instance.popup_window.Close();
            _pushNoButton(null);
        }
    }
}
