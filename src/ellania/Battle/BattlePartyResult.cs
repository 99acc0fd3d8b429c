/*
 * Presents the party part of the battle result screen. It moves the battle's player characters
 * onto the UI layer, slides each one to a fixed slot, and then fills the experience count-ups from
 * the quest or raid result response. Init must run first, because it records the start positions
 * and turns the slot table into offsets that moveParty scales by elapsed time. The result screen
 * chains the Play methods through callbacks. The count-up and mission steps each start a coroutine
 * that polls a flag or query once per frame and calls back once it is true. Raid and quest results
 * take matching branches that differ only in which response object they read.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace ellania.Battle {
	public class BattlePartyResult : BattleResultBase {
		/// <summary>
		/// Index in the response party's member list of the slot whose member id is 0, treated as
		/// the guest slot; -1 when no slot has id 0.
		/// </summary>
		private int friend_id_ = -1;

		/// <summary>
		/// Set by UserCountEnd and PartyCountEnd when the count-up widgets finish; the Play methods
		/// clear them before starting, so the polling coroutines wait for the new run.
		/// </summary>
		private bool is_user_count_ 		= false;
		private bool is_party_count_ 		= false;

		private float timer_;

		/// <summary>
		/// Local position of each character at Init, in the same order as the party's characters
		/// array.
		/// </summary>
		private List<Vector3> base_pos_list_ = new List<Vector3> ();
		/// <summary>
		/// Target local position per slot, six entries in character order; Init subtracts each
		/// start position so an entry becomes the offset the character travels.
		/// </summary>
		private List<Vector3> pos_list_ = new List<Vector3> (){
			new Vector3 (100.0f, -30.0f, -10.0f) + new Vector3 (140.0f, 0.0f, 0.0f),
			new Vector3 (-220.0f, -30.0f, -10.0f) + new Vector3 (140.0f, 0.0f, 0.0f),
			new Vector3 (100.0f, -200.0f, -10.0f) + new Vector3 (140.0f, 0.0f, 0.0f),
			new Vector3 (-220.0f, -200.0f, -10.0f) + new Vector3 (140.0f, 0.0f, 0.0f),
			new Vector3 (100.0f, -370.0f, -10.0f) + new Vector3 (140.0f, 0.0f, 0.0f),
			new Vector3 (-220.0f, -370.0f, -10.0f) + new Vector3 (140.0f, 0.0f, 0.0f)
		};

		/// <summary>
		/// Same array as the player party's characters, kept for the later steps that reparent and
		/// refresh them.
		/// </summary>
		private Character[] party_list_;

		[SerializeField]
		private GameObject  body_;
		[SerializeField]
		private GameObject  party_;

		[SerializeField]
		private TextMesh    quest_title_;

		[SerializeField]
		private BattlePartyItemCtrl   party_item_;
		[SerializeField]
		private BattleResultUserRank  user_count_;

		[SerializeField]
		private BattleResultMissionItemCtrl   mission_;

		public override void Init() {
			Character[] characters = BattleScene.instance.player_party.characters;

			party_list_ = characters;

			// Moves every descendant of each character to the UI layer; SetLayerAllChildren does
			// not change the layer of the character's own root object.
			for (int i = 0; i < characters.Length; ++i) {
				Character party = characters [i];
				SetLayerAllChildren (party.transform, LayerMask.NameToLayer ("UI"));
			}

			for (int i = 0; i < characters.Length; ++i) {
				Character party = characters [i];
				base_pos_list_.Add (party.transform.localPosition);

				// Example: a slot 0 character starting at (40, -30, -10), whose target is (240,
				// -30, -10), leaves the offset (200, 0, 0).
				pos_list_ [i] -= party.transform.localPosition;
			}

			friend_id_ = -1;

			// Finds the guest slot; if several members have id 0, the last one wins. Example:
			// members {12, 0, 34} give friend_id_ = 1.
			if (BattleScene.instance.rule_data.raid_) {
				RaidResultResponse response_data = BattleScene.instance.battle_result.raid_response_data;

				for (int i = 0; i < response_data.party.member.Length; ++i) {
					long member_id = response_data.party.member [i];
					if (member_id == 0) {
						friend_id_ = i;
					}
				}
			} else {
				QuestResultResponse response_data = BattleScene.instance.battle_result.response_data;

				for (int i = 0; i < response_data.party.member.Length; ++i) {
					long member_id = response_data.party.member [i];
					if (member_id == 0) {
						friend_id_ = i;
					}
				}
			}

			quest_title_.text = GameSystem.instance.game_data.battle_infomation_.quest_name;

			// Missions are set up only for normal quests; raids skip both this step and the later
			// clear check.
			if (!BattleScene.instance.rule_data.raid_) {
				mission_.SetMissionItem ();
			}

			base.Init ();
		}

		public void PlayMoveParty(Callback callback = null) {
			StartCoroutine (moveParty (callback));
		}

		/// <summary>
		/// Starts the mission item's clear check and waits for IsCheckEnd before calling back; for
		/// raids the callback runs at once.
		/// </summary>
		public void PlayCheckMissionClear(Callback callback = null) {
			if (BattleScene.instance.rule_data.raid_) {
				callback.Invoke();
				return;
			}

			mission_.PlayMissionClearCheck();

			StartCoroutine (checkMissionClear (callback));
		}

		/// <summary>
		/// Starts the party experience count-up, with PartyCountEnd as its completion hook and
		/// ChkCharaCountEnd waiting on it.
		/// </summary>
		public void PlayCharaCountUp(Callback callback = null) {
			is_party_count_ = false;
			party_item_.PlayCountUp (PartyCountEnd, this);

			StartCoroutine (ChkCharaCountEnd (callback));
		}

		/// <summary>
		/// Same pattern as PlayCharaCountUp for the user rank count-up, with UserCountEnd as the
		/// hook.
		/// </summary>
		public void PlayUserExCountUp(Callback callback = null) {
			is_user_count_ = false;
			user_count_.PlayCountUp (UserCountEnd, this);

			StartCoroutine (ChkUserExCountEnd (callback));
		}

		/// <summary>
		/// The body must be active before the base slide-in starts, because slideIn plays
		/// animations only on active objects.
		/// </summary>
		public override void PlaySlideIn(Callback callback = null) {
			body_.SetActive (true);
			base.PlaySlideIn (callback);
		}

		/// <summary>
		/// Places the characters under party_ before waiting for a tap; assigning Transform.parent
		/// keeps each world position.
		/// </summary>
		public override void PlayTouchWait(Callback callback = null) {
			for (int i = 0; i < party_list_.Length; ++i) {
				Character party = party_list_ [i];
				party.transform.parent = party_.transform;
			}
			base.PlayTouchWait (callback);
		}

		/// <summary>
		/// Polls is_party_count_ once per frame and calls back once it is set.
		/// </summary>
		private IEnumerator ChkCharaCountEnd(Callback callback = null) {
			while (true) {
				if (is_party_count_) {
					break;
				}

				yield return null;
			}

			callback ();

			yield return null;
		}

		/// <summary>
		/// Polls is_user_count_ once per frame, then calls back.
		/// </summary>
		private IEnumerator ChkUserExCountEnd(Callback callback = null) {
			while (true) {
				if (is_user_count_) {
					break;
				}

				yield return null;
			}

			callback ();

			yield return null;
		}

		private void PartyCountEnd() {
			is_party_count_ = true;
		}

		private void UserCountEnd() {
			is_user_count_ = true;
		}

		/// <summary>
		/// Moves every character from its start position toward its slot over one real second,
		/// placing it at start plus offset times elapsed time, then loads the result data into the
		/// count-up widgets. Example: offset (200, 0, 0) at 0.5 s puts the slot 0 character at
		/// (140, -30, -10).
		/// </summary>
		private IEnumerator moveParty (Callback callback = null) {
			timer_ = 0.0f;
			Character[] characters = BattleScene.instance.player_party.characters;
			while (true) {
				// Unscaled delta time keeps the slide at one real second even if battle speed
				// changes timeScale, including a timeScale of 0.
				float delta_time = Time.unscaledDeltaTime;

				timer_ += delta_time;

				// Clamping to 1 puts each character exactly on its target on the last frame before
				// the loop ends.
				if (timer_ > 1.0f) {
					timer_ = 1.0f;
					for (int i = 0; i < characters.Length; ++i) {
						Character party = characters [i];
						party.transform.localPosition = base_pos_list_ [i] + pos_list_ [i] * timer_;
					}
					break;
				} else {
					for (int i = 0; i < characters.Length; ++i) {
						Character party = characters [i];
						party.transform.localPosition = base_pos_list_ [i] + pos_list_ [i] * timer_;
					}
				}

				yield return null;
			}

			// Before and after user data go to the rank count-up first, and SetItem runs before
			// the per-slot calls below.
			if (BattleScene.instance.rule_data.raid_) {
				RaidResultResponse response_data = BattleScene.instance.battle_result.raid_response_data;

				user_count_.before_user_data = response_data.user_data_before;
				user_count_.after_user_data = response_data.user_data_after;
				user_count_.Init ();

				party_item_.SetItem ();

				// Valid characters are shown again, set to white and put on the idle animation;
				// only their slots are enabled.
				for (int i = 0; i < party_list_.Length; ++i) {
					Character party = party_list_ [i];
					bool enable = false;
					if (party.is_valid) {
						party.gameObject.SetActive (true);
						party.color = Color.white;
						party.PlaySpriteAnimation ("idle");
						enable = true;
					}
					// The guest slot is marked as guest instead of taking the valid flag.
					if (i == friend_id_) {
						party_item_.SetGuestActive(i);
					} else {
						party_item_.SetItemActive(i, enable);
					}
				}
				if (friend_id_ != -1) {
					party_item_.SetFriend (friend_id_);
				}

				// Clears earlier count-up entries before this battle's slots are registered.
				party_item_.ResetPlayCountUp ();
				for (int i = 0; i < party_list_.Length; ++i) {
					Character party = party_list_ [i];
					if (party.is_valid) {
						CardData card_after = null;
						CardData card_before = null;
						// Finds the before and after cards whose card_id equals this slot's member
						// id; with no match the value stays null and is passed on as null.
						for(int card_index = 0; card_index < response_data.card_after.Length; ++card_index) {
							if (response_data.card_after [card_index].card_id == response_data.party.member [i]) {
								card_after = response_data.card_after [card_index];
								break;
							}
						}
						for(int card_index = 0; card_index < response_data.card_before.Length; ++card_index) {
							if (response_data.card_before [card_index].card_id == response_data.party.member [i]) {
								card_before = response_data.card_before [card_index];
								break;
							}
						}
						FriendData friend_data = null;
						// The guest slot gets no count-up entry, and friend data is passed as
						// null.
						if (i != friend_id_) {
							party_item_.SetPlayCountUp (i, card_after, card_before, friend_data);
						}
					}
				}
				// Init runs after all slots are registered.
				party_item_.Init();
			} else {
				// Same steps as the raid branch, reading the quest result response instead.
				QuestResultResponse response_data = BattleScene.instance.battle_result.response_data;

				user_count_.before_user_data = response_data.user_data_before;
				user_count_.after_user_data = response_data.user_data_after;
				user_count_.Init ();

				party_item_.SetItem ();

				for (int i = 0; i < party_list_.Length; ++i) {
					Character party = party_list_ [i];
					bool enable = false;
					if (party.is_valid) {
						party.gameObject.SetActive (true);
						party.color = Color.white;
						party.PlaySpriteAnimation ("idle");
						enable = true;
					}
					if (i == friend_id_) {
						party_item_.SetGuestActive(i);
					} else {
						party_item_.SetItemActive(i, enable);
					}
				}
				if (friend_id_ != -1) {
					party_item_.SetFriend (friend_id_);
				}

				party_item_.ResetPlayCountUp ();
				for (int i = 0; i < party_list_.Length; ++i) {
					Character party = party_list_ [i];
					if (party.is_valid) {
						CardData card_after = null;
						CardData card_before = null;
						for(int card_index = 0; card_index < response_data.card_after.Length; ++card_index) {
							if (response_data.card_after [card_index].card_id == response_data.party.member [i]) {
								card_after = response_data.card_after [card_index];
								break;
							}
						}
						for(int card_index = 0; card_index < response_data.card_before.Length; ++card_index) {
							if (response_data.card_before [card_index].card_id == response_data.party.member [i]) {
								card_before = response_data.card_before [card_index];
								break;
							}
						}
						FriendData friend_data = null;
						if (i != friend_id_) {
							party_item_.SetPlayCountUp (i, card_after, card_before, friend_data);
						}
					}
				}
				party_item_.Init();
			}

			// The callback is optional here.
			if (callback != null) {
				callback();
			}

			yield return null;
		}

		/// <summary>
		/// Waits until the mission item reports that the clear check is done, polling once per
		/// frame.
		/// </summary>
		private IEnumerator checkMissionClear (Callback callback = null) {
			while (true) {
				if (mission_.IsCheckEnd()) {
					break;
				}

				yield return null;
			}

			callback ();

			yield return null;
		}
	}
}
