/*
 * Rebuilds the map screen from map_recovery_data. It restores the area, the player's place, the
 * field, the quest and friend lists, the party list and the raid info. Then it jumps to the friend
 * or party screen that was saved. Setting is_recovery makes MapPartyCheckTransitionState later
 * take its "Recovery" path.
 */
namespace ellania.Map {
	[HutongGames.PlayMaker.ActionCategory("Map")]
	public class MapRecoveryState : HutongGames.PlayMaker.FsmStateAction {
		public MapRecoveryState() {
		}
		
		public override void OnEnter()
		{
			MapMain map_main = MapMain.instance;
			map_main.is_recovery = true;
			MapRecoveryData mapRecoveryData = map_main.map_recovery_data;
			map_main.field.area_id = mapRecoveryData.area_id;

			// The place id is stored before makeField, and the current place point is set after
			// it.
			GameSystem.instance.game_data.player_place_id_ = mapRecoveryData.current_place_point.place_data.place_id;
			map_main.field.makeField(mapRecoveryData.map_data, mapRecoveryData.area_quest_data_list.ToArray(), mapRecoveryData.popup_list.ToArray());
			map_main.field.current_place_point = mapRecoveryData.current_place_point;
			map_main.setAreaQuestList(mapRecoveryData.area_quest_data_list.ToArray());
			map_main.setPopup(mapRecoveryData.popup_list.ToArray());
			// Field buttons and manual camera scrolling are turned off while the restored screen
			// is on top of the map.
			map_main.field.setButtonEnables(false);
			
			map_main.scroll_area_camera.is_allow_manual_move = false;

			// 必要の箇所のデータが入っていない状態だが
			// クエストリストが有効になっていない
			// 友達リストが有効になっていない
			// クエストデータリストはリストビューに設定されていない
			// 友人データリストはリストビューに設定されていない
			// が分かっているので一旦ここで設定しておく
			map_main.quest_list.current_quest_data = mapRecoveryData.current_quest_data;
			map_main.quest_list.current_quest_data_list = mapRecoveryData.current_quest_data_list;
			map_main.quest_list.setPlaceName(mapRecoveryData.current_place_point.place_data.name);
			map_main.quest_list.gameObject.SetActive(true);
			// The list is activated before createItemList fills it.
			map_main.quest_list.createItemList(mapRecoveryData.current_quest_data_list);
			
			map_main.friend_list.current_friend_data = mapRecoveryData.friend_data;
			map_main.friend_list.current_friend_data_list = mapRecoveryData.friend_data_list;
			map_main.friend_list.gameObject.SetActive(true);
			map_main.friend_list.createItemList(mapRecoveryData.friend_data_list);		

			// The party data is set before a "Party" jump, because the party states index
			// party_data_list by main_party_index.
			map_main.map_party.party_data_list = mapRecoveryData.party_data_list.ToArray();

			map_main.raid_event_info = mapRecoveryData.raid_boss_event_info;

			map_main.map_point_move_animation_manager.back_button_move_animation.setPoint(1);
			map_main.map_point_move_animation_manager.scene_title_move_animation.setPoint(1);
			// The scene manager's parameters are cleared only after every recovery value has been
			// copied.
			GameSystem.scene_manager.clearParamater();

			// Only Friend and Party states send an event. Any other saved state leaves the machine
			// in this state with the field rebuilt.
			if (mapRecoveryData.scene_state == MapMain.SceneState.Friend) {
				map_main.friend_list.scroll_area.Value = mapRecoveryData.scroll_list_value;
				map_main.map_point_move_animation_manager.scene_title_move_animation.setTitleID(2);
				map_main.list_top.setPoint(3);
				map_main.sendEvent("Friend");
			} else if (mapRecoveryData.scene_state == MapMain.SceneState.Party) {
				map_main.map_point_move_animation_manager.scene_title_move_animation.setTitleID(3);
				map_main.list_top.setPoint(4);
				map_main.sendEvent("Party");
			}
		}
	}
}
