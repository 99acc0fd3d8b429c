/*
 * First state of the map scene. It sets the fade to black, starts long loading, resets the portal
 * header and launcher, and fills MapMain from game data and the scene parameter. It recalculates
 * the header AP from the time passed since quest entry and sets the raid recovery timer. A
 * MapRecoveryData parameter marks the entry as a return. A MapCharacterQuestData parameter moves
 * the map to that quest's area and place. The state then plays the area BGM and either sends
 * event_name_ or finishes.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace ellania.Map {
  [ActionCategory("Map")]
  public class MapInitState : FsmStateAction {
    // member

    private MapMain map_main_;
    private string  event_name_ = string.Empty;
    private Color32 color_black_ = new Color32( 0, 0, 0, 255 );

    // constructor

    public MapInitState() {
    }
    // FsmStateAction method

    public override void OnEnter() {
      map_main_ = MapMain.instance;
      map_main_.scene_fade.SetColor( color_black_ );
      GameSystem.instance.loading.StartLongLoading( 0 );

      GameSystem.portal_manager.Init();
      GameSystem.portal_manager._launcher_ctrl.EnablePanel(false);
      _setHeaderAndLauncherEvent();
      map_main_.scroll_area_camera.is_allow_manual_move = false;

      map_main_.scene_state = MapMain.SceneState.Map;

      _setAPParameter();
      _setRaidBossParameter();

      map_main_.result_event_data_list = GameSystem.instance.game_data.result_event_data_;
      // The result events are handed to the map and then cleared in game data, so they are passed
      // on only once.
      GameSystem.instance.game_data.result_event_data_ = null;

      map_main_.field.area_id = GameSystem.instance.game_data.select_area_id_;

      object scene_parameter = GameSystem.scene_manager.current_scene.parameter_;

      if ( scene_parameter != null ) {
        if ( scene_parameter.GetType() == typeof( MapRecoveryData ) ) {
          map_main_.map_recovery_data   = (MapRecoveryData)scene_parameter;
          map_main_.scene_transition_type = MapMain.SceneTransitionType.Return;
        } else if ( scene_parameter.GetType() == typeof( MapCharacterQuestData ) ) {
          map_main_.map_chara_quest_data = (MapCharacterQuestData)scene_parameter;
          map_main_.field.area_id = map_main_.map_chara_quest_data.area_id_;
          GameSystem.instance.game_data.select_area_id_ = map_main_.map_chara_quest_data.area_id_;

          // The player's place is set to the quest's place unless that place is the field's extra
          // quest place.
          if (map_main_.map_chara_quest_data.place_id_ != map_main_.field.extra_quest_place_id) {
            GameSystem.instance.game_data.player_place_id_ = map_main_.map_chara_quest_data.place_id_;
          }

          GameSystem.scene_manager.clearParamater();
        }
      }

      _setBgm(map_main_.field.area_id);
      _setNextEvent();
    }
    // other method

    private void _setHeaderAndLauncherEvent() {
      map_main_.registLauncherEvent();
      map_main_.registHeaderEvent();
    }

    private void _setAPParameter() {
      // Runs only when quest entry saved an AP recovery snapshot. That snapshot is cleared at the
      // end of this method.
      if ( GameSystem.instance.game_data.quest_entry_ap_recover_ == null ) { return; }

      int entry_recover_time = GameSystem.instance.game_data.quest_entry_ap_recover_.time_recover_sec;
      int user_recover_time  = GameSystem.instance.game_data.user_data.time_recover[ 0 ].time_recover_sec;

      // AP is recalculated only when the user's recovery timer still equals the value saved at
      // quest entry.
      if ( user_recover_time == entry_recover_time ) {
        System.TimeSpan elapsed_time = System.DateTime.Now.Subtract( GameSystem.instance.game_data.quest_entry_time_ );

        int recovery_ap = 0;
        // Each full recovery interval since entry adds 1 AP. With a 5-minute range (300 s) and 650
        // s elapsed, 650 / 300 gives 2, which is added to the current AP and capped at the max.
        if ((int)elapsed_time.TotalSeconds >= GameSystem.portal_manager._header_ctrl._ap._ap_recover_time_range * 60) {
          recovery_ap = (int)elapsed_time.TotalSeconds / (GameSystem.portal_manager._header_ctrl._ap._ap_recover_time_range * 60);
        }

        recovery_ap += GameSystem.portal_manager._header_ctrl._ap._ap_current;
        if (recovery_ap > GameSystem.portal_manager._header_ctrl._ap._ap_max) {
          recovery_ap = GameSystem.portal_manager._header_ctrl._ap._ap_max;
        }

        int recovery_sec = 0;
        // Seconds left until the next point: a saved 200 s minus 120 s elapsed gives 80. When the
        // time has already passed, the value stays 0.
        if ( ( user_recover_time - (int) elapsed_time.TotalSeconds ) > 0 ) {
          recovery_sec = entry_recover_time - (int)elapsed_time.TotalSeconds;
        }

        GameSystem.portal_manager._header_ctrl._ap.SetAP(recovery_ap,
                                                         GameSystem.portal_manager._header_ctrl._ap._ap_max,
                                                         recovery_sec
                                                        );
      }

      GameSystem.instance.game_data.quest_entry_ap_recover_ = null;
    }

    private void _setRaidBossParameter() {
      // Slot 1 of time_recover drives the raid icon. Its timer is set only while val is below max,
      // using the seconds left until recover_date_.
      TimeRecoverData time_recover_data = GameSystem.instance.game_data.user_data.time_recover[ 1 ];
      map_main_.raid_icon_controler.spirit_list.initialize();

      if ( time_recover_data.val < time_recover_data.max ) {
        System.DateTime now_time = System.DateTime.Now;
        System.DateTime recover_time = GameSystem.instance.game_data.recover_date_;
        int recover_sec = (int)recover_time.Subtract( now_time ).TotalSeconds;

        map_main_.raid_icon_controler.setRecoveryTime( recover_sec );
      }
    }

    private void _setNextEvent() {
      // A non-empty event_name_ is sent as an FSM event instead of calling Finish.
      if ( ! string.IsNullOrEmpty( event_name_ ) ) {
        Fsm.Event( event_name_ );
        return;
      }

      Finish();
    }

    private void _setBgm(int in_bgm_id) {
      map_main_.stopBgm();

      // Ids of 1000 and above fall back to BGM 0, so area 1002 plays the BGM for id 0.
      if ( in_bgm_id >= 1000 ) {
        in_bgm_id = 0;
      }

      map_main_.playBgm(map_main_.getBgmName(in_bgm_id));
    }
  }
}
