/*
 * Sets the tournament area of the header from a TournamentHomeInfo. setTournamentStatus stores the
 * info, then _setTournamentStatus maps the tournament status and entry flag onto the emblem
 * manager, the battle status sprite and the player's entry status. The stored info and the scene
 * name are readable by other code through properties.
 */
using UnityEngine;

namespace ellania.Portal {
	/// <summary>
	/// 格ノ戦の情報などをセットする
	/// </summary>
	public class StrongestFinalsController : MonoBehaviour {
		private const string strongest_finals_scene_name_ = "Tournament";
		private TournamentHomeInfo tournament_home_info_;
		
		public event PushStrongestFinalsEventHandler push_event {
			add { push_event_ += value; }
			remove { push_event_ -= value; }
		}
		private event PushStrongestFinalsEventHandler push_event_;
		
		[SerializeField]
		private StrongestFinalsEmblemManager manager_;
		public StrongestFinalsEmblemManager manager {
			get { return manager_; }
		}
		
		public TournamentHomeInfo tournament_home_info {
			get { return tournament_home_info_; }
		}
		
		[SerializeField]
		private StrongestFinalsPlayerEntryStatus player_status_;
		
		[SerializeField]
		private StrongestFinalsBattleStatus battle_status_;
		
		public string strongest_finals_scene_name {
			get { return strongest_finals_scene_name_; }
		}
		
		/// <summary>
		/// 大会情報による格ノ戦の表示の設定をする
		/// </summary>
		/// <param name="in_tournament_home_info">格ノ戦の大会情報</param>
		public void setTournamentStatus(TournamentHomeInfo in_tournament_home_info) {
			// Info must not be null, since _setTournamentStatus reads tournament_info from it
			// straight away.
			tournament_home_info_ = in_tournament_home_info;
			this._setTournamentStatus();
		}
		
		/// <summary>
		/// ステータスの可視/不可視の設定
		/// </summary>
		/// <param name="in_enabled">ステータスを表示するならtrue, 表示しないならfalse</param>
		public void setPlayerStatusFrameEnable(bool in_enabled) {
			player_status_.gameObject.SetActive(in_enabled);
		}
		
		private void _setTournamentStatus() {
			var l_tournament_state = tournament_home_info_.tournament_info.tournament_status;
			// Outcomes by status: NONE hides both statuses and calls the manager with false,
			// false. INFO shows NextNotice with no player status. ENTRY shows NotEntry and the
			// player as EntryDone or NotEntry. PRE_ROUND hides the battle status and shows
			// EntryEnd only while round_no is 0. RESULT shows Result. Every other value counts as
			// in session.
			if(l_tournament_state == GameDef.TOURNAMENT_STATUS_NONE) {
				player_status_.setEntryStatus(StrongestFinalsPlayerEntryStatus.EntryStatus.None, null);
				manager_.strongestFinalsSession(false, false);
				battle_status_.setEntryStatus(StrongestFinalsBattleStatus.EntryStatus.None);
			} else if(l_tournament_state == GameDef.TOURNAMENT_STATUS_INFO || l_tournament_state == GameDef.TOURNAMENT_STATUS_ENTRY) {
				// INFO and ENTRY call the manager with true, true; the in-session branch uses
				// true, false; PRE_ROUND and RESULT leave the manager as it was.
				manager_.strongestFinalsSession(true, true);
				if(l_tournament_state == GameDef.TOURNAMENT_STATUS_INFO) {
					battle_status_.setEntryStatus(StrongestFinalsBattleStatus.EntryStatus.NextNotice);
					player_status_.setEntryStatus(StrongestFinalsPlayerEntryStatus.EntryStatus.None, null);
				} else {
					battle_status_.setEntryStatus(StrongestFinalsBattleStatus.EntryStatus.NotEntry);
					// is_entry is a flag: any non-zero value means the player has entered.
					if(tournament_home_info_.is_entry != 0) {
						player_status_.setEntryStatus(StrongestFinalsPlayerEntryStatus.EntryStatus.EntryDone, null);
					} else {
						player_status_.setEntryStatus(StrongestFinalsPlayerEntryStatus.EntryStatus.NotEntry, null);
					}
				}
			} else if(l_tournament_state == GameDef.TOURNAMENT_STATUS_PRE_ROUND) {
				if(tournament_home_info_.tournament_info.round_no > 0) {
					battle_status_.setEntryStatus(StrongestFinalsBattleStatus.EntryStatus.None);
					player_status_.setEntryStatus(StrongestFinalsPlayerEntryStatus.EntryStatus.None, null);
				} else {
					battle_status_.setEntryStatus(StrongestFinalsBattleStatus.EntryStatus.None);
					player_status_.setEntryStatus(StrongestFinalsPlayerEntryStatus.EntryStatus.EntryEnd, null);
				}
			} else if(l_tournament_state == GameDef.TOURNAMENT_STATUS_RESULT) {
				battle_status_.setEntryStatus(StrongestFinalsBattleStatus.EntryStatus.Result);
				if(tournament_home_info_.is_entry != 0) {
					// Only RESULT and the in-session branch pass the info on to the player status;
					// every other branch passes null.
					player_status_.setEntryStatus(StrongestFinalsPlayerEntryStatus.EntryStatus.InSession, tournament_home_info_);
				} else {
					player_status_.setEntryStatus(StrongestFinalsPlayerEntryStatus.EntryStatus.NotEntry, tournament_home_info_);
				}
			} else {
				manager_.strongestFinalsSession(true, false);
				battle_status_.setEntryStatus(StrongestFinalsBattleStatus.EntryStatus.InSession);
				if(tournament_home_info_.is_entry != 0) {
					player_status_.setEntryStatus(StrongestFinalsPlayerEntryStatus.EntryStatus.InSession, tournament_home_info_);
				} else {
					player_status_.setEntryStatus(StrongestFinalsPlayerEntryStatus.EntryStatus.NotEntry, tournament_home_info_);
				}
			}
		}
	}
}
