/*
 * Marks the map as being in the AP check and compares the current quest's AP cost with the
 * header's current AP. If the cost is higher, Minus is sent; otherwise the state finishes, so a
 * cost of 10 with 10 AP passes.
 */
using HutongGames.PlayMaker;

namespace ellania.Map {
  [ActionCategory("Map")]
  public class MapCheckAPSatisfactoryState : FsmStateAction {
    // constructor

    public MapCheckAPSatisfactoryState() {
    }
    // FsmStateAction method

    public override void OnEnter() {
      MapMain map_main = MapMain.instance;

      map_main.scene_state = MapMain.SceneState.APCheck;

      QuestData quest_data = map_main.quest_list.current_quest_data;
      int current_ap = GameSystem.portal_manager._header_ctrl._ap._ap_current;
      
      if (quest_data.ap > current_ap) {
        Fsm.Event("Minus");
        return;
      }
      
      Finish();
    }
  }
}
