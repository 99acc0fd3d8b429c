/*
 * Display state for one entry of CharacterList: the card plus the flags and counts handed to icons
 * through setCharacterData. CharacterList sets clear_quest_count when it builds the list and
 * is_lock_icon through enablesLockIcon, and the holder's _setSort writes sort_type.
 */
using UnityEngine;

namespace ellania
{
	public class ListCharacterData
	{
		private CardEntity card_entity_ ;
		private bool is_lock_icon_ = false;
		private bool is_quest_count_ = false;
		private bool is_mask_ = false ;
		private bool is_select_base_ = false ;
		private bool is_sell_ ;
		private int clear_quest_count_ = 0 ;
		/// <summary>
		/// Default key until a holder sort assigns one.
		/// </summary>
		private IconInfomation sort_type_ = IconInfomation.Level ;

		/// <summary>
		/// Starts enabled, while the other flags start false and the count starts at zero.
		/// </summary>
		private bool is_enable_collider_ = true ;

		public CardEntity card_entity { get { return card_entity_; } set { card_entity_ = value; } }
		public IconInfomation sort_type { get { return sort_type_; } set { sort_type_ = value; } }

		public bool is_lock_icon { get { return is_lock_icon_; } set { is_lock_icon_ = value; } }
		public bool is_mask { get { return is_mask_; } set { is_mask_ = value; } }
		public bool is_quest_count { get { return is_quest_count_; } set { is_quest_count_ = value; } }
		public bool is_enable_collider { get { return is_enable_collider_; } set { is_enable_collider_ = value; } }
		public bool is_select_base { get { return is_select_base_; } set { is_select_base_ = value; } }
		public bool is_sell { get { return is_sell_; } set { is_sell_ = value; } }
		public int clear_quest_count { get { return clear_quest_count_; } set { clear_quest_count_ = value; } }

		public SetCallback setCallback = null ;
	}
}
