/*
 * Shows a one-button popup when a training result crosses certain friendship levels, then hands
 * control back to the PlayMaker state machine. OnEnter compares the before and after friendship
 * levels, registers a back-key handler and dims the screen with the popup mask. If no threshold
 * was crossed, it removes the handler and finishes at once. The OK button and the back key both
 * set the event name to "OK". OnUpdate polls until the popup object is inactive, then fades the
 * mask back and sends that event.
 */
using UnityEngine;
using System.Collections.Generic;
using HutongGames.PlayMaker;

namespace ellania.Training
{
    [ActionCategory("Party")]
    public class AbilityDisplayState : FsmStateAction
    {
        TrainingProductionMain training_production_manin_;
        /// <summary>
        /// Stays empty until OK or the back key sets it; OnUpdate sends whatever value it holds
        /// once the popup is inactive.
        /// </summary>
        string event_name_ = string.Empty;

        public override void OnEnter()
        {
            training_production_manin_ = Singleton<TrainingProductionMain>.instance;
            int before_lv = training_production_manin_.training_data.before_data.friendship_level;
            int after_lv = training_production_manin_.training_data.after_data.friendship_level;
            string title = string.Empty;
            string parent = string.Empty;

            List<KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>> in_list = new List<KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>>();
            
            
			// Subscribed before the branch so the back key can close the popup; the no-popup
			// branch and both callbacks remove it again.
			training_production_manin_.android_back_key.back += _pushAndroidBackKey;
            training_production_manin_.popup.popup_mask_.transform.localPosition = new Vector3( 0, 0, 0 );
            training_production_manin_.popup.popup_mask_.FadeAlphaTo( 0.5f, 0.1f );

            // Only two transitions open a popup: from level 2 to 3 or higher, and from exactly 4
            // to exactly 5. For example, 2 to 4 matches the first, but 3 to 5 matches neither and
            // finishes without a popup.
            if (before_lv == 2 && after_lv >= 3)
            {
                title = "フリースロット開放！";
                parent = "仲間との友情が深まったことにより\n新たなフリースロットが使えるように\nなりました！";
                in_list.Add(new KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>(PopupWindow.ButtonType.OK, _okCallback));
                training_production_manin_.popup.open(title, parent, in_list);
            }
            else if (before_lv == 4 && after_lv == 5)
            {
                title = "友情アビリティ開放！";
                parent = "仲間との友情が深まったことにより\n仲間のフリースロットにアビリティ\nカードとしてセットできるように\nなりました！";
                in_list.Add(new KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>(PopupWindow.ButtonType.OK, _okCallback));
                training_production_manin_.popup.open(title, parent, in_list);
            }
            else
            {
				training_production_manin_.android_back_key.back -= _pushAndroidBackKey;
                Finish();
            }
        }

        public override void OnUpdate()
        {
            // Checked every frame; the popup object becoming inactive is what releases the state.
            if (!training_production_manin_.popup.gameObject.activeSelf)
            {
                training_production_manin_.popup.popup_mask_.Fadein(0.1f);
                Fsm.Event(event_name_);
            }
        }
        private void _okCallback(tk2dButton in_source)
        {
			training_production_manin_.android_back_key.back -= _pushAndroidBackKey;
            training_production_manin_.playSe("select");
            event_name_ = "OK";
        }
        private void _pushAndroidBackKey()
        {
			training_production_manin_.android_back_key.back -= _pushAndroidBackKey;
            // Reuses the OK path with a null source and then closes the popup, so OnUpdate sees it
            // inactive and sends "OK".
            _okCallback(null);
            training_production_manin_.popup.Close();
        }
    }
}
