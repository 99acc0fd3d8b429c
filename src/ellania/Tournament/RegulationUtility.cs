/*
 * Checks cards and parties against a tournament's regulations and parses the need-card id string.
 * Each single-card check reads one regulation field from TournamentDetail, where -1 means that
 * rule is off, and compares it with the character or the card. Each party overload loads the card
 * and its character for every positive uid and returns true at the first card that trips the
 * check. checkViolation runs all seven checks in a fixed order and stops at the first hit.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ellania.Tournament {
	public static class RegulationUtility {

		/// <summary>
		/// 数値系のレギュレーションかどうか。
		/// </summary>
		public static bool isNumberType(RegulationDef.RegulationType in_type) {
			// RegulationTextHolder treats these three types as carrying a number in the sub ID,
			// which it formats into the description.
			return in_type == RegulationDef.RegulationType.Cost
				|| in_type == RegulationDef.RegulationType.Rarity
				|| in_type == RegulationDef.RegulationType.CardLv;
		}

		/// <summary>
		/// need_cardのリストを作成。
		/// </summary>
		public static List<int> getNeedCardList(string in_need_card) {
			// Splits on commas and spaces and drops blank pieces. For example, "101, 205" splits
			// into 101, an empty piece and 205, which gives [101, 205]. A piece that is not an
			// integer makes int.Parse throw.
			char[] separator = new[] {',',' '};
			string[] need_card = in_need_card.Split(separator);
			List<int> need_card_list = new List<int>();
			foreach(string id in need_card ) {
				if( id.Trim() != string.Empty ) {
					need_card_list.Add(int.Parse(id));
				}
			}
			return need_card_list;
		}

		/// <summary>
		/// 違反カードかどうか。
		/// </summary>
		public static bool checkViolation(CardData in_card_data, CharacterBase in_character, TournamentDetail in_tournament_detail) {
			// A null character is loaded from master data by the card's base_id, so callers may
			// pass only the card.
			if(in_character == null) {
				in_character = GameSystem.master_storage.getCharacter(in_card_data.base_id);
			}
			// The order is gender, job type, cost, rarity, legion, card level, need card; the
			// first true result ends the check.
			if(checkViolationGender(in_card_data, in_character, in_tournament_detail)) {
				return true;
			}
			if(checkViolationJobType(in_card_data, in_character, in_tournament_detail)) {
				return true;
			}
			if(checkViolationCost(in_card_data, in_character, in_tournament_detail)) {
				return true;
			}
			if(checkViolationRarity(in_card_data, in_character, in_tournament_detail)) {
				return true;
			}
			if(checkViolationLegion(in_card_data, in_character, in_tournament_detail)) {
				return true;
			}
			if(checkViolationCardLevel(in_card_data, in_character, in_tournament_detail)) {
				return true;
			}
			if(checkViolationNeedCard(in_card_data, in_character, in_tournament_detail)) {
				return true;
			}
			return false;
		}
		/// <summary>
		/// 違反カードかどうか。
		/// </summary>
		public static bool checkViolation(long[] in_member_list, TournamentDetail in_tournament_detail) {
			// Uids of 0 or less are skipped; each other uid is looked up in game_data.
			foreach(long uid in in_member_list) {
				if(uid > 0) {
					CardData card_data = GameSystem.instance.game_data.getCard(uid);
					CharacterBase character_data = GameSystem.master_storage.getCharacter(card_data.base_id);
					if(checkViolation(card_data, character_data, in_tournament_detail)) {
						return true;
					}
				}
			}

			return false;
		}

		/// <summary>
		/// 性別に違反しているかどうか。
		/// </summary>
		public static bool checkViolationGender(CardData in_card_data, CharacterBase in_character, TournamentDetail in_tournament_detail) {
			// -1 turns the gender rule off; otherwise the character's gender must equal it
			// exactly.
			if(in_tournament_detail.regulation_gender != -1) {
				if(in_character.gender != in_tournament_detail.regulation_gender) {
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// 性別に違反しているかどうか。
		/// </summary>
		public static bool checkViolationGender(long[] in_member_list, TournamentDetail in_tournament_detail) {
			// Each party overload below repeats this loop: skip uids of 0 or less, load the card
			// and its character, and stop at the first card that fails its one check.
			foreach(long uid in in_member_list) {
				if(uid > 0) {
					CardData card_data = GameSystem.instance.game_data.getCard(uid);
					CharacterBase character_data = GameSystem.master_storage.getCharacter(card_data.base_id);
					if( checkViolationGender(card_data, character_data, in_tournament_detail) ) {
						return true;
					}
				}
			}

			return false;
		}

		/// <summary>
		/// 職種に違反しているかどうか。
		/// </summary>
		public static bool checkViolationJobType(CardData in_card_data, CharacterBase in_character, TournamentDetail in_tournament_detail) {
			// As with gender, -1 turns the rule off; otherwise the job type must match exactly.
			if(in_tournament_detail.regulation_job_type != -1) {
				if(in_character.job_type != in_tournament_detail.regulation_job_type) {
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// 職種に違反しているかどうか。
		/// </summary>
		public static bool checkViolationJobType(long[] in_member_list, TournamentDetail in_tournament_detail) {
			foreach(long uid in in_member_list) {
				if(uid > 0) {
					CardData card_data = GameSystem.instance.game_data.getCard(uid);
					CharacterBase character_data = GameSystem.master_storage.getCharacter(card_data.base_id);
					if( checkViolationJobType(card_data, character_data, in_tournament_detail) ) {
						return true;
					}
				}
			}

			return false;
		}

		/// <summary>
		/// コスト制限に違反しているかどうか。
		/// </summary>
		public static bool checkViolationCost(CardData in_card_data, CharacterBase in_character, TournamentDetail in_tournament_detail) {
			// Cost is an upper bound: with a limit of 20, cost 20 passes and cost 21 is a
			// violation.
			if(in_tournament_detail.regulation_cost != -1) {
				if(in_character.cost > in_tournament_detail.regulation_cost ) {
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// コスト制限に違反しているかどうか。
		/// </summary>
		public static bool checkViolationCost(long[] in_member_list, TournamentDetail in_tournament_detail) {
			// A party passes only if no single card exceeds the limit; costs are not summed.
			foreach(long uid in in_member_list) {
				if(uid > 0) {
					CardData card_data = GameSystem.instance.game_data.getCard(uid);
					CharacterBase character_data = GameSystem.master_storage.getCharacter(card_data.base_id);
					if( checkViolationCost(card_data, character_data, in_tournament_detail) ) {
						return true;
					}
				}
			}

			return false;
		}

		/// <summary>
		/// レア度に違反しているかどうか。
		/// </summary>
		public static bool checkViolationRarity(CardData in_card_data, CharacterBase in_character, TournamentDetail in_tournament_detail) {
			// Rarity is also an inclusive upper bound, compared the same way as cost.
			if(in_tournament_detail.regulation_rarity != -1) {
				if(in_character.rarity > in_tournament_detail.regulation_rarity ) {
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// レア度に違反しているかどうか。
		/// </summary>
		public static bool checkViolationRarity(long[] in_member_list, TournamentDetail in_tournament_detail) {
			foreach(long uid in in_member_list) {
				if(uid > 0) {
					CardData card_data = GameSystem.instance.game_data.getCard(uid);
					CharacterBase character_data = GameSystem.master_storage.getCharacter(card_data.base_id);
					if( checkViolationRarity(card_data, character_data, in_tournament_detail) ) {
						return true;
					}
				}
			}

			return false;
		}

		/// <summary>
		/// レギオンに違反しているかどうか。
		/// </summary>
		public static bool checkViolationLegion(CardData in_card_data, CharacterBase in_character, TournamentDetail in_tournament_detail) {
			// Legion, like gender, must match exactly unless the rule is -1.
			if(in_tournament_detail.regulation_legion != -1) {
				if(in_character.legion != in_tournament_detail.regulation_legion ) {
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// レギオンに違反しているかどうか。
		/// </summary>
		public static bool checkViolationLegion(long[] in_member_list, TournamentDetail in_tournament_detail) {
			foreach(long uid in in_member_list) {
				if(uid > 0) {
					CardData card_data = GameSystem.instance.game_data.getCard(uid);
					CharacterBase character_data = GameSystem.master_storage.getCharacter(card_data.base_id);
					if( checkViolationLegion(card_data, character_data, in_tournament_detail) ) {
						return true;
					}
				}
			}

			return false;
		}

		/// <summary>
		/// カードLVに違反しているかどうか。
		/// </summary>
		public static bool checkViolationCardLevel(CardData in_card_data, CharacterBase in_character, TournamentDetail in_tournament_detail) {
			// Level comes from the card itself, not the character, and is an inclusive upper
			// bound: a limit of 50 allows level 50.
			if(in_tournament_detail.regulation_card_lv != -1) {
				if(in_card_data.level > in_tournament_detail.regulation_card_lv ) {
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// カードLVに違反しているかどうか。
		/// </summary>
		public static bool checkViolationCardLevel(long[] in_member_list, TournamentDetail in_tournament_detail) {
			// Uses each member card's own level, so two copies of one character can give different
			// results.
			foreach(long uid in in_member_list) {
				if(uid > 0) {
					CardData card_data = GameSystem.instance.game_data.getCard(uid);
					CharacterBase character_data = GameSystem.master_storage.getCharacter(card_data.base_id);
					if( checkViolationCardLevel(card_data, character_data, in_tournament_detail) ) {
						return true;
					}
				}
			}

			return false;
		}

		/// <summary>
		/// 必須カードになっているかどうか。
		/// </summary>
		public static bool checkViolationNeedCard(CardData in_card_data, CharacterBase in_character, TournamentDetail in_tournament_detail) {
			// An empty string turns this rule off.
			if(in_tournament_detail.regulation_need_card.Length > 0) {
				List<int> need_card_list = getNeedCardList(in_tournament_detail.regulation_need_card);

				// Returns true when the card's base_id is in the need-card list, so with the list
				// [101, 205] a card with base 205 gives true.
				foreach(int need_card_id in need_card_list) {
					if(in_card_data.base_id == need_card_id) {
						return true;
					}
				}
			}

			return false;
		}

		/// <summary>
		/// 必須カードになっているかどうか。
		/// </summary>
		public static bool checkViolationNeedCard(long[] in_member_list, TournamentDetail in_tournament_detail) {
			// Returns true if the card for any positive uid is in the need-card list.
			foreach(long uid in in_member_list) {
				if(uid > 0) {
					CardData card_data = GameSystem.instance.game_data.getCard(uid);
					CharacterBase character_data = GameSystem.master_storage.getCharacter(card_data.base_id);
					if( checkViolationNeedCard(card_data, character_data, in_tournament_detail) ) {
						return true;
					}
				}
			}

			return false;
		}
	}
}
