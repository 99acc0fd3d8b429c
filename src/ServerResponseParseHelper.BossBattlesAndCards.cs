/*
 * Converts an already-decoded JSON tree, where objects are Dictionary<string, object> and arrays
 * are List<object>, into the response classes for boss battle areas, bosses, boss quests,
 * rankings, cards and slots. Each type gets a private _Core method that fills an existing instance
 * field by field, plus public wrappers that look up one key and create the instance, one per
 * element for arrays, or one per element of each row for arrays of arrays. Wrappers and cores call
 * each other for nested fields, so parsing one area walks down through its bosses and their
 * quests. A missing key only appends a "convert error" line to the shared StringBuilder, while a
 * value of the wrong shape throws JSONFormatException.
 */
using System.Collections.Generic;
using System.Text;

public partial class ServerResponseParseHelper {
	/// <summary>
	/// Fills target with one new BattlepieceMaterialData per element of the list under stName, in
	/// list order. The array is allocated and assigned to target before any element is checked, so
	/// if element 2 of 4 is not a dictionary the exception leaves target holding an array whose
	/// slots from index 2 on are null. An empty JSON array yields a zero-length array, not null.
	/// </summary>
	public static void ParseStructArray_BattlepieceMaterialData(Dictionary<string, object> dictionary, string stName, ref BattlepieceMaterialData[] target, ref StringBuilder stringBuilder) {
		if (dictionary.ContainsKey(stName)) {
			List<object> list = dictionary[stName] as List<object>;
			if (list == null) {
				throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_ARRAY_STRUCT, 0, "item \"" + stName + "\" is not List<object>");
			}
			target = new BattlepieceMaterialData[list.Count];
			int index = 0;
			foreach (object item in list) {
				Dictionary<string, object> element = item as Dictionary<string, object>;
				if (element == null) {
					// The position passed is index + 1, so 0 stays reserved for the whole value
					// being the wrong type and the first element reports as 1.
					throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_ARRAY_STRUCT, index + 1, "item \"" + stName + "\"[" + index + "] is not Dictionary<string, object>");
				}
				target[index] = new BattlepieceMaterialData();
				// The element is created before the core call because the core methods only assign
				// fields and need a non-null target.
				ParseStruct_BattlepieceMaterialData_Core(element, ref target[index], ref stringBuilder);
				index++;
			}
		} else {
			// A missing key does not throw: target keeps whatever it held before the call, and the
			// caller learns of the problem only by reading the StringBuilder afterwards.
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Same rules as the one-dimensional form, but for a JSON array of arrays, giving a jagged
	/// result whose rows may differ in length; for example [[{},{}],[]] yields a row of 2 elements
	/// and a row of 0.
	/// </summary>
	public static void ParseStructArrayArray_BattlepieceMaterialData(Dictionary<string, object> dictionary, string stName, ref BattlepieceMaterialData[][] target, ref StringBuilder stringBuilder) {
		if (dictionary.ContainsKey(stName)) {
			List<object> list = dictionary[stName] as List<object>;
			if (list == null) {
				throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, 0, "item \"" + stName + "\" is not List<object>");
			}
			// Only the outer length is known here; each row is sized from its own inner list
			// below.
			target = new BattlepieceMaterialData[list.Count][];
			int row = 0;
			foreach (object rowItem in list) {
				List<object> inner = rowItem as List<object>;
				if (inner == null) {
					// A row that is not itself a list throws with row + 1, the same numbering the
					// one-dimensional form uses for elements.
					throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, row + 1, "item \"" + stName + "\"[" + row + "] is not List<object>");
				}
				target[row] = new BattlepieceMaterialData[inner.Count];
				int column = 0;
				foreach (object item in inner) {
					Dictionary<string, object> element = item as Dictionary<string, object>;
					if (element == null) {
						// Row and column are packed into one code as (column + 1) * 256 + (row +
						// 1); a bad element at row 0, column 2 gives 3 * 256 + 1 = 769. The two
						// parts separate by division and remainder by 256 only while row + 1 stays
						// below 256.
						throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, (column + 1) * 256 + (row + 1), "item \"" + stName + "\"[" + row + "][" + column + "] is not Dictionary<string, object>");
					}
					target[row][column] = new BattlepieceMaterialData();
					ParseStruct_BattlepieceMaterialData_Core(element, ref target[row][column], ref stringBuilder);
					column++;
				}
				row++;
			}
		} else {
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Reads the area fields in declaration order from an object already known to be a dictionary;
	/// target must be non-null, which each caller here ensures by creating it first.
	/// </summary>
	private static void ParseStruct_BossBattleAreaData_Core(Dictionary<string, object> dictionary, ref BossBattleAreaData target, ref StringBuilder stringBuilder) {
		ParseInt(dictionary, "area_id", ref target.area_id, ref stringBuilder);
		ParseInt(dictionary, "is_open", ref target.is_open, ref stringBuilder);
		ParseString(dictionary, "area_name", ref target.area_name, ref stringBuilder);
		// Recurses into the boss list, which in turn reaches each boss's quest list, so one area
		// call fills the whole tree below it and nested convert errors collect in the same
		// stringBuilder.
		ParseStructArray_BossBattleData(dictionary, "boss_list", ref target.boss_list, ref stringBuilder);
	}

	/// <summary>
	/// Replaces target with a fresh BossBattleAreaData rather than updating the object passed in,
	/// so any reference the caller kept to the old object is left as it was. A value under stName
	/// that is present but not a JSON object, such as a number or an array, throws with position 0.
	/// </summary>
	public static void ParseStruct_BossBattleAreaData(Dictionary<string, object> dictionary, string stName, ref BossBattleAreaData target, ref StringBuilder stringBuilder) {
		if (dictionary.ContainsKey(stName)) {
			Dictionary<string, object> element = dictionary[stName] as Dictionary<string, object>;
			if (element == null) {
				throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_STRUCT, 0, "item \"" + stName + "\" is not Dictionary<string, object>");
			}
			// Created only after the type check, so a wrong-typed value leaves target untouched
			// when the exception is thrown.
			target = new BossBattleAreaData();
			ParseStruct_BossBattleAreaData_Core(element, ref target, ref stringBuilder);
		} else {
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Same allocation and failure rules as the BattlepieceMaterialData array form, applied to
	/// areas; each element goes through the area core, so every area in the list recursively parses
	/// its bosses and their quests.
	/// </summary>
	public static void ParseStructArray_BossBattleAreaData(Dictionary<string, object> dictionary, string stName, ref BossBattleAreaData[] target, ref StringBuilder stringBuilder) {
		if (dictionary.ContainsKey(stName)) {
			List<object> list = dictionary[stName] as List<object>;
			if (list == null) {
				throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_ARRAY_STRUCT, 0, "item \"" + stName + "\" is not List<object>");
			}
			target = new BossBattleAreaData[list.Count];
			int index = 0;
			foreach (object item in list) {
				Dictionary<string, object> element = item as Dictionary<string, object>;
				if (element == null) {
					throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_ARRAY_STRUCT, index + 1, "item \"" + stName + "\"[" + index + "] is not Dictionary<string, object>");
				}
				target[index] = new BossBattleAreaData();
				ParseStruct_BossBattleAreaData_Core(element, ref target[index], ref stringBuilder);
				index++;
			}
		} else {
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Jagged form for areas; each cell is parsed by the same core, with the row and column packed
	/// into the error code as in the other array-of-array methods.
	/// </summary>
	public static void ParseStructArrayArray_BossBattleAreaData(Dictionary<string, object> dictionary, string stName, ref BossBattleAreaData[][] target, ref StringBuilder stringBuilder) {
		if (dictionary.ContainsKey(stName)) {
			List<object> list = dictionary[stName] as List<object>;
			if (list == null) {
				throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, 0, "item \"" + stName + "\" is not List<object>");
			}
			target = new BossBattleAreaData[list.Count][];
			int row = 0;
			foreach (object rowItem in list) {
				List<object> inner = rowItem as List<object>;
				if (inner == null) {
					throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, row + 1, "item \"" + stName + "\"[" + row + "] is not List<object>");
				}
				target[row] = new BossBattleAreaData[inner.Count];
				int column = 0;
				foreach (object item in inner) {
					Dictionary<string, object> element = item as Dictionary<string, object>;
					if (element == null) {
						throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, (column + 1) * 256 + (row + 1), "item \"" + stName + "\"[" + row + "][" + column + "] is not Dictionary<string, object>");
					}
					target[row][column] = new BossBattleAreaData();
					ParseStruct_BossBattleAreaData_Core(element, ref target[row][column], ref stringBuilder);
					column++;
				}
				row++;
			}
		} else {
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// quest_list is read last, so if a quest element throws, boss_name, message and
	/// boss_character_id have already been set on target.
	/// </summary>
	private static void ParseStruct_BossBattleData_Core(Dictionary<string, object> dictionary, ref BossBattleData target, ref StringBuilder stringBuilder) {
		ParseString(dictionary, "boss_name", ref target.boss_name, ref stringBuilder);
		ParseString(dictionary, "message", ref target.message, ref stringBuilder);
		ParseInt(dictionary, "boss_character_id", ref target.boss_character_id, ref stringBuilder);
		// Each quest element goes through ParseStruct_BossBattleQuestData_Core, which itself
		// reaches into a nested quest object, so a failure can come from two levels below this
		// boss.
		ParseStructArray_BossBattleQuestData(dictionary, "quest_list", ref target.quest_list, ref stringBuilder);
	}

	/// <summary>
	/// Single-boss wrapper: looks up stName, checks it is a dictionary, then replaces target with a
	/// newly filled BossBattleData.
	/// </summary>
	public static void ParseStruct_BossBattleData(Dictionary<string, object> dictionary, string stName, ref BossBattleData target, ref StringBuilder stringBuilder) {
		if (dictionary.ContainsKey(stName)) {
			Dictionary<string, object> element = dictionary[stName] as Dictionary<string, object>;
			if (element == null) {
				throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_STRUCT, 0, "item \"" + stName + "\" is not Dictionary<string, object>");
			}
			target = new BossBattleData();
			ParseStruct_BossBattleData_Core(element, ref target, ref stringBuilder);
		} else {
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Builds one BossBattleData per element in list order; this is the method the area core uses
	/// for its boss_list.
	/// </summary>
	public static void ParseStructArray_BossBattleData(Dictionary<string, object> dictionary, string stName, ref BossBattleData[] target, ref StringBuilder stringBuilder) {
		if (dictionary.ContainsKey(stName)) {
			List<object> list = dictionary[stName] as List<object>;
			if (list == null) {
				throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_ARRAY_STRUCT, 0, "item \"" + stName + "\" is not List<object>");
			}
			target = new BossBattleData[list.Count];
			int index = 0;
			foreach (object item in list) {
				Dictionary<string, object> element = item as Dictionary<string, object>;
				if (element == null) {
					throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_ARRAY_STRUCT, index + 1, "item \"" + stName + "\"[" + index + "] is not Dictionary<string, object>");
				}
				target[index] = new BossBattleData();
				ParseStruct_BossBattleData_Core(element, ref target[index], ref stringBuilder);
				index++;
			}
		} else {
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Jagged form for bosses, sharing the same row and column error encoding.
	/// </summary>
	public static void ParseStructArrayArray_BossBattleData(Dictionary<string, object> dictionary, string stName, ref BossBattleData[][] target, ref StringBuilder stringBuilder) {
		if (dictionary.ContainsKey(stName)) {
			List<object> list = dictionary[stName] as List<object>;
			if (list == null) {
				throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, 0, "item \"" + stName + "\" is not List<object>");
			}
			target = new BossBattleData[list.Count][];
			int row = 0;
			foreach (object rowItem in list) {
				List<object> inner = rowItem as List<object>;
				if (inner == null) {
					throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, row + 1, "item \"" + stName + "\"[" + row + "] is not List<object>");
				}
				target[row] = new BossBattleData[inner.Count];
				int column = 0;
				foreach (object item in inner) {
					Dictionary<string, object> element = item as Dictionary<string, object>;
					if (element == null) {
						throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, (column + 1) * 256 + (row + 1), "item \"" + stName + "\"[" + row + "][" + column + "] is not Dictionary<string, object>");
					}
					target[row][column] = new BossBattleData();
					ParseStruct_BossBattleData_Core(element, ref target[row][column], ref stringBuilder);
					column++;
				}
				row++;
			}
		} else {
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Level and enemy_id are set before the nested quest object is parsed through
	/// ParseStruct_QuestData, and the two prize names only after it, so a failure inside the quest
	/// leaves both names unset.
	/// </summary>
	private static void ParseStruct_BossBattleQuestData_Core(Dictionary<string, object> dictionary, ref BossBattleQuestData target, ref StringBuilder stringBuilder) {
		ParseInt(dictionary, "level", ref target.level, ref stringBuilder);
		ParseInt(dictionary, "enemy_id", ref target.enemy_id, ref stringBuilder);
		ParseStruct_QuestData(dictionary, "quest", ref target.quest, ref stringBuilder);
		ParseString(dictionary, "pickup_prize_name_1", ref target.pickup_prize_name_1, ref stringBuilder);
		ParseString(dictionary, "pickup_prize_name_2", ref target.pickup_prize_name_2, ref stringBuilder);
	}

	/// <summary>
	/// Single-quest wrapper: a wrong-typed value throws before target is replaced, a missing key
	/// only logs.
	/// </summary>
	public static void ParseStruct_BossBattleQuestData(Dictionary<string, object> dictionary, string stName, ref BossBattleQuestData target, ref StringBuilder stringBuilder) {
		if (dictionary.ContainsKey(stName)) {
			Dictionary<string, object> element = dictionary[stName] as Dictionary<string, object>;
			if (element == null) {
				throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_STRUCT, 0, "item \"" + stName + "\" is not Dictionary<string, object>");
			}
			target = new BossBattleQuestData();
			ParseStruct_BossBattleQuestData_Core(element, ref target, ref stringBuilder);
		} else {
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Used by the boss core for quest_list; each element is created, then filled by the quest core
	/// in list order.
	/// </summary>
	public static void ParseStructArray_BossBattleQuestData(Dictionary<string, object> dictionary, string stName, ref BossBattleQuestData[] target, ref StringBuilder stringBuilder) {
		if (dictionary.ContainsKey(stName)) {
			List<object> list = dictionary[stName] as List<object>;
			if (list == null) {
				throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_ARRAY_STRUCT, 0, "item \"" + stName + "\" is not List<object>");
			}
			target = new BossBattleQuestData[list.Count];
			int index = 0;
			foreach (object item in list) {
				Dictionary<string, object> element = item as Dictionary<string, object>;
				if (element == null) {
					throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_ARRAY_STRUCT, index + 1, "item \"" + stName + "\"[" + index + "] is not Dictionary<string, object>");
				}
				target[index] = new BossBattleQuestData();
				ParseStruct_BossBattleQuestData_Core(element, ref target[index], ref stringBuilder);
				index++;
			}
		} else {
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Jagged form for boss quests with the same row and column error encoding.
	/// </summary>
	public static void ParseStructArrayArray_BossBattleQuestData(Dictionary<string, object> dictionary, string stName, ref BossBattleQuestData[][] target, ref StringBuilder stringBuilder) {
		if (dictionary.ContainsKey(stName)) {
			List<object> list = dictionary[stName] as List<object>;
			if (list == null) {
				throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, 0, "item \"" + stName + "\" is not List<object>");
			}
			target = new BossBattleQuestData[list.Count][];
			int row = 0;
			foreach (object rowItem in list) {
				List<object> inner = rowItem as List<object>;
				if (inner == null) {
					throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, row + 1, "item \"" + stName + "\"[" + row + "] is not List<object>");
				}
				target[row] = new BossBattleQuestData[inner.Count];
				int column = 0;
				foreach (object item in inner) {
					Dictionary<string, object> element = item as Dictionary<string, object>;
					if (element == null) {
						throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, (column + 1) * 256 + (row + 1), "item \"" + stName + "\"[" + row + "][" + column + "] is not Dictionary<string, object>");
					}
					target[row][column] = new BossBattleQuestData();
					ParseStruct_BossBattleQuestData_Core(element, ref target[row][column], ref stringBuilder);
					column++;
				}
				row++;
			}
		} else {
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Score and ranking are read before user_data, which is delegated to ParseStruct_FriendData,
	/// so the key and shape checks for that nested object come from that method.
	/// </summary>
	private static void ParseStruct_BossBattleRankingData_Core(Dictionary<string, object> dictionary, ref BossBattleRankingData target, ref StringBuilder stringBuilder) {
		ParseInt(dictionary, "score", ref target.score, ref stringBuilder);
		ParseInt(dictionary, "ranking", ref target.ranking, ref stringBuilder);
		ParseStruct_FriendData(dictionary, "user_data", ref target.user_data, ref stringBuilder);
	}

	/// <summary>
	/// Single-ranking wrapper; replaces target with a new instance only when stName is present and
	/// holds a dictionary.
	/// </summary>
	public static void ParseStruct_BossBattleRankingData(Dictionary<string, object> dictionary, string stName, ref BossBattleRankingData target, ref StringBuilder stringBuilder) {
		if (dictionary.ContainsKey(stName)) {
			Dictionary<string, object> element = dictionary[stName] as Dictionary<string, object>;
			if (element == null) {
				throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_STRUCT, 0, "item \"" + stName + "\" is not Dictionary<string, object>");
			}
			target = new BossBattleRankingData();
			ParseStruct_BossBattleRankingData_Core(element, ref target, ref stringBuilder);
		} else {
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// One BossBattleRankingData per list element, keeping the JSON order.
	/// </summary>
	public static void ParseStructArray_BossBattleRankingData(Dictionary<string, object> dictionary, string stName, ref BossBattleRankingData[] target, ref StringBuilder stringBuilder) {
		if (dictionary.ContainsKey(stName)) {
			List<object> list = dictionary[stName] as List<object>;
			if (list == null) {
				throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_ARRAY_STRUCT, 0, "item \"" + stName + "\" is not List<object>");
			}
			target = new BossBattleRankingData[list.Count];
			int index = 0;
			foreach (object item in list) {
				Dictionary<string, object> element = item as Dictionary<string, object>;
				if (element == null) {
					throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_ARRAY_STRUCT, index + 1, "item \"" + stName + "\"[" + index + "] is not Dictionary<string, object>");
				}
				target[index] = new BossBattleRankingData();
				ParseStruct_BossBattleRankingData_Core(element, ref target[index], ref stringBuilder);
				index++;
			}
		} else {
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Jagged form for ranking entries with the same row and column error encoding.
	/// </summary>
	public static void ParseStructArrayArray_BossBattleRankingData(Dictionary<string, object> dictionary, string stName, ref BossBattleRankingData[][] target, ref StringBuilder stringBuilder) {
		if (dictionary.ContainsKey(stName)) {
			List<object> list = dictionary[stName] as List<object>;
			if (list == null) {
				throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, 0, "item \"" + stName + "\" is not List<object>");
			}
			target = new BossBattleRankingData[list.Count][];
			int row = 0;
			foreach (object rowItem in list) {
				List<object> inner = rowItem as List<object>;
				if (inner == null) {
					throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, row + 1, "item \"" + stName + "\"[" + row + "] is not List<object>");
				}
				target[row] = new BossBattleRankingData[inner.Count];
				int column = 0;
				foreach (object item in inner) {
					Dictionary<string, object> element = item as Dictionary<string, object>;
					if (element == null) {
						throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, (column + 1) * 256 + (row + 1), "item \"" + stName + "\"[" + row + "][" + column + "] is not Dictionary<string, object>");
					}
					target[row][column] = new BossBattleRankingData();
					ParseStruct_BossBattleRankingData_Core(element, ref target[row][column], ref stringBuilder);
					column++;
				}
				row++;
			}
		} else {
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Fills all 23 CardData fields, with each JSON key identical to its field name. Three of them
	/// are nested: slot, chara_quest_list and caltavan_story. Because the calls run in declaration
	/// order, an exception from the slot list leaves every field from is_lock onward at its
	/// default, while a failure in the last two leaves only those later nested fields unset.
	/// </summary>
	private static void ParseStruct_CardData_Core(Dictionary<string, object> dictionary, ref CardData target, ref StringBuilder stringBuilder) {
		ParseLong(dictionary, "card_id", ref target.card_id, ref stringBuilder);
		ParseInt(dictionary, "card_type", ref target.card_type, ref stringBuilder);
		ParseInt(dictionary, "base_id", ref target.base_id, ref stringBuilder);
		ParseInt(dictionary, "level", ref target.level, ref stringBuilder);
		ParseInt(dictionary, "friendship_level", ref target.friendship_level, ref stringBuilder);
		ParseInt(dictionary, "friendship_exp", ref target.friendship_exp, ref stringBuilder);
		ParseInt(dictionary, "hp", ref target.hp, ref stringBuilder);
		ParseInt(dictionary, "atk", ref target.atk, ref stringBuilder);
		ParseInt(dictionary, "def", ref target.def, ref stringBuilder);
		ParseInt(dictionary, "rec", ref target.rec, ref stringBuilder);
		ParseInt(dictionary, "guts", ref target.guts, ref stringBuilder);
		ParseInt(dictionary, "skill_lv", ref target.skill_lv, ref stringBuilder);
		ParseInt(dictionary, "open_ability_num", ref target.open_ability_num, ref stringBuilder);
		// Slots are parsed in the middle of the card, between open_ability_num and is_lock; each
		// slot in turn carries a nested ability object.
		ParseStructArray_SlotData(dictionary, "slot", ref target.slot, ref stringBuilder);
		ParseInt(dictionary, "is_lock", ref target.is_lock, ref stringBuilder);
		ParseInt(dictionary, "is_new", ref target.is_new, ref stringBuilder);
		ParseInt(dictionary, "sell_price", ref target.sell_price, ref stringBuilder);
		ParseInt(dictionary, "sell_ring", ref target.sell_ring, ref stringBuilder);
		ParseInt(dictionary, "exp", ref target.exp, ref stringBuilder);
		ParseInt(dictionary, "next_exp", ref target.next_exp, ref stringBuilder);
		ParseInt(dictionary, "friendship_next_exp", ref target.friendship_next_exp, ref stringBuilder);
		// An array of CharacterQuestShowData, parsed by its own array wrapper with the same
		// missing-key and wrong-shape rules.
		ParseStructArray_CharacterQuestShowData(dictionary, "chara_quest_list", ref target.chara_quest_list, ref stringBuilder);
		ParseStruct_CaltavanStoryData(dictionary, "caltavan_story", ref target.caltavan_story, ref stringBuilder);
	}

	/// <summary>
	/// Single-card wrapper; the new CardData is created only after the value under stName is
	/// confirmed to be a dictionary.
	/// </summary>
	public static void ParseStruct_CardData(Dictionary<string, object> dictionary, string stName, ref CardData target, ref StringBuilder stringBuilder) {
		if (dictionary.ContainsKey(stName)) {
			Dictionary<string, object> element = dictionary[stName] as Dictionary<string, object>;
			if (element == null) {
				throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_STRUCT, 0, "item \"" + stName + "\" is not Dictionary<string, object>");
			}
			target = new CardData();
			ParseStruct_CardData_Core(element, ref target, ref stringBuilder);
		} else {
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// One CardData per element, each going through the full 23-field core, so a large card list
	/// repeats every nested slot and quest parse once per card.
	/// </summary>
	public static void ParseStructArray_CardData(Dictionary<string, object> dictionary, string stName, ref CardData[] target, ref StringBuilder stringBuilder) {
		if (dictionary.ContainsKey(stName)) {
			List<object> list = dictionary[stName] as List<object>;
			if (list == null) {
				throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_ARRAY_STRUCT, 0, "item \"" + stName + "\" is not List<object>");
			}
			target = new CardData[list.Count];
			int index = 0;
			foreach (object item in list) {
				Dictionary<string, object> element = item as Dictionary<string, object>;
				if (element == null) {
					throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_ARRAY_STRUCT, index + 1, "item \"" + stName + "\"[" + index + "] is not Dictionary<string, object>");
				}
				target[index] = new CardData();
				ParseStruct_CardData_Core(element, ref target[index], ref stringBuilder);
				index++;
			}
		} else {
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Jagged form for cards with the same row and column error encoding.
	/// </summary>
	public static void ParseStructArrayArray_CardData(Dictionary<string, object> dictionary, string stName, ref CardData[][] target, ref StringBuilder stringBuilder) {
		if (dictionary.ContainsKey(stName)) {
			List<object> list = dictionary[stName] as List<object>;
			if (list == null) {
				throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, 0, "item \"" + stName + "\" is not List<object>");
			}
			target = new CardData[list.Count][];
			int row = 0;
			foreach (object rowItem in list) {
				List<object> inner = rowItem as List<object>;
				if (inner == null) {
					throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, row + 1, "item \"" + stName + "\"[" + row + "] is not List<object>");
				}
				target[row] = new CardData[inner.Count];
				int column = 0;
				foreach (object item in inner) {
					Dictionary<string, object> element = item as Dictionary<string, object>;
					if (element == null) {
						throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, (column + 1) * 256 + (row + 1), "item \"" + stName + "\"[" + row + "][" + column + "] is not Dictionary<string, object>");
					}
					target[row][column] = new CardData();
					ParseStruct_CardData_Core(element, ref target[row][column], ref stringBuilder);
					column++;
				}
				row++;
			}
		} else {
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// card_id is read as a long here as it is on CardData, and ability is read last as a nested
	/// object through ParseStruct_AbilityData.
	/// </summary>
	private static void ParseStruct_SlotData_Core(Dictionary<string, object> dictionary, ref SlotData target, ref StringBuilder stringBuilder) {
		ParseInt(dictionary, "type", ref target.type, ref stringBuilder);
		ParseLong(dictionary, "card_id", ref target.card_id, ref stringBuilder);
		ParseInt(dictionary, "is_slot_open", ref target.is_slot_open, ref stringBuilder);
		ParseStruct_AbilityData(dictionary, "ability", ref target.ability, ref stringBuilder);
	}

	/// <summary>
	/// Single-slot wrapper; a missing key appends a convert error and leaves target unchanged.
	/// </summary>
	public static void ParseStruct_SlotData(Dictionary<string, object> dictionary, string stName, ref SlotData target, ref StringBuilder stringBuilder) {
		if (dictionary.ContainsKey(stName)) {
			Dictionary<string, object> element = dictionary[stName] as Dictionary<string, object>;
			if (element == null) {
				throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_STRUCT, 0, "item \"" + stName + "\" is not Dictionary<string, object>");
			}
			target = new SlotData();
			ParseStruct_SlotData_Core(element, ref target, ref stringBuilder);
		} else {
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Used by the card core for its slot field; builds one SlotData per element in list order.
	/// </summary>
	public static void ParseStructArray_SlotData(Dictionary<string, object> dictionary, string stName, ref SlotData[] target, ref StringBuilder stringBuilder) {
		if (dictionary.ContainsKey(stName)) {
			List<object> list = dictionary[stName] as List<object>;
			if (list == null) {
				throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_ARRAY_STRUCT, 0, "item \"" + stName + "\" is not List<object>");
			}
			target = new SlotData[list.Count];
			int index = 0;
			foreach (object item in list) {
				Dictionary<string, object> element = item as Dictionary<string, object>;
				if (element == null) {
					throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_ARRAY_STRUCT, index + 1, "item \"" + stName + "\"[" + index + "] is not Dictionary<string, object>");
				}
				target[index] = new SlotData();
				ParseStruct_SlotData_Core(element, ref target[index], ref stringBuilder);
				index++;
			}
		} else {
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Jagged form for slots with the same row and column error encoding.
	/// </summary>
	public static void ParseStructArrayArray_SlotData(Dictionary<string, object> dictionary, string stName, ref SlotData[][] target, ref StringBuilder stringBuilder) {
		if (dictionary.ContainsKey(stName)) {
			List<object> list = dictionary[stName] as List<object>;
			if (list == null) {
				throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, 0, "item \"" + stName + "\" is not List<object>");
			}
			target = new SlotData[list.Count][];
			int row = 0;
			foreach (object rowItem in list) {
				List<object> inner = rowItem as List<object>;
				if (inner == null) {
					throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, row + 1, "item \"" + stName + "\"[" + row + "] is not List<object>");
				}
				target[row] = new SlotData[inner.Count];
				int column = 0;
				foreach (object item in inner) {
					Dictionary<string, object> element = item as Dictionary<string, object>;
					if (element == null) {
						throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, (column + 1) * 256 + (row + 1), "item \"" + stName + "\"[" + row + "][" + column + "] is not Dictionary<string, object>");
					}
					target[row][column] = new SlotData();
					ParseStruct_SlotData_Core(element, ref target[row][column], ref stringBuilder);
					column++;
				}
				row++;
			}
		} else {
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Fills ability_id and ability_level on an AbilityData instance that must already exist; it
	/// adds no checks of its own, so both lookups and their error reporting rest entirely on
	/// ParseInt.
	/// </summary>
	private static void ParseStruct_AbilityData_Core(Dictionary<string, object> dictionary, ref AbilityData target, ref StringBuilder stringBuilder) {
		ParseInt(dictionary, "ability_id", ref target.ability_id, ref stringBuilder);
		ParseInt(dictionary, "ability_level", ref target.ability_level, ref stringBuilder);
	}
}
