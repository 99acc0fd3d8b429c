/*
 * Turns JSON that has already been decoded into nested Dictionary<string, object> and List<object>
 * values into game data objects. It covers gacha packs, prizes, battle gacha results and pickups,
 * user data, time recovery entries, area data and login stamps. For most types, a private _Core
 * method copies each field by key through ParseInt, ParseString or a nested struct parser. Public
 * wrappers find the named member and handle three shapes: a single object, an array of objects, or
 * an array of arrays. A missing key only appends "convert error <name>" to the shared
 * StringBuilder, while a value of the wrong shape throws JSONFormatException with an error code
 * and a position number. The same StringBuilder is passed by ref through every nested call, so one
 * pass over a response collects every missing-key message in one place.
 */
using System.Collections.Generic;
using System.Text;

public partial class ServerResponseParseHelper {

	/// <summary>
	/// GachaPack構造体配列配列パース
	/// </summary>
	public static void ParseStructArrayArray_GachaPack(Dictionary<string, object> dictionary, string stName, ref GachaPack[][] target, ref StringBuilder stringBuilder)
	{
		// A missing key is not treated as a failure here: control drops to the else branch, which
		// records a message and leaves target exactly as the caller passed it in.
		if (dictionary.ContainsKey(stName)) {
			// The as cast yields null both when the value is some other type and when the key
			// holds a JSON null, so a present-but-null member throws below rather than being
			// reported as missing.
			List<object> objects = dictionary[stName] as List<object>;
			if (objects == null) {
				// Position 0 is reserved for "the whole item is wrong", which is why element
				// positions below are all offset by one.
				throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, 0, "item \"" + stName + "\" is not List<object>");
			}

			// The new outer array is written through the ref at once, so if a later element
			// throws, the caller's variable already holds this partly filled array. An empty list
			// gives a zero-length array, not null.
			target = new GachaPack[objects.Count][];
			int index = 0;
			// foreach gives no position, so index is counted by hand and advanced only after an
			// element succeeds; it is used both for the array slot and for the error position.
			foreach (object obj in objects) {
				List<object> innerList = obj as List<object>;
				if (innerList == null) {
					// The position is index + 1, so the third outer element (index 2) reports 3,
					// and 0 still means the item itself.
					throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, index + 1, "item \"" + stName + "\"[" + index + "] is not List<object>");
				}

				// Each row is sized from its own inner list, so rows of the jagged result may have
				// different lengths, including zero.
				target[index] = new GachaPack[innerList.Count];
				int innerIndex = 0;
				foreach (object innerObj in innerList) {
					Dictionary<string, object> itemDictionary = innerObj as Dictionary<string, object>;
					if (itemDictionary == null) {
						// Inner and outer positions are packed into one number: for element
						// [2][5], (5 + 1) * 256 + (2 + 1) = 1539, so 1539 % 256 = 3 and 1539 / 256
						// = 6 give back the one-based outer and inner positions.
						throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, (innerIndex + 1) * 256 + (index + 1), "item \"" + stName + "\"[" + index + "][" + innerIndex + "] is not Dictionary<string, object>");
					}
							// The element is created before the core runs, so the core only
							// assigns fields and never has to allocate its target.
							target[index][innerIndex] = new GachaPack();
					ParseStruct_GachaPack_Core(itemDictionary, ref target[index][innerIndex], ref stringBuilder);
					++innerIndex;
				}
				++index;
			}
		}
		else {
			// Only the member name is logged. The caller has to read stringBuilder afterwards to
			// learn that target was never set.
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// GachaPrize構造体パース
	/// </summary>
	private static void ParseStruct_GachaPrize_Core(Dictionary<string, object> dictionary, ref GachaPrize target, ref StringBuilder stringBuilder)
	{
		// GachaPrize is read as three integers plus one nested object. The nested object is looked
		// up under its own key in this same dictionary, so a missing key there adds its own
		// "convert error caltavan_story" line.
		ParseInt(dictionary, "type", ref target.type, ref stringBuilder);
		ParseInt(dictionary, "base_id", ref target.base_id, ref stringBuilder);
		ParseInt(dictionary, "is_new", ref target.is_new, ref stringBuilder);
		// The nested parse shares stringBuilder, so missing keys inside caltavan_story are logged
		// in the same list as the prize's own fields.
		ParseStruct_CaltavanStoryData(dictionary, "caltavan_story", ref target.caltavan_story, ref stringBuilder);
	}

	/// <summary>
	/// GachaPrize構造体パース
	/// </summary>
	public static void ParseStruct_GachaPrize(Dictionary<string, object> dictionary, string stName, ref GachaPrize target, ref StringBuilder stringBuilder)
	{
		// The single-object form follows the same rules as the array forms: a missing key is
		// logged, and a non-object value throws ERRCODE_PARSE_STRUCT.
		if (dictionary.ContainsKey(stName)) {
			Dictionary<string, object> itemDictionary = dictionary[stName] as Dictionary<string, object>;
			if (itemDictionary == null) {
				throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_STRUCT, 0, "item \"" + stName + "\" is not Dictionary<string, object>");
			}

			// A fresh instance replaces whatever target held, so nothing from an earlier value of
			// target carries over into the parsed result.
			target = new GachaPrize();
			ParseStruct_GachaPrize_Core(itemDictionary, ref target, ref stringBuilder);
		}
		else {
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// GachaPrize構造体配列パース
	/// </summary>
	public static void ParseStructArray_GachaPrize(Dictionary<string, object> dictionary, string stName, ref GachaPrize[] target, ref StringBuilder stringBuilder)
	{
		// The one-dimensional form expects a list whose every element is an object. Any other
		// element type stops the whole parse with an exception.
		if (dictionary.ContainsKey(stName)) {
			List<object> objects = dictionary[stName] as List<object>;
			if (objects == null) {
				throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_ARRAY_STRUCT, 0, "item \"" + stName + "\" is not List<object>");
			}

			// Sized from the list count before any element is checked, so a failure at element k
			// leaves the slots from k onward in their default state inside the array the caller
			// now holds.
			target = new GachaPrize[objects.Count];
			int index = 0;
			foreach (object obj in objects) {
				Dictionary<string, object> itemDictionary = obj as Dictionary<string, object>;
				if (itemDictionary == null) {
					// This uses ERRCODE_PARSE_ARRAY_STRUCT with position index + 1, unlike the
					// nested form, which packs two indices with ERRCODE_PARSE_MULTIARRAY_STRUCT.
					throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_ARRAY_STRUCT, index + 1, "item \"" + stName + "\"[" + index + "] is not Dictionary<string, object>");
				}

				// Each slot gets its own new instance, so no two elements share one object.
				target[index] = new GachaPrize();
				ParseStruct_GachaPrize_Core(itemDictionary, ref target[index], ref stringBuilder);
				++index;
			}
		}
		else {
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// GachaPrize構造体配列配列パース
	/// </summary>
	public static void ParseStructArrayArray_GachaPrize(Dictionary<string, object> dictionary, string stName, ref GachaPrize[][] target, ref StringBuilder stringBuilder)
	{
		// This is the same two-level walk as the GachaPack version above, only with GachaPrize
		// elements and the GachaPrize core.
		if (dictionary.ContainsKey(stName)) {
			List<object> objects = dictionary[stName] as List<object>;
			if (objects == null) {
				throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, 0, "item \"" + stName + "\" is not List<object>");
			}

			// The outer array holds only row references at first. Each row is filled in below as
			// its inner list is reached.
			target = new GachaPrize[objects.Count][];
			int index = 0;
			foreach (object obj in objects) {
				List<object> innerList = obj as List<object>;
				if (innerList == null) {
					// An outer element that is an object instead of a list fails here with
					// position index + 1. Its inner elements are never examined.
					throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, index + 1, "item \"" + stName + "\"[" + index + "] is not List<object>");
				}

				target[index] = new GachaPrize[innerList.Count];
				int innerIndex = 0;
				foreach (object innerObj in innerList) {
					Dictionary<string, object> itemDictionary = innerObj as Dictionary<string, object>;
					if (itemDictionary == null) {
						// An element at [0][0] reports (0 + 1) * 256 + (0 + 1) = 257, so any
						// packed value of 257 or more points at a nested element, not a whole row.
						throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, (innerIndex + 1) * 256 + (index + 1), "item \"" + stName + "\"[" + index + "][" + innerIndex + "] is not Dictionary<string, object>");
					}
							target[index][innerIndex] = new GachaPrize();
					ParseStruct_GachaPrize_Core(itemDictionary, ref target[index][innerIndex], ref stringBuilder);
					++innerIndex;
				}
				++index;
			}
		}
		else {
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// BattleGachaResult構造体パース
	/// </summary>
	private static void ParseStruct_BattleGachaResult_Core(Dictionary<string, object> dictionary, ref BattleGachaResult target, ref StringBuilder stringBuilder)
	{
		// BattleGachaResult is a flat struct of three integers with no nested objects, so its core
		// has no child parsers to call.
		ParseInt(dictionary, "is_win", ref target.is_win, ref stringBuilder);
		ParseInt(dictionary, "chara_base_id", ref target.chara_base_id, ref stringBuilder);
		ParseInt(dictionary, "win_rate", ref target.win_rate, ref stringBuilder);
	}

	/// <summary>
	/// BattleGachaResult構造体パース
	/// </summary>
	public static void ParseStruct_BattleGachaResult(Dictionary<string, object> dictionary, string stName, ref BattleGachaResult target, ref StringBuilder stringBuilder)
	{
		// The value must be an object. A list or scalar under this key throws instead of being
		// logged.
		if (dictionary.ContainsKey(stName)) {
			Dictionary<string, object> itemDictionary = dictionary[stName] as Dictionary<string, object>;
			if (itemDictionary == null) {
				throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_STRUCT, 0, "item \"" + stName + "\" is not Dictionary<string, object>");
			}

			// Replaced even when the object is empty, which gives an instance holding only the
			// values the core is able to set.
			target = new BattleGachaResult();
			ParseStruct_BattleGachaResult_Core(itemDictionary, ref target, ref stringBuilder);
		}
		else {
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// BattleGachaResult構造体配列パース
	/// </summary>
	public static void ParseStructArray_BattleGachaResult(Dictionary<string, object> dictionary, string stName, ref BattleGachaResult[] target, ref StringBuilder stringBuilder)
	{
		// The array form reports its own failures, and each element's missing fields are still
		// reported through the core's helpers.
		if (dictionary.ContainsKey(stName)) {
			List<object> objects = dictionary[stName] as List<object>;
			if (objects == null) {
				throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_ARRAY_STRUCT, 0, "item \"" + stName + "\" is not List<object>");
			}

			// An empty JSON list leaves target as a zero-length array, which callers can loop over
			// without a null check.
			target = new BattleGachaResult[objects.Count];
			int index = 0;
			foreach (object obj in objects) {
				Dictionary<string, object> itemDictionary = obj as Dictionary<string, object>;
				if (itemDictionary == null) {
					throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_ARRAY_STRUCT, index + 1, "item \"" + stName + "\"[" + index + "] is not Dictionary<string, object>");
				}

				target[index] = new BattleGachaResult();
				ParseStruct_BattleGachaResult_Core(itemDictionary, ref target[index], ref stringBuilder);
				++index;
			}
		}
		else {
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// BattleGachaResult構造体配列配列パース
	/// </summary>
	public static void ParseStructArrayArray_BattleGachaResult(Dictionary<string, object> dictionary, string stName, ref BattleGachaResult[][] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName)) {
			List<object> objects = dictionary[stName] as List<object>;
			if (objects == null) {
				throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, 0, "item \"" + stName + "\" is not List<object>");
			}

			// Rows are created one at a time, so an exception at row 2 leaves rows 0 and 1 filled
			// and row 2 onward null.
			target = new BattleGachaResult[objects.Count][];
			int index = 0;
			foreach (object obj in objects) {
				List<object> innerList = obj as List<object>;
				if (innerList == null) {
					throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, index + 1, "item \"" + stName + "\"[" + index + "] is not List<object>");
				}

				target[index] = new BattleGachaResult[innerList.Count];
				int innerIndex = 0;
				foreach (object innerObj in innerList) {
					Dictionary<string, object> itemDictionary = innerObj as Dictionary<string, object>;
					if (itemDictionary == null) {
						// For example, a bad value at [1][0] reports (0 + 1) * 256 + (1 + 1) =
						// 258.
						throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, (innerIndex + 1) * 256 + (index + 1), "item \"" + stName + "\"[" + index + "][" + innerIndex + "] is not Dictionary<string, object>");
					}
							target[index][innerIndex] = new BattleGachaResult();
					ParseStruct_BattleGachaResult_Core(itemDictionary, ref target[index][innerIndex], ref stringBuilder);
					++innerIndex;
				}
				++index;
			}
		}
		else {
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// ガチャピックアップ情報構造体パース
	/// </summary>
	private static void ParseStruct_GachaPickup_Core(Dictionary<string, object> dictionary, ref GachaPickup target, ref StringBuilder stringBuilder)
	{
		// The pickup stores up to five character ids in fixed, separately keyed fields rather than
		// a list, and each one is read on its own.
		ParseInt(dictionary, "group_gacha_id", ref target.group_gacha_id, ref stringBuilder);
		ParseInt(dictionary, "character_id1", ref target.character_id1, ref stringBuilder);
		ParseInt(dictionary, "character_id2", ref target.character_id2, ref stringBuilder);
		ParseInt(dictionary, "character_id3", ref target.character_id3, ref stringBuilder);
		ParseInt(dictionary, "character_id4", ref target.character_id4, ref stringBuilder);
		// Each of the five keys is looked up on its own, so an absent character_id5 is logged and
		// does not stop the other four from being set.
		ParseInt(dictionary, "character_id5", ref target.character_id5, ref stringBuilder);
	}

	/// <summary>
	/// ガチャピックアップ情報構造体パース
	/// </summary>
	public static void ParseStruct_GachaPickup(Dictionary<string, object> dictionary, string stName, ref GachaPickup target, ref StringBuilder stringBuilder)
	{
		// This wrapper handles a pickup held directly under stName. The array forms below handle
		// lists of pickups.
		if (dictionary.ContainsKey(stName)) {
			Dictionary<string, object> itemDictionary = dictionary[stName] as Dictionary<string, object>;
			if (itemDictionary == null) {
				throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_STRUCT, 0, "item \"" + stName + "\" is not Dictionary<string, object>");
			}

			// Assigned only after the shape check passes, so a non-object value leaves the
			// caller's target untouched before the throw.
			target = new GachaPickup();
			ParseStruct_GachaPickup_Core(itemDictionary, ref target, ref stringBuilder);
		}
		else {
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// ガチャピックアップ情報構造体配列パース
	/// </summary>
	public static void ParseStructArray_GachaPickup(Dictionary<string, object> dictionary, string stName, ref GachaPickup[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName)) {
			List<object> objects = dictionary[stName] as List<object>;
			if (objects == null) {
				throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_ARRAY_STRUCT, 0, "item \"" + stName + "\" is not List<object>");
			}

			// The array is allocated to the full list length before any element is checked.
			target = new GachaPickup[objects.Count];
			int index = 0;
			foreach (object obj in objects) {
				Dictionary<string, object> itemDictionary = obj as Dictionary<string, object>;
				if (itemDictionary == null) {
					// The exception message repeats the zero-based index in brackets, while the
					// numeric position is one-based. Both point at the same element.
					throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_ARRAY_STRUCT, index + 1, "item \"" + stName + "\"[" + index + "] is not Dictionary<string, object>");
				}

				target[index] = new GachaPickup();
				ParseStruct_GachaPickup_Core(itemDictionary, ref target[index], ref stringBuilder);
				++index;
			}
		}
		else {
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// ガチャピックアップ情報構造体配列配列パース
	/// </summary>
	public static void ParseStructArrayArray_GachaPickup(Dictionary<string, object> dictionary, string stName, ref GachaPickup[][] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName)) {
			List<object> objects = dictionary[stName] as List<object>;
			if (objects == null) {
				throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, 0, "item \"" + stName + "\" is not List<object>");
			}

			// The jagged shape mirrors the JSON exactly: one row for each inner list, in the same
			// order.
			target = new GachaPickup[objects.Count][];
			int index = 0;
			foreach (object obj in objects) {
				List<object> innerList = obj as List<object>;
				if (innerList == null) {
					throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, index + 1, "item \"" + stName + "\"[" + index + "] is not List<object>");
				}

				target[index] = new GachaPickup[innerList.Count];
				int innerIndex = 0;
				foreach (object innerObj in innerList) {
					Dictionary<string, object> itemDictionary = innerObj as Dictionary<string, object>;
					if (itemDictionary == null) {
						// The packed position uses the same scheme as every other nested parse in
						// this class, so one decoder covers all of them.
						throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, (innerIndex + 1) * 256 + (index + 1), "item \"" + stName + "\"[" + index + "][" + innerIndex + "] is not Dictionary<string, object>");
					}
							target[index][innerIndex] = new GachaPickup();
					ParseStruct_GachaPickup_Core(itemDictionary, ref target[index][innerIndex], ref stringBuilder);
					++innerIndex;
				}
				++index;
			}
		}
		else {
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// ユーザ情報構造体パース
	/// </summary>
	private static void ParseStruct_UserData_Core(Dictionary<string, object> dictionary, ref UserData target, ref StringBuilder stringBuilder)
	{
		// The user record mixes integer and string keys. Every key is read through a helper that
		// shares stringBuilder, so a sparse server object yields one message for each absent key
		// instead of an exception.
		ParseInt(dictionary, "user_id", ref target.user_id, ref stringBuilder);
		ParseString(dictionary, "name", ref target.name, ref stringBuilder);
		ParseString(dictionary, "message", ref target.message, ref stringBuilder);
		ParseString(dictionary, "transfer_id", ref target.transfer_id, ref stringBuilder);
		ParseInt(dictionary, "rank", ref target.rank, ref stringBuilder);
		ParseInt(dictionary, "exp", ref target.exp, ref stringBuilder);
		ParseInt(dictionary, "next_exp", ref target.next_exp, ref stringBuilder);
		ParseInt(dictionary, "cp_num", ref target.cp_num, ref stringBuilder);
		ParseInt(dictionary, "gold_num", ref target.gold_num, ref stringBuilder);
		ParseInt(dictionary, "ring_num", ref target.ring_num, ref stringBuilder);
		ParseInt(dictionary, "friend_code", ref target.friend_code, ref stringBuilder);
		ParseInt(dictionary, "follow_max", ref target.follow_max, ref stringBuilder);
		ParseInt(dictionary, "cost_max", ref target.cost_max, ref stringBuilder);
		ParseInt(dictionary, "follow_num", ref target.follow_num, ref stringBuilder);
		ParseInt(dictionary, "follower_num", ref target.follower_num, ref stringBuilder);
		// tutorial_status is read as a string, not an integer, so it is parsed by ParseString like
		// the other text fields.
		ParseString(dictionary, "tutorial_status", ref target.tutorial_status, ref stringBuilder);
		ParseInt(dictionary, "battlepiece_open", ref target.battlepiece_open, ref stringBuilder);
		ParseInt(dictionary, "pvp_open", ref target.pvp_open, ref stringBuilder);
		ParseInt(dictionary, "bossbattle_open", ref target.bossbattle_open, ref stringBuilder);
		ParseInt(dictionary, "character_card_max", ref target.character_card_max, ref stringBuilder);
		ParseInt(dictionary, "ability_card_max", ref target.ability_card_max, ref stringBuilder);
		ParseInt(dictionary, "battlepiece_max", ref target.battlepiece_max, ref stringBuilder);
		ParseInt(dictionary, "chapter_id", ref target.chapter_id, ref stringBuilder);
		// time_recover is parsed by ParseStructArray_TimeRecoverData. If it is absent, the log
		// gets "convert error time_recover"; if it is not a list, the exception carries
		// ERRCODE_PARSE_ARRAY_STRUCT with a position inside that array, not inside the user
		// object.
		ParseStructArray_TimeRecoverData(dictionary, "time_recover", ref target.time_recover, ref stringBuilder);
	}

	/// <summary>
	/// ユーザ情報構造体パース
	/// </summary>
	public static void ParseStruct_UserData(Dictionary<string, object> dictionary, string stName, ref UserData target, ref StringBuilder stringBuilder)
	{
		// Used when one user object sits under stName.
		if (dictionary.ContainsKey(stName)) {
			Dictionary<string, object> itemDictionary = dictionary[stName] as Dictionary<string, object>;
			if (itemDictionary == null) {
				throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_STRUCT, 0, "item \"" + stName + "\" is not Dictionary<string, object>");
			}

			// The new user's time_recover field is filled only when the nested list is present;
			// otherwise it keeps the fresh instance's default.
			target = new UserData();
			ParseStruct_UserData_Core(itemDictionary, ref target, ref stringBuilder);
		}
		else {
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// ユーザ情報構造体配列パース
	/// </summary>
	public static void ParseStructArray_UserData(Dictionary<string, object> dictionary, string stName, ref UserData[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName)) {
			List<object> objects = dictionary[stName] as List<object>;
			if (objects == null) {
				throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_ARRAY_STRUCT, 0, "item \"" + stName + "\" is not List<object>");
			}

			// Each element below goes through the same core, so a list of users is validated one
			// element at a time, down into each user's time_recover list.
			target = new UserData[objects.Count];
			int index = 0;
			foreach (object obj in objects) {
				Dictionary<string, object> itemDictionary = obj as Dictionary<string, object>;
				if (itemDictionary == null) {
					// A failure here reports the user's position, but a failure inside that user's
					// time_recover is thrown from the nested parser with that parser's own
					// position.
					throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_ARRAY_STRUCT, index + 1, "item \"" + stName + "\"[" + index + "] is not Dictionary<string, object>");
				}

				target[index] = new UserData();
				ParseStruct_UserData_Core(itemDictionary, ref target[index], ref stringBuilder);
				++index;
			}
		}
		else {
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// ユーザ情報構造体配列配列パース
	/// </summary>
	public static void ParseStructArrayArray_UserData(Dictionary<string, object> dictionary, string stName, ref UserData[][] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName)) {
			List<object> objects = dictionary[stName] as List<object>;
			if (objects == null) {
				throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, 0, "item \"" + stName + "\" is not List<object>");
			}

			// Two-level form for users, with the same row-by-row allocation as the other jagged
			// parsers.
			target = new UserData[objects.Count][];
			int index = 0;
			foreach (object obj in objects) {
				List<object> innerList = obj as List<object>;
				if (innerList == null) {
					throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, index + 1, "item \"" + stName + "\"[" + index + "] is not List<object>");
				}

				target[index] = new UserData[innerList.Count];
				int innerIndex = 0;
				foreach (object innerObj in innerList) {
					Dictionary<string, object> itemDictionary = innerObj as Dictionary<string, object>;
					if (itemDictionary == null) {
						// For example, the user at [0][3] reports (3 + 1) * 256 + (0 + 1) = 1025.
						throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, (innerIndex + 1) * 256 + (index + 1), "item \"" + stName + "\"[" + index + "][" + innerIndex + "] is not Dictionary<string, object>");
					}
							target[index][innerIndex] = new UserData();
					ParseStruct_UserData_Core(itemDictionary, ref target[index][innerIndex], ref stringBuilder);
					++innerIndex;
				}
				++index;
			}
		}
		else {
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// TimeRecoverData構造体パース
	/// </summary>
	private static void ParseStruct_TimeRecoverData_Core(Dictionary<string, object> dictionary, ref TimeRecoverData target, ref StringBuilder stringBuilder)
	{
		// TimeRecoverData has four integer fields. It is reached both directly and as the element
		// type of UserData.time_recover.
		ParseInt(dictionary, "type", ref target.type, ref stringBuilder);
		ParseInt(dictionary, "val", ref target.val, ref stringBuilder);
		ParseInt(dictionary, "max", ref target.max, ref stringBuilder);
		ParseInt(dictionary, "time_recover_sec", ref target.time_recover_sec, ref stringBuilder);
	}

	/// <summary>
	/// TimeRecoverData構造体パース
	/// </summary>
	public static void ParseStruct_TimeRecoverData(Dictionary<string, object> dictionary, string stName, ref TimeRecoverData target, ref StringBuilder stringBuilder)
	{
		// The single-object wrapper runs the same core that the array form uses for each element.
		if (dictionary.ContainsKey(stName)) {
			Dictionary<string, object> itemDictionary = dictionary[stName] as Dictionary<string, object>;
			if (itemDictionary == null) {
				throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_STRUCT, 0, "item \"" + stName + "\" is not Dictionary<string, object>");
			}

			// A new instance is required, not a reused one, so values from an earlier target
			// cannot mix with the parsed ones.
			target = new TimeRecoverData();
			ParseStruct_TimeRecoverData_Core(itemDictionary, ref target, ref stringBuilder);
		}
		else {
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// TimeRecoverData構造体配列パース
	/// </summary>
	public static void ParseStructArray_TimeRecoverData(Dictionary<string, object> dictionary, string stName, ref TimeRecoverData[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName)) {
			List<object> objects = dictionary[stName] as List<object>;
			if (objects == null) {
				throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_ARRAY_STRUCT, 0, "item \"" + stName + "\" is not List<object>");
			}

			// When reached through UserData, this ref assignment writes straight into the user's
			// time_recover field.
			target = new TimeRecoverData[objects.Count];
			int index = 0;
			foreach (object obj in objects) {
				Dictionary<string, object> itemDictionary = obj as Dictionary<string, object>;
				if (itemDictionary == null) {
					// The thrown message names stName, so when called from the user parser it
					// names "time_recover" as the member at fault.
					throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_ARRAY_STRUCT, index + 1, "item \"" + stName + "\"[" + index + "] is not Dictionary<string, object>");
				}

				target[index] = new TimeRecoverData();
				ParseStruct_TimeRecoverData_Core(itemDictionary, ref target[index], ref stringBuilder);
				++index;
			}
		}
		else {
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// TimeRecoverData構造体配列配列パース
	/// </summary>
	public static void ParseStructArrayArray_TimeRecoverData(Dictionary<string, object> dictionary, string stName, ref TimeRecoverData[][] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName)) {
			List<object> objects = dictionary[stName] as List<object>;
			if (objects == null) {
				throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, 0, "item \"" + stName + "\" is not List<object>");
			}

			// Outer rows are allocated lazily as each inner list is reached, so a shape error
			// partway leaves trailing rows null.
			target = new TimeRecoverData[objects.Count][];
			int index = 0;
			foreach (object obj in objects) {
				List<object> innerList = obj as List<object>;
				if (innerList == null) {
					throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, index + 1, "item \"" + stName + "\"[" + index + "] is not List<object>");
				}

				target[index] = new TimeRecoverData[innerList.Count];
				int innerIndex = 0;
				foreach (object innerObj in innerList) {
					Dictionary<string, object> itemDictionary = innerObj as Dictionary<string, object>;
					if (itemDictionary == null) {
						// The packed position uses the same (inner + 1) * 256 + (outer + 1) scheme
						// as every other nested parse in this class.
						throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, (innerIndex + 1) * 256 + (index + 1), "item \"" + stName + "\"[" + index + "][" + innerIndex + "] is not Dictionary<string, object>");
					}
							target[index][innerIndex] = new TimeRecoverData();
					ParseStruct_TimeRecoverData_Core(itemDictionary, ref target[index][innerIndex], ref stringBuilder);
					++innerIndex;
				}
				++index;
			}
		}
		else {
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// エリア情報構造体パース
	/// </summary>
	private static void ParseStruct_AreaData_Core(Dictionary<string, object> dictionary, ref AreaData target, ref StringBuilder stringBuilder)
	{
		// AreaData reads an integer id, a name string and three integer flags or counters, each
		// through the shared stringBuilder.
		ParseInt(dictionary, "area_id", ref target.area_id, ref stringBuilder);
		ParseString(dictionary, "name", ref target.name, ref stringBuilder);
		ParseInt(dictionary, "is_open", ref target.is_open, ref stringBuilder);
		ParseInt(dictionary, "is_new", ref target.is_new, ref stringBuilder);
		ParseInt(dictionary, "badge", ref target.badge, ref stringBuilder);
	}

	/// <summary>
	/// エリア情報構造体パース
	/// </summary>
	public static void ParseStruct_AreaData(Dictionary<string, object> dictionary, string stName, ref AreaData target, ref StringBuilder stringBuilder)
	{
		// The member must be an object. A null or list value under stName throws
		// ERRCODE_PARSE_STRUCT with position 0.
		if (dictionary.ContainsKey(stName)) {
			Dictionary<string, object> itemDictionary = dictionary[stName] as Dictionary<string, object>;
			if (itemDictionary == null) {
				throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_STRUCT, 0, "item \"" + stName + "\" is not Dictionary<string, object>");
			}

			// Created only after the shape check, so target is replaced only when parsing is going
			// to proceed.
			target = new AreaData();
			ParseStruct_AreaData_Core(itemDictionary, ref target, ref stringBuilder);
		}
		else {
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// エリア情報構造体配列パース
	/// </summary>
	public static void ParseStructArray_AreaData(Dictionary<string, object> dictionary, string stName, ref AreaData[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName)) {
			List<object> objects = dictionary[stName] as List<object>;
			if (objects == null) {
				throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_ARRAY_STRUCT, 0, "item \"" + stName + "\" is not List<object>");
			}

			// An empty list gives zero areas as a non-null array.
			target = new AreaData[objects.Count];
			int index = 0;
			foreach (object obj in objects) {
				Dictionary<string, object> itemDictionary = obj as Dictionary<string, object>;
				if (itemDictionary == null) {
					// Position index + 1 keeps 0 free to mean that the list itself was the wrong
					// type.
					throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_ARRAY_STRUCT, index + 1, "item \"" + stName + "\"[" + index + "] is not Dictionary<string, object>");
				}

				target[index] = new AreaData();
				ParseStruct_AreaData_Core(itemDictionary, ref target[index], ref stringBuilder);
				++index;
			}
		}
		else {
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// エリア情報構造体配列配列パース
	/// </summary>
	public static void ParseStructArrayArray_AreaData(Dictionary<string, object> dictionary, string stName, ref AreaData[][] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName)) {
			List<object> objects = dictionary[stName] as List<object>;
			if (objects == null) {
				throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, 0, "item \"" + stName + "\" is not List<object>");
			}

			// One row is created for each inner list, and its length is taken from that list.
			target = new AreaData[objects.Count][];
			int index = 0;
			foreach (object obj in objects) {
				List<object> innerList = obj as List<object>;
				if (innerList == null) {
					throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, index + 1, "item \"" + stName + "\"[" + index + "] is not List<object>");
				}

				target[index] = new AreaData[innerList.Count];
				int innerIndex = 0;
				foreach (object innerObj in innerList) {
					Dictionary<string, object> itemDictionary = innerObj as Dictionary<string, object>;
					if (itemDictionary == null) {
						// For example, a bad entry at [4][1] reports (1 + 1) * 256 + (4 + 1) =
						// 517.
						throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, (innerIndex + 1) * 256 + (index + 1), "item \"" + stName + "\"[" + index + "][" + innerIndex + "] is not Dictionary<string, object>");
					}
							target[index][innerIndex] = new AreaData();
					ParseStruct_AreaData_Core(itemDictionary, ref target[index][innerIndex], ref stringBuilder);
					++innerIndex;
				}
				++index;
			}
		}
		else {
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// LoginStamp構造体パース
	/// </summary>
	private static void ParseStruct_LoginStamp_Core(Dictionary<string, object> dictionary, ref LoginStamp target, ref StringBuilder stringBuilder)
	{
		// The login stamp holds three strings, two integers and two prize lists. Each prize list
		// goes through ParseStructArray_PrizeData, which handles its own missing-key logging and
		// shape errors.
		ParseString(dictionary, "title", ref target.title, ref stringBuilder);
		ParseInt(dictionary, "type", ref target.type, ref stringBuilder);
		ParseString(dictionary, "banner_image", ref target.banner_image, ref stringBuilder);
		ParseInt(dictionary, "day_num", ref target.day_num, ref stringBuilder);
		ParseStructArray_PrizeData(dictionary, "today_bonus", ref target.today_bonus, ref stringBuilder);
		// The key string must match the payload exactly, since lookup is by exact dictionary key,
		// so it is kept as written.
		ParseStructArray_PrizeData(dictionary, "tommorow_bonus", ref target.tommorow_bonus, ref stringBuilder);
		ParseString(dictionary, "term", ref target.term, ref stringBuilder);
	}

	/// <summary>
	/// LoginStamp構造体パース
	/// </summary>
	public static void ParseStruct_LoginStamp(Dictionary<string, object> dictionary, string stName, ref LoginStamp target, ref StringBuilder stringBuilder)
	{
		// Only the single-object form is defined for LoginStamp, so a caller that expects a list
		// must handle that shape itself.
		if (dictionary.ContainsKey(stName)) {
			Dictionary<string, object> itemDictionary = dictionary[stName] as Dictionary<string, object>;
			if (itemDictionary == null) {
				throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_STRUCT, 0, "item \"" + stName + "\" is not Dictionary<string, object>");
			}

			// A fresh LoginStamp is created before the core runs, so both prize lists start from
			// the instance's defaults and are set only if their keys are present.
			target = new LoginStamp();
			ParseStruct_LoginStamp_Core(itemDictionary, ref target, ref stringBuilder);
		}
		else {
			// As in every wrapper here, an absent stamp is only logged, and the caller must check
			// stringBuilder to notice that nothing was parsed.
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
}
