/*
 * Holds the detail of one tournament as sent by the server and builds it from parsed JSON. It
 * includes schedule strings, regulation values, the user's record, per-round and regulation lists,
 * and reward data. Public entry points accept a single object, a list of objects or a list of
 * lists under a named key. Each one validates the container type, allocates new TournamentDetail
 * instances and fills them through one shared Core method. Core hands nested values to other
 * struct parsers, so a shape error inside tournament_round_info or regulation_list surfaces as an
 * exception from this parse too.
 */
using System.Text;
using System.Collections.Generic;
using ServerDataDefine;
using Ionic.Zlib;


//----------------------------------------------
// TournamentDetail
//----------------------------------------------
public class TournamentDetail : ServerObjectBase
{
	public TournamentInfo tournament_info = new TournamentInfo();
	public int is_entry = 0;
	/// <summary>
	/// Schedule values stay as the raw strings from the response; nothing here turns them into date
	/// values.
	/// </summary>
	public string open_time = "";
	public string entry_start = "";
	public string entry_end = "";
	public string close_time = "";
	public int regulation_gender = 0;
	public int regulation_job_type = 0;
	public int regulation_cost = 0;
	public int regulation_rarity = 0;
	public string regulation_need_card = "";
	public int regulation_legion = 0;
	public int regulation_card_lv = 0;
	public TournamentUserRecord tournament_record = new TournamentUserRecord();
	/// <summary>
	/// Starts as a zero-length array, not null. If the key is absent,
	/// ParseStructArray_TournamentRoundInfo logs and keeps this empty array, so loops over it need
	/// no null check.
	/// </summary>
	public TournamentRoundInfo[] tournament_round_info = new TournamentRoundInfo[]{};
	public TournamentRegulationInfo[] regulation_list = new TournamentRegulationInfo[]{};
	public TournamentRewardData tournament_reward_data = new TournamentRewardData();
}

//------------------------------------------------
// struct Desializer
//------------------------------------------------
public partial class ServerResponseParseHelper
{
	/// <summary>
	/// Calls the parsers in declaration order, so when several struct keys are missing, their log
	/// lines appear in stringBuilder in this same order.
	/// </summary>
	private static void ParseStruct_TournamentDetail_Core(Dictionary<string, object> dictionary, ref TournamentDetail target, ref StringBuilder stringBuilder)
	{
		ParseStruct_TournamentInfo(dictionary, "tournament_info", ref target.tournament_info, ref stringBuilder);
		ParseInt(dictionary, "is_entry", ref target.is_entry, ref stringBuilder);
		ParseString(dictionary, "open_time", ref target.open_time, ref stringBuilder);
		ParseString(dictionary, "entry_start", ref target.entry_start, ref stringBuilder);
		ParseString(dictionary, "entry_end", ref target.entry_end, ref stringBuilder);
		ParseString(dictionary, "close_time", ref target.close_time, ref stringBuilder);
		ParseInt(dictionary, "regulation_gender", ref target.regulation_gender, ref stringBuilder);
		ParseInt(dictionary, "regulation_job_type", ref target.regulation_job_type, ref stringBuilder);
		ParseInt(dictionary, "regulation_cost", ref target.regulation_cost, ref stringBuilder);
		ParseInt(dictionary, "regulation_rarity", ref target.regulation_rarity, ref stringBuilder);
		ParseString(dictionary, "regulation_need_card", ref target.regulation_need_card, ref stringBuilder);
		ParseInt(dictionary, "regulation_legion", ref target.regulation_legion, ref stringBuilder);
		ParseInt(dictionary, "regulation_card_lv", ref target.regulation_card_lv, ref stringBuilder);
		ParseStruct_TournamentUserRecord(dictionary, "tournament_record", ref target.tournament_record, ref stringBuilder);
		// An empty JSON list yields a zero-length array. A value that is not a list throws
		// ERRCODE_PARSE_ARRAY_STRUCT from the round info parser and aborts this whole object.
		ParseStructArray_TournamentRoundInfo(dictionary, "tournament_round_info", ref target.tournament_round_info, ref stringBuilder);
		ParseStructArray_TournamentRegulationInfo(dictionary, "regulation_list", ref target.regulation_list, ref stringBuilder);
		ParseStruct_TournamentRewardData(dictionary, "tournament_reward_data", ref target.tournament_reward_data, ref stringBuilder);
	}

