/*
 * Registers entry into the current quest. The request carries the quest id and type, the chosen
 * friend's user id, and the main party index. On success it stores battle info, revive items, CP,
 * the entry time and an AP snapshot in game data. It also gives the drama and episode title data
 * to MapMain for MapEndState, updates the header AP, and then passes the response to the base
 * class.
 */
using HutongGames.PlayMaker;
using ellania.State;

namespace ellania.Map {
  [ActionCategory("Map")]
  public class QuestEntryConnectionState : ConnectionLauncherDesableState {
    // constructor

    public QuestEntryConnectionState() {
    }
    // FsmStateAction method

    public override void OnEnter() {
      _request(QuestEntryRequest.Create(MapMain.instance.quest_list.current_quest_data.quest_id,
                                        MapMain.instance.quest_list.current_quest_data.type,
                                        MapMain.instance.friend_list.current_friend_data.user_id,
                                        MapMain.instance.map_party.main_party_index));
    }
    // ConnectionLauncherState method

    protected override void _requestSuccess(ServerWebResponse in_response) {
      QuestEntryResponse response = in_response as QuestEntryResponse;

      GameSystem.instance.game_data.battle_infomation_    = response.battle_information;
      GameSystem.instance.game_data.continue_item_count_  = response.revive_item_num;
      GameSystem.instance.game_data.user_data.cp_num      = response.cp_num;
      // The entry time and AP snapshot let MapInitState work out how much AP has recovered when
      // the map is entered again.
      GameSystem.instance.game_data.quest_entry_time_     = System.DateTime.Now;
      GameSystem.instance.game_data.quest_entry_ap_recover_ = response.time_recover[ 0 ];
      MapMain.instance.drama_data       = response.drama;
      MapMain.instance.episode_title_data = response.title;

      _setAP(response.time_recover[ 0 ]);

      base._requestSuccess(in_response);
    }
    protected override void _requestFailure(ServerWebResponse in_response) {
      base._requestFailure(in_response);
    }
    // other method

    private void _setAP(TimeRecoverData in_time_recover_data) {
      GameSystem.portal_manager._header_ctrl.SetAP(in_time_recover_data.val,
                                                   in_time_recover_data.max,
                                                   in_time_recover_data.time_recover_sec
                                                  );

      // Slot 0 is replaced so the user's timer equals the saved snapshot, which is the condition
      // MapInitState checks before recalculating AP.
      GameSystem.instance.game_data.user_data.time_recover[ 0 ] = in_time_recover_data;
    }
  }
}
