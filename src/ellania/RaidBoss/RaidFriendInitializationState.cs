/*
 * Prepares the friend list on entry: it shows the list, sets the title panel and back button, and
 * marks the restoration data type as kFriend. If the scene parameter is null or not exactly a
 * RaidRestorationData, the list is rebuilt from the cached helper data when that cache has
 * entries, and Restoration is raised. Otherwise the state finishes. A RaidRestorationData
 * parameter is cleared and also raises Restoration, without rebuilding the list here.
 */
using System.Collections.Generic;
using UnityEngine;
using HutongGames.PlayMaker;
using ellania.RaidBoss;

namespace ellania.RaidBoss {
    /// <summary>
    /// フレンド初期化class.
    /// </summary>
    [ActionCategory("RaidBoss/Friend")]
    public class RaidFriendInitializationState : FsmStateAction {
        /// <summary>
        /// OnEnter.
        /// </summary>
        public override void OnEnter() {
            object              restoration_ptr     = GameSystem.scene_manager.getParameter();

            RaidBossMain        raid_boss           = Singleton<RaidBossMain>.instance;

            raid_boss.friend_list.gameObject.SetActive( true );

            raid_boss.inTitlePanel("map_guest_title");

            raid_boss.back_button_move.setPoint(1);

            // This is set before any branch, so every path leaves type_ as kFriend.
            raid_boss.raid_restoration_data.type_ = RaidRestorationData.RestorationType.kFriend;

            if( restoration_ptr == null ) {
                if( _isCreateOldFriendList() ){
                    return;
                }

                Finish();
                return;
            }

            if( restoration_ptr.GetType() != typeof(RaidRestorationData) ) {
                if( _isCreateOldFriendList() ){
                    return;
                }

                Finish();
                return;
            }

            GameSystem.scene_manager.setParamater(null);

            raid_boss.friend_list_move.setPoint( 1 );

            Fsm.Event("Restoration");
        }

        // Privateメソッド ////////////////////////////////////
        private bool _isCreateOldFriendList(){
            RaidBossMain        raid_boss       = Singleton<RaidBossMain>.instance;

            List<FriendData>    helper_list     = raid_boss.getHelperListData();

            if( helper_list.Count > 0 ) {
                GameSystem.scene_manager.setParamater(null);

                raid_boss.createFriendList( helper_list );

                raid_boss.friend_list.setFrameColliderEnable(true);

                raid_boss.friend_list_move.setPoint(1);

                Fsm.Event("Restoration");

                return true;
            }

            return false;
        }
    }
}
