/*
 * Hides the launcher, resets the player's place id to 0, and changes to the RaidBoss scene with
 * MapMain's raid event info as its parameter.
 */
using HutongGames.PlayMaker;

namespace ellania.Map {
  [ActionCategory("Map")]
  public class MapMoveRaidState : FsmStateAction {
    // constructor

    public MapMoveRaidState() {
    }
    // FsmStateAction method

    public override void OnEnter() {
      GameSystem.portal_manager._launcher_ctrl.EnablePanel(false);
      GameSystem.instance.game_data.player_place_id_ = 0;
      GameSystem.scene_manager.setScene("RaidBoss", MapMain.instance.raid_event_info );
    }
  }
}
