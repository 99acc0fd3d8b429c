/*
 * Reads the scene's SettingData parameter, if any. It restores the list's scroll position, opens
 * straight into the character list when asked, and notes whether the previous scene was Branch.
 * The back button replaces the end button when either of the last two holds.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.Setting
{
	[ActionCategory( "Setting" )]
	public class SettingInitState : FsmStateAction
	{
		public override void OnEnter()
		{
			bool go_character = false;
			
			SettingData parameter_ = GameSystem.scene_manager.getParameter() as SettingData;
			SettingMain instance_ = Singleton<SettingMain>.instance;
			
			if( parameter_ != null ) {
				instance_.setting_list_holder.character_list.start_scroll_value = parameter_.scroll_value_;
				
				if( parameter_.go_character_ ) {
					instance_.back_ground.SetActive( false );
					instance_.setting_list_holder.common_bg.SetActive( true );
					go_character = true;
				}
				
				instance_.is_from_menu = ( parameter_.prev_scene == "Branch" );
				// シーンの殻にする. 戻るボタンで戻れるように.
				parameter_.popNextScene();
			}

			bool is_from_menu = ( instance_.is_from_menu || go_character );
			instance_.changeBackButton( is_from_menu );

			Finish();
		}
	}
}
