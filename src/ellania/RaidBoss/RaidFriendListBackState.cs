/*
 * Slides the friend list and back button to point 0 and removes the title panel. Each update it
 * then checks whether the friend list movement has ended, and once it has, it sends Back to the
 * main FSM.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.RaidBoss {
    /// <summary>
    /// フレンドリスト戻るclass.
    /// </summary>
    [ActionCategory("RaidBoss/Friend")]
    public class RaidFriendListBackState : FsmStateAction {
        private RaidBossMain raid_boss_;

        public override void OnEnter() {
            raid_boss_  = Singleton<RaidBossMain>.instance;

            raid_boss_.friend_list_move.setPoint( 0 );

            raid_boss_.back_button_move.setPoint( 0 );

            raid_boss_.outTitlePanel();
        }

        public override void OnUpdate() {
            if( raid_boss_.friend_list_move.isEnd() ) {
                RaidBossMain raid_boss_        = Singleton<RaidBossMain>.instance;

                raid_boss_.main_fsm.SendEvent("Back");
            }
        }
    } // class RaidFriendListBackState

}
