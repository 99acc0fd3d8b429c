/*
 * Drives the scrollable character list on the training screen in one of two modes held in type_:
 * picking a base character or picking up to ten materials. _setLock rebuilds each entry's
 * setCallback delegate chain from party membership, CardUtility.checkOtherSet, base selection,
 * lock and the not_base/not_material flags. These callbacks attach overlay prefabs, set masks and
 * switch colliders when an icon is drawn, and force_update asks the list to redraw. Taps go
 * through _pushIconEvent to _pushTypeBase or _pushTypeMaterial, and every change to
 * material_icon_list_ is pushed to TrainingTop.setMaterialCharacters and then _updateCount.
 * party_data must be assigned before _setLock runs, because _isParty iterates it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ellania.Training {
	public class TrainingListHolder : CharacterListHolder< TrainingMain >
	{
		[SerializeField] GameObject base_prefab_;
		[SerializeField] GameObject material_prefab_;
		[SerializeField] GameObject lock_prefab_;
		[SerializeField] GameObject party_prefab_;
		[SerializeField] GameObject no_base_prefab_;
		[SerializeField] GameObject no_material_prefab_;
		[SerializeField] GameObject other_set_prefab_;
		[SerializeField] SpriteNumber count_object_;
		[SerializeField] GameObject count_directory_;
		[SerializeField] BoxCollider2D ok_object_;
		[SerializeField] PointMoveAnimation move_animation_;
		[SerializeField] tk2dUIScrollableArea scrollable_area_;

		TrainingType type_;
		/// <summary>
		/// Chosen materials in tap order; the material window fills its slots in this order, and
		/// the count drives the OK button and the counter.
		/// </summary>
		List< ListCharacterData > material_icon_list_ = new List< ListCharacterData >();

		PartyData[] party_data_;
		tk2dSprite ok_sprite_;

		public TrainingType training_type { get { return type_; } }
		public GameObject count_directory { get { return count_directory_; } }
		public PointMoveAnimation move_animation { get { return move_animation_; } }
		public PartyData[] party_data { set { party_data_ = value; } }

		//外部データセット関数///////////////////////////////////////////////////
		public void setTrainingType( TrainingType in_type )
		{
			type_ = in_type;
		}

		// ベースキャラ追加
		public void setBaseCharacter( long in_instance_id )
		{
			ListCharacterData list_character = character_list_.getCharacter( in_instance_id );
			// Only sets the flag; the mark itself appears once _setLock adds the matching callback
			// and the list redraws.
			list_character.is_select_base = true;
		}

		// 素材キャラクター全解除
		public void resetMaterialCharacter( bool in_remove_flg )
		{
			// リストの情報操作しながらListから削除すると面倒な例外が出るのでコピー
			List< ListCharacterData > tmp_list = new List< ListCharacterData >();
			foreach( ListCharacterData list_icon in material_icon_list_ )
			{
				tmp_list.Add( list_icon );
			}

			foreach( ListCharacterData list_icon in tmp_list )
			{
				// With in_remove_flg false, _removeMaterialList only checks membership and leaves
				// the list unchanged. With true, each entry is removed and its callback chain
				// cleared, and the top window and count are refreshed once per entry.
				_removeMaterialList( list_icon, in_remove_flg );
			}
		}

		// 素材キャラクター削除
		public void removeMaterialCharacter( long in_instance_id )
		{
			ListCharacterData list_character = character_list_.getCharacter( in_instance_id );
			// The removal flag is true here, so a matching entry is always dropped; an id that is
			// not a material changes nothing.
			_removeMaterialList( list_character, true );
		}

		// 素材キャラクター追加
		public void setMaterialCharacter( long in_instance_id )
		{
			// Appends without any checks; the ten-entry limit is applied only in
			// _pushTypeMaterial.
			ListCharacterData list_character = character_list_.getCharacter( in_instance_id );

			// 素材リスト追加
			material_icon_list_.Add( list_character );
			Singleton< TrainingMain >.instance.training_top.setMaterialCharacters( material_icon_list_ );
			_updateCount();
		}

		// 素材キャラ選択演出追加
		public void setMaterialSelectIcon( long in_instance_id )
		{
			ListCharacterData list_character = character_list_.getCharacter( in_instance_id );
			// Plain assignment replaces the whole callback chain, so any earlier overlays on this
			// entry are dropped.
			list_character.setCallback = setMaterialCharacterIconCallback;
		}

		//継承リスト処理///////////////////////////////////////////////////
		protected override void _setLock( bool in_lock_mode )
		{
			if( type_ == TrainingType.BaseSelect ) {
				// Base mode uses a visible length of 640, material mode 620.
				scrollable_area_.VisibleAreaLength = 640.0f;
				foreach( ListCharacterData list_character in character_list_.character_list )
				{
					// Each chain is cleared before it is rebuilt; without this, calling _setLock
					// again would stack duplicate overlays on the icon.
					list_character.setCallback = null;

					// パーティーに入っているか確認
					bool is_party = _isParty( list_character.card_entity );
					if( is_party )
					{
						// In base mode party members get an unmasked overlay and stay tappable;
						// material mode uses the no-touch variant, which masks the icon and
						// disables its collider.
						list_character.setCallback += setPartyTouchIconCallback;
					}

					// 別売り素材の確認
					if( CardUtility.checkOtherSet( list_character.card_entity.base_.card_id ) ) {
						list_character.setCallback += setOtherSetIconCallback;
					}

					// 既にベースキャラのものをロック
					if( list_character.is_select_base )
					{
						// setSelectBaseIconCallback keeps the current base tappable and unmasked,
						// so tapping it again can deselect it.
						list_character.setCallback += setSelectBaseIconCallback;
					}

					//ロック
					if( list_character.card_entity.base_.is_lock == 1 )
					{
						list_character.setCallback += setLockIconCallback;
					}

					// ベースキャラとしていないか
					if( list_character.card_entity.chara_.not_base == 1 )
					{
						// Characters flagged not_base are masked and lose their collider, so they
						// cannot be tapped.
						list_character.setCallback += setNotBaseIconCallback;
					}
				}
			}else {
				scrollable_area_.VisibleAreaLength = 620.0f;
				foreach( ListCharacterData list_character in character_list_.character_list )
				{
					list_character.setCallback = null;

					// パーティーに入っているか確認
					bool is_party = _isParty( list_character.card_entity );
					if( is_party )
					{
						list_character.setCallback += setPartyNoTouchIconCallback;
					}

					// 別売り素材の確認
					if( CardUtility.checkOtherSet( list_character.card_entity.base_.card_id ) ) {
						list_character.setCallback += setOtherSetIconCallback;
					}

					// 既にベースキャラのものをロック
					if( list_character.is_select_base )
					{
						// In material mode the current base is masked and untappable, so it cannot
						// be picked as its own material.
						list_character.setCallback += setSelectBaseIconMaterialCallback;
					}

					//ロック
					if( list_character.card_entity.base_.is_lock == 1 )
					{
						// Locked cards are masked and have their collider disabled, which keeps
						// them out of the material list.
						list_character.setCallback += setLockIconMaterialCallback;
					}

					// ベースキャラ
					if( list_character.card_entity.chara_.not_material == 1 ) {
						// The not_material mark is skipped for the chosen base, because that entry
						// already carries the base mark.
						if( !( list_character.is_select_base ) ) {
							list_character.setCallback += setNotMaterialIconCallback;
						}
					}else {
						// 素材リスト確認
						if( _isMaterial( list_character.card_entity.base_.card_id ) )
						{
							// Restores the material mark on entries already in
							// material_icon_list_, so a rebuild keeps the current selection
							// visible.
							list_character.setCallback += setMaterialCharacterIconCallback;
						}else {
							// フラグリセット
							list_character.setCallback -= setNotBaseIconCallback;
						}
					}

				}
			}

			// Asks the list to redraw its icons so that the newly built callback chains run.
			character_list_.force_update = true;
		}

		/// <summary>
		/// Taps are ignored after a long tap, since is_longtap_ is set by _pushLongIconEvent, and
		/// while a fade runs. In base mode the tap toggles the selection marks and, only for
		/// characters allowed as base, changes the base and sends "Decide". In material mode the
		/// entry is looked up by card_id and toggled as a material.
		/// </summary>
		protected override void _pushIconEvent( ListCharacterIcon in_icon )
		{
			if( is_longtap_ ) {
				return;
			}

			if( Singleton< TrainingMain >.instance.fade_quad.is_fadeing ) {
				return;
			}

			// タイプに渡してケースわけ
			// ベースキャラだけは処理が違うのベースキャラクター側で処理
			if( type_ == TrainingType.BaseSelect ) {
				// ベースキャラにセットしたやつに飛ばす
				setSelectBaseCharacter( in_icon );

				// ベースキャラ変更
				if( in_icon.card_entity.chara_.not_base == 0 )
				{
					// A not_base character is still marked by setSelectBaseCharacter, but the base
					// and the FSM state stay unchanged.
					_pushTypeBase( in_icon.card_entity );
					Singleton< TrainingMain >.instance.main_fsm.SendEvent( "Decide" );
				}
			}else {
				ListCharacterData list_icon = character_list_.getCharacter( in_icon.card_entity.base_.card_id );
				// タイプに渡してケースわけ
				_pushTypeMaterial( list_icon );
			}
		}

		/// <summary>
		/// Saves the training data, the mode and the scroll position into training_back_data so
		/// this screen can be restored on return. It then requests the character information scene
		/// in view mode through next_scene_name, next_parameter and the "Infomation" event.
		/// </summary>
		protected override void _pushLongIconEvent( ListCharacterIcon in_icon )
		{
			TrainingMain main_instance = Singleton<TrainingMain>.instance;
			if( main_instance.fade_quad.is_fadeing ) {
				return;
			}

			TrainingComeBackData come_back_holder = main_instance.training_back_data;
			TrainingData training_data = main_instance.training_top.training_data;
			come_back_holder.setTrainingData( training_data );
			come_back_holder.holder_flag = true;
			come_back_holder.training_type = type_;
			come_back_holder.scroll_value = character_list.scroll_area.Value;

			ellania.CharacterInfo.CharacterInfoData holder = new ellania.CharacterInfo.CharacterInfoData();
			holder.temp_card_data = in_icon.card_entity.base_;
			holder.prev_param = come_back_holder;
			holder.mode = ellania.CharacterInfo.CharacterInfoData.Mode.View;
			main_instance.next_scene_name = "CharacterInfomation";
			main_instance.next_parameter = holder;
			main_instance.main_fsm.SendEvent( "Infomation" );
			// While this stays set, _pushIconEvent ignores taps.
			is_longtap_ = true;
			main_instance.playSe( "select" );
		}
		// MonoBehavior///////////////////////////////////////////////////
		void Start()
		{
			se_holder_ = Singleton< TrainingMain >.instance;
			// ok_sprite_ has to be fetched before _updateCount, which colours it.
			ok_sprite_ = ok_object_.GetComponent<tk2dSprite>();
			_updateCount();
		}

		//関数格納///////////////////////////////////////////////////
		void _pushTypeBase( CardEntity in_entity )
		{
			TrainingTop main_instance = Singleton< TrainingMain >.instance.training_top;
			Singleton< TrainingMain >.instance.playSe( "select" );

			// 連打対策
			if( main_instance.training_data.base_instance_id == in_entity.base_.card_id ) {
				main_instance.setBaseCharacter( ( CardEntity )null );
				main_instance.training_data.base_instance_id = 0;
			}else {
				main_instance.setBaseCharacter( in_entity );
			}

			// Changing or clearing the base always drops every material. The explicit refresh that
			// follows also runs when the list was already empty, in which case
			// resetMaterialCharacter refreshes nothing.
			this.resetMaterialCharacter( true );
			main_instance.setMaterialCharacters( material_icon_list_ );
		}

		/// <summary>
		/// Works as a toggle. If the entry is already a material it is removed; otherwise it is
		/// added while fewer than 10 are chosen. Example: with 9 chosen, a tap adds the 10th and
		/// the counter turns red; the next new tap does nothing and plays no sound.
		/// </summary>
		void _pushTypeMaterial( ListCharacterData in_icon )
		{
			// 素材リストにすでに入っているか(外しに来て入れる付てる）確認
			if( !( _removeMaterialList( in_icon, true ) ) ) {
				if( material_icon_list_.Count < 10 ) {
					Singleton< TrainingMain >.instance.playSe( "select" );

					// 一覧で素材選択されたときの演出refreshが来るまで
					in_icon.setCallback += setMaterialCharacterIconCallback;

					// 別売り素材がないか確認
					if( CardUtility.checkOtherSet( in_icon.card_entity.base_.card_id ) ) {
						in_icon.setCallback += setOtherSetIconCallback;
					}

					material_icon_list_.Add( in_icon );
					Singleton< TrainingMain >.instance.training_top.setMaterialCharacters( material_icon_list_ );
					_updateCount();
				}
			}else {
				// 桁追加してるから毎回読み込みしよう。いまのところ性能は気にしない方針で、処理がわかりやすい仕様に(作り直した上でのイベントだから)
				// 別売り素材がないか確認
				if( CardUtility.checkOtherSet( in_icon.card_entity.base_.card_id ) ) {
					// Removal set the chain to null, so the other-set overlay is added back here.
					in_icon.setCallback += setOtherSetIconCallback;
				}

				Singleton< TrainingMain >.instance.playSe( "select" );
			}

			character_list_.force_update = true;
		}

		/// <summary>
		/// Matches by card_id and returns true for any match, whether or not it removed the entry.
		/// With the default false it is a pure membership query.
		/// </summary>
		bool _removeMaterialList( ListCharacterData in_icon, bool in_remove_flg = false )
		{
			bool is_material = _isMaterial( in_icon.card_entity.base_.card_id );
			if( is_material ) {
				if( in_remove_flg ) {
					material_icon_list_.Remove( in_icon );
					in_icon.setCallback = null;
					Singleton< TrainingMain >.instance.training_top.setMaterialCharacters( material_icon_list_ );
					_updateCount();
				}

				return true;
			}

			return false;
		}

		/// <summary>
		/// With zero materials the OK collider is disabled and its sprite greyed. The counter turns
		/// red at exactly 10 and is otherwise pale yellow, RGB 255, 255, 120 scaled to 0–1.
		/// </summary>
		void _updateCount()
		{
			// ボタンの色変更
			if( material_icon_list_.Count <= 0 ) {
				ok_object_.enabled = false;
				ok_sprite_.color = Color.gray;
			}else {
				ok_object_.enabled = true;
				ok_sprite_.color = Color.white;
			}

			// 表示数の更新
			count_object_.number = material_icon_list_.Count;

			//10個で赤色
			if( material_icon_list_.Count == 10 ) {
				count_object_.color = Color.red;
			}else {
				count_object_.color = new Color( 255.0f / 255.0f, 255.0f / 255.0f, 120.0f / 255.0f );
			}
		}

		/// <summary>
		/// Linear search comparing the argument with each material's base_.card_id.
		/// </summary>
		bool _isMaterial( long in_instance_id )
		{
			foreach( ListCharacterData list_icon in material_icon_list_ )
			{
				if( list_icon.card_entity.base_.card_id == in_instance_id ) {
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Returns true as soon as any member id in any party equals the card's card_id.
		/// </summary>
		bool _isParty( CardEntity in_entity )
		{
			foreach( PartyData party in party_data_ ) {
				foreach( long member in party.member ) {
					if( member == in_entity.base_.card_id ) {
						return true;
					}
				}
			}

			return false;
		}

		void setBaseIconCallback( ListCharacterIcon in_icon )
		{
			createAttachIcon( in_icon, base_prefab_ );
		}

		void setBaseCharacterIconCallback( ListCharacterIcon in_icon )
		{
			createAttachIcon( in_icon, base_prefab_, true);
			in_icon.icon_collider.enabled = false;
		}

		/// <summary>
		/// Masks the icon but leaves its collider on, so the material can be tapped again to remove
		/// it.
		/// </summary>
		void setMaterialCharacterIconCallback( ListCharacterIcon in_icon )
		{
			createAttachIcon( in_icon, material_prefab_, true );
		}

		void setNotBaseIconCallback( ListCharacterIcon in_icon )
		{
			createAttachIcon( in_icon, no_base_prefab_, true );
			in_icon.icon_collider.enabled = false;
		}

		void setPartyTouchIconCallback( ListCharacterIcon in_icon )
		{
			createAttachIcon( in_icon, party_prefab_ );
		}

		void setPartyNoTouchIconCallback( ListCharacterIcon in_icon )
		{
			createAttachIcon( in_icon, party_prefab_, true );
			in_icon.icon_collider.enabled = false;
		}

		void setLockIconCallback( ListCharacterIcon in_icon )
		{
			createAttachIcon( in_icon, lock_prefab_ );
		}

		void setLockIconMaterialCallback( ListCharacterIcon in_icon )
		{
			createAttachIcon( in_icon, lock_prefab_, true );
			in_icon.icon_collider.enabled = false;
		}

		void setNotMaterialIconCallback( ListCharacterIcon in_icon )
		{
			createAttachIcon( in_icon, no_material_prefab_, true );
			in_icon.icon_collider.enabled = false;
		}

		void setOtherSetIconCallback( ListCharacterIcon in_icon )
		{
			createAttachIcon( in_icon, other_set_prefab_ );
		}

		void setSelectBaseIconCallback( ListCharacterIcon in_icon )
		{
			in_icon.icon_collider.enabled = true;
			in_icon.setSelectBaseIcon( true );
			in_icon.setMask( false );
		}

		void setSelectBaseIconMaterialCallback( ListCharacterIcon in_icon )
		{
			in_icon.icon_collider.enabled = false;
			in_icon.setSelectBaseIcon( true );
			in_icon.setMask( true );
		}


		/// <summary>
		/// Attaches the prefab to the icon and sets its mask, which defaults to off.
		/// </summary>
		void createAttachIcon( ListCharacterIcon in_icon, GameObject prefab, bool in_mask_flg = false )
		{
			in_icon.createAtachObject( prefab );
			in_icon.setMask( in_mask_flg );
		}

		// ベースキャラ設定
		public void setSelectBaseCharacter( ListCharacterIcon in_icon )
		{
			// icon全部を通知状態から解除
			foreach( KeyValuePair< ListCharacterData, Transform > pair in character_list_.item_object_list )
			{
				pair.Value.GetComponent< ListCharacterIcon >().setSelectBaseIcon( false );
			}

			// 通知フラグ初期化
			foreach( ListCharacterData list_character in character_list_.character_list )
			{
				if( list_character.card_entity.base_.card_id != in_icon.card_entity.base_.card_id ) {
					list_character.is_select_base = false;
				}
			}

			if( !( in_icon.character_data.is_select_base ) )
			{
				in_icon.character_data.is_select_base = true;
				in_icon.setSelectBaseIcon( in_icon.character_data.is_select_base );
				in_icon.icon_collider.enabled = false;
				in_icon.setMask( false );
			}else {
				in_icon.character_data.is_select_base = false;
				in_icon.setSelectBaseIcon( in_icon.character_data.is_select_base );
				in_icon.icon_collider.enabled = true;
				in_icon.setMask( false );
			}
		}
	}
}
