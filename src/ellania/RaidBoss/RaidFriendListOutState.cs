/*
 * Moves the friend list to point 2 and the back button to point 0, and removes the title panel.
 * The state finishes in the first update after the friend list movement reports it has ended.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.RaidBoss {
    /// <summary>
    /// フレンドリストアウトclass.
    /// </summary>
    [ActionCategory("RaidBoss/Friend")]
    public class RaidFriendListOutState : FsmStateAction {
        private RaidBossMain raid_boss_;

        public override void OnEnter() {
            raid_boss_  = Singleton<RaidBossMain>.instance;

            raid_boss_.friend_list_move.setPoint( 2 );

            raid_boss_.back_button_move.setPoint( 0 );

            raid_boss_.outTitlePanel();
        }

        public override void OnUpdate() {
            if( raid_boss_.friend_list_move.isEnd() ) {
                Finish();
            }
        }
    } // class RaidFriendListOutState
}
