/*
 * Leaves the map for the entered quest. It hides the launcher, stops the BGM, and chooses the next
 * scene from the episode title and drama data that QuestEntryConnectionState stored on MapMain.
 * Sound effects are stopped after the scene is set.
 */
using HutongGames.PlayMaker;
using ellania.EpisodeProduction;

namespace ellania.Map {
  [ActionCategory("Map")]
  public class MapEndState : FsmStateAction {
    // constructor

    public MapEndState() {
    }
    // FsmStateAction method

    public override void OnEnter() {
      MapMain map_main = MapMain.instance;
      GameSystem.portal_manager._launcher_ctrl.EnablePanel(false);
      map_main.stopBgm();

      SceneManager scene_manager = GameSystem.scene_manager;

      // With an episode title, the EpisodeProduction scene runs first and carries the next scene
      // name. A drama id above 0 gives Adventure, and any other id gives Battle.
      if (map_main.episode_title_data.episode_title != null) {
        EpisodeProductionData episode_production_data = new EpisodeProductionData();

        if (map_main.drama_data.drama_id > 0) {
          episode_production_data.drama_data_      = map_main.drama_data;
          episode_production_data.next_scene_name_ = "Adventure";
        } else {
          episode_production_data.next_scene_name_ = "Battle";
        }

        episode_production_data.episode_title_data_ = map_main.episode_title_data;

        scene_manager.setScene("EpisodeProduction", episode_production_data);
      } else {
        if (map_main.drama_data.drama_id > 0) {
          // Without a title, a drama goes to Adventure, with Battle queued as the scene that
          // follows it.
          scene_manager.setNextScene("Battle", null);
          scene_manager.setScene("Adventure", map_main.drama_data);
        } else {
          scene_manager.setScene("Battle", null);
        }
      }

      GameSystem.instance.audio_system.StopSe();
    }
  }
}
