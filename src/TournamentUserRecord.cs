/*
 * Holds one player's tournament record and fills it from parsed JSON. The record is win, draw and
 * loss counts, points, rank order, and turn and alive counts. These files read it three times:
 * TournamentBattleInformation for both sides and TournamentDetail for the user's record, each
 * through ParseStruct_TournamentUserRecord. All seven fields are integers read by ParseInt in the
 * Core method, and the entry points add only the shape checks and object creation around it.
 */
using System.Text;
using System.Collections.Generic;
using ServerDataDefine;
using Ionic.Zlib;


//----------------------------------------------
// TournamentUserRecord
//----------------------------------------------
public class TournamentUserRecord : ServerObjectBase
{
	/// <summary>
	/// Counters start at zero. When a record's key is missing, ParseStruct_TournamentUserRecord
	/// keeps this default, so the record reads as zero wins, draws and losses.
	/// </summary>
	public int win_num = 0;
	public int draw_num = 0;
	public int lose_num = 0;
	public int win_point = 0;
	public int rank_order = 0;
	public int turn_num = 0;
	public int alive_num = 0;
}

//------------------------------------------------
// struct Desializer
//------------------------------------------------
public partial class ServerResponseParseHelper
{
	/// <summary>
	/// Reads the seven integers in declaration order from the record's own dictionary; it does no
	/// presence or type check on that dictionary itself.
	/// </summary>
	private static void ParseStruct_TournamentUserRecord_Core(Dictionary<string, object> dictionary, ref TournamentUserRecord target, ref StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "win_num", ref target.win_num, ref stringBuilder);
		ParseInt(dictionary, "draw_num", ref target.draw_num, ref stringBuilder);
		ParseInt(dictionary, "lose_num", ref target.lose_num, ref stringBuilder);
		ParseInt(dictionary, "win_point", ref target.win_point, ref stringBuilder);
		ParseInt(dictionary, "rank_order", ref target.rank_order, ref stringBuilder);
		ParseInt(dictionary, "turn_num", ref target.turn_num, ref stringBuilder);
		ParseInt(dictionary, "alive_num", ref target.alive_num, ref stringBuilder);
	}

	/// <summary>
	/// Used for my_record, enemy_record and tournament_record. A missing record only logs, and a
	/// non-object record throws and aborts the enclosing parse.
	/// </summary>
	public static void ParseStruct_TournamentUserRecord(Dictionary<string, object> dictionary, string stName, ref TournamentUserRecord target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName) == true)
		{
			Dictionary<string, object> subDictionary = dictionary[stName] as Dictionary<string, object>;
			if (subDictionary == null)
			{
				throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_STRUCT, 0, "item \"" + stName + "\" is not Dictionary<string, object>");
			}
			// Assigned through ref before Core runs, so the caller's field points at the new
			// record even if Core throws partway.
			target = new TournamentUserRecord();
			ParseStruct_TournamentUserRecord_Core(subDictionary, ref target, ref stringBuilder);
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	public static void ParseStructArray_TournamentUserRecord(Dictionary<string, object> dictionary, string stName, ref TournamentUserRecord[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName) == true)
		{
			List<object> subArray = dictionary[stName] as List<object>;
			if (subArray == null)
			{
				throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_ARRAY_STRUCT, 0, "item \"" + stName + "\" is not List<object>");
			}

			int count = subArray.Count;
			// Allocated to the list length before the loop. Three record objects in the JSON give
			// a three-element array filled in list order.
			target = new TournamentUserRecord[count];
			int index = 0;
			foreach (var item in subArray)
			{
				Dictionary<string, object> itemDictionary = item as Dictionary<string, object>;
				if (itemDictionary == null)
				{
					// The first bad element reports position 1; position 0 means the value under
					// stName was not a list.
					throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_ARRAY_STRUCT, (index+1), "item \"" + stName + "\"[" + index + "] is not Dictionary<string, object>");
				}
				target[index] = new TournamentUserRecord();
				ParseStruct_TournamentUserRecord_Core(itemDictionary, ref target[index], ref stringBuilder);
				index++;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	public static void ParseStructArrayArray_TournamentUserRecord(Dictionary<string, object> dictionary, string stName, ref TournamentUserRecord[][] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName) == true)
		{
			List<object> subArray = dictionary[stName] as List<object>;
			if (subArray == null)
			{
				throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, 0, "item \"" + stName + "\" is not List<object>");
			}

			int count = subArray.Count;
			// Rows are allocated one at a time as the loop reaches them, so each has the length of
			// its own inner list.
			target = new TournamentUserRecord[count][];
			int index = 0;
			foreach (var row in subArray)
			{
				List<object> subArray2 = row as List<object>;
				if (subArray2 == null)
				{
					throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, index+1, "item \"" + stName + "\"[" + index + "] is not List<object>");
				}

				int count2 = subArray2.Count;
				target[index] = new TournamentUserRecord[count2];
				int index2 = 0;
				foreach (var item in subArray2)
				{
					Dictionary<string, object> itemDictionary = item as Dictionary<string, object>;
					if (itemDictionary == null)
					{
						// Row index 4 with item index 1 gives (1+1)*256+(4+1) = 517, and 517 % 256
						// = 5 gives back the one-based row.
						throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, (index2+1)*256+(index+1), "item \"" + stName + "\"[" + index + "][" + index2 + "] is not Dictionary<string, object>");
					}
					target[index][index2] = new TournamentUserRecord();
					ParseStruct_TournamentUserRecord_Core(itemDictionary, ref target[index][index2], ref stringBuilder);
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
