/*
 * Builds the list of ability sources that can go into one slot of a character, and applies the
 * choice. After setCharacter and open fix the character and slot, AbilityCardListHolder walks the
 * player's cards and builds AbilityCardData rows, taken from ability cards or from other
 * characters' friendship abilities depending on list_mode_. The rows are sorted and handed to
 * AbilityCardList, and each AbilityCardItem reports its click back through selectItem. The
 * holder's PlayMaker FSM then drives Equip, Snatch, Unlock and Back, calling toggleItem or
 * unlockItem, which raise update_. AbilityCardPopup supplies the popup text by type.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace ellania.CharacterInfo
{
	/** アビリティカードリストの要素
	 */
	[Serializable]
	public class AbilityCardData
	{
		public int ability_id_;						//! アビリティＩＤ。
		public bool enable_set_;					//! 装備可ならtrue.装備済みでもtrue
		/// <summary>
		/// Card id of the character that holds this card in a slot, or 0 when searchAbilityOwner
		/// finds none; a positive value makes selectItem send Snatch instead of Equip.
		/// </summary>
		public long owner_instance_id_;				//! 装備しているキャラのユニークID。
		public long instance_id_;					//! カードの固有ID。
		/// <summary>
		/// Ability cards are listed at level 1, while character rows use the character's skill_lv.
		/// </summary>
		public int ability_level_ = 1;				//! アビリティのレベル。
		/// <summary>
		/// -1 means the card is not in a slot of the current character; rows built by createListOne
		/// always keep -1, because cards already slotted there are skipped.
		/// </summary>
		public int slot_index_ = -1;				//! スロット番号.
		public CardData card_data_;					//! カードデータ.
	}

	/** アビリティカードアイテム
	 */
	public class AbilityCardItem : BaseItem<AbilityCardData>
	{
		[SerializeField]
		FreeAbilityObject	free_ability_object_;	//! アビリティ情報
		[SerializeField]
		GameObject			setting_icon_;			//! 装着中表示

        private AbilityCardData 	data_;
		private AbilityBase			ability_;
		[SerializeField]
		int	height_ = 80;

        /// <summary>
        /// Row height reported to the list, taken from the serialized height_ (80 unless changed in
        /// the Inspector).
        /// </summary>
        public override int getHeight()
        {
			return height_;
        }

		//! アイテム初期化.
		public override void setItem(AbilityCardData in_data)
		{
			// Looks up the master ability, lets free_ability_object_ draw the row, and shows
			// setting_icon_ when CardUtility.checkOtherSet returns true for the card's instance
			// id. data_ and ability_ back the properties read by selectItem and AbilityCardPopup.
			AbilityBase ability = GameSystem.master_storage.getAbility(in_data.ability_id_);

			free_ability_object_.setItem(in_data);

			bool isSetting = CardUtility.checkOtherSet(in_data.instance_id_, false);
			setting_icon_.SetActive(isSetting);

			data_ = in_data;
			ability_ = ability;
		}

		public void resetSelect(long owner_instance_id, int slot_index)
		{
			data_.slot_index_ = slot_index;
		}
        
		// 各種情報取得
		public	AbilityCardData	data { get { return data_; } }
		public	AbilityBase		ability { get { return ability_; } }

		/** ボタンを押したときに呼ばれる
		 */
		protected override void onClick()
		{
			UnityEngine.Debug.Log("onClick!!");
				
			// Routes the click to the holder, which stores this row as current_item_ and fires
			// Equip or Snatch.
			Singleton<CharacterInfoMain>.instance.ability_list_holder.selectItem(this);
		}

		private void _adoidanceAOTCompileError()
		{
			// AOTでエラーがでるのでとりあえず
			List<KeyValuePair<AbilityCardData, Transform>> temp = new List<KeyValuePair<AbilityCardData, Transform>>();
		}
	}

	//------------------------------------------------------------------
	/// @brief  装備用アビリティリスト制御
	//------------------------------------------------------------------
	public class AbilityCardList : BaseList<AbilityCardData>
	{
		public AbilityCardList()
		{
		}
	}

	/** アビリティリストホルダー
	 */
	public class AbilityCardListHolder : MonoBehaviour
	{
		//===============================================================================
		/// @defgroup	インスペクター表示メンバ.
		//===============================================================================
		[SerializeField]
		AbilityCardItem 	master_object_;			//! マスターオブジェクト.
		[SerializeField]
		AbilityCardList		ability_list_;			//! キャラクターリスト.
		[SerializeField]
		AbilityCardPopup	popup_;					//! ポップアップ.
		[SerializeField]
		GameObject			screen_button_;			//! 画面削除ボタン（アビリティ/キャラクター兼用）.
		[SerializeField]
		GameObject			unlock_button_;			//! アビリティ外すボタン.
		[SerializeField]
		GameObject			character_change_button_;//! キャラに変更ボタン.
		[SerializeField]
		GameObject			ability_change_button_;	//! アビリティに変更ボタン.
		[SerializeField]
		BoxCollider2D		back_button_collider_;	//! バックボタン用コライダ.

		private MoveWindowController move_window_controller_;

		// アニメーション.
		private TranslationAnimation anim_;

		/// <summary>
		/// Picks the source createList draws from: ability cards, or other qualifying characters
		/// whose friendship ability is offered.
		/// </summary>
		public enum ListMode
		{
			Ability,							//!アビリティリスト.
			Character,							//!キャラリスト.
		}

		private ListMode			list_mode_ = ListMode.Ability;	//! リストモード.
		private List<AbilityCardData>	data_list_;					//! キャラリスト.
		private CardEntity			card_entity_;
		private AbilityCardItem		current_item_;					//! 現在選択中のアイテム.
		private PlayMakerFSM		fsm_;							//! プレイメーカ。
		private	int					slot_index_;					//! 選択中のスロット.
		/// <summary>
		/// Set by toggleItem and unlockItem after a change; no code here clears it again.
		/// </summary>
		private bool				update_;						//! 更新通知.

		public ListMode				list_mode { get { return list_mode_; } set { list_mode_ = value; } }  //! リストモード.
	    public int					slot_index { get { return slot_index_; } }
		public CardEntity			card_entity { get { return card_entity_; } }
		public AbilityCardItem		current_item { get { return current_item_; } } //! 現在選択中のアイテム.
		public bool					update { get { return update_; } }			   //! 更新通知.

		public AbilityCardPopup		popup { get { return popup_; } }				//! ポップアップ.

		public PlayMakerFSM			fsm { get { return fsm_; } } //! プレイメーカ。
		public MoveWindowController	move_window_controller { get { return move_window_controller_; } }

		/// <summary>
		/// Must run before open or createList, since both read card_entity_ for the slot table.
		/// </summary>
		public void setCharacter(CardData card_data)
		{
			card_entity_ = new CardEntity(card_data);
		}

		// 開く.
		public void open(int l_slot_index, bool del=false)
		{ 
			// The slot is stored first because createList, run from the coroutine, filters by it.
			// The back button collider stays off until close(true) turns it back on.
			this.slot_index_ = l_slot_index;

			this.gameObject.SetActive(true);

			back_button_collider_.enabled = false;

			this.StartCoroutine( createListFunc(del) );
		}
		
		// 閉じる.
		public void close(bool end)
		{   
			// Only a final close (end true) restores the back button collider and fades the slots
			// back in; close(false) only closes the window.
			move_window_controller_.close();

			if (end) {
			    back_button_collider_.enabled = true;
				Singleton<CharacterInfoMain>.instance.alpha_controller.alphaIn();
			}
		}

		// 終了
		public void end()
		{   
			// Resets to the ability list so the next open starts there, tells the main FSM it has
			// finished, and drops the created rows before hiding.
			list_mode_ = ListMode.Ability;
			Singleton<CharacterInfoMain>.instance.main_fsm.SendEvent("FINISHED");

			ability_list_.deleteItemList();
			this.gameObject.SetActive(false);
		}

		//--------------------------------
		/// @brief		リサイズフラグを返す
		//--------------------------------
		public bool isEndAnim()
		{   
			return anim_.isEnd();
		}
 
		//--------------------------------
		/// @brief		選択されたアイテムを受け取る
		//--------------------------------
		public void selectItem(AbilityCardItem item)
		{   
			current_item_ = item;

			Singleton<CharacterInfoMain>.instance.playSe("select");

			var data = item.data;
			string event_name;
			// Example: an owner id of 12 sends Snatch, and an owner id of 0 sends Equip.
			if (data.owner_instance_id_ > 0) {
				event_name = "Snatch";
			}
			else {
				event_name = "Equip";
			}
			fsm_.SendEvent(event_name);
		}

		/** アイテムのトグル
		 */
		public void toggleItem()
		{
			// When another character holds the card, that character's slot with this instance id
			// is cleared first; if no slot matches, nothing is cleared.
			if (current_item_.data.owner_instance_id_ > 0)
			{
				var card = GameSystem.instance.game_data.getCard(current_item_.data.owner_instance_id_);
				int target_index = -1;
				for (int i=0; i<card.slot.Length; i++)
				{
					if (card.slot[i].card_id == current_item_.data.instance_id_) {
						target_index = i;
						break;
					}
				}
				if (target_index >= 0) {
					card.slot[target_index].card_id = 0;
				}
			}

			// The selected slot then takes the card, the cursor stays on that slot, and the list
			// is rebuilt.
			Singleton<CharacterInfoMain>.instance.ability_change.resetSlot(slot_index_, current_item_.data.instance_id_);
			Singleton<CharacterInfoMain>.instance.ability_change.setCursor(slot_index_);

			createList(true);

			// 更新知らせる
			update_ = true;
		}

		/** アイテムのはずし
		 */
		public void unlockItem()
		{
			// Writing 0 to the selected slot removes its card; then, as in toggleItem, the list is
			// rebuilt and update_ is raised.
			Singleton<CharacterInfoMain>.instance.ability_change.resetSlot(slot_index_, 0);
			Singleton<CharacterInfoMain>.instance.ability_change.setCursor(slot_index_);

			createList(true);

			// 更新知らせる
			update_ = true;
		}

		//================================
		/// @brief		:リスト作成
		//================================
		public void createList(bool bDelete)
		{  
			// Forces every BoxCollider2D under this object on first, so the mode buttons below can
			// switch off only the current mode's collider.
			ComponentEnableController<BoxCollider2D>.setForcedEnableAll(gameObject, true);

			tk2dSprite  character_button_sprite    = character_change_button_.GetComponent<tk2dSprite>();
			// The active mode's button shows its lit sprite and loses its collider, so only the
			// other mode can be picked; for example, in Character mode the character button is lit
			// and can't be touched.
			character_button_sprite.SetSprite((list_mode_ == ListMode.Character) ? "sell_BTN_chara" : "sell_BTN_chara_off");
			character_change_button_.GetComponent<BoxCollider2D>().enabled = (list_mode_ != ListMode.Character);

			tk2dSprite  ability_button_sprite      = ability_change_button_.GetComponent<tk2dSprite>();
			ability_button_sprite.SetSprite((list_mode_ == ListMode.Ability) ? "sell_BTN_ability" : "sell_BTN_ability_off");
			ability_change_button_.GetComponent<BoxCollider2D>().enabled = (list_mode_ != ListMode.Ability);
			
			if(bDelete)
			{
				ability_list_.deleteItemList();
			}
			
			data_list_= new List<AbilityCardData>();
			
			if(list_mode_ == ListMode.Character)
			{   
				// キャラリストを作成する
				createCharacterList(data_list_);
			}
			else
			{
				// アビリティリストを作成する.
				createAbilityList(data_list_);
			}

			// ソートする.
			data_list_.Sort(_compareId);

			// はずすボタンはアビリティが装備対象のアビリティが装備されている場合のみに可能.
			enableUnlockButton( (card_entity_.base_.slot[slot_index_].card_id > 0));
			
			// リストを生成.
			ability_list_.createItemList(data_list_);
		}
        
		/** 装備中以外のキャラがキャラリストにいるかチェック
		 */
		public bool checkCharacter(int l_slot_index)
		{
			// Returns true at the first qualifying character (see checkEquipCharacter) whose
			// friendship ability fits the given slot, and false when there is none.
			GameData	game_data = GameSystem.instance.game_data;
			   
			foreach (var card_data in game_data.card_list_)
			{
				// キャラクターカードのみを追加する.
				if (checkEquipCharacter(card_data))
				{
					// キャラクタ自体に付与されているアビリティ.
					int friendship_ability_id = GameSystem.master_storage.getCharacter(card_data.base_id).friendship_ability_id;
					
					// アビリティがキャラクターに装備可能かチェックする.
					if(checkSlotType(l_slot_index, friendship_ability_id))
					{   
					    return true;
					}
				}
			}

			return false;
		}

		/** 装備中以外の特性がリストにいるかチェック
		 */
		public bool checkAbility(int l_slot_index)
		{
			// Returns true at the first ability card whose master ability fits the given slot, and
			// false when there is none.
			GameData	game_data = GameSystem.instance.game_data;

			foreach (var card_data in game_data.card_list_)
			{
				// アビリティカードのみを追加する.
				if (card_data.card_type == CardData.CardType.Ability)
				{
					// アビリティがキャラクターに装備可能かチェックする
					if(checkSlotType(l_slot_index, card_data.base_id))
					{   
						return true;
					}
				}
			}
			return false;	
		}

		//--------------------------------------------------------
		/// @from MonoBehaviour
		//--------------------------------------------------------
		private void Awake()
		{
			// Caches the FSM, animation and window controller on this object and prepares the list
			// with master_object_ before any open.
			fsm_ = this.gameObject.GetComponent<PlayMakerFSM>();

			ability_list_.initialize<AbilityCardItem>(master_object_);

			// アニメーション.
			anim_ = this.GetComponent<TranslationAnimation>();

			move_window_controller_ = GetComponent<MoveWindowController>();
		}

		/** 比較用関数
		 */
		private static int _compareId(AbilityCardData a, AbilityCardData b)
		{
			// Example: ability ids 3 and 5 give -2, so 3 sorts first; equal ids fall back to the
			// instance id.
			int result = a.ability_id_ - b.ability_id_;
			if (result == 0) {
				result = _compareInstanceId(a, b);
			}
			return result;
		}
        
		/** 比較用関数
		 */
		private static int _compareInstanceId(AbilityCardData a, AbilityCardData b)
		{
			// Compares instead of subtracting, because the difference of two long ids need not fit
			// in the int result.
			if (a.instance_id_ < b.instance_id_) {
				return -1;
			} else if (a.instance_id_ > b.instance_id_) {
				return 1;
			}

			return 0;
		}

		/** キャラクターリスト生成.
		 */
		private void createCharacterList(List<AbilityCardData> data_list)
		{
			GameData	game_data = GameSystem.instance.game_data;
			
			foreach (var card_data in game_data.card_list_)
			{
				// キャラクターカードのみを追加する.
				if (checkEquipCharacter(card_data))
				{
					// キャラクタ自体に付与されているアビリティ.
					int friendship_ability_id = GameSystem.master_storage.getCharacter(card_data.base_id).friendship_ability_id;
					
					// アビリティがキャラクターに装備可能かチェックした上でリストを追加する.
					createListOne(data_list, friendship_ability_id, card_data.skill_lv, card_data.card_id, card_data);
				}
			}
			
			// アイコンダウンロード.
			IconManager icon_manager = GameSystem.instance.icon_manager;
			// Starts the icon download after the character rows are collected; the ability list
			// path does not call it.
			icon_manager.download();
		}

		/** アビリティリスト生成.
		 */
		private void createAbilityList(List<AbilityCardData> data_list)
		{
			GameData	game_data = GameSystem.instance.game_data;
			
			foreach (var card_data in game_data.card_list_)
			{
				// アビリティカードのみを追加する.
				if (card_data.card_type == CardData.CardType.Ability)
				{
					// アビリティがキャラクターに装備可能かチェックした上でリストを追加する
					createListOne(data_list, card_data.base_id, 1, card_data.card_id, card_data);
				}
			}
		}

		/** 各リスト一つの生成
		 * @param[in]	ability_id アビリティのマスターID
		 * @param[in]	ability_level アビリティのレベル
		 * @param[in]	instance_id カードのユニークID.
		 * @param[in]	card_data カードデータ.
		 */
		private void createListOne(List<AbilityCardData> data_list, int ability_id, int ability_level, long instance_id, CardData card_data)
		{
			// 現在の装備枠に存在しているアビリティかチェックする.
			int slot_index = checkAbilitySlot(instance_id);
			// Skips a card whose ability type doesn't fit the selected slot, and any card already
			// placed in a slot of this character.
			if(!checkSlotType(slot_index_, ability_id) ||
			   slot_index >= 0)
			{   
				return;
			}
			
			var ability_card = new AbilityCardData();
			ability_card.ability_id_ = ability_id;
			ability_card.ability_level_ = ability_level;
			ability_card.instance_id_ = instance_id;
			ability_card.owner_instance_id_ = searchAbilityOwner(instance_id);
			ability_card.slot_index_ = slot_index;
			ability_card.card_data_ = card_data;
			
			data_list.Add(ability_card);
		}

		/** キャラクターかチェック.
		 */
		private bool checkEquipCharacter(CardData card)
		{
			// A character qualifies only if it is not the character being edited, has
			// friendship_level of at least 5, and appears in no party's member list.
			return card.card_type == CardData.CardType.Character &&
				card_entity_.base_.card_id != card.card_id &&	// このキャラ以外
				card.friendship_level >= 5 &&	// 限界突破済み
				!checkPartyIn(card.card_id);					// パーティに編成選んでいない
		}

		/** 最大スロット数を求める.
		 */
		private int getMaxSlot()
		{
			CharacterBase chara_base = GameSystem.master_storage.getCharacter(card_entity_.base_.base_id);
			return chara_base.max_slot;
		}
		
		/** 登録されているアビリティかチェック.
		 */
		private int checkAbilitySlot(long instance_id)
		{
			// Checks only the first max_slot entries, with the count taken from the character
			// master rather than the slot array; returns that slot's index or -1.
			int	max_slot = this.getMaxSlot();
			for (int i=0; i<max_slot; i++)
			{
				if (card_entity_.base_.slot[i].card_id == instance_id)
				{
					return i;
				}
			}
			return -1;
		}
		
		/** スロット種類チェック.
		 */
		private bool checkSlotType(int l_slot_index, int ability_id)
		{
			// 該当スロットの現在のアビリティが参照しているチェック対象テーブルのアビリティ.
			int	slot_type = card_entity_.base_.slot[l_slot_index].type;
			// An ability whose type is 6 passes for any slot; otherwise the slot type and the
			// ability type must be equal.
			int ability_type = GameSystem.master_storage.getAbility(ability_id).type;
			
			// 該当スロットのタイプとテーブルのアビリティのタイプが一致しているかチェックする（ゲーム解説見れば分かると思われ）
			return (slot_type == ability_type || ability_type == 6);
		}

		// パーティに選ばれているか.
		private bool checkPartyIn(long in_instance_id)
		{
			foreach(var p in GameSystem.instance.game_data.party_)
			{
				// Scans each party's member array for the instance id.
				if (System.Array.IndexOf(p.member, in_instance_id) >= 0) {
					return true;
				}
			}
			return false;
		}

		// 指定したアビリティを持つキャラを探す.
		private long searchAbilityOwner(long instance_id)
		{
			GameData	game_data = GameSystem.instance.game_data;
			// Returns the card id of the first card with a slot holding this instance id, or 0
			// when no card holds it.
			foreach (var card_data in game_data.card_list_)
			{
				foreach(var slot in card_data.slot)
				{
					if (slot.card_id == instance_id) {
						return card_data.card_id;
					}
				}
			}
			return 0;
		}

		// アビリティを外すボタンの押下の可否を設定する.
		private void enableUnlockButton(bool enable)
		{
			unlock_button_.GetComponent<BoxCollider2D>().enabled = enable;
		}

		//================================
		/// @brief		:キャラクターカードリスト作成
		/// @note		:コルーチン
		//================================
		private IEnumerator createListFunc(bool del)
		{ 
			// リストを作成する.
			createList(del);

			// Waits one frame after building the list before dimming the slots and opening the
			// window; dimming is skipped when del is true.
			yield return 0;
			
			// アビリティスロットを暗くする.
			if(!del)
			{
				Singleton<CharacterInfoMain>.instance.alpha_controller.alphaOut();
			}
			
			move_window_controller_.open();
			
			yield return 0;
		}

		//------------------------------------------
		/// @brief バックボタンくり
		//------------------------------------------
		private void _pushScreen()
		{
			// Plays the cancel sound and sends Back to this list's own FSM.
			Singleton<CharacterInfoMain>.instance.playSe("cancel");

			fsm_.SendEvent("Back");
		}

		/** 特性ボタン
		 */
		private void _pushUnlock()
		{
			Singleton<CharacterInfoMain>.instance.playSe("select");

			fsm_.SendEvent("Unlock");
		}


		/** キャラボタン
		 */
		private void _pushChara()
		{
			Singleton<CharacterInfoMain>.instance.playSe("select");

			// Switching mode rebuilds the list from scratch using the other card source.
			list_mode_ = ListMode.Character;

			createList(true);
		}
		/** 特性ボタン
		 */
		private void _pushAbility()
		{
			Singleton<CharacterInfoMain>.instance.playSe("select");

			list_mode_ = ListMode.Ability;

			createList(true);
		}
	}
} // namespace

