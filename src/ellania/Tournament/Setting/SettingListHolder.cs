/*
 * Decorates and handles the character list beside the party. The set...Icon methods queue
 * callbacks on ListCharacterData entries. The callbacks attach a marker prefab and mask the icon,
 * and for restricted entries they also disable the collider. Tapping an icon edits the member
 * array of the party data in the SettingMain singleton, then sends "Select" to the main FSM. A
 * long tap sets up a move to character info and sends "End". setCostOverIcon tests restrictions in
 * a fixed priority, so it queues at most one restriction marker per character.
 */
using UnityEngine;

namespace ellania.Tournament.Setting {
	public class SettingListHolder : CharacterListHolder<SettingMain>
	{
		// エディター編集
		[SerializeField]
		private GameObject		selected_icon_prefab_;
		// エディター編集
		[SerializeField]
		private GameObject		party_icon_prefab_;
		// エディター編集
		[SerializeField]
		private GameObject		cost_over_prefab_;
		// エディター編集
		[SerializeField]
		private GameObject		same_icon_prefab_;
		// エディター編集
		[SerializeField]
		private GameObject		other_set_icon_prefab_;
		// エディター編集
		[SerializeField]
		private GameObject		ng_icon_prefab_;
		// エディター編集
		[SerializeField]
		private GameObject		common_bg_;

		/* -- -- -- -- -- */
		/* プロパティ宣言 */
		/* -- -- -- -- -- */

		public GameObject common_bg{ get { return common_bg_; } }

		/// 選択カードの装着
		public void setSelectedIcon( long in_instance_id )
		{
			// Only positive ids are real cards. Guest (0) and empty (negative) ids get no marker.
			if( 0 < in_instance_id ){
				//カードデータ持ってる
				ListCharacterData l_character = character_list_.getCharacter( in_instance_id );
				l_character.setCallback += setSelectedIconCallback;
			}
 		}
		
		/// パーティ装着マーク
		public void setPartyIcon(long[] in_instance_id_list)
		{
			// The card being edited is skipped unless the leader flag is set, so its own entry is
			// not marked as a party member.
			long l_current_card_id = Singleton<SettingMain>.instance.characters_window_group.current_card_entity.base_.card_id;
			bool l_leader_flag = Singleton<SettingMain>.instance.characters_window_group.current_leader_flag;
			for(int i=0; i < in_instance_id_list.Length; ++i ){
				
				// Guest and empty slots have no list entry to mark.
				if( in_instance_id_list[i] <= 0){
					continue;
				}

				//選択中カード、もしくはパーティのindexを変更中のダイレクトキャラなし
				if( l_current_card_id == in_instance_id_list[i] && !l_leader_flag ){
					continue;
				}
				ListCharacterData l_character = character_list_.getCharacter(in_instance_id_list[i]);
				l_character.setCallback += setPartyIconCallback;
			}
		}
		
