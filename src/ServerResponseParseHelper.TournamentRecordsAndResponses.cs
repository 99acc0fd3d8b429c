/*
 * Turns decoded JSON, already held as nested Dictionary<string, object> and List<object> values,
 * into tournament, story and response objects. For each record type, a private _Core method reads
 * that record's keys into a target. A struct parser finds one key and checks that it holds a
 * dictionary. An array parser maps a list onto an array with one _Core call per element, and a
 * jagged parser does the same for a list of lists. A missing key only appends a "convert error"
 * line to the caller's StringBuilder and leaves the target as it was, while a value of the wrong
 * shape throws JSONFormatException with a position code for the bad element. The response parsers
 * are enumerators that fill a response object one field per step, after its common
 * ServerWebResponse fields.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;

public partial class ServerResponseParseHelper
{

	/// <summary>
	/// Builds a jagged array whose outer length is the list count and whose rows match their inner
	/// lists. For input [[{..},{..}],[]] it produces two rows, of lengths 2 and 0, and each element
	/// is a new TournamentUserData filled by ParseStruct_TournamentUserData_Core.
	/// </summary>
	public static void ParseStructArrayArray_TournamentUserData(Dictionary<string, object> dictionary, string stName, ref TournamentUserData[][] target, ref StringBuilder stringBuilder)
	{
		// An absent key is not thrown: one line goes to stringBuilder and target keeps its
		// previous value, so that line is the only sign the key was missing.
		if (dictionary.ContainsKey(stName)) {
			List<object> list = dictionary [stName] as List<object>;
			if (list == null) {
				// Position 0 marks the named value itself, and elements use 1-based positions so
				// they never collide with it.
				throw new JSONFormatException (JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, 0, "item \"" + stName + "\" is not List<object>");
			}
			// target is replaced before any element is checked, so a throw later in the loop
			// leaves it holding the new array with the rows after the failure still null.
			target = new TournamentUserData[list.Count][];
			int i = 0;
			foreach (var item in list) {
				List<object> innerList = item as List<object>;
				if (innerList == null) {
					// The outer position is i + 1, so a non-list at index 0 reports 1.
					throw new JSONFormatException (JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, i + 1, "item \"" + stName + "\"[" + i + "] is not List<object>");
				}
				// Each row is sized from its own inner list, so rows may differ in length and an
				// empty inner list gives a zero-length row rather than null.
				target [i] = new TournamentUserData[innerList.Count];
				int j = 0;
				foreach (var innerItem in innerList) {
					Dictionary<string, object> itemDictionary = innerItem as Dictionary<string, object>;
					if (itemDictionary == null) {
						// The second argument packs both indices as (j + 1) * 256 + (i + 1). For
						// example, element [2][3] gives 4 * 256 + 3 = 1027, and 0 is reserved for
						// the outer value itself. The code can only be split back into indices
						// while the outer index is at most 254. [256][0] and [0][1] both give 513.
						throw new JSONFormatException (JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, (j + 1) * 256 + i + 1, "item \"" + stName + "\"[" + i + "][" + j + "] is not Dictionary<string, object>");
					}
					// Slots in a newly created array start empty, so an instance is made here
					// before _Core writes fields through the ref to this slot.
					target [i] [j] = new TournamentUserData ();
					// Passing the slot by ref lets _Core write straight into the array, and every
					// element shares the one builder.
					ParseStruct_TournamentUserData_Core (itemDictionary, ref target [i] [j], ref stringBuilder);
					j += 1;
				}
				i += 1;
			}
		} else {
			stringBuilder.AppendLine ("convert error " + stName);
		}
	}

	/// <summary>
	/// Reads from_rank, to_rank and then prize_list from a dictionary the caller has already
	/// located and type-checked, so it does no key lookup for the record itself.
	/// </summary>
	private static void ParseStruct_TournamentRewardData_Core(Dictionary<string, object> dictionary, ref TournamentRewardData target, ref StringBuilder stringBuilder)
	{
		ParseInt (dictionary, "from_rank", ref target.from_rank, ref stringBuilder);
		ParseInt (dictionary, "to_rank", ref target.to_rank, ref stringBuilder);
		ParseStructArray_PrizeData (dictionary, "prize_list", ref target.prize_list, ref stringBuilder);
	}

	/// <summary>
	/// Single-record form: it checks that the value is a dictionary before replacing target, so a
	/// wrong-typed value throws with target untouched.
	/// </summary>
	public static void ParseStruct_TournamentRewardData(Dictionary<string, object> dictionary, string stName, ref TournamentRewardData target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName)) {
			Dictionary<string, object> itemDictionary = dictionary [stName] as Dictionary<string, object>;
			if (itemDictionary == null) {
				throw new JSONFormatException (JSONFormatException.ERRCODE_PARSE_STRUCT, 0, "item \"" + stName + "\" is not Dictionary<string, object>");
			}
			target = new TournamentRewardData ();
			ParseStruct_TournamentRewardData_Core (itemDictionary, ref target, ref stringBuilder);
		} else {
			stringBuilder.AppendLine ("convert error " + stName);
		}
	}

	/// <summary>
	/// Maps a list of dictionaries onto a new array of the same length. An empty list yields a
	/// zero-length array, not null, and a missing key leaves target as it was.
	/// </summary>
	public static void ParseStructArray_TournamentRewardData(Dictionary<string, object> dictionary, string stName, ref TournamentRewardData[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName)) {
			List<object> list = dictionary [stName] as List<object>;
			if (list == null) {
				throw new JSONFormatException (JSONFormatException.ERRCODE_PARSE_ARRAY_STRUCT, 0, "item \"" + stName + "\" is not List<object>");
			}
			target = new TournamentRewardData[list.Count];
			int i = 0;
			foreach (var item in list) {
				Dictionary<string, object> itemDictionary = item as Dictionary<string, object>;
				if (itemDictionary == null) {
					// The position is the 1-based element index, so a bad third element (i = 2)
					// reports 3.
					throw new JSONFormatException (JSONFormatException.ERRCODE_PARSE_ARRAY_STRUCT, i + 1, "item \"" + stName + "\"[" + i + "] is not Dictionary<string, object>");
				}
				target [i] = new TournamentRewardData ();
				ParseStruct_TournamentRewardData_Core (itemDictionary, ref target [i], ref stringBuilder);
				i += 1;
			}
		} else {
			stringBuilder.AppendLine ("convert error " + stName);
		}
	}

	/// <summary>
	/// Jagged form of the reward parser. Rows follow the inner lists, and failures use the same 0,
	/// i + 1 and packed codes as the TournamentUserData version.
	/// </summary>
	public static void ParseStructArrayArray_TournamentRewardData(Dictionary<string, object> dictionary, string stName, ref TournamentRewardData[][] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName)) {
			List<object> list = dictionary [stName] as List<object>;
			if (list == null) {
				throw new JSONFormatException (JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, 0, "item \"" + stName + "\" is not List<object>");
			}
			target = new TournamentRewardData[list.Count][];
			int i = 0;
			foreach (var item in list) {
				List<object> innerList = item as List<object>;
				if (innerList == null) {
					throw new JSONFormatException (JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, i + 1, "item \"" + stName + "\"[" + i + "] is not List<object>");
				}
				target [i] = new TournamentRewardData[innerList.Count];
				int j = 0;
				foreach (var innerItem in innerList) {
					Dictionary<string, object> itemDictionary = innerItem as Dictionary<string, object>;
					if (itemDictionary == null) {
						// Same index packing as the user version: (j + 1) * 256 + (i + 1).
						throw new JSONFormatException (JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, (j + 1) * 256 + i + 1, "item \"" + stName + "\"[" + i + "][" + j + "] is not Dictionary<string, object>");
					}
					target [i] [j] = new TournamentRewardData ();
					ParseStruct_TournamentRewardData_Core (itemDictionary, ref target [i] [j], ref stringBuilder);
					j += 1;
				}
				i += 1;
			}
		} else {
			stringBuilder.AppendLine ("convert error " + stName);
		}
	}

	/// <summary>
	/// Reads rank_order, then two nested records, each through its own struct parser. A missing
	/// record or user_data key is therefore reported by those parsers, not here.
	/// </summary>
	private static void ParseStruct_TournamentRankData_Core(Dictionary<string, object> dictionary, ref TournamentRankData target, ref StringBuilder stringBuilder)
	{
		ParseInt (dictionary, "rank_order", ref target.rank_order, ref stringBuilder);
		ParseStruct_TournamentUserRecord (dictionary, "record", ref target.record, ref stringBuilder);
		ParseStruct_FriendData (dictionary, "user_data", ref target.user_data, ref stringBuilder);
	}

	/// <summary>
	/// Replaces target only after the value passes the dictionary check, like the other
	/// single-record parsers.
	/// </summary>
	public static void ParseStruct_TournamentRankData(Dictionary<string, object> dictionary, string stName, ref TournamentRankData target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName)) {
			Dictionary<string, object> itemDictionary = dictionary [stName] as Dictionary<string, object>;
			if (itemDictionary == null) {
				throw new JSONFormatException (JSONFormatException.ERRCODE_PARSE_STRUCT, 0, "item \"" + stName + "\" is not Dictionary<string, object>");
			}
			target = new TournamentRankData ();
			ParseStruct_TournamentRankData_Core (itemDictionary, ref target, ref stringBuilder);
		} else {
			stringBuilder.AppendLine ("convert error " + stName);
		}
	}

	public static void ParseStructArray_TournamentRankData(Dictionary<string, object> dictionary, string stName, ref TournamentRankData[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName)) {
			List<object> list = dictionary [stName] as List<object>;
			if (list == null) {
				throw new JSONFormatException (JSONFormatException.ERRCODE_PARSE_ARRAY_STRUCT, 0, "item \"" + stName + "\" is not List<object>");
			}
			// The array length is fixed from list.Count before the loop, so every slot up to that
			// count is either filled or the method throws.
			target = new TournamentRankData[list.Count];
			int i = 0;
			foreach (var item in list) {
				Dictionary<string, object> itemDictionary = item as Dictionary<string, object>;
				if (itemDictionary == null) {
					throw new JSONFormatException (JSONFormatException.ERRCODE_PARSE_ARRAY_STRUCT, i + 1, "item \"" + stName + "\"[" + i + "] is not Dictionary<string, object>");
				}
				target [i] = new TournamentRankData ();
				ParseStruct_TournamentRankData_Core (itemDictionary, ref target [i], ref stringBuilder);
				i += 1;
			}
		} else {
			stringBuilder.AppendLine ("convert error " + stName);
		}
	}

	/// <summary>
	/// Row and element order match the input lists, because i and j advance once per item in
	/// foreach order.
	/// </summary>
	public static void ParseStructArrayArray_TournamentRankData(Dictionary<string, object> dictionary, string stName, ref TournamentRankData[][] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName)) {
			List<object> list = dictionary [stName] as List<object>;
			if (list == null) {
				throw new JSONFormatException (JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, 0, "item \"" + stName + "\" is not List<object>");
			}
			target = new TournamentRankData[list.Count][];
			int i = 0;
			foreach (var item in list) {
				List<object> innerList = item as List<object>;
				if (innerList == null) {
					throw new JSONFormatException (JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, i + 1, "item \"" + stName + "\"[" + i + "] is not List<object>");
				}
				target [i] = new TournamentRankData[innerList.Count];
				int j = 0;
				foreach (var innerItem in innerList) {
					Dictionary<string, object> itemDictionary = innerItem as Dictionary<string, object>;
					if (itemDictionary == null) {
						// Same index packing as the user version: (j + 1) * 256 + (i + 1).
						throw new JSONFormatException (JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, (j + 1) * 256 + i + 1, "item \"" + stName + "\"[" + i + "][" + j + "] is not Dictionary<string, object>");
					}
					target [i] [j] = new TournamentRankData ();
					ParseStruct_TournamentRankData_Core (itemDictionary, ref target [i] [j], ref stringBuilder);
					j += 1;
				}
				i += 1;
			}
		} else {
			stringBuilder.AppendLine ("convert error " + stName);
		}
	}

	/// <summary>
	/// Reads three string fields and nothing nested, so each element costs three lookups in its
	/// dictionary.
	/// </summary>
	private static void ParseStruct_TournamentRegulationInfo_Core(Dictionary<string, object> dictionary, ref TournamentRegulationInfo target, ref StringBuilder stringBuilder)
	{
		ParseString (dictionary, "icon", ref target.icon, ref stringBuilder);
		ParseString (dictionary, "name", ref target.name, ref stringBuilder);
		ParseString (dictionary, "text", ref target.text, ref stringBuilder);
	}

	public static void ParseStruct_TournamentRegulationInfo(Dictionary<string, object> dictionary, string stName, ref TournamentRegulationInfo target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName)) {
			Dictionary<string, object> itemDictionary = dictionary [stName] as Dictionary<string, object>;
			if (itemDictionary == null) {
				throw new JSONFormatException (JSONFormatException.ERRCODE_PARSE_STRUCT, 0, "item \"" + stName + "\" is not Dictionary<string, object>");
			}
			target = new TournamentRegulationInfo ();
			ParseStruct_TournamentRegulationInfo_Core (itemDictionary, ref target, ref stringBuilder);
		} else {
			stringBuilder.AppendLine ("convert error " + stName);
		}
	}

	/// <summary>
	/// An empty list still replaces target with a zero-length array, which differs from a missing
	/// key, where target is left alone.
	/// </summary>
	public static void ParseStructArray_TournamentRegulationInfo(Dictionary<string, object> dictionary, string stName, ref TournamentRegulationInfo[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName)) {
			List<object> list = dictionary [stName] as List<object>;
			if (list == null) {
				throw new JSONFormatException (JSONFormatException.ERRCODE_PARSE_ARRAY_STRUCT, 0, "item \"" + stName + "\" is not List<object>");
			}
			target = new TournamentRegulationInfo[list.Count];
			int i = 0;
			foreach (var item in list) {
				Dictionary<string, object> itemDictionary = item as Dictionary<string, object>;
				if (itemDictionary == null) {
					throw new JSONFormatException (JSONFormatException.ERRCODE_PARSE_ARRAY_STRUCT, i + 1, "item \"" + stName + "\"[" + i + "] is not Dictionary<string, object>");
				}
				target [i] = new TournamentRegulationInfo ();
				ParseStruct_TournamentRegulationInfo_Core (itemDictionary, ref target [i], ref stringBuilder);
				i += 1;
			}
		} else {
			stringBuilder.AppendLine ("convert error " + stName);
		}
	}

	/// <summary>
	/// Same jagged walk as the other record types, with each inner dictionary passed to
	/// ParseStruct_TournamentRegulationInfo_Core.
	/// </summary>
	public static void ParseStructArrayArray_TournamentRegulationInfo(Dictionary<string, object> dictionary, string stName, ref TournamentRegulationInfo[][] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName)) {
			List<object> list = dictionary [stName] as List<object>;
			if (list == null) {
				throw new JSONFormatException (JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, 0, "item \"" + stName + "\" is not List<object>");
			}
			target = new TournamentRegulationInfo[list.Count][];
			int i = 0;
			foreach (var item in list) {
				List<object> innerList = item as List<object>;
				if (innerList == null) {
					throw new JSONFormatException (JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, i + 1, "item \"" + stName + "\"[" + i + "] is not List<object>");
				}
				target [i] = new TournamentRegulationInfo[innerList.Count];
				int j = 0;
				foreach (var innerItem in innerList) {
					Dictionary<string, object> itemDictionary = innerItem as Dictionary<string, object>;
					if (itemDictionary == null) {
						// Same index packing as the user version: (j + 1) * 256 + (i + 1).
						throw new JSONFormatException (JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, (j + 1) * 256 + i + 1, "item \"" + stName + "\"[" + i + "][" + j + "] is not Dictionary<string, object>");
					}
					target [i] [j] = new TournamentRegulationInfo ();
					ParseStruct_TournamentRegulationInfo_Core (itemDictionary, ref target [i] [j], ref stringBuilder);
					j += 1;
				}
				i += 1;
			}
		} else {
			stringBuilder.AppendLine ("convert error " + stName);
		}
	}

	/// <summary>
	/// Reads side, battle_time and result as ints and user_name as a string, in that order, into
	/// the same target.
	/// </summary>
	private static void ParseStruct_TournamentHistoryData_Core(Dictionary<string, object> dictionary, ref TournamentHistoryData target, ref StringBuilder stringBuilder)
	{
		ParseInt (dictionary, "side", ref target.side, ref stringBuilder);
		ParseInt (dictionary, "battle_time", ref target.battle_time, ref stringBuilder);
		ParseInt (dictionary, "result", ref target.result, ref stringBuilder);
		ParseString (dictionary, "user_name", ref target.user_name, ref stringBuilder);
	}

	/// <summary>
	/// A dictionary check failure throws with position 0 before target is touched.
	/// </summary>
	public static void ParseStruct_TournamentHistoryData(Dictionary<string, object> dictionary, string stName, ref TournamentHistoryData target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName)) {
			Dictionary<string, object> itemDictionary = dictionary [stName] as Dictionary<string, object>;
			if (itemDictionary == null) {
				throw new JSONFormatException (JSONFormatException.ERRCODE_PARSE_STRUCT, 0, "item \"" + stName + "\" is not Dictionary<string, object>");
			}
			target = new TournamentHistoryData ();
			ParseStruct_TournamentHistoryData_Core (itemDictionary, ref target, ref stringBuilder);
		} else {
			stringBuilder.AppendLine ("convert error " + stName);
		}
	}

	public static void ParseStructArray_TournamentHistoryData(Dictionary<string, object> dictionary, string stName, ref TournamentHistoryData[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName)) {
			List<object> list = dictionary [stName] as List<object>;
			if (list == null) {
				throw new JSONFormatException (JSONFormatException.ERRCODE_PARSE_ARRAY_STRUCT, 0, "item \"" + stName + "\" is not List<object>");
			}
			// Slot i is reassigned only when element i passes the check, so after a throw at index
			// k, the slots from k onward are never filled by this call.
			target = new TournamentHistoryData[list.Count];
			int i = 0;
			foreach (var item in list) {
				Dictionary<string, object> itemDictionary = item as Dictionary<string, object>;
				if (itemDictionary == null) {
					throw new JSONFormatException (JSONFormatException.ERRCODE_PARSE_ARRAY_STRUCT, i + 1, "item \"" + stName + "\"[" + i + "] is not Dictionary<string, object>");
				}
				target [i] = new TournamentHistoryData ();
				ParseStruct_TournamentHistoryData_Core (itemDictionary, ref target [i], ref stringBuilder);
				i += 1;
			}
		} else {
			stringBuilder.AppendLine ("convert error " + stName);
		}
	}

	/// <summary>
	/// Jagged version: an outer element that is not a list reports i + 1, while an inner element
	/// that is not a dictionary reports the packed code.
	/// </summary>
	public static void ParseStructArrayArray_TournamentHistoryData(Dictionary<string, object> dictionary, string stName, ref TournamentHistoryData[][] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName)) {
			List<object> list = dictionary [stName] as List<object>;
			if (list == null) {
				throw new JSONFormatException (JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, 0, "item \"" + stName + "\" is not List<object>");
			}
			target = new TournamentHistoryData[list.Count][];
			int i = 0;
			foreach (var item in list) {
				List<object> innerList = item as List<object>;
				if (innerList == null) {
					throw new JSONFormatException (JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, i + 1, "item \"" + stName + "\"[" + i + "] is not List<object>");
				}
				target [i] = new TournamentHistoryData[innerList.Count];
				int j = 0;
				foreach (var innerItem in innerList) {
					Dictionary<string, object> itemDictionary = innerItem as Dictionary<string, object>;
					if (itemDictionary == null) {
						// Same index packing as the user version: (j + 1) * 256 + (i + 1).
						throw new JSONFormatException (JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, (j + 1) * 256 + i + 1, "item \"" + stName + "\"[" + i + "][" + j + "] is not Dictionary<string, object>");
					}
					target [i] [j] = new TournamentHistoryData ();
					ParseStruct_TournamentHistoryData_Core (itemDictionary, ref target [i] [j], ref stringBuilder);
					j += 1;
				}
				i += 1;
			}
		} else {
			stringBuilder.AppendLine ("convert error " + stName);
		}
	}

	/// <summary>
	/// Reads eight values, one of them the nested quest_info record, which is parsed through
	/// ParseStruct_QuestShowInfo into its own field of target.
	/// </summary>
	private static void ParseStruct_CaltavanStoryData_Core(Dictionary<string, object> dictionary, ref CaltavanStoryData target, ref StringBuilder stringBuilder)
	{
		ParseString (dictionary, "xss_name", ref target.xss_name, ref stringBuilder);
		ParseInt (dictionary, "quest_id", ref target.quest_id, ref stringBuilder);
		ParseInt (dictionary, "character_id", ref target.character_id, ref stringBuilder);
		ParseInt (dictionary, "area_id", ref target.area_id, ref stringBuilder);
		ParseInt (dictionary, "place_id", ref target.place_id, ref stringBuilder);
		ParseStruct_QuestShowInfo (dictionary, "quest_info", ref target.quest_info, ref stringBuilder);
		ParseInt (dictionary, "is_quest_open", ref target.is_quest_open, ref stringBuilder);
		ParseInt (dictionary, "is_area_open", ref target.is_area_open, ref stringBuilder);
	}

	public static void ParseStruct_CaltavanStoryData(Dictionary<string, object> dictionary, string stName, ref CaltavanStoryData target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName)) {
			Dictionary<string, object> itemDictionary = dictionary [stName] as Dictionary<string, object>;
			if (itemDictionary == null) {
				throw new JSONFormatException (JSONFormatException.ERRCODE_PARSE_STRUCT, 0, "item \"" + stName + "\" is not Dictionary<string, object>");
			}
			// As in the other single-record parsers, target becomes a new CaltavanStoryData only
			// after the value is confirmed to be a dictionary.
			target = new CaltavanStoryData ();
			ParseStruct_CaltavanStoryData_Core (itemDictionary, ref target, ref stringBuilder);
		} else {
			stringBuilder.AppendLine ("convert error " + stName);
		}
	}

	public static void ParseStructArray_CaltavanStoryData(Dictionary<string, object> dictionary, string stName, ref CaltavanStoryData[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName)) {
			List<object> list = dictionary [stName] as List<object>;
			if (list == null) {
				throw new JSONFormatException (JSONFormatException.ERRCODE_PARSE_ARRAY_STRUCT, 0, "item \"" + stName + "\" is not List<object>");
			}
			// For a list of three dictionaries, target becomes a three-slot array filled at
			// indices 0, 1 and 2 in list order.
			target = new CaltavanStoryData[list.Count];
			int i = 0;
			foreach (var item in list) {
				Dictionary<string, object> itemDictionary = item as Dictionary<string, object>;
				if (itemDictionary == null) {
					throw new JSONFormatException (JSONFormatException.ERRCODE_PARSE_ARRAY_STRUCT, i + 1, "item \"" + stName + "\"[" + i + "] is not Dictionary<string, object>");
				}
				target [i] = new CaltavanStoryData ();
				ParseStruct_CaltavanStoryData_Core (itemDictionary, ref target [i], ref stringBuilder);
				i += 1;
			}
		} else {
			stringBuilder.AppendLine ("convert error " + stName);
		}
	}

	/// <summary>
	/// Jagged form for CaltavanStoryData; each inner list becomes a row sized to its own count.
	/// </summary>
	public static void ParseStructArrayArray_CaltavanStoryData(Dictionary<string, object> dictionary, string stName, ref CaltavanStoryData[][] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName)) {
			List<object> list = dictionary [stName] as List<object>;
			if (list == null) {
				throw new JSONFormatException (JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, 0, "item \"" + stName + "\" is not List<object>");
			}
			target = new CaltavanStoryData[list.Count][];
			int i = 0;
			foreach (var item in list) {
				List<object> innerList = item as List<object>;
				if (innerList == null) {
					throw new JSONFormatException (JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, i + 1, "item \"" + stName + "\"[" + i + "] is not List<object>");
				}
				target [i] = new CaltavanStoryData[innerList.Count];
				int j = 0;
				foreach (var innerItem in innerList) {
					Dictionary<string, object> itemDictionary = innerItem as Dictionary<string, object>;
					if (itemDictionary == null) {
						// Same index packing as the user version: (j + 1) * 256 + (i + 1).
						throw new JSONFormatException (JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, (j + 1) * 256 + i + 1, "item \"" + stName + "\"[" + i + "][" + j + "] is not Dictionary<string, object>");
					}
					target [i] [j] = new CaltavanStoryData ();
					ParseStruct_CaltavanStoryData_Core (itemDictionary, ref target [i] [j], ref stringBuilder);
					j += 1;
				}
				i += 1;
			}
		} else {
			stringBuilder.AppendLine ("convert error " + stName);
		}
	}

	/// <summary>
	/// No code runs until the caller first advances the enumerator. The first step fills the common
	/// ServerWebResponse fields and each later step fills one field, so stopping early leaves the
	/// later fields as they were.
	/// </summary>
	public static IEnumerator ParseClass_CommonAccountTransferResponse(Dictionary<string, object> dictionary, CommonAccountTransferResponse target)
	{
		// The builder is local to this enumerator and shared by every parse call in it.
		StringBuilder stringBuilder = new StringBuilder ();
		ParseClass_ServerWebResponse (dictionary, target, ref stringBuilder);
		// Yielding null hands control back after each field, so this response takes two steps: the
		// common fields, then account_id.
		yield return null;
		ParseString (dictionary, "account_id", ref target.account_id, ref stringBuilder);
		yield return null;
	}

	/// <summary>
	/// limit_time is read with ParseLong, so it is parsed as a long rather than an int.
	/// </summary>
	public static IEnumerator ParseClass_CommonAccountTransferPasswordRegistResponse(Dictionary<string, object> dictionary, CommonAccountTransferPasswordRegistResponse target)
	{
		StringBuilder stringBuilder = new StringBuilder ();
		ParseClass_ServerWebResponse (dictionary, target, ref stringBuilder);
		yield return null;
		ParseLong (dictionary, "limit_time", ref target.limit_time, ref stringBuilder);
		yield return null;
	}

	/// <summary>
	/// Takes four steps: the common fields, transfer_id, is_enable_password and limit_time. An
	/// exception from any parser comes out of the step that ran it.
	/// </summary>
	public static IEnumerator ParseClass_CommonGetAccountTransferInfoResponse(Dictionary<string, object> dictionary, CommonGetAccountTransferInfoResponse target)
	{
		StringBuilder stringBuilder = new StringBuilder ();
		ParseClass_ServerWebResponse (dictionary, target, ref stringBuilder);
		yield return null;
		ParseString (dictionary, "transfer_id", ref target.transfer_id, ref stringBuilder);
		yield return null;
		ParseInt (dictionary, "is_enable_password", ref target.is_enable_password, ref stringBuilder);
		yield return null;
		ParseLong (dictionary, "limit_time", ref target.limit_time, ref stringBuilder);
		yield return null;
	}

	/// <summary>
	/// Two steps: the common fields, then invite_url as a string.
	/// </summary>
	public static IEnumerator ParseClass_AtomAtomInviteResponse(Dictionary<string, object> dictionary, AtomAtomInviteResponse target)
	{
		StringBuilder stringBuilder = new StringBuilder ();
		ParseClass_ServerWebResponse (dictionary, target, ref stringBuilder);
		yield return null;
		ParseString (dictionary, "invite_url", ref target.invite_url, ref stringBuilder);
		yield return null;
	}

	/// <summary>
	/// Three steps: the common fields, then prizepack_id and msg, in that order.
	/// </summary>
	public static IEnumerator ParseClass_AtomAtomRewardResponse(Dictionary<string, object> dictionary, AtomAtomRewardResponse target)
	{
		StringBuilder stringBuilder = new StringBuilder ();
		ParseClass_ServerWebResponse (dictionary, target, ref stringBuilder);
		yield return null;
		ParseInt (dictionary, "prizepack_id", ref target.prizepack_id, ref stringBuilder);
		yield return null;
		ParseString (dictionary, "msg", ref target.msg, ref stringBuilder);
		yield return null;
	}

	/// <summary>
	/// Makes ten parse calls after the common fields, eight of them arrays, with a yield after each
	/// call, so the work is spread over eleven steps.
	/// </summary>
	public static IEnumerator ParseClass_GetBaseDataResponse(Dictionary<string, object> dictionary, GetBaseDataResponse target)
	{
		StringBuilder stringBuilder = new StringBuilder ();
		ParseClass_ServerWebResponse (dictionary, target, ref stringBuilder);
		yield return null;
		ParseInt (dictionary, "tutorial_step", ref target.tutorial_step, ref stringBuilder);
		yield return null;
		ParseStructArray_MessageBase (dictionary, "message_base", ref target.message_base, ref stringBuilder);
		yield return null;
		ParseStructArray_CharacterBase (dictionary, "character_base", ref target.character_base, ref stringBuilder);
		yield return null;
		ParseStructArray_AbilityBase (dictionary, "ability_base", ref target.ability_base, ref stringBuilder);
		yield return null;
		ParseStructArray_SkillBase (dictionary, "skill_base", ref target.skill_base, ref stringBuilder);
		yield return null;
		ParseStructArray_ItemBase (dictionary, "item_base", ref target.item_base, ref stringBuilder);
		yield return null;
		ParseStructArray_BattlepieceBase (dictionary, "battlepiece_base", ref target.battlepiece_base, ref stringBuilder);
		yield return null;
		ParseStructArray_EvolveBase (dictionary, "evolve_base", ref target.evolve_base, ref stringBuilder);
		yield return null;
		ParseStructArray_TipsBase (dictionary, "tips_base", ref target.tips_base, ref stringBuilder);
		yield return null;
		// social_base is a single record, not an array, so it goes through the struct parser.
		ParseStruct_SocialAchievementBase (dictionary, "social_base", ref target.social_base, ref stringBuilder);
		yield return null;
	}

	/// <summary>
	/// before and after are parsed as two separate single records and battlepiece_list as an array,
	/// each into its own field.
	/// </summary>
	public static IEnumerator ParseClass_BattlepieceCombineCompleteResponse(Dictionary<string, object> dictionary, BattlepieceCombineCompleteResponse target)
	{
		StringBuilder stringBuilder = new StringBuilder ();
		ParseClass_ServerWebResponse (dictionary, target, ref stringBuilder);
		yield return null;
		ParseStruct_BattlepieceData (dictionary, "before", ref target.before, ref stringBuilder);
		yield return null;
		ParseStruct_BattlepieceData (dictionary, "after", ref target.after, ref stringBuilder);
		yield return null;
		ParseStructArray_BattlepieceData (dictionary, "battlepiece_list", ref target.battlepiece_list, ref stringBuilder);
		yield return null;
		// The three material counts and money are separate int keys, each read in its own step.
		ParseInt (dictionary, "material_s_num", ref target.material_s_num, ref stringBuilder);
		yield return null;
		ParseInt (dictionary, "material_m_num", ref target.material_m_num, ref stringBuilder);
		yield return null;
		ParseInt (dictionary, "material_l_num", ref target.material_l_num, ref stringBuilder);
		yield return null;
		ParseInt (dictionary, "money", ref target.money, ref stringBuilder);
		yield return null;
	}

	/// <summary>
	/// Five steps: the common fields, two record arrays, campaign_type, and equip_list.
	/// </summary>
	public static IEnumerator ParseClass_BattlepieceListResponse(Dictionary<string, object> dictionary, BattlepieceListResponse target)
	{
		StringBuilder stringBuilder = new StringBuilder ();
		ParseClass_ServerWebResponse (dictionary, target, ref stringBuilder);
		yield return null;
		ParseStructArray_BattlepieceData (dictionary, "battlepiece_list", ref target.battlepiece_list, ref stringBuilder);
		yield return null;
		ParseStructArray_BattlepieceMaterialData (dictionary, "material_list", ref target.material_list, ref stringBuilder);
		yield return null;
		ParseInt (dictionary, "campaign_type", ref target.campaign_type, ref stringBuilder);
		yield return null;
		// equip_list is a plain array of longs, not records, so it uses ParseLongArray.
		ParseLongArray (dictionary, "equip_list", ref target.equip_list, ref stringBuilder);
		yield return null;
	}

	/// <summary>
	/// Reads the updated battlepiece_list, then money, ring, get_money and get_ring, one key per
	/// step, for six steps in all.
	/// </summary>
	public static IEnumerator ParseClass_BattlepieceSellResponse(Dictionary<string, object> dictionary, BattlepieceSellResponse target)
	{
		StringBuilder stringBuilder = new StringBuilder ();
		ParseClass_ServerWebResponse (dictionary, target, ref stringBuilder);
		yield return null;
		ParseStructArray_BattlepieceData (dictionary, "battlepiece_list", ref target.battlepiece_list, ref stringBuilder);
		yield return null;
		ParseInt (dictionary, "money", ref target.money, ref stringBuilder);
		yield return null;
		ParseInt (dictionary, "ring", ref target.ring, ref stringBuilder);
		yield return null;
		ParseInt (dictionary, "get_money", ref target.get_money, ref stringBuilder);
		yield return null;
		ParseInt (dictionary, "get_ring", ref target.get_ring, ref stringBuilder);
		yield return null;
	}
}
