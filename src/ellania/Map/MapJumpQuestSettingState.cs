/*
 * Prepares a direct jump to a character quest. It finds the place point whose place id matches
 * MapMain.map_chara_quest_data, makes it the current place point, and appends its quests to the
 * quest list's current list.
 */
using System.Collections.Generic;
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.Map {
  [ActionCategory("Map")]
  public class MapJumpQuestSettingState : FsmStateAction {
    // constructor

    public MapJumpQuestSettingState() {
    }
    // FsmStateAction method

    public override void OnEnter() {
      MapMain map_main = MapMain.instance;

      MapCharacterQuestData map_chara_quest_data = map_main.map_chara_quest_data;
      List<PlacePoint> place_point_list = map_main.field.place_point_list;
      List<QuestData> quest_data_list   = new List<QuestData>();

      foreach ( PlacePoint place_point in place_point_list ) {
        PlaceData place_data = place_point.place_data;

        // If several points match, the last match wins. If none matches, the list stays empty and
        // an error is logged.
        if ( place_data.place_id == map_chara_quest_data.place_id_ ) {
          map_main.field.current_place_point = place_point;
          quest_data_list = place_point.quest_data_list;
        }
      }

      if ( quest_data_list.Count == 0 ) {
        Debug.LogError("----- QuestList is None !! -----");
      }

      map_main.quest_list.current_quest_data_list.AddRange(quest_data_list);

      Finish();
    }
  }
}
