/*
 * Copies the scene parameter into SettingMain: scroll position, tournament detail, party and cost
 * cap. It also sets up the back button. With no parameter only the back button is set, using the
 * current is_from_menu.
 */
using UnityEngine;
using ellania;
using HutongGames.PlayMaker;

namespace ellania.Tournament.Setting
{
    [HutongGames.PlayMaker.ActionCategoryAttribute("Tournament.Setting")]
    public class TournamentSettingInitState : FsmStateAction
    {
        public override void OnEnter()
        {
            bool l_active	= false;
			
            SettingData l_setting_data	= GameSystem.scene_manager.getParameter() as SettingData;
            SettingMain l_setting_main	= Singleton<SettingMain>.instance;
			
			if (l_setting_data != null)
			{
				l_setting_main.setting_list_holder.character_list.start_scroll_value = l_setting_data.scroll_value_;
				
				// Returning to the character list shows the list background instead of the main
				// background.
				if (l_setting_data.go_character_ == true)
				{
					l_setting_main.back_ground.SetActive(false);
					l_setting_main.setting_list_holder.common_bg.SetActive(true);

					l_active = true;
				}

				// Coming from the Branch scene counts as coming from the menu.
				l_setting_main.is_from_menu = l_setting_data.prev_scene == "Branch";
				
				l_setting_main.tournament_detail	= l_setting_data.tournament_detail_;
				l_setting_main.party_data			= l_setting_data.tournament_party_data_;
				l_setting_main.cost_max				= l_setting_data.cost_max_;
				for (int i = 0; i < l_setting_main.party_data.member.Length; ++i)
				{
					if (l_setting_main.party_data.member[i] == 0)
					{
						l_setting_main.party_data.member[i] = -1L;
					}
				}
				
				l_setting_data.popNextScene();
			}
			
			bool l_change_button = l_setting_main.is_from_menu || l_active;
			
			l_setting_main.changeBackButton(l_change_button);
        }

        public override void OnUpdate()
        {
            // Finishes on the first update after entry.
            Finish();
        }
    }
}
