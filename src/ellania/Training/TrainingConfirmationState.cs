/*
 * Asks the player to confirm a training run. The popup receives the cost from getMoney, the ready
 * data, the material rarity flag, a fixed prompt and the NO and YES callbacks. A fade quad dims
 * the screen to half alpha behind it. Each button records Decide or Reset and plays a sound, and
 * OnUpdate fires the recorded event once the popup is inactive. OnExit removes the back handler
 * and clears the dim.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using System.Collections.Generic;

namespace ellania.Training
{
    [ActionCategory("Party")]
    public class TrainingConfirmationState : FsmStateAction
    {
        private TrainingMain training_main_ = null;

        /// <summary>
        /// This stays empty until a button or the back key sets it.
        /// </summary>
        private string event_name_ = string.Empty;

        public TrainingConfirmationState()
        {
        }

        public override void OnEnter()
        {
            training_main_ = Singleton<TrainingMain>.instance;
            training_main_.android_back_key.back += _androidBackButton;

            TrainingReadyData training_ready_data = training_main_.training_top.training_ready_data;
            int money = training_main_.training_top.getMoney();
            bool is_rarity = false;
            if (training_main_.training_top.isMaterialRarity())
            {
                is_rarity = true;
            }

            string select_message = "よろしいですか？";

            List<KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>> button_lits =
                new List<KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>>();
            button_lits.Add(new KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>(PopupWindow.ButtonType.NO, _noCallback));
            button_lits.Add(new KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>(PopupWindow.ButtonType.YES, _yesCallback));
            
            training_main_.training_top.confirmation_popup.open(
                money, training_ready_data, is_rarity, select_message, button_lits);
            training_main_.fade_quad.FadeAlphaTo(0.5f);
        }

        public override void OnUpdate()
        {
            if (!training_main_.training_top.confirmation_popup.gameObject.activeSelf)
            {
                Fsm.Event(event_name_);
            }
        }

        public override void OnExit()
        {
            training_main_.android_back_key.back -= _androidBackButton;
            training_main_.fade_quad.FadeAlphaTo(0.0f);
        }

        private void _noCallback(tk2dButton in_source)
        {
            training_main_.playSe("cancel");
            event_name_ = "Reset";
        }

        private void _yesCallback(tk2dButton in_source)
        {
            training_main_.playSe("dicide");
            event_name_ = "Decide";
        }

        private void _androidBackButton()
        {
            // The popup is closed first because the back key bypasses its buttons, then the NO
            // path runs so Reset is sent.
            training_main_.training_top.confirmation_popup.Close();
            _noCallback(null);
        }
    }
}
