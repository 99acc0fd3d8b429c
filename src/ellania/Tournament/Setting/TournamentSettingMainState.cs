/*
 * Main idle state of the setting screen. OnEnter clears the pending tab press and then either
 * jumps to the character list, when the scene parameter asks for it, or enables the UI. OnUpdate
 * polls push_tab_button, which TabButton presses set, and picks the next state. Outside the
 * tutorial the back key is registered here and removed on exit.
 */
using UnityEngine;
using ellania;
using HutongGames.PlayMaker;

namespace ellania.Tournament.Setting
{
    [HutongGames.PlayMaker.ActionCategoryAttribute("Tournament.Setting")]
    public class TournamentSettingMainState : FsmStateAction
    {
        public override void OnEnter()
        {
            TabButtonGroup tab_button_group = Singleton<SettingMain>.instance.tab_button_group;
            tab_button_group.push_tab_button = -1;

            SettingData l_setting_data = GameSystem.scene_manager.getParameter() as SettingData;

			if( l_setting_data != null &&  l_setting_data.go_character_ == true)
			{
				// The flag is cleared so the jump happens only once.
				l_setting_data.go_character_ = false;
				
				Singleton<SettingMain>.instance.characters_window_group.setCharacterList(l_setting_data.current_member_index_);
				
				Fsm.Event("Character");
			}
			else
			{
				Singleton<SettingMain>.instance.enableUI(true);
			}
			
			if(!Tutorial.TutorialController.isTutorial(ellania.Tutorial.TutorialController.sequential_id))
			{
            	Singleton<SettingMain>.instance.registAndroidBackKeyEvent();
			}
        }

        public override void OnExit()
        {
			if (Singleton<SettingMain>.instance != null)
			{
				Singleton<SettingMain>.instance.enableUI(false);
				
				if(!Tutorial.TutorialController.isTutorial(ellania.Tutorial.TutorialController.sequential_id))
				{
		            Singleton<SettingMain>.instance.unregistAndroidBackKeyEvent();
				}
			}
        }

        public override void OnUpdate()
        {
            TabButtonGroup l_tab_button_group = Singleton<SettingMain>.instance.tab_button_group;

            // A value of -1 means no tab has been pressed.
            if (0 <= l_tab_button_group.push_tab_button)
            {
                Singleton<SettingMain>.instance.playSe("select");
                SettingDef.TabID l_tab_index_before = Singleton<SettingMain>.instance.tab_index;
				
                // Leaving the Setting tab with a rule violation shows the RegulationError message
                // and keeps the tab. The press is cleared so it is not handled again.
                if (l_tab_index_before == SettingDef.TabID.Setting && Singleton<SettingMain>.instance.characters_window_group.isViolation())
                {
                    Singleton<SettingMain>.instance.apuri_controller.current_message_id = "RegulationError";
                    Fsm.Event("Apuri");
                    l_tab_button_group.push_tab_button = -1;
                    return;
                }
                else
                {
                    Singleton<SettingMain>.instance.characters_window_group.reverseAnim();
                    Singleton<SettingMain>.instance.tab_index = (SettingDef.TabID)l_tab_button_group.push_tab_button;
					
					// Leaving the Order tab with an incomplete order fills the order automatically
					// and shows the OrderAuto message before the tab changes.
					if(	l_tab_index_before == SettingDef.TabID.Order && 
						!Singleton<SettingMain>.instance.characters_window_group.isOrderComplete())
					{
						Singleton<SettingMain>.instance.apuri_controller.current_message_id = "OrderAuto";
                        Singleton<SettingMain>.instance.characters_window_group.setOrderAuto();
						Fsm.Event("ApuriChangeTab");
					}
					else
					{
	                    Fsm.Event("Make");
					}
                }
            }
        }
    }
}
