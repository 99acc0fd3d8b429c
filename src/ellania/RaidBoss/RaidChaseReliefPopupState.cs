/*
 * Asks the user, through a YES/NO popup, whether to answer chase-relief requests. Entering
 * disables the window hit mask and hooks the Android back key. YES raises the Yes event and NO
 * raises No, and both play a sound and re-enable the mask first. The Android back key is handled
 * as NO.
 */
using System.Collections.Generic;
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.RaidBoss {
    /// <summary>
    /// 追撃救援ポップアップ処理class.
    /// </summary>
    [ActionCategory("RaidBoss/ChaseRelief")]
    public class RaidChaseReliefPopupState : RaidPopUpStateBase {
        private RaidBossMain raid_boss_;

        /// <summary>
        /// OnEnter.
        /// </summary>
        public override void OnEnter() {
            raid_boss_                          = Singleton<RaidBossMain>.instance;

            raid_boss_.android_back_key.back    += _androidBackButton;

            raid_boss_.setEnableWindowHitMask(false);

            List<KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>> popup_button_list = new List<KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>>();

            // NO is added before YES, and the popup window receives the buttons in this list
            // order.
            popup_button_list.Add(new KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>(PopupWindow.ButtonType.NO, _pushNoButton));
            popup_button_list.Add(new KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>(PopupWindow.ButtonType.YES, _puhsYesButton));

            GameSystem.instance.popup_window.Open("追撃に応じると、相手のユーザーの戦闘中に\nあなたのキャラクターが乱入して手助けをします。", popup_button_list);
        }

        /// <summary>
        /// OnExit.
        /// </summary>
        public override void OnExit() {
            raid_boss_.android_back_key.back -= _androidBackButton;
        }

        private void _puhsYesButton(tk2dButton button) {         
            raid_boss_.playSe("select");

            raid_boss_.setEnableWindowHitMask(true);

            Fsm.Event("Yes");
        }

        private void _pushNoButton(tk2dButton button) {
            raid_boss_.playSe("cancel");

            raid_boss_.setEnableWindowHitMask(true);

            Fsm.Event("No");
        }

        /// <summary>
        /// The handler unhooks itself before acting, then takes the NO path with a null button and
        /// closes the popup itself, since no popup button was pressed.
        /// </summary>
        private void _androidBackButton() {
            raid_boss_.android_back_key.back -= _androidBackButton;

            _pushNoButton(null);

            raid_boss_.setEnableWindowHitMask(true);

            GameSystem.instance.popup_window.Close();
        }
    } // class RaidChaseReliefPopupState

} // namespace RaidBoss
