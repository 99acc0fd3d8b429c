/*
 * When the raid state machine enters this action, the game moves to the scene named by
 * RaidBossMain.next_scene_name. If set_scene_data is a SettingData, that object is handed to the
 * new scene; otherwise raid_restoration_data is passed instead.
 */
using UnityEngine;

using ellania.RaidBoss;
using ellania.Setting;

namespace ellania.RaidBoss
{
  [HutongGames.PlayMaker.ActionCategoryAttribute("RaidBoss")]
  public class RaidEndState : HutongGames.PlayMaker.FsmStateAction
  {
    //=========================================================================
    /// <summary>
    /// ステート開始.
    /// </summary>
    //=========================================================================
    public override void OnEnter()
    {
      RaidBossMain main = Singleton<RaidBossMain>.instance;
      SceneManager scene_manager = GameSystem.scene_manager;

      // If set_scene_data is null, or is anything other than a SettingData, the code goes on to
      // pass raid_restoration_data.
      if (main.set_scene_data != null)
      {
        var setting_data = main.set_scene_data as SettingData;
        if( setting_data != null )
        {
          scene_manager.setScene(main.next_scene_name, setting_data);
          return;
        }
      }

      scene_manager.setScene(main.next_scene_name, main.raid_restoration_data);
    }
  }
}
