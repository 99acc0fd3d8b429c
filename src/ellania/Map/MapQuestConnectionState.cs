/*
 * Loads the data for the field's current map area and builds the field from it. OnEnter requests
 * the area by the field's area id. On success the response's raid event info, map data, quest
 * list, popups and next area id are pushed into MapMain and its field before the base state
 * continues.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.Map
{
    [ActionCategory("Map")]
    public class MapQuestConnectionState : ellania.State.ConnectionBaseState
    {
        private MapMain map_main_;

        public override void OnEnter()
        {
            map_main_ = Singleton<MapMain>.instance;
            _request(MapAreaRequest.Create(map_main_.field.area_id));
        }
        
        protected override void _requestSuccess(ServerWebResponse in_response)
        {
            MapAreaResponse response = in_response as MapAreaResponse;
            
            map_main_.raid_event_info = response.raid_event_info;
            // The same quest and popup lists go both to makeField and to MapMain's own setters
            // below.
            map_main_.field.makeField(response.map_data,response.quest_list,response.popup_list);
            map_main_.field.next_map_area_id = response.next_map_area_id;
            map_main_.setAreaQuestList(response.quest_list);
            map_main_.setPopup(response.popup_list);
            
            base._requestSuccess(in_response);
        }
        
        protected override void _requestFailure(ServerWebResponse in_response)
        {
            base._requestFailure(in_response);

        }
    }
}
