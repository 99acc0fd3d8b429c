/*
 * On entry this requests the helper list from the server and, on success, turns it into the friend
 * list on the raid screen. The list is stored on RaidBossMain, built into list items, its frame
 * colliders are enabled, and it is moved to point 1. base._requestSuccess is called only after
 * this setup. A failure only logs a message before going to the base handler.
 */
using System.Collections.Generic;
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.RaidBoss {
    /// <summary>
    /// フレンド通信class.
    /// </summary>
    [ActionCategory("RaidBoss/Friend")]
    public class RaidFriendConnectState : State.ConnectionLauncherDesableState {
        /// <summary>
        /// RaidBossMain.
        /// </summary>
        private RaidBossMain    raid_boss_;

        public override void OnEnter() {
            raid_boss_      = Singleton<RaidBossMain>.instance;

            //Reqest送信.
            _request(UserHelpRequest.Create(0, 0));
        }

        // 行動成功時.
        protected override void _requestSuccess( ServerWebResponse in_response ) {
            if( in_response == null ) {
                Debug.LogError("Response is null");
            }

            UserHelpResponse response    = in_response as UserHelpResponse;

            if( response == null ) {
                Debug.LogError("***** in_response is not UserHelpResponse *****");
            }

            List<FriendData>    friend_data_list    = new List<FriendData>();

            // The new list is built from response.helper_list, and the empty list created on the
            // line before is discarded.
            friend_data_list            = new List<FriendData>(response.helper_list);

            raid_boss_.setHelperListData(friend_data_list);

            raid_boss_.createFriendList(friend_data_list);

            raid_boss_.friend_list.setFrameColliderEnable(true);

            raid_boss_.friend_list_move.setPoint( 1 );

            base._requestSuccess( in_response );
        }

        // 行動失敗時.
        protected override void _requestFailure( ServerWebResponse in_response ) {
            Debug.Log("****** FriendConnect is Failure *****");

            base._requestFailure(in_response);
        }

    } // class RaidFriendConnectState

} // namespace RaidBoss
