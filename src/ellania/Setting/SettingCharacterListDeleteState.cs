/*
 * Closes the character list. It plays the list holder's animation in reverse, and once that ends
 * it hides the holder and its background, deletes the list entries, restores the main UI and
 * background, and finishes.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.Setting
{
	[ActionCategory( "Setting" )]
	public class SettingCharacterListDeleteState : FsmStateAction
	{
		SettingMain	setting_main_instance_;

		public override void OnEnter()
		{
			setting_main_instance_ = Singleton<SettingMain>.instance;
			setting_main_instance_.setting_list_holder.reverseAnim();
		}

		public override void OnUpdate()
		{
			if( setting_main_instance_.setting_list_holder.isAnimEnd() ) {
				setting_main_instance_.setting_list_holder.gameObject.SetActive( false );
				setting_main_instance_.setting_list_holder.common_bg.SetActive( false );
				setting_main_instance_.setting_list_holder.character_list.deleteCharacterList();
				setting_main_instance_.main_ui.SetActive( true );
				setting_main_instance_.back_ground.SetActive( true );

				Finish();
			}
		}
	}
}
