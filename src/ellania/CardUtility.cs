/*
 * Static queries over the player's card list and parties held by GameSystem and over the master
 * data. It also formats ability and battle-piece texts, picks sprite names, and keeps each
 * screen's sort settings in PlayerPrefs. getUsefulMaterialNum combines isParty and checkOtherSet
 * to count the cards usable as materials. Each query reads the current game data when called and
 * keeps no state of its own.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ellania
{
	/// <summary>
	/// Checks and display helpers on the player's cards, shared by the list and detail screens.
	/// </summary>
	public static class CardUtility
	{
		// 他のキャラのスロットにセットされているか
		public static bool checkOtherSet(long in_card_id, bool in_flag = false)
		{
			CardData[] card_list = GameSystem.instance.game_data.card_list_;
			if (card_list == null) {
				return false;
			}
			foreach (CardData card in card_list) {
				// A card's own slots are skipped, so only other cards that hold this card id in a
				// slot count.
				if (card == null || card.slot == null || card.card_id == in_card_id) {
					continue;
				}
				foreach (SlotData slot in card.slot) {
					if (slot != null && slot.card_id == in_card_id) {
						return true;
					}
				}
			}
			return false;
		}

		// パーティに編成されているか
		public static bool isParty(CardEntity in_entity)
		{
			PartyData[] party_list = GameSystem.instance.game_data.party_;
			if (party_list == null) {
				return false;
			}
			foreach (PartyData party in party_list) {
				foreach (long instance_id in party.member) {
					if (instance_id == in_entity.base_.card_id) {
						return true;
					}
				}
			}
			return false;
		}

		// 絆レベルで開くアビリティがまだ開いていないか (SlotCharacterWindow と同じ条件)
		public static bool isFriendLvLimit(CardData in_data)
		{
			// True only at friendship level 2 or 4 while no ability is open; for example, level 4
			// with open_ability_num 1 gives false.
			return (in_data.friendship_level == 2 || in_data.friendship_level == 4) && in_data.open_ability_num == 0;
		}

		// 素材に使えるカードの数 (ロック中、パーティ中、他キャラにセット中は除く)
		public static int getUsefulMaterialNum(int in_base_id, long in_material_instance_id)
		{
			int count = 0;
			CardData[] card_list = GameSystem.instance.game_data.card_list_;
			if (card_list == null) {
				return count;
			}
			foreach (CardData card in card_list) {
				if (card.base_id != in_base_id || card.is_lock != 0) {
					continue;
				}
				// A throwaway entity wraps the card only to reuse isParty, which reads just
				// base_.card_id; the initializer replaces the blank card that the parameterless
				// constructor made.
				if (isParty(new CardEntity() { base_ = card }) || checkOtherSet(card.card_id)) {
					continue;
				}
				count++;
			}
			return count;
		}

		// レイドの出撃制限 (RaidBossLimitWindow.LimitType) をキャラが満たすか
		public static bool checkRaidLimit(int in_character_id, int in_limit_type, int in_limit_select)
		{
			CharacterBase character = GameSystem.master_storage.getCharacter(in_character_id);
			if (character == null) {
				return false;
			}
			switch (in_limit_type) {
			case 1:	// 学園指定 (0 は全て、レギオン 5 はフリー)
				// For example, select 3 passes characters of legion 3 and of legion 5, and select
				// 0 passes every character.
				return in_limit_select == 0 || character.legion == 5 || character.legion == in_limit_select;
			case 2:	// 性別指定 (2 は全て)
				return in_limit_select == 2 || character.gender == in_limit_select;
			}
			// Any other limit type restricts nothing, but an unknown character id has already
			// failed above.
			return true;
		}

		// アビリティの説明文 (確率が {0}、効果値が {1} 以降。効果ごとに続く)
		public static string getAbilityText(AbilityBase in_ability, int in_level)
		{
			if (in_ability == null) {
				return string.Empty;
			}
			List<object> args = new List<object>();
			if (in_ability.effect != null) {
				foreach (AbilityEffectBase effect in in_ability.effect) {
					if (effect.level_data == null || effect.level_data.Length == 0) {
						continue;
					}
					// The level is 1-based and clamped into the table: level 0 uses the first
					// entry, and a level past the end uses the last.
					AbilityEffectLevelData level_data = effect.level_data[Mathf.Clamp(in_level - 1, 0, effect.level_data.Length - 1)];
					args.Add(level_data.probability);
					foreach (int param in level_data.param) {
						args.Add(param);
					}
				}
			}
			// Arguments are flattened in effect order, each effect adding its probability and then
			// its params; two effects with one param each fill {0} to {3}.
			return string.Format(in_ability.text, args.ToArray());
		}

		public static string getAbilityText(int in_ability_id, int in_level)
		{
			return getAbilityText(GameSystem.master_storage.getAbility(in_ability_id), in_level);
		}

		// バトルピースの説明文 (BattlePieceWindow と同じく確率が {0}、効果値が {1} 以降)
		public static string getBattlePieceText(BattlepieceBase in_master, BattlepieceData in_data)
		{
			List<object> args = new List<object>();
			args.Add(in_master.rate);
			if (in_data.param != null) {
				foreach (int param in in_data.param) {
					args.Add(param);
				}
			}
			return string.Format(in_master.text, args.ToArray());
		}

		// スキル名から連携の括弧 ( ) < > を外す (CharacterData.ParseSkillName と同じ)
		public static string convertSkillName(string in_name)
		{
			string name = in_name;
			// Only the first '(' and '<' and the last ')' and '>' are removed, and each removal
			// shifts every later index left by one.
			int[] index = new int[] { name.IndexOf('('), name.LastIndexOf(')'), name.IndexOf('<'), name.LastIndexOf('>') };
			for (int i = 0; i < index.Length; i++) {
				if (index[i] < 0) {
					continue;
				}
				name = name.Remove(index[i], 1);
				for (int j = 0; j < index.Length; j++) {
					// For example, in "A(B)" the '(' is at 1 and the ')' at 3; removing index 1
					// moves the ')' to 2, which gives "AB".
					if (index[i] < index[j]) {
						index[j]--;
					}
				}
			}
			return name;
		}

		public static void setAbilityTypeSprite(tk2dSprite in_sprite, int in_type)
		{
			// D2 pads the type to two digits, so 3 gives ability_icon_03.
			in_sprite.SetSprite("ability_icon_" + in_type.ToString("D2"));
		}

		// 職業アイコン (PrizeCharacterIcon と同じ名前)
		public static void setCharacterStyleIconSprite(tk2dSprite in_sprite, CharacterStyle in_style)
		{
			in_sprite.SetSprite("character_style_" + _getStyleName(in_style));
		}

		// カードの職業アイコン (バトルのクラスアイコンと同じ名前)
		public static void setCardStyleIconSprite(tk2dSprite in_sprite, CharacterStyle in_style)
		{
			in_sprite.SetSprite("class_" + _getStyleName(in_style));
		}

		private static string _getStyleName(CharacterStyle in_style)
		{
			switch (in_style) {
			case CharacterStyle.kBlocker:	return "defender";
			case CharacterStyle.kMage:		return "grappler";
			case CharacterStyle.kSpecial:	return "healer";
			}
			// Any style not listed above maps to fencer.
			return "fencer";
		}

		// ソート設定は画面ごとのキーで保存する
		public static int getSortType(string in_key)
		{
			// PlayerPrefs returns 0 for a key that was never saved, so a screen with no saved
			// setting starts with type 0, and likewise order 0.
			return PlayerPrefs.GetInt(in_key + "_sort_type");
		}

		public static void setSortType(string in_key, int in_type)
		{
			PlayerPrefs.SetInt(in_key + "_sort_type", in_type);
		}

		public static int getSortOrder(string in_key)
		{
			return PlayerPrefs.GetInt(in_key + "_sort_order");
		}

		public static void setSortOrder(string in_key, int in_order)
		{
			PlayerPrefs.SetInt(in_key + "_sort_order", in_order);
		}
	}
}
