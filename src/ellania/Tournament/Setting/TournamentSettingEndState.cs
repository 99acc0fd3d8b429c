/*
 * Leaves the setting screen by loading the scene name and parameter stored in SettingMain.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using ellania;

namespace ellania.Tournament.Setting
{
    [HutongGames.PlayMaker.ActionCategoryAttribute("Tournament.Setting")]
    public class TournamentSettingEndState : FsmStateAction
    {
        public override void OnEnter()
        {
            GameSystem.scene_manager.setScene(Singleton<SettingMain>.instance.next_scene_name, Singleton<SettingMain>.instance.next_parameter);
        }
    }
}
