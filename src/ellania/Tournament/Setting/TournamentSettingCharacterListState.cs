/*
 * Opens the character list. The main UI and background are hidden, and the list is built from the
 * card list and sorted. It is then marked with selected, party and cost-over icons, and spawning
 * and the open animation start.
 */
using HutongGames.PlayMaker;
using ellania;

namespace ellania.Tournament.Setting
{
    [HutongGames.PlayMaker.ActionCategoryAttribute("Tournament.Setting")]
	public class TournamentSettingCharacterListState : FsmStateAction
    {
        // 代入.
        private SettingMain	setting_main_instance_ = null;

        public override void OnEnter()
        {
            // Finish only marks the action as done; the rest of OnEnter still runs in this call.
            Finish();

            GameData l_game_data = GameSystem.instance.game_data;
			
			setting_main_instance_ = Singleton<SettingMain>.instance;
			
			setting_main_instance_.main_ui.SetActive(false);
			setting_main_instance_.back_ground.SetActive(false);
			
			setting_main_instance_.setting_list_holder.gameObject.SetActive(true);
            setting_main_instance_.setting_list_holder.character_list.createCharacterList(l_game_data.card_list_);
            setting_main_instance_.setting_list_holder.setSort();
            setting_main_instance_.setting_list_holder.common_bg.SetActive(true);
			
			long l_select_id = setting_main_instance_.characters_window_group.current_card_entity.base_.card_id;
            // When the current window holds the leader, -1 is passed instead of the card id.
            setting_main_instance_.setting_list_holder.setSelectedIcon(setting_main_instance_.characters_window_group.current_leader_flag ? -1 : l_select_id);
			
			setting_main_instance_.setting_list_holder.setPartyIcon(setting_main_instance_.party_data.member);
            setting_main_instance_.setting_list_holder.setCostOverIcon(setting_main_instance_.party_data.member, l_select_id);
            
			setting_main_instance_.setting_list_holder.character_list.startSpawn();

            // アニメーション開始.
            setting_main_instance_.setting_list_holder.playAnim();
        }
	}
}
