/*
 * Starts no movement itself. Each update it checks the party, party cost and back button
 * movements, and finishes once all three report that they have ended.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using ellania.RaidBoss;

namespace ellania.RaidBoss {
    /// <summary>
    /// パーティ編成画面戻る処理class.
    /// </summary>
    [ActionCategory("RaidBoss/Party")]
    public class RaidPartyBackSlideState : FsmStateAction {
        RaidBossMain    raid_boss_;

        public override void OnEnter() {
            raid_boss_      = Singleton<RaidBossMain>.instance;
        }

        public override void OnUpdate() {
            if( _isPartyEnd() ) {
                Finish();
            }
        }

        /// <summary>
        /// Returns false at the first movement that is still running, so the state finishes only
        /// when all three have ended.
        /// </summary>
        private bool _isPartyEnd() {
            if( !raid_boss_.party_move.isEnd() ) {
                return false;
            }

            if( !raid_boss_.party_cost_move.isEnd() ){
                return false;
            }

            if( !raid_boss_.back_button_move.isEnd() ) {
                return false;
            }

            return true;
        }

    } // class RaidPartyBackSlideState

}
