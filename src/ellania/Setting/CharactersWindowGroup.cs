/*
 * Drives the row of character windows for the party being edited and remembers which slot the
 * player picked. setCharactersWindow fills each window from the party's member ids, marks the
 * leader slot and stores the party in party_. setLeader repeats only the leader marking. A window
 * press resolves in _pushCharacterWindow, which either records the picked card, slot and leader
 * flag and sends an FSM event, or, while leader-change mode is on, makes the pressed member the
 * leader. toggleLeaderChange flips that mode and switches several colliders together, and it reads
 * party_, so setCharactersWindow or setLeader must run first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ellania.Setting
{
	///////////////////////////////////////////
	// プレイヤーキャラクター設定ウィンドウグループクラス.
	///////////////////////////////////////////
	public class CharactersWindowGroup : MonoBehaviour
	{
		//////////////////////
		// public
		//////////////////////

		// 現在選択しているキャラクターのカードエンティティを取得します.
		public CardEntity current_card_entity{
			get{ return current_card_entity_; }
		}
		// 現在選択しているキャラクターのパーティ位置を取得します.
		public int current_party_index{
			get{ return current_party_index_; }
		}
		// 現在選択しているキャラクターのリーダーフラグを取得します.
		public bool current_leader_flag{
			get{ return current_leader_flag_; }
		}
		// リーダー変更フラグを取得します.
		public bool leader_change{
			get{ return leader_change_; }
		}
		// パーティコスト移動アニメーションを取得します.
		public PointMoveAnimation party_cost_move_animation{
				get{ return party_cost_move_animation_; }
		}

		/// <summary>
		/// キャラクターウィンドウを設定します.
		/// </summary>
		public void setCharactersWindow( PartyData in_party )
		{
			party_ = in_party;

			// Only a warning is logged. The loop below indexes the window list by member index, so
			// fewer windows than members throws an out-of-range exception, and extra windows are
			// left as they were.
			if( in_party.member.Length != characters_window_list_.Count ) {
				Debug.LogWarning("The number of a party and windows is different:" + in_party.member.Length + "!=" + characters_window_list_.Count );
			}
			
			for( int ii = 0; ii < in_party.member.Length; ii++ ) {
				characters_window_list_[ii].setWindow( party_.member[ii] );
				characters_window_list_[ii].setLeader( party_.leader_index == ii );
				// Each window is filled and then left as a disabled component.
				characters_window_list_[ii].enabled = false;
			}

			// アイコンをあらかじめダウンロードしておく
			IconManager iconManager = GameSystem.instance.icon_manager;
			iconManager.download();
		}
		/// <summary>
		/// リーダーを設定します.
		/// </summary>
		public void setLeader( PartyData in_party )
		{
			party_ = in_party;
			for( int ii = 0; ii < in_party.member.Length; ii++ ) {
				characters_window_list_[ii].setLeader( party_.leader_index == ii );
			}
		}
		/// <summary>
		/// リーダーの変更フラグをトグルします.
		/// </summary>
		public void toggleLeaderChange()
		{
			leader_change_ = !leader_change_;

			// パーティボタンのコライダーをセットします.
			SettingMain settingMain = Singleton<SettingMain>.instance;
			// Every toggle below takes !leader_change_. Entering leader mode turns off the party
			// tabs, back button and auto button, and leaving it turns them back on.
			settingMain.party_button_group.setColliderEnable( !leader_change_ );
			// フェードの変更.
			settingMain.startFade( !leader_change_ );

			settingMain.enableBackButtonCollider( !leader_change_ );
			settingMain.auto_button.enabled = !leader_change_;
			
			// キャラクターウィンドウのコライダーをセットします.
			for( int ii = 0; ii < party_.member.Length; ii++ ) {
				long l_id = party_.member[ii];
				// Id 0, which PartyField shows as the guest character, is never pressable. A
				// negative id, the empty slot, stays pressable in normal mode, but in leader mode
				// only positive card ids can be pressed.
				if( !leader_change_ ) {
					characters_window_list_[ii].setColliderEnable( l_id != 0 );
				}else {
					characters_window_list_[ii].setColliderEnable( l_id > 0 );
				}
			}
		}
		/// <summary>
		/// コストの現在値を取得します.
		/// </summary>
		public int getCurrentCost()
		{
			// Adds up the master cost of each positive member id, and empty or guest ids add
			// nothing. For example, members {12, -1, 0, 40} whose cards cost 5 and 8 give 13.
			// Needs party_ to be set.
			int l_cost = 0;
			foreach( long l_id in party_.member ) {
				if( l_id > 0 ) {
					CardData l_card = GameSystem.instance.game_data.getCard( l_id );
					l_cost += GameSystem.master_storage.getCharacter( l_card.base_id ).cost;
				}
			}
			return l_cost;
		}
		/// <summary>
		/// コストの表示をセットします.
		/// </summary>
		public void setCost( int in_current, int in_max )
		{
			current_cost_.SetNumberSprite( in_current );
			max_cost_.SetNumberSprite( in_max );
		}

		/// <summary>
		/// キャラクターを選択した時にキャラクターリストをセットします.
		/// </summary>
		public void setCharacterList( int l_member_index )
		{
			PartyData l_party_data = Singleton<SettingMain>.instance.party_data[Singleton<SettingMain>.instance.main_party_index];
			// The card comes from the window, while the leader flag is read from SettingMain's
			// main party rather than from party_.
			current_card_entity_ = characters_window_list_[l_member_index].card_entity;
			current_party_index_ = l_member_index;
			current_leader_flag_ = l_party_data.leader_index == l_member_index;
		}

		//////////////////////
		// private
		//////////////////////

		[SerializeField] private List<CharacterWindow> characters_window_list_;
		[SerializeField] private NumberSpriteManager current_cost_;
		[SerializeField] private NumberSpriteManager max_cost_;
		[SerializeField] private PointMoveAnimation party_cost_move_animation_;

		/// <summary>
		/// Set by setCharactersWindow and setLeader, and read by toggleLeaderChange and
		/// getCurrentCost. It is null until one of the setters runs.
		/// </summary>
		private PartyData party_;
		private CardEntity current_card_entity_;
		private int current_party_index_ = 0;
		private bool current_leader_flag_ = false;
		private bool leader_change_ = false;

		private void _pushCharacterWindow( CharacterWindow in_character_window )
		{
			// Finds the pressed window's slot. If the window is not in the list, the index stays
			// 0.
			int l_index = 0;
			for( int ii = 0; ii < characters_window_list_.Count; ii++ ) {
				if( in_character_window == characters_window_list_[ii] ) {
					l_index = ii;
					break;
				}
			}

			PartyData l_party_data = Singleton<SettingMain>.instance.party_data[Singleton<SettingMain>.instance.main_party_index];
			if( !leader_change_ ) {
				Singleton<SettingMain>.instance.playSe("select");
				current_card_entity_ = in_character_window.card_entity;
				current_party_index_ = l_index;
				current_leader_flag_ = l_party_data.leader_index == l_index;
				// Owning more than one card sends "Character", and otherwise "NotList" is sent.
				if( GameSystem.instance.game_data.card_list_.Length > 1 ) {
					Singleton<SettingMain>.instance.main_fsm.SendEvent("Character");
				}else {
					Singleton<SettingMain>.instance.main_fsm.SendEvent("NotList");
				}
			}else {
				Singleton<SettingMain>.instance.playSe("dicide");
				// Only a slot holding a card can become leader. setLeaderInstance writes the new
				// leader_index into the main party data first, and setLeader then redraws the
				// leader marks from that same object.
				if( l_party_data.member[l_index] > 0 ) {
					Singleton<SettingMain>.instance.party_firld.setLeaderInstance( l_party_data.member[l_index] );
					setLeader( l_party_data );
				}
			}
		}

	}
}
