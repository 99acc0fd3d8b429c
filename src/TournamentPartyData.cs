/*
 * Holds a tournament party setup and fills it from parsed JSON. The setup is a list of member
 * values, per-member ai strings, an order list, a leader index and a connect limit. Every field is
 * a primitive or primitive array, so the Core method calls only the generic field parsers and no
 * nested struct parser. Callers use the single, array or two-level array entry point that matches
 * the JSON shape. Each entry point checks the container type and then creates new
 * TournamentPartyData objects to fill.
 */
using System.Text;
using System.Collections.Generic;
using ServerDataDefine;
using Ionic.Zlib;


//----------------------------------------------
// TournamentPartyData
//----------------------------------------------
public class TournamentPartyData : ServerObjectBase
{
	/// <summary>
	/// Member values are 64-bit and read through ParseLongArray, while order uses the int array
	/// parser.
	/// </summary>
	public long[] member = new long[]{};
	public string[] ai = new string[]{};
	public int[] order = new int[]{};
	public int leader_index = 0;
	public int connect_limit = 0;
}

//------------------------------------------------
// struct Desializer
//------------------------------------------------
public partial class ServerResponseParseHelper
{
	/// <summary>
	/// Reads member, ai and order as three separate arrays, each sized by its own JSON list, so
	/// their lengths are whatever the response sends.
	/// </summary>
	private static void ParseStruct_TournamentPartyData_Core(Dictionary<string, object> dictionary, ref TournamentPartyData target, ref StringBuilder stringBuilder)
	{
		ParseLongArray(dictionary, "member", ref target.member, ref stringBuilder);
		ParseStringArray(dictionary, "ai", ref target.ai, ref stringBuilder);
		ParseIntArray(dictionary, "order", ref target.order, ref stringBuilder);
		ParseInt(dictionary, "leader_index", ref target.leader_index, ref stringBuilder);
		ParseInt(dictionary, "connect_limit", ref target.connect_limit, ref stringBuilder);
	}

	/// <summary>
	/// stName is looked up in the enclosing dictionary, and the party's own fields are read from
	/// the object found there.
	/// </summary>
	public static void ParseStruct_TournamentPartyData(Dictionary<string, object> dictionary, string stName, ref TournamentPartyData target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName) == true)
		{
			Dictionary<string, object> subDictionary = dictionary[stName] as Dictionary<string, object>;
			if (subDictionary == null)
			{
				// A value that is not an object, such as a list or a number, is treated as a
				// format error and ends parsing.
				throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_STRUCT, 0, "item \"" + stName + "\" is not Dictionary<string, object>");
			}
			// Created only after the shape check passes, so a failed check leaves the caller's
			// target untouched.
			target = new TournamentPartyData();
			ParseStruct_TournamentPartyData_Core(subDictionary, ref target, ref stringBuilder);
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	public static void ParseStructArray_TournamentPartyData(Dictionary<string, object> dictionary, string stName, ref TournamentPartyData[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName) == true)
		{
			List<object> subArray = dictionary[stName] as List<object>;
			if (subArray == null)
			{
				throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_ARRAY_STRUCT, 0, "item \"" + stName + "\" is not List<object>");
			}

			int count = subArray.Count;
			// A JSON list of n objects gives exactly n entries, and any element that is not an
			// object aborts the loop with its one-based position.
			target = new TournamentPartyData[count];
			int index = 0;
			foreach (var item in subArray)
			{
				Dictionary<string, object> itemDictionary = item as Dictionary<string, object>;
				if (itemDictionary == null)
				{
					throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_ARRAY_STRUCT, (index+1), "item \"" + stName + "\"[" + index + "] is not Dictionary<string, object>");
				}
				target[index] = new TournamentPartyData();
				ParseStruct_TournamentPartyData_Core(itemDictionary, ref target[index], ref stringBuilder);
				index++;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	public static void ParseStructArrayArray_TournamentPartyData(Dictionary<string, object> dictionary, string stName, ref TournamentPartyData[][] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName) == true)
		{
			List<object> subArray = dictionary[stName] as List<object>;
			if (subArray == null)
			{
				throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, 0, "item \"" + stName + "\" is not List<object>");
			}

			int count = subArray.Count;
			// The outer array is assigned to the caller before any row is parsed, so a later
			// exception leaves it partly filled.
			target = new TournamentPartyData[count][];
			int index = 0;
			foreach (var row in subArray)
			{
				List<object> subArray2 = row as List<object>;
				if (subArray2 == null)
				{
					throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, index+1, "item \"" + stName + "\"[" + index + "] is not List<object>");
				}

				int count2 = subArray2.Count;
				target[index] = new TournamentPartyData[count2];
				int index2 = 0;
				foreach (var item in subArray2)
				{
					Dictionary<string, object> itemDictionary = item as Dictionary<string, object>;
					if (itemDictionary == null)
					{
						// Row index 0 with item index 0 gives (0+1)*256+(0+1) = 257, so the lowest
						// valid nested code is 257.
						throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, (index2+1)*256+(index+1), "item \"" + stName + "\"[" + index + "][" + index2 + "] is not Dictionary<string, object>");
					}
					target[index][index2] = new TournamentPartyData();
					ParseStruct_TournamentPartyData_Core(itemDictionary, ref target[index][index2], ref stringBuilder);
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
