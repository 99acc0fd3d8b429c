/*
 * Shows the result popup after the chase-relief request. The title is built from
 * support_attack_count, and the body lists every friend name in support_attack_data. Entering
 * disables the window hit mask and hooks the Android back key. The OK button and the back key both
 * re-enable the mask, play the select sound and finish the state.
 */
using System.Collections.Generic;
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.RaidBoss {
    /// <summary>
    /// 追撃要請結果ポップアップclass.
    /// </summary>
    [ActionCategory("RaidBoss/ChaseRelief")]
    public class RaidChaseReliefCompletionPopupState : RaidPopUpStateBase {
        private RaidBossMain raid_boss_;

        /// <summary>
        /// OnEnter.
        /// </summary>
        public override void OnEnter() {
            raid_boss_                          = Singleton<RaidBossMain>.instance;

            raid_boss_.android_back_key.back    += _androidBackButton;

            raid_boss_.setEnableWindowHitMask(false);

            List<KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>> popup_button_list = new List<KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>>();

            popup_button_list.Add(new KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>(PopupWindow.ButtonType.OK, _pushOkButton)); 

            string  open_text       = string.Empty;

            open_text               = raid_boss_.support_attack_data.support_attack_count + "名の追撃要請に応えました。";

            // The header uses a rich-text size tag, and the names follow with a newline between
            // them and none after the last. For example, names A, B and C give the header line
            // followed by A, B and C on separate lines.
            string  support_attacker_list_text  = "<size=40>追撃要請者一覧</size>\n";

            string[]    attacker_array          = raid_boss_.support_attack_data.friend_name_list;

            for( int i = 0; i < raid_boss_.support_attack_data.friend_name_list.Length; i++ ){
                if( i < raid_boss_.support_attack_data.friend_name_list.Length - 1 ){
                    support_attacker_list_text  += attacker_array[i] + "\n";
                } else {
                    support_attacker_list_text  += attacker_array[i];
                }
            }

            GameSystem.instance.popup_window.Open(open_text, Color.white, support_attacker_list_text, popup_button_list, TextAlignment.Center);
        }

        /// <summary>
        /// OnExit.
        /// </summary>
        public override void OnExit() {
            // If the back key was used, its handler has already removed itself, and removing a
            // handler that is not subscribed to a C# event has no effect.
            raid_boss_.android_back_key.back -= _androidBackButton;
        }

        private void _pushOkButton(tk2dButton button) {
            raid_boss_.setEnableWindowHitMask(true);

            raid_boss_.playSe("select");

            Finish();
        }

        /// <summary>
        /// The handler unhooks itself first so a second back press cannot run it again. It then
        /// reuses the OK path with a null button and closes the popup window itself, because no
        /// popup button was pressed.
        /// </summary>
        private void _androidBackButton() {
            raid_boss_.android_back_key.back -= _androidBackButton;

            _pushOkButton(null);

            raid_boss_.setEnableWindowHitMask(true);

            GameSystem.instance.popup_window.Close();
        }

    } // class RaidChaseReliefCompletionPopupState

} // nemaspace RaidBoss
