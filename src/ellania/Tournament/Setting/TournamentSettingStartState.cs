/*
 * Starts the setting screen. It plays BGM 0, sets the cost animation point and starts the slide.
 * It then slides the move objects in, or hides the main UI when returning to the character list,
 * and finishes on the first update.
 */
using UnityEngine;
using ellania;
using HutongGames.PlayMaker;

namespace ellania.Tournament.Setting
{
    [HutongGames.PlayMaker.ActionCategoryAttribute("Tournament.Setting")]
    public class TournamentSettingStartState : FsmStateAction
    {
        public override void OnEnter()
        {
            Singleton<SettingMain>.instance.playBgm(0);
            Singleton<SettingMain>.instance.characters_window_group.party_cost_move_animation.setPoint(1);
            Singleton<SettingMain>.instance.slide_object.play();

			SettingData l_setting_data = GameSystem.scene_manager.getParameter() as SettingData;

			if( l_setting_data == null || !l_setting_data.go_character_ )
			{
				foreach( TranslationAnimation l_animation in Singleton<SettingMain>.instance.move_object_list )
				{
					l_animation.play();
				}
			}
			else
			{
				Singleton<SettingMain>.instance.main_ui.SetActive(false);
			}

        }

        public override void OnUpdate()
        {
            Finish();
        }
    }
}
