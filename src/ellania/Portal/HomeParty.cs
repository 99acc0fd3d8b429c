/*
 * Fills the home party display. setPartyMemberIcon puts one character id into each slot in order,
 * calls the icon download once after all slots are set, then hides every slot past the party size.
 * party_member_count_ records how many slots are filled, and isPartyMemberIconLoadEnd checks only
 * those slots.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ellania.Portal
{
	public class HomeParty : MonoBehaviour
	{
		private const string system_number_sprite_base_name = "system_italic_number";
		
		/// <summary>
		/// One display slot: the icon that loads the character image, and the GameObject shown or
		/// hidden with it.
		/// </summary>
		[System.Serializable]
		private class PartyIconList {
			public ItemIcon item_icon_;
			public GameObject icon_;
		}
		[SerializeField]
		private List<PartyIconList> member_item_list_;

		private int party_member_count_;
		
		//=========================================================================
		// アクセス関数.
		//=========================================================================
		public void setPartyMemberIcon(int[] in_party_data_list) {
			party_member_count_ = 0;
			// The input must not be longer than member_item_list_, or indexing a slot throws; an
			// empty array fills nothing and hides every slot.
			for (int i = 0; i < in_party_data_list.Length; ++i) {
				member_item_list_[i].icon_.SetActive(true);
				member_item_list_[i].item_icon_.setItem(GameDef.PRIZE_TYPE_CHARACTER, in_party_data_list[i]);
				party_member_count_++;
			}
			GameSystem.instance.icon_manager.download();
			
			_disablePartyMemberIcon();
		}

		public bool isPartyMemberIconLoadEnd() { return _isPartyMemberIconLoadEnd(); }

		//=========================================================================
		// 内部関数.
		//=========================================================================
		private void _disablePartyMemberIcon() {
			for (int i = party_member_count_; i < member_item_list_.Count; ++i) {
				member_item_list_[i].item_icon_.gameObject.SetActive(false);
				member_item_list_[i].icon_.SetActive(false);
			}
		}

		/// <summary>
		/// Returns true once every filled slot reports isLoadEnd; with no members set, it returns
		/// true at once.
		/// </summary>
		private bool _isPartyMemberIconLoadEnd() {
			for (int i = 0; i < party_member_count_; ++i) {
				if (member_item_list_[i].item_icon_.isLoadEnd() == false) {
					return false;
				}
			}
			return true;
		}
	}
}
