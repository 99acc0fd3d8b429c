/*
 * Opens the character list over the settings screen. It swaps the main UI and background for the
 * list holder and builds the list from the game data's card list, then sorts it. It marks the
 * selected card, party members and cost-over icons, then starts spawning the entries and playing
 * the open animation.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.Setting
{
	[ActionCategory( "Setting" )]
	public class SettingCharacterListState : FsmStateAction
	{
		SettingMain	setting_main_instance_;
		
		public override void OnEnter()
		{
			// Finish is called first, but the rest of OnEnter still runs in this call, so the
			// action completes as soon as this setup returns.
			Finish();

			GameData data = GameSystem.instance.game_data;

			setting_main_instance_ = Singleton<SettingMain>.instance;

			setting_main_instance_.main_ui.SetActive( false );
			setting_main_instance_.back_ground.SetActive( false );
			setting_main_instance_.setting_list_holder.gameObject.SetActive( true );
			
			setting_main_instance_.setting_list_holder.character_list.createCharacterList( data.card_list_ );
			setting_main_instance_.setting_list_holder.setSort();
			
			setting_main_instance_.setting_list_holder.common_bg.SetActive( true );
			
			long current_card_id = setting_main_instance_.characters_window_group.current_card_entity.base_.card_id;
			// When the current window is the leader slot, -1 is passed in place of the card id.
			setting_main_instance_.setting_list_holder.setSelectedIcon(
				setting_main_instance_.characters_window_group.current_leader_flag ? -1 : current_card_id
				);
				
			setting_main_instance_.setting_list_holder.setPartyIcon( setting_main_instance_.party_data[ setting_main_instance_.main_party_index ].member );
			setting_main_instance_.setting_list_holder.setCostOverIcon( setting_main_instance_.party_data[ setting_main_instance_.main_party_index ].member, current_card_id );

			setting_main_instance_.setting_list_holder.character_list.startSpawn();
			
			setting_main_instance_.setting_list_holder.playAnim();
		}
	}
}