		/// コスト超過マーク
		public void setCostOverIcon(long[] in_instance_id_list, long in_current_instance_id)
		{
			// The running cost excludes the card in the slot being replaced. E.g. a party at 40
			// replacing a cost-8 card leaves 32, so a cost-10 candidate gives 42, which fits a max
			// of 45 but is over a max of 40.
			int l_now_cost = Singleton<SettingMain>.instance.characters_window_group.getCurrentCost();
			if( 0 < in_current_instance_id ){
				ListCharacterData l_current_character = character_list_.getCharacter( in_current_instance_id );
				l_now_cost -= l_current_character.card_entity.chara_.cost;
			}
			int l_max_cost = Singleton<SettingMain>.instance.cost_max;

			long l_current_card_id = Singleton<SettingMain>.instance.characters_window_group.current_card_entity.base_.card_id;
			// index >= 0 means the card is already in the party, and such cards are exempt from
			// the cost and same-character checks.
			foreach(ListCharacterData list_character in character_list_.character_list){

				//パーティ内かどうか
				int index = System.Array.IndexOf(in_instance_id_list, list_character.card_entity.base_.card_id);

				//違反制限
				if( l_current_card_id != list_character.card_entity.base_.card_id &&
				    RegulationUtility.checkViolation (list_character.card_entity.base_, list_character.card_entity.chara_, Singleton<SettingMain>.instance.tournament_detail)){
					// Assignment rather than += replaces any callback already queued on this
					// entry.
					list_character.setCallback = setNgIconCallback;
				}
				//編成制限
				else if( index < 0 &&																		// 他にセットしているカードが別カードで
					     list_character.card_entity.chara_.cost + l_now_cost > l_max_cost ){				// かつコスト超過であること
					list_character.setCallback += setCostOverIconCallback;
				}
				//同キャラ制限
				else if( index < 0 &&																		// 他にセットしているカードが別カードで
				         checkSame( in_instance_id_list, in_current_instance_id, list_character.card_entity.chara_ ) ){ // かつ存在しているかどうか
					// checkSame ignores the slot being replaced, so a card of the same deck group
					// as the one being swapped out is not flagged.
					list_character.setCallback += setSameIconCallback;
				}
				//他セット物
				else if( CardUtility.checkOtherSet( list_character.card_entity.base_.card_id, true ) ){
					list_character.setCallback += setOtherSetIconCallback;
				}
				//戦闘不可
				else if(list_character.card_entity.chara_.not_battle != 0){
					list_character.setCallback += setNotBattleIconCallback;
				}
				else{
					// Only entries that pass every check are made tappable here.
					list_character.is_enable_collider = true;
				}
			}
		}

		/* -- -- -- -- -- */
		/*   実装関数    */
		/* -- -- -- -- -- */

		protected override void _setSort( int in_sort_type, SortOrder in_sort_order )
		{
			sort_button_.setSortText( in_sort_type );
			if( sort_order_button_ != null ){
				sort_order_button_.setSortOrder( in_sort_order );
			}
			
			long l_current_card_id = Singleton<SettingMain>.instance.characters_window_group.current_card_entity.base_.card_id;
			// The edited card's id is passed to the sort along with the chosen key and direction,
			// and each entry then records the key.
			character_list_.sortCharacterList( sort_list_[ in_sort_type ], in_sort_order, l_current_card_id );
			
			foreach(ListCharacterData current_character_icon in character_list_.character_list){
				current_character_icon.sort_type = sort_list_[ in_sort_type ];
			}
		}
		
		
		/// アイコンタップ時
		protected override void _pushIconEvent( ListCharacterIcon in_icon )
		{
			// Returns at once once a long tap has been handled, since _pushLongIconEvent sets
			// is_longtap_.
			if (is_longtap_) {
				return;
			}
			SettingMain		l_scene		= Singleton<SettingMain>.instance;
			int				l_member_index	= l_scene.characters_window_group.current_member_index;
			TournamentPartyData	l_party_data	= l_scene.party_data;
			
			l_scene.playSe("dicide");
			
			// Tapping the card already in the current slot empties that slot (-1), except in the
			// leader's slot, which stays filled.
			if (l_party_data.member[l_member_index] == in_icon.card_entity.base_.card_id) {
				if (l_member_index != l_party_data.leader_index) {
					l_party_data.member[l_member_index] = -1;
				}
			} else {
				// Otherwise the card is first removed from any other slot so it is never in the
				// party twice, then it replaces whatever the current slot held.
				for (int member_index = 0; member_index < l_party_data.member.Length; ++member_index) {
					if (l_party_data.member[member_index] == in_icon.card_entity.base_.card_id) {
						l_party_data.member[member_index] = -1;
						break;
					}
				}
				l_party_data.member[l_member_index] = in_icon.card_entity.base_.card_id;
			}
			
			// If the leader's slot ended up empty, leadership moves to the first slot holding a
			// card. E.g. members [11, 22, -1], leader 0, tapping 11 for slot 2 gives [-1, 22, 11]
			// and leader 1. With no card left, the index stays as it was.
			if (l_party_data.leader_index >= 0
			    && l_party_data.member[l_party_data.leader_index] <= 0 ) {
				for (int  member_index = 0; member_index < l_party_data.member.Length; ++member_index) {
					if (l_party_data.member[member_index] > 0) {
						l_party_data.leader_index = member_index;
						break;
					}
				}
			}
			
			l_scene.main_fsm.SendEvent("Select");
		}
		
