/*
 * On entry this only sends Back to the main FSM of RaidBossMain, with no waiting or other setup.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using ellania.RaidBoss;

namespace ellania.RaidBoss {
    /// <summary>
    /// フレンド選択終了class.
    /// </summary>
    [ActionCategory("RaidBoss/Friend")]
    public class RaidFriendSelectEndState : FsmStateAction {
        // OnEnter.
        public override void OnEnter() {
            RaidBossMain raid_boss_        = Singleton<RaidBossMain>.instance;

            raid_boss_.main_fsm.SendEvent("Back");
        }
    }
}
