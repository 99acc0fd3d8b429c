/*
 * Converts parsed JSON into TournamentRoundInfo objects for a single value, a list or a list of
 * lists. The field-by-field work sits in ParseStruct_TournamentRoundInfo_Core, which each entry
 * point calls on a freshly created object after confirming the container shape. TournamentDetail
 * reads its tournament_round_info list through the array entry point here.
 */
using System.Text;
using System.Collections.Generic;
using ServerDataDefine;
using Ionic.Zlib;


//------------------------------------------------
// struct Desializer
//------------------------------------------------
public partial class ServerResponseParseHelper
{
	/// <summary>
	/// Rejects a present key with a non-object value by throwing, but only logs a missing key.
	/// </summary>
	public static void ParseStruct_TournamentRoundInfo(Dictionary<string, object> dictionary, string stName, ref TournamentRoundInfo target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName) == true)
		{
			Dictionary<string, object> subDictionary = dictionary[stName] as Dictionary<string, object>;
			if (subDictionary == null)
			{
				throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_STRUCT, 0, "item \"" + stName + "\" is not Dictionary<string, object>");
			}
			// Created before Core runs, so Core always writes into a new object and never into the
			// caller's previous one.
			target = new TournamentRoundInfo();
			ParseStruct_TournamentRoundInfo_Core(subDictionary, ref target, ref stringBuilder);
		}
		else
		{
			// target keeps its incoming value, which for a TournamentDetail field is the default
			// instance or array it was given.
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	public static void ParseStructArray_TournamentRoundInfo(Dictionary<string, object> dictionary, string stName, ref TournamentRoundInfo[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName) == true)
		{
			List<object> subArray = dictionary[stName] as List<object>;
			if (subArray == null)
			{
				throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_ARRAY_STRUCT, 0, "item \"" + stName + "\" is not List<object>");
			}

			int count = subArray.Count;
			// An empty JSON list yields a zero-length array, which is why TournamentDetail can
			// rely on tournament_round_info never becoming null from this path.
			target = new TournamentRoundInfo[count];
			int index = 0;
			foreach (var item in subArray)
			{
				Dictionary<string, object> itemDictionary = item as Dictionary<string, object>;
				if (itemDictionary == null)
				{
					// The index in the message is zero-based while the error position is
					// one-based, so element 0 reports position 1.
					throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_ARRAY_STRUCT, (index+1), "item \"" + stName + "\"[" + index + "] is not Dictionary<string, object>");
				}
				target[index] = new TournamentRoundInfo();
				ParseStruct_TournamentRoundInfo_Core(itemDictionary, ref target[index], ref stringBuilder);
				index++;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	public static void ParseStructArrayArray_TournamentRoundInfo(Dictionary<string, object> dictionary, string stName, ref TournamentRoundInfo[][] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName) == true)
		{
			List<object> subArray = dictionary[stName] as List<object>;
			if (subArray == null)
			{
				throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, 0, "item \"" + stName + "\" is not List<object>");
			}

			int count = subArray.Count;
			// Each row is sized separately from its own inner list, so rows may differ in length.
			target = new TournamentRoundInfo[count][];
			int index = 0;
			foreach (var row in subArray)
			{
				List<object> subArray2 = row as List<object>;
				if (subArray2 == null)
				{
					throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, index+1, "item \"" + stName + "\"[" + index + "] is not List<object>");
				}

				int count2 = subArray2.Count;
				target[index] = new TournamentRoundInfo[count2];
				int index2 = 0;
				foreach (var item in subArray2)
				{
					Dictionary<string, object> itemDictionary = item as Dictionary<string, object>;
					if (itemDictionary == null)
					{
						// Row index 1 with item index 1 gives (1+1)*256+(1+1) = 514.
						throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, (index2+1)*256+(index+1), "item \"" + stName + "\"[" + index + "][" + index2 + "] is not Dictionary<string, object>");
					}
					target[index][index2] = new TournamentRoundInfo();
					ParseStruct_TournamentRoundInfo_Core(itemDictionary, ref target[index][index2], ref stringBuilder);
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
