/*
 * Holds the shared state of the battle result screen: the quest or raid result response, the error
 * code, the back key handler and the panel for each result step. The panels read all of this
 * through BattleScene.instance.battle_result. Init hides every object in obj_list_, and End raises
 * on_end for its listeners.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ellania.Battle {
	public class BattleResult : MonoBehaviour {
		/// <summary>
		/// Exposed read-only through the ERR_FRIEND_OVER_REQUEST_CNT property.
		/// </summary>
		private const int ERR_FRIEND_OVER_REQUEST_CNT_ = 402;

		/// <summary>
		/// One of the two responses is read per battle: panels use raid_response_data when the rule
		/// data marks a raid and response_data otherwise.
		/// </summary>
		private QuestResultResponse response_data_;

		private RaidResultResponse raid_response_data_;

		private int error_res_code_;

		[SerializeField]
		private BattlePartyResult result_party_;
		[SerializeField]
		private BattleResultBase result_rank_;
		[SerializeField]
		private BattleFollowResult result_follow_;
		[SerializeField]
		private BattleResultBase result_item_;
		[SerializeField]
		private BattleResultBase result_ability_;
		[SerializeField]
		private BattleMissionResult result_mission_;
		[SerializeField]
		private BattleAbilityOpenResult result_ability_open_;
		[SerializeField]
		private AndroidBackKey android_back_key_;

		[SerializeField]
		private List<GameObject> obj_list_ = new List<GameObject>();

		public QuestResultResponse response_data {
			get { return response_data_;}
			set { response_data_ = value;}
		}

		public RaidResultResponse raid_response_data {
			get { return raid_response_data_;}
			set { raid_response_data_ = value;}
		}

		public BattlePartyResult result_party {
			get{ return result_party_;} 
		}

		public BattleResultBase result_rank {
			get{ return result_rank_;} 
		}

		public BattleFollowResult result_follow {
			get{ return result_follow_;} 
		}

		public BattleResultBase result_item {
			get{ return result_item_;} 
		}

		public BattleResultBase result_ability {
			get{ return result_ability_;} 
		}

		public BattleMissionResult result_mission {
			get{ return result_mission_;} 
		}

		public BattleAbilityOpenResult result_ability_open {
			get{ return result_ability_open_;} 
		}
		
		public AndroidBackKey android_back_key {
			get{ return android_back_key_;}
		}

		public int error_res_code {
			get{ return error_res_code_; }
			set{ error_res_code_ = value; }
		}

		public int ERR_FRIEND_OVER_REQUEST_CNT {
			get{ return ERR_FRIEND_OVER_REQUEST_CNT_; }
		}

		/// <summary>
		/// Only deactivates the listed objects; it does not touch the panels.
		/// </summary>
		public void Init() {
			foreach (GameObject obj in obj_list_) {
				obj.SetActive (false);
			}
		}
		
		/// <summary>
		/// Does nothing when no handler is subscribed to on_end.
		/// </summary>
		public void End() {
			if (on_end != null) {
				on_end ();
			}
		}

		public event System.Action on_end;
	}
}
