/*
 * Fills the special attack windows for a party and marks which members fit within the connect
 * limit. setCharactersWindow runs only on the Caltavan tab. It fills each window, then builds the
 * play order with updateOrder, then applies the limit. updateConnectLimit depends on the
 * sort_list_ built by updateOrder, so it must come after it.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ellania.Tournament.Setting
{
	/// <summary>
	/// 特攻キャラクターウィンドウグループ.
	/// </summary>
	public class CaltavanCharactersWindowGroup : MonoBehaviour
	{
		[SerializeField]
		private CaltavanCharacterWindow[] character_window_list_;

		
		private int[] order_list_;
		public int[] order_list {
			get{ return order_list_; }
		}

		//情報セットアップ.
		public void setCharactersWindow( TournamentPartyData in_party ){
			bool visible = (Singleton<SettingMain>.instance.tab_index == SettingDef.TabID.Caltavan);
			gameObject.SetActive (visible);
			if (visible) {
				// One window per party member, so the window array must be at least as long as
				// member.
				for( int i = 0; i < in_party.member.Length; i++ ){
					character_window_list_[i].SetCharacter( in_party.member[i] );
				}

				updateOrder(in_party);
				//最初にコストリミットセット
				updateConnectLimit( in_party.connect_limit );
			}
		}


		
		/// <summary>
		/// Holds window indexes in play order, filled by updateOrder.
		/// </summary>
		List<int> sort_list_ = new List<int>();
		//コネクトリミットの更新.
		public void updateConnectLimit( int connect_limit )
		{
			int hash = 0;
			// hash is a running total of skill costs in play order, and each window is activated
			// while the total stays within the limit. Example: costs 3, 4, 5 with limit 8 give
			// totals 3, 7, 12, so the first two are active.
			foreach (int index in sort_list_) {
				var window = character_window_list_ [index];
				int add = window.skill_cost;
				hash += add;
				window.setCaltavanMaskVisible( hash <= connect_limit );
				window.UpdateGutsPoint( hash <= connect_limit );
			}
		}

		private void updateOrder(TournamentPartyData in_party){
			order_list_ = new int[in_party.order.Length];
			// A copy, so packOrder and fillOrder change order_list_ and not the party's own order
			// array.
			in_party.order.CopyTo (order_list_, 0);
			
			SettingUtility.packOrder (in_party.member, order_list_);
			SettingUtility.fillOrder (in_party.member, order_list_);

			sort_list_.Clear ();
			// Looks up the slot holding each order value from 1 to 6, and stops at the first
			// missing value, so later slots are left out.
			for (int i=1; i<=6; ++i) {
				int index = System.Array.IndexOf(order_list_, i);
				if (index < 0){
					break;
				}
				sort_list_.Add(index);
			}
		}
	}
}
