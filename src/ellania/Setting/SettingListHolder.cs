/*
 * The character list of the setting screen. The marking methods do not touch icons directly; they
 * add callbacks to each entry's setCallback, and those callbacks attach overlay prefabs, apply the
 * mask and disable colliders on the icons. A short tap writes the card into the selected slot of
 * SettingMain's main party and sends "Select". A long tap saves the list state into SettingData
 * and leaves for "CharacterInfomation".
 */
using System;
using UnityEngine;

namespace ellania.Setting
{
	////////////////////
	// 設定用キャラクターリストを持つクラス.
	////////////////////
	public class SettingListHolder : CharacterListHolder<SettingMain>
	{
		/// <summary>
		/// 共通バックグラウンドを取得します.
		/// </summary>
		public GameObject common_bg{
			get{ return common_bg_; }
		}

		/// <summary>
		/// 選択中のアイコンを設定します.
		/// </summary>
		public void setSelectedIcon( long in_instance_id )
		{
			if( 0 < in_instance_id ) {
				ListCharacterData l_character = character_list_.getCharacter( in_instance_id );
				l_character.setCallback += setSelectedIconCallback;
			}
		}
		/// <summary>
		/// パーティアイコンを設定します.
		/// </summary>
		public void setPartyIcon( long[] in_instance_id_list )
		{
			long l_current_character = Singleton<SettingMain>.instance.characters_window_group.current_card_entity.base_.card_id;
			bool l_current_leader_flag = Singleton<SettingMain>.instance.characters_window_group.current_leader_flag;
			for( int ii = 0; ii < in_instance_id_list.Length; ii++ ) {
				// Skips empty slots, and skips the card being replaced unless it is the leader.
				if( in_instance_id_list[ii] <= 0 || ( l_current_character == in_instance_id_list[ii] && !l_current_leader_flag ) ) {
					continue;
				}
				ListCharacterData l_character = character_list_.getCharacter( in_instance_id_list[ii] );
				l_character.setCallback += setPartyIconCallback;
			}
		}
		/// <summary>
		/// コストオーバー用アイコンを設定.
		/// </summary>
		public void setCostOverIcon( long[] in_instance_id_list, long in_current_instance_id )
		{
			// 現在のパーティコストをセット.
			int l_party_cost = Singleton<SettingMain>.instance.characters_window_group.getCurrentCost();
			// 現在入れ変えるキャラクターを削除.
			if( in_current_instance_id > 0 ) {
				// The card being replaced is taken out of the total because it would leave the
				// party.
				ListCharacterData l_current_character = character_list_.getCharacter( in_current_instance_id );
				l_party_cost -= l_current_character.card_entity.chara_.cost;
			}

			// ボスコストを取得.
			int l_boss_cost = Singleton<SettingMain>.instance.cost_max;

			// コストが重いか判定.
			foreach( ListCharacterData l_character in character_list_.character_list ) {
				// 編成数に含まれるか.
				int l_same_index = Array.IndexOf( in_instance_id_list, l_character.card_entity.base_.card_id );
				// The first matching branch wins, and cards already in the party skip the first
				// two checks. For example, with a party cost of 30, a replaced card costing 8 and
				// cost_max 35, an outside card costing 14 gives 36 and is locked, while one
				// costing 13 gives 35 and is not.
				if( l_same_index == -1 && l_character.card_entity.chara_.cost + l_party_cost > l_boss_cost ) {
					l_character.setCallback += setCostOverIconCallback;
				}else if( l_same_index == -1 && checkSame( in_instance_id_list, in_current_instance_id, l_character.card_entity.chara_ ) ){
					// キャラ被りの判定.
					l_character.setCallback += setSameIconCallback;
				}else if( CardUtility.checkOtherSet( l_character.card_entity.base_.card_id, true ) ) {
					// 別袖SETの判定.
					l_character.setCallback += setOtherSetIconCallback;
				}else if( l_character.card_entity.chara_.not_battle != 0 ) {
					// 戦闘不可能キャラの判定.
					l_character.setCallback += setNotBattleIconCallback;
				}else {
					// Only icons that pass every check get an enabled collider.
					l_character.is_enable_collider = true;
				}
			}
		}

		[SerializeField] private GameObject selected_icon_prefab_;
		[SerializeField] private GameObject party_icon_prefab_;
		[SerializeField] private GameObject cost_over_prefab_;
		[SerializeField] private GameObject same_icon_prefab_;
		[SerializeField] private GameObject other_set_icon_prefab_;
		/// <summary>
		/// 下の帯の共通BGオブジェクトです
		/// </summary>
		[SerializeField] private GameObject common_bg_;
		
