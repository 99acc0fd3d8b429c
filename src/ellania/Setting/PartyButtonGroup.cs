/*
 * Holds the party tabs and the sortie button collider. push_party_button keeps the number written
 * by the last pressed tab. setCurrentParty disables only the tab at the given index: with three
 * tabs, index 1 leaves tabs 0 and 2 pressable.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ellania.Setting
{
	////////////////////
	// パーティボタングループクラス.
	////////////////////
	public class PartyButtonGroup : MonoBehaviour
	{
		////////////////////
		// public
		////////////////////

		/// <summary>
		/// プッシュされたパーティボタンを設定または、取得します.
		/// </summary>
		public int push_party_button { set; get; }
		/// <summary>
		/// 出撃ボタンコライダーを取得します.
		/// </summary>
		public BoxCollider2D sortie_button_collider{
			get{ return sortie_button_collider_; }
		}

		/// <summary>
		/// 現在のパーティを設定します.
		/// </summary>
		public void setCurrentParty( int in_index )
		{
			for( int ii = 0; ii < party_button_list_.Count; ii++ ) {
				party_button_list_[ii].setButtonEnable( in_index != ii );
			}
		}
		/// <summary>
		/// コライダーの有効無効を設定します.
		/// </summary>
		public void setColliderEnable( bool enable )
		{
			foreach( PartyButton l_button in party_button_list_ ) {
				l_button.setColliderEnable( enable );
			}
		}

		////////////////////
		// private
		////////////////////
		[SerializeField] private List<PartyButton> party_button_list_;
		[SerializeField] private BoxCollider2D sortie_button_collider_;
	}
}
