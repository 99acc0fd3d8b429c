/*
 * Holds a user's tournament-side profile and fills it from parsed JSON. The profile is a name, a
 * set of integer counters and maximums, and a list of time recovery entries. Only single and
 * one-level array entry points exist for this type. Both check the container shape, create fresh
 * objects and pass each dictionary to the shared Core method, which reads the fields in
 * declaration order.
 */
using System.Text;
using System.Collections.Generic;
using ServerDataDefine;
using Ionic.Zlib;


//----------------------------------------------
// TournamentUserData
//----------------------------------------------
public class TournamentUserData : ServerObjectBase
{
	public string name = "";
	public int rank = 0;
	public int exp = 0;
	public int next_exp = 0;
	public int cp_num = 0;
	public int gold_num = 0;
	public int ring_num = 0;
	public int cost_max = 0;
	public int character_card_max = 0;
	public int ability_card_max = 0;
	public int battlepiece_max = 0;
	/// <summary>
	/// Starts empty rather than null, so code reading time_recover needs no null check when the
	/// response leaves it out.
	/// </summary>
	public TimeRecoverData[] time_recover = new TimeRecoverData[]{};
}

//------------------------------------------------
// struct Desializer
//------------------------------------------------
public partial class ServerResponseParseHelper
{
	/// <summary>
	/// The integer fields are read one after another by ParseInt, and time_recover is passed to the
	/// TimeRecoverData array parser, which sizes it from the JSON list.
	/// </summary>
	private static void ParseStruct_TournamentUserData_Core(Dictionary<string, object> dictionary, ref TournamentUserData target, ref StringBuilder stringBuilder)
	{
		ParseString(dictionary, "name", ref target.name, ref stringBuilder);
		ParseInt(dictionary, "rank", ref target.rank, ref stringBuilder);
		ParseInt(dictionary, "exp", ref target.exp, ref stringBuilder);
		ParseInt(dictionary, "next_exp", ref target.next_exp, ref stringBuilder);
		ParseInt(dictionary, "cp_num", ref target.cp_num, ref stringBuilder);
		ParseInt(dictionary, "gold_num", ref target.gold_num, ref stringBuilder);
		ParseInt(dictionary, "ring_num", ref target.ring_num, ref stringBuilder);
		ParseInt(dictionary, "cost_max", ref target.cost_max, ref stringBuilder);
		ParseInt(dictionary, "character_card_max", ref target.character_card_max, ref stringBuilder);
		ParseInt(dictionary, "ability_card_max", ref target.ability_card_max, ref stringBuilder);
		ParseInt(dictionary, "battlepiece_max", ref target.battlepiece_max, ref stringBuilder);
		ParseStructArray_TimeRecoverData(dictionary, "time_recover", ref target.time_recover, ref stringBuilder);
	}

	/// <summary>
	/// Reads one user object stored under stName. A missing key is logged and parsing goes on,
	/// while a wrong type throws ERRCODE_PARSE_STRUCT with position 0.
	/// </summary>
	public static void ParseStruct_TournamentUserData(Dictionary<string, object> dictionary, string stName, ref TournamentUserData target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName) == true)
		{
			Dictionary<string, object> subDictionary = dictionary[stName] as Dictionary<string, object>;
			if (subDictionary == null)
			{
				throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_STRUCT, 0, "item \"" + stName + "\" is not Dictionary<string, object>");
			}
			// A new object replaces the caller's, so values from any previously parsed user do not
			// remain.
			target = new TournamentUserData();
			ParseStruct_TournamentUserData_Core(subDictionary, ref target, ref stringBuilder);
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// There is no two-level array entry point for this type, so a list of lists can only be parsed
	/// by other code.
	/// </summary>
	public static void ParseStructArray_TournamentUserData(Dictionary<string, object> dictionary, string stName, ref TournamentUserData[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName) == true)
		{
			List<object> subArray = dictionary[stName] as List<object>;
			if (subArray == null)
			{
				throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_ARRAY_STRUCT, 0, "item \"" + stName + "\" is not List<object>");
			}

			int count = subArray.Count;
			// The array length equals the JSON list length, and each slot is filled in list order.
			target = new TournamentUserData[count];
			int index = 0;
			foreach (var item in subArray)
			{
				Dictionary<string, object> itemDictionary = item as Dictionary<string, object>;
				if (itemDictionary == null)
				{
					// An element that is not an object stops the loop. Slots from that one on stay
					// null in the array the caller already holds.
					throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_ARRAY_STRUCT, (index+1), "item \"" + stName + "\"[" + index + "] is not Dictionary<string, object>");
				}
				target[index] = new TournamentUserData();
				ParseStruct_TournamentUserData_Core(itemDictionary, ref target[index], ref stringBuilder);
				index++;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

}
