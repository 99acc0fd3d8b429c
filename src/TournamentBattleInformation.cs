/*
 * Holds the data for one tournament battle from a server response and builds it from parsed JSON
 * dictionaries. Each public entry point first checks that its key exists and has the expected
 * container shape. It then creates fresh TournamentBattleInformation objects and passes each
 * dictionary to the shared Core method. Core fills the fields in a fixed order, using the generic
 * field parsers and the TournamentEntryData and TournamentUserRecord parsers. A missing key is
 * logged to the caller's StringBuilder and parsing goes on, while a value of the wrong shape stops
 * it with a JSONFormatException.
 */
using System.Text;
using System.Collections.Generic;
using ServerDataDefine;
using Ionic.Zlib;


//----------------------------------------------
// TournamentBattleInformation
//----------------------------------------------
public class TournamentBattleInformation : ServerObjectBase
{
	public string bgm = "";
	public int background_id = 0;
	public int rule_timelimit = 0;
	/// <summary>
	/// Default instance, so my_party is not null before parsing. When the response lacks the
	/// my_party key, ParseStruct_TournamentEntryData only logs and leaves this default in place.
	/// </summary>
	public TournamentEntryData my_party = new TournamentEntryData();
	public TournamentEntryData enemy_party = new TournamentEntryData();
	/// <summary>
	/// The same holds for both records: a missing key keeps this all-zero default record rather
	/// than leaving null.
	/// </summary>
	public TournamentUserRecord my_record = new TournamentUserRecord();
	public TournamentUserRecord enemy_record = new TournamentUserRecord();
	public int rand_seed = 0;
}

//------------------------------------------------
// struct Desializer
//------------------------------------------------
public partial class ServerResponseParseHelper
{
	/// <summary>
	/// Fills a target that already exists and does no presence check of its own. Callers must have
	/// found the containing dictionary and created target first.
	/// </summary>
	private static void ParseStruct_TournamentBattleInformation_Core(Dictionary<string, object> dictionary, ref TournamentBattleInformation target, ref StringBuilder stringBuilder)
	{
		ParseString(dictionary, "bgm", ref target.bgm, ref stringBuilder);
		ParseInt(dictionary, "background_id", ref target.background_id, ref stringBuilder);
		ParseInt(dictionary, "rule_timelimit", ref target.rule_timelimit, ref stringBuilder);
		ParseStruct_TournamentEntryData(dictionary, "my_party", ref target.my_party, ref stringBuilder);
		ParseStruct_TournamentEntryData(dictionary, "enemy_party", ref target.enemy_party, ref stringBuilder);
		ParseStruct_TournamentUserRecord(dictionary, "my_record", ref target.my_record, ref stringBuilder);
		ParseStruct_TournamentUserRecord(dictionary, "enemy_record", ref target.enemy_record, ref stringBuilder);
		ParseInt(dictionary, "rand_seed", ref target.rand_seed, ref stringBuilder);
	}

	public static void ParseStruct_TournamentBattleInformation(Dictionary<string, object> dictionary, string stName, ref TournamentBattleInformation target, ref StringBuilder stringBuilder)
	{
		// ContainsKey only tests presence. A key whose value is a JSON null or a non-object still
		// enters this branch and fails the cast below.
		if (dictionary.ContainsKey(stName) == true)
		{
			Dictionary<string, object> subDictionary = dictionary[stName] as Dictionary<string, object>;
			if (subDictionary == null)
			{
				throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_STRUCT, 0, "item \"" + stName + "\" is not Dictionary<string, object>");
			}
			// Assigned through ref before Core runs, so the caller's variable already points at
			// the new object if a nested parse throws partway.
			target = new TournamentBattleInformation();
			ParseStruct_TournamentBattleInformation_Core(subDictionary, ref target, ref stringBuilder);
		}
		else
		{
			// Target is left exactly as the caller passed it; this log line is the only trace of
			// the missing key.
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	public static void ParseStructArray_TournamentBattleInformation(Dictionary<string, object> dictionary, string stName, ref TournamentBattleInformation[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName) == true)
		{
			List<object> subArray = dictionary[stName] as List<object>;
			if (subArray == null)
			{
				throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_ARRAY_STRUCT, 0, "item \"" + stName + "\" is not List<object>");
			}

			int count = subArray.Count;
			// Sized from the JSON list up front, so a list of three objects gives exactly three
			// entries, and an empty list gives a zero-length array without calling Core.
			target = new TournamentBattleInformation[count];
			int index = 0;
			foreach (var item in subArray)
			{
				Dictionary<string, object> itemDictionary = item as Dictionary<string, object>;
				if (itemDictionary == null)
				{
					// The position is one-based: a failure at index 2 reports 3, leaving 0 for a
					// failure of the list itself.
					throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_ARRAY_STRUCT, (index+1), "item \"" + stName + "\"[" + index + "] is not Dictionary<string, object>");
				}
				target[index] = new TournamentBattleInformation();
				ParseStruct_TournamentBattleInformation_Core(itemDictionary, ref target[index], ref stringBuilder);
				index++;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	public static void ParseStructArrayArray_TournamentBattleInformation(Dictionary<string, object> dictionary, string stName, ref TournamentBattleInformation[][] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName) == true)
		{
			List<object> subArray = dictionary[stName] as List<object>;
			if (subArray == null)
			{
				throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, 0, "item \"" + stName + "\" is not List<object>");
			}

			int count = subArray.Count;
			// Jagged result: each row takes its own length from its own inner list, so [[a],[b,c]]
			// yields rows of length 1 and 2.
			target = new TournamentBattleInformation[count][];
			int index = 0;
			foreach (var row in subArray)
			{
				List<object> subArray2 = row as List<object>;
				if (subArray2 == null)
				{
					throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, index+1, "item \"" + stName + "\"[" + index + "] is not List<object>");
				}

				int count2 = subArray2.Count;
				target[index] = new TournamentBattleInformation[count2];
				int index2 = 0;
				foreach (var item in subArray2)
				{
					Dictionary<string, object> itemDictionary = item as Dictionary<string, object>;
					if (itemDictionary == null)
					{
						// Packs both positions into one code. Row index 1 with item index 2 gives
						// (2+1)*256+(1+1) = 770, and the row stays readable as code % 256 while it
						// is below 256.
						throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, (index2+1)*256+(index+1), "item \"" + stName + "\"[" + index + "][" + index2 + "] is not Dictionary<string, object>");
					}
					target[index][index2] = new TournamentBattleInformation();
					ParseStruct_TournamentBattleInformation_Core(itemDictionary, ref target[index][index2], ref stringBuilder);
					index2++;
				}
				index++;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

}
