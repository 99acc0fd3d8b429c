/// <summary>
/// フレンド選択class.
/// </summary>
using UnityEngine;
using HutongGames.PlayMaker;
using ellania.RaidBoss;

namespace ellania.RaidBoss {
    /// <summary>
    /// Waits for back input while a friend is being chosen. The back button and the Android back
    /// key both call _pushBack, and both are unhooked on exit.
    /// </summary>
    [ActionCategory("RaidBoss")]
    public class RaidFriendSelectState : FsmStateAction {
        private RaidBossMain    raid_main_;

        public override void OnEnter() {
            raid_main_      = Singleton<RaidBossMain>.instance;

            raid_main_.back_button.OnClick  += _pushBack;
            raid_main_.android_back_key.back+= _pushBack;

            raid_main_.setEnableWindowHitMask(false);
        }

        public override void OnExit() {
            raid_main_.android_back_key.back -= _pushBack;
            raid_main_.back_button.OnClick      -= _pushBack;
        }

        /// <summary>
        /// Both inputs share this handler, so a click and a hardware back press lead to the same
        /// cancel sound and FriendBack event.
        /// </summary>
        private void _pushBack() {
            raid_main_.playSe("cancel");

            Fsm.Event("FriendBack");
        }
    }

}
