/*
 * Shows a one-button popup naming the area and place of a newly opened character quest, and
 * finishes at once when the quest has no area name. While the popup is open, it registers a
 * back-key handler and dims the screen. OK or the back key records the "OK" event, and OnUpdate
 * sends it once the popup is inactive. Unlike AbilityDisplayState, it fades the mask back and
 * stops any playing voice in OnExit, so that cleanup runs however the state is left.
 */
using UnityEngine;
using System.Collections.Generic;
using HutongGames.PlayMaker;

namespace ellania.Training
{
    [ActionCategory("Party")]
    public class QuestDisplayState : FsmStateAction
    {
        TrainingProductionMain training_production_manin_;
        string event_name_ = string.Empty;

        public override void OnEnter()
        {
            training_production_manin_ = Singleton<TrainingProductionMain>.instance;

            training_production_manin_.android_back_key.back += _pushAndroidBackKey;
            training_production_manin_.popup.popup_mask_.transform.localPosition = new Vector3(0, 0, 0);
            training_production_manin_.popup.popup_mask_.FadeAlphaTo(0.5f, 0.1f);

            // Only the area name decides whether a quest opened; place_name is used only in the
            // text and is not checked.
            bool result = string.IsNullOrEmpty(training_production_manin_.training_data.open_character_quest.area_name);
            if (result == false)
            {
                string title = "クエスト発生！";
                // The area and place names are wrapped in rich-text color tags, blue for the area
                // and yellow for the place.
                string parent = "仲間との友情が深まったことにより\n" +
                                "<color=#0000FF>「" + training_production_manin_.training_data.open_character_quest.area_name + "」</color>の\n" +
                                "<color=#FFFF00>「" + training_production_manin_.training_data.open_character_quest.place_name + "」</color>にて\n" +
                                "新たなクエストが発生しました！";
                List<KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>> in_list = new List<KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>>();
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
            if (!training_production_manin_.popup.gameObject.activeSelf)
            {
                Fsm.Event(event_name_);
            }
        }

        public override void OnExit()
        {
            training_production_manin_.popup.popup_mask_.Fadein(0.1f);
            // Stops any voice still playing, such as the character voice that StatusDisplayState
            // starts.
            GameSystem.instance.audio_system.StopVoice();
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
            _okCallback(null);
            training_production_manin_.popup.Close();
        }
    }
}