		/// アイコンロングタップ時
		protected override void _pushLongIconEvent( ListCharacterIcon in_icon )
		{
			is_longtap_ = true;
			
			Singleton<SettingMain>.instance.playSe("select");
			// キャラ情報へ飛ばす
			SettingData	l_data	= GameSystem.scene_manager.getParameter() as SettingData;
			if( l_data == null )
				l_data = new SettingData();
			l_data.current_member_index_ = Singleton<SettingMain>.instance.characters_window_group.current_member_index; 
			l_data.scroll_value_ = character_list_.scroll_area.Value;
			l_data.go_character_ = true;
			// Saves the scene manager's pending next scene so popNextScene can restore it later.
			l_data.pushNextScene();
			
			// The character info parameter holds this SettingData as prev_param, together with the
			// tapped card's data.
			ellania.CharacterInfo.CharacterInfoData l_data2 = new ellania.CharacterInfo.CharacterInfoData(); 
			l_data2.prev_param = l_data;
			l_data2.temp_card_data = in_icon.card_entity.base_;
			
			Singleton<SettingMain>.instance.next_scene_name = "CharacterInfomation";
			Singleton<SettingMain>.instance.next_parameter = l_data2;

			Singleton<SettingMain>.instance.main_fsm.SendEvent("End");
		}

		/// 同キャラフラグを立てる
		private bool checkSame( long[] in_instance_id_list, long in_current_instance_id, CharacterBase in_character )
		{
			// Returns true when any other real party card, not counting the slot being replaced,
			// shares in_character's deck_group_id.
			foreach (long instance_id in in_instance_id_list) {
				if( instance_id <= 0 || instance_id == in_current_instance_id ){
					continue;
				}
				ListCharacterData l_character = character_list_.getCharacter( instance_id );
				if( l_character.card_entity.chara_.deck_group_id == in_character.deck_group_id ){
					return true;
				}
			}
			return false;
		}

		private void setSelectedIconCallback( ListCharacterIcon in_icon )
		{
			createAttachIcon ( in_icon, selected_icon_prefab_ );
		}

		private void setPartyIconCallback( ListCharacterIcon in_icon )
		{
			createAttachIcon ( in_icon, party_icon_prefab_ );
		}

		private void setCostOverIconCallback( ListCharacterIcon in_icon )
		{
			createAttachIcon ( in_icon, cost_over_prefab_ );
			// Restricted entries lose their collider so they cannot be tapped. The selected and
			// party markers leave it enabled.
			in_icon.icon_collider.enabled = false;
		}

		private void setSameIconCallback( ListCharacterIcon in_icon )
		{
			createAttachIcon ( in_icon, same_icon_prefab_ );
			in_icon.icon_collider.enabled = false;
		}

		private void setOtherSetIconCallback( ListCharacterIcon in_icon )
		{
			createAttachIcon ( in_icon, other_set_icon_prefab_ );
			in_icon.icon_collider.enabled = false;
		}

		private void setNotBattleIconCallback(ListCharacterIcon in_icon)
		{
			// Entries that cannot battle get only the mask, with no marker prefab.
			in_icon.setMask( true );
			in_icon.icon_collider.enabled = false;
		}

		private void setNgIconCallback(ListCharacterIcon in_icon)
		{
			createAttachIcon ( in_icon, ng_icon_prefab_ );
			in_icon.icon_collider.enabled = false;
		}

		private void createAttachIcon( ListCharacterIcon in_icon, GameObject prefab )
		{
			in_icon.createAtachObject( prefab );
			in_icon.setMask( true );
		}

		
		private void Start()
		{
			se_holder_= Singleton<SettingMain>.instance;
		}
	}
}
