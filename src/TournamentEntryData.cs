/*
 * Holds one side's tournament entry and converts parsed JSON into it. The entry holds an attack
 * order, a connect limit, a user name, battle characters and battle pieces.
 * ParseStruct_TournamentBattleInformation_Core calls ParseStruct_TournamentEntryData for both
 * my_party and enemy_party, so every rule here applies to each side of a battle. The single, array
 * and nested-array entry points share one validation pattern and all fill objects through the
 * private Core method.
 */
using System.Text;
using System.Collections.Generic;
using ServerDataDefine;
using Ionic.Zlib;


//----------------------------------------------
// TournamentEntryData
//----------------------------------------------
public class TournamentEntryData : ServerObjectBase
{
	/// <summary>
	/// Arrays start empty rather than null, so a new entry can be iterated before or without
	/// parsing.
	/// </summary>
	public int[] attack_order = new int[]{};
	public int connect_limit = 0;
	public string user_name = "";
	public BattleCharacterData[] party = new BattleCharacterData[]{};
	public BattlepieceBattleData[] battlepiece = new BattlepieceBattleData[]{};
}

//------------------------------------------------
// struct Desializer
//------------------------------------------------
public partial class ServerResponseParseHelper
{
	/// <summary>
	/// Keys are looked up in the entry's own inner dictionary, not in the response root. Nested
	/// keys with the same name at other levels do not interfere.
	/// </summary>
	private static void ParseStruct_TournamentEntryData_Core(Dictionary<string, object> dictionary, ref TournamentEntryData target, ref StringBuilder stringBuilder)
	{
		ParseIntArray(dictionary, "attack_order", ref target.attack_order, ref stringBuilder);
		ParseInt(dictionary, "connect_limit", ref target.connect_limit, ref stringBuilder);
		ParseString(dictionary, "user_name", ref target.user_name, ref stringBuilder);
		// Character and battle piece lists are handed to their own array parsers, which size each
		// result from its own JSON list.
		ParseStructArray_BattleCharacterData(dictionary, "party", ref target.party, ref stringBuilder);
		ParseStructArray_BattlepieceBattleData(dictionary, "battlepiece", ref target.battlepiece, ref stringBuilder);
	}

	public static void ParseStruct_TournamentEntryData(Dictionary<string, object> dictionary, string stName, ref TournamentEntryData target, ref StringBuilder stringBuilder)
	{
		// Only a wholly absent key takes the logging branch; a present key mapped to null throws
		// below.
		if (dictionary.ContainsKey(stName) == true)
		{
			Dictionary<string, object> subDictionary = dictionary[stName] as Dictionary<string, object>;
			if (subDictionary == null)
			{
				throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_STRUCT, 0, "item \"" + stName + "\" is not Dictionary<string, object>");
			}
			// Replacing target means nothing from the caller's previous object survives into the
			// parsed result.
			target = new TournamentEntryData();
			ParseStruct_TournamentEntryData_Core(subDictionary, ref target, ref stringBuilder);
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	public static void ParseStructArray_TournamentEntryData(Dictionary<string, object> dictionary, string stName, ref TournamentEntryData[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName) == true)
		{
			List<object> subArray = dictionary[stName] as List<object>;
			if (subArray == null)
			{
				throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_ARRAY_STRUCT, 0, "item \"" + stName + "\" is not List<object>");
			}

			int count = subArray.Count;
			// Element order follows the JSON list order. index advances only after an element
			// parses, so it always equals the slot being filled.
			target = new TournamentEntryData[count];
			int index = 0;
			foreach (var item in subArray)
			{
				Dictionary<string, object> itemDictionary = item as Dictionary<string, object>;
				if (itemDictionary == null)
				{
					// The first element reports 1 and the fifth reports 5. Code 0 is kept for the
					// case where stName is not a list at all.
					throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_ARRAY_STRUCT, (index+1), "item \"" + stName + "\"[" + index + "] is not Dictionary<string, object>");
				}
				target[index] = new TournamentEntryData();
				ParseStruct_TournamentEntryData_Core(itemDictionary, ref target[index], ref stringBuilder);
				index++;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	public static void ParseStructArrayArray_TournamentEntryData(Dictionary<string, object> dictionary, string stName, ref TournamentEntryData[][] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName) == true)
		{
			List<object> subArray = dictionary[stName] as List<object>;
			if (subArray == null)
			{
				throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, 0, "item \"" + stName + "\" is not List<object>");
			}

			int count = subArray.Count;
			// Rows are independent arrays, so an inner list with zero items gives an empty row,
			// not null.
			target = new TournamentEntryData[count][];
			int index = 0;
			foreach (var row in subArray)
			{
				List<object> subArray2 = row as List<object>;
				if (subArray2 == null)
				{
					throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, index+1, "item \"" + stName + "\"[" + index + "] is not List<object>");
				}

				int count2 = subArray2.Count;
				target[index] = new TournamentEntryData[count2];
				int index2 = 0;
				foreach (var item in subArray2)
				{
					Dictionary<string, object> itemDictionary = item as Dictionary<string, object>;
					if (itemDictionary == null)
					{
						// Row index 2 with item index 0 gives 1*256+3 = 259.
						throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, (index2+1)*256+(index+1), "item \"" + stName + "\"[" + index + "][" + index2 + "] is not Dictionary<string, object>");
					}
					target[index][index2] = new TournamentEntryData();
					ParseStruct_TournamentEntryData_Core(itemDictionary, ref target[index][index2], ref stringBuilder);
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
