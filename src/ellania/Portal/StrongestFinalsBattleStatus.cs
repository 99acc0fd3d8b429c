/*
 * Shows the tournament's current phase as one sprite in the status frame, or hides it for None.
 */
using UnityEngine;

namespace ellania.Portal {
	/// <summary>
	/// 格ノ戦の現在のステータス
	/// </summary>
	public class StrongestFinalsBattleStatus : StrongestFinalsStatusBase {
		public enum EntryStatus {
			None,
			NotEntry,
			InSession,
			Result,
			NextNotice
		};
		
		/// <summary>
		/// One sprite name for each state except None; each must exist in the sprite's collection
		/// for the lookup below.
		/// </summary>
		private const string strongest_not_entry_ 		= "strongest_situation_info00"; 
		private const string strongest_in_session 		= "strongest_situation_info01"; 
		private const string strongest_result_			= "strongest_situation_info02";
		private const string strongest_next_notice_		= "strongest_situation_info03";
		
		/// <summary>
		/// None hides the sprite. The other states show the sprite again and swap it.
		/// </summary>
		public void setEntryStatus(EntryStatus in_status) {
			string l_sprite_name = string.Empty;
			switch(in_status) {
			case EntryStatus.None :
				this.status_sprite_.gameObject.SetActive(false);
				return;
			case EntryStatus.NotEntry :
				l_sprite_name = strongest_not_entry_;
				break;
			case EntryStatus.InSession :
				l_sprite_name = strongest_in_session;
				break;
			case EntryStatus.Result :
				l_sprite_name = strongest_result_;
				break;
			case EntryStatus.NextNotice :
				l_sprite_name = strongest_next_notice_;
				break;
			}
			this.status_sprite_.gameObject.SetActive(true);
			this.status_sprite_.spriteId = this.status_sprite_.GetSpriteIdByName(l_sprite_name);
		}
	}
}
