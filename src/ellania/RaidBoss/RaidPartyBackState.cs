/*
 * On entry this only sends PartyBack to the main FSM of RaidBossMain.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.RaidBoss {
    /// <summary>
    /// パーティ戻りステート.
    /// </summary>
    [ActionCategory("RaidBoss/Party")]
    public class RaidPartyBackState : FsmStateAction {
        public override void OnEnter() {
            Singleton<RaidBossMain>.instance.main_fsm.SendEvent("PartyBack");
        }
    } // class RaidPartyBackState

}
