/*
 * Fetches the helpers for the quest currently selected on the map and shows them in the friend
 * list. On entry it hides the launcher panel, moves the quest name plate and the top list to fixed
 * points, and sends a help request keyed by the selected quest's id. On success the helpers are
 * copied into a new list, which is handed to the friend list both to build its items and as its
 * current data.
 */
using UnityEngine;
using System.Collections.Generic;
using HutongGames.PlayMaker;

namespace ellania.Map 
{
    [ActionCategory("Map")]
    public class MapFriendConnectState : ellania.State.ConnectionBaseState
    {
        public override void OnEnter()
        {
            GameSystem.portal_manager._launcher_ctrl.EnablePanel(false);
            MapMain map_main_ = Singleton<MapMain>.instance;
            map_main_.quest_list.name_plate.setPoint(0);
            map_main_.list_top.setPoint(2);

            // current_quest_data must already be set, as QuestItem._push does; if it is null,
            // reading quest_id throws.
            _request(UserHelpRequest.Create(map_main_.quest_list.current_quest_data.quest_id, 0));
        }

        protected override void _requestSuccess(ServerWebResponse in_response)
        {
            UserHelpResponse response = in_response as UserHelpResponse;
            
            List<FriendData> temp_friend_data_list = new List<FriendData>();
            foreach (var friend_data in response.helper_list)
            {
                temp_friend_data_list.Add(friend_data);
            }
            Singleton<MapMain>.instance.friend_list.gameObject.SetActive(true);
            Singleton<MapMain>.instance.friend_list.createItemList(temp_friend_data_list);
            Singleton<MapMain>.instance.friend_list.current_friend_data_list = temp_friend_data_list;

            base._requestSuccess(in_response);
        }
        
        protected override void _requestFailure(ServerWebResponse in_response)
        {
            base._requestFailure(in_response);

        }
    }
}