	public static void ParseStruct_TournamentDetail(Dictionary<string, object> dictionary, string stName, ref TournamentDetail target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName) == true)
		{
			// The as cast gives null both for a JSON null and for any value that is not an object,
			// such as a list or a number. Both cases throw below.
			Dictionary<string, object> subDictionary = dictionary[stName] as Dictionary<string, object>;
			if (subDictionary == null)
			{
				throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_STRUCT, 0, "item \"" + stName + "\" is not Dictionary<string, object>");
			}
			// A new object replaces the one passed in, so no field value carries over from a
			// previous target.
			target = new TournamentDetail();
			ParseStruct_TournamentDetail_Core(subDictionary, ref target, ref stringBuilder);
		}
		else
		{
			// Parsing of the surrounding response continues; only this line in stringBuilder
			// records that the detail was absent.
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	public static void ParseStructArray_TournamentDetail(Dictionary<string, object> dictionary, string stName, ref TournamentDetail[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName) == true)
		{
			List<object> subArray = dictionary[stName] as List<object>;
			if (subArray == null)
			{
				throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_ARRAY_STRUCT, 0, "item \"" + stName + "\" is not List<object>");
			}

			int count = subArray.Count;
			// Allocated at full size before the loop. If element k throws, the caller's array
			// already holds parsed entries before k and nulls from k on.
			target = new TournamentDetail[count];
			int index = 0;
			foreach (var item in subArray)
			{
				Dictionary<string, object> itemDictionary = item as Dictionary<string, object>;
				if (itemDictionary == null)
				{
					throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_ARRAY_STRUCT, (index+1), "item \"" + stName + "\"[" + index + "] is not Dictionary<string, object>");
				}
				target[index] = new TournamentDetail();
				ParseStruct_TournamentDetail_Core(itemDictionary, ref target[index], ref stringBuilder);
				index++;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	public static void ParseStructArrayArray_TournamentDetail(Dictionary<string, object> dictionary, string stName, ref TournamentDetail[][] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName) == true)
		{
			List<object> subArray = dictionary[stName] as List<object>;
			if (subArray == null)
			{
				throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, 0, "item \"" + stName + "\" is not List<object>");
			}

			int count = subArray.Count;
			// Only the outer array exists at first. Each row is allocated when the loop reaches
			// it, so an exception leaves the later rows null.
			target = new TournamentDetail[count][];
			int index = 0;
			foreach (var row in subArray)
			{
				List<object> subArray2 = row as List<object>;
				if (subArray2 == null)
				{
					throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, index+1, "item \"" + stName + "\"[" + index + "] is not List<object>");
				}

				int count2 = subArray2.Count;
				target[index] = new TournamentDetail[count2];
				int index2 = 0;
				foreach (var item in subArray2)
				{
					Dictionary<string, object> itemDictionary = item as Dictionary<string, object>;
					if (itemDictionary == null)
					{
						// Row index 0 with item index 4 reports (4+1)*256+(0+1) = 1281. Row index
						// 3 with item index 0 reports 1*256+4 = 260.
						throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, (index2+1)*256+(index+1), "item \"" + stName + "\"[" + index + "][" + index2 + "] is not Dictionary<string, object>");
					}
					target[index][index2] = new TournamentDetail();
					ParseStruct_TournamentDetail_Core(itemDictionary, ref target[index][index2], ref stringBuilder);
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