		protected override void _setSort( int in_sort_type, SortOrder in_sort_order )
		{
			sort_button_.setSortText( in_sort_type );
			if( sort_order_button_ != null ) {
				sort_order_button_.setSortOrder( in_sort_order );
			}
			// The currently selected card is passed to the list sort.
			long l_current_character = Singleton<SettingMain>.instance.characters_window_group.current_card_entity.base_.card_id;

			character_list_.sortCharacterList( sort_list_[in_sort_type], in_sort_order, l_current_character );
			foreach( ListCharacterData l_character in character_list_.character_list ) {
				l_character.sort_type = sort_list_[in_sort_type];
			}
		}
		protected override void _pushIconEvent( ListCharacterIcon in_icon )
		{
			// Short taps are ignored once a long tap has been handled.
			if( is_longtap_ ) {
				return;
			}
			SettingMain l_setting_main = Singleton<SettingMain>.instance;

			// 現在選択している位置.
			int l_current_index = l_setting_main.characters_window_group.current_party_index;
			PartyData l_party_data = l_setting_main.party_data[l_setting_main.main_party_index];
			
			l_setting_main.playSe("dicide");
			// Tapping the card already in the slot empties it, unless that slot is the leader's.
			if( l_party_data.member[l_current_index] == in_icon.card_entity.base_.card_id ) {
				// リーダーのインデックスでなければ置き換え.
				if( l_current_index != l_party_data.leader_index ) {
					l_party_data.member[l_current_index] = -1;
				}
			}else {
				// 既に同じカードを入れ替えているインデックスはなし.
				for( int ii = 0; ii < l_party_data.member.Length; ii++ ) {
					if( l_party_data.member[ii] == in_icon.card_entity.base_.card_id ) {
						l_party_data.member[ii] = -1;
						break;
					}
				}
				l_party_data.member[l_current_index] = in_icon.card_entity.base_.card_id;
			}
			// リーダーが居なくなっている場合リーダーを変更.
			if( l_party_data.member[l_party_data.leader_index] <= 0 ) {
				for( int ii = 0; ii < l_party_data.member.Length; ii++ ) {
					if( 0 < l_party_data.member[ii] ) {
						l_party_data.leader_index = ii;
						break;
					}
				}
			}
			l_setting_main.main_fsm.SendEvent("Select");
		}
		protected override void _pushLongIconEvent( ListCharacterIcon in_icon )
		{
			is_longtap_ = true;
			Singleton< SettingMain >.instance.playSe( "select" );

			//一度設定を保存しておく.
			SettingData l_param = GameSystem.scene_manager.getParameter() as SettingData;
			if( l_param == null) {
				// The constructor records the current scene as prev_scene.
				l_param = new SettingData();
			}
			l_param.current_member_index_ = Singleton<SettingMain>.instance.characters_window_group.current_party_index;
			l_param.scroll_value_ = character_list_.scroll_area.Value;
			l_param.go_character_ = true;
			
			// Saves the pending destination so popNextScene can restore it after returning.
			l_param.pushNextScene();

			// キャラクター詳細画面へ飛ぶ.
			CharacterInfo.CharacterInfoData l_character_info_data =	new CharacterInfo.CharacterInfoData();
			l_character_info_data.prev_param = l_param;	// 前のシーン情報.
			l_character_info_data.temp_card_data = in_icon.card_entity.base_;		// 長押したカードデータ.

			Singleton< SettingMain >.instance.next_scene_name = "CharacterInfomation";
			Singleton< SettingMain >.instance.next_parameter = l_character_info_data;
			Singleton< SettingMain >.instance.main_fsm.SendEvent("End");
		}
		// キャラ被りチェック.
		private bool checkSame( long[] in_instance_id_list, long in_current_instance_id, CharacterBase in_character )
		{
			foreach( long l_character_id in in_instance_id_list )	{
				// Skips empty slots and the card being replaced, then matches on deck_group_id.
				if( l_character_id <= 0 || l_character_id == in_current_instance_id ) {
					continue;
				}
				ListCharacterData l_character_data = character_list_.getCharacter( l_character_id );
				if( l_character_data.card_entity.chara_.deck_group_id == in_character.deck_group_id ) {
					return true;
				}
			}
			return false;
		}

		// 設定 : パーティにセットされているアイコン.
		private void setSelectedIconCallback( ListCharacterIcon in_icon )
		{
			createAttachIcon(in_icon, selected_icon_prefab_);
		}
		// パーティに入っているキャラクターアイコンを設定.
		private void setPartyIconCallback( ListCharacterIcon in_icon )
		{
			createAttachIcon( in_icon, party_icon_prefab_ );
		}
		// コストオーバー鍵マークのコールバック.
		private void setCostOverIconCallback( ListCharacterIcon in_icon )
		{
			createAttachIcon( in_icon, cost_over_prefab_ );
			in_icon.icon_collider.enabled = false;
		}

		// 選択中キャラと被りがある場合のアイコンを設定.
		private void setSameIconCallback( ListCharacterIcon in_icon )
		{
			createAttachIcon( in_icon, same_icon_prefab_ );
			in_icon.icon_collider.enabled = false;
		}
		
		private void setOtherSetIconCallback( ListCharacterIcon in_icon )
		{
			createAttachIcon( in_icon, other_set_icon_prefab_ );
			in_icon.icon_collider.enabled = false;
		}
		private void setNotBattleIconCallback( ListCharacterIcon in_icon )
		{
			// Non-battle cards are only masked, with no overlay.
			in_icon.setMask( true );
			in_icon.icon_collider.enabled = false;
		}
		private void createAttachIcon( ListCharacterIcon in_icon, GameObject prefab )
		{
			in_icon.createAtachObject( prefab );
			in_icon.setMask( true );
		}

		private void Start()
		{
			se_holder_ = Singleton<SettingMain>.instance;
		}
	}
}