namespace ellania.CharacterInfo
{
	public class AbilityCardPopup : MonoBehaviour
	{
		public enum Type
		{
			Equip,
			Unlock,
			Snatch,
		}
		
		[SerializeField] string[]			message_;
		
		/** メッセージテキストを返す
		 */
		public string getMessage(Type type)
		{
			// message_ is indexed by the enum value (Equip 0, Unlock 1, Snatch 2), so it needs at
			// least three entries; Equip also prefixes the current item's ability text at its
			// level.
			switch (type)
			{
			case Type.Equip:
				var item = Singleton<CharacterInfoMain>.instance.ability_list_holder.current_item;
				var name = CardUtility.getAbilityText(item.data.ability_id_, item.data.ability_level_);
				return name + message_[(int)type];
			default:
				return message_[(int)type];
			}
		}
		
	}   // class AbilityCardPopup
} // namespace

/** アビリティ窓維持オブジェクト.
 * アビリティEffect確認画面
 */
namespace ellania.CharacterInfo
{
	/// <summary>
	/// Adds MoveWindowController-based open and close and a switchable decide button to
	/// CharacterInfoFreeAbility.
	/// </summary>
	public class AbilityChangeWindow : CharacterInfoFreeAbility
	{
		[SerializeField]
		BoxCollider2D	decide_button_;

		private MoveWindowController move_window_controller_;
		public MoveWindowController move_window_controller { get { return move_window_controller_; } }


		public void open()
		{
			// open activates the object before asking the controller to open; close does not
			// deactivate the object itself.
			gameObject.SetActive(true);
			move_window_controller_.open();
		}

		public void close()
		{
			move_window_controller_.close();
		}

		public void enableDecideButton(bool is_enable)
		{
			decide_button_.enabled = is_enable;
		}

		private void Awake()
		{
			move_window_controller_ = GetComponent<MoveWindowController>();
		}
	}
}  // namespace
