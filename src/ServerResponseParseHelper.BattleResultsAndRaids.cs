/*
 * Converts server JSON that has already been parsed into nested Dictionary<string, object> and
 * List<object> values into typed records: mission rewards, battle limits, episode titles, result
 * events and raid data. For each record type, a private _Core method copies the named fields with
 * the shared ParseInt, ParseLong, ParseString, ParseIntArray or nested struct parsers. Public
 * wrappers look up a key and pass a single object, a list, or a list of lists to that _Core
 * method. A missing key is a soft error: the wrapper appends "convert error <key>" to the caller's
 * StringBuilder and leaves the target as it was. A value of the wrong shape throws
 * JSONFormatException, whose subId says which element failed, and the same StringBuilder is passed
 * down through every nested call.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>サーバーレスポンスのハッシュ配列, 文字列からクラスに抽出する処理を集めたヘルパ・クラス.</summary>
/// <remarks>生の状態とも言える受け取ったままのハッシュ配列の要素を, 個別の型にして使いやすくしている.</remarks>
public partial class ServerResponseParseHelper
{
	/// <summary>
	/// Builds a one-dimensional MissionRewardData array from the list stored under stName, filling
	/// each element with ParseStruct_MissionRewardData_Core.
	/// </summary>
	public static void ParseStructArray_MissionRewardData(Dictionary<string, object> dictionary, string stName, ref MissionRewardData[] target, ref StringBuilder stringBuilder)
	{
		// A missing key falls to the else branch, so an omitted list is reported but not thrown,
		// and target keeps whatever the caller passed in.
		if (dictionary.ContainsKey(stName))
		{
			// The as cast also gives null when the key exists with a JSON null value, so an
			// explicit null throws below just like a value of the wrong type.
			List<object> value = dictionary[stName] as List<object>;
			if (value == null)
			{
				// subId 0 means the container under stName is itself malformed; element errors use
				// values from 1 upward.
				const int funcId = JSONFormatException.ERRCODE_PARSE_ARRAY_STRUCT;
				int subId = 0;
				throw new JSONFormatException(funcId, subId, "item \"" + stName + "\" is not List<object>");
			}
			else
			{
				// The new array is stored into the caller's ref before any element is checked, so
				// if element k throws, target is already the new array with entries k and later
				// left at their default. An empty list gives a zero-length array, not null.
				target = new MissionRewardData[value.Count];
				int i = 0;
				foreach (object item in value)
				{
					Dictionary<string, object> itemDictionary = item as Dictionary<string, object>;
					if (itemDictionary == null)
					{
						const int funcId = JSONFormatException.ERRCODE_PARSE_ARRAY_STRUCT;
						// The index is shifted by one to keep 0 free for the whole-value error:
						// element 0 reports 1 and element 4 reports 5.
						int subId = i + 1;
						throw new JSONFormatException(funcId, subId, "item \"" + stName + "\"[" + i + "] is not Dictionary<string, object>");
					}
					// Each slot gets a fresh instance before _Core fills it, so keys that _Core
					// does not find leave that instance's initial values.
					target[i] = new MissionRewardData();
					ParseStruct_MissionRewardData_Core(itemDictionary, ref target[i], ref stringBuilder);
					// foreach has no index, so i is kept by hand; it places the result and also
					// feeds the subId and the message.
					++i;
				}
			}
		}
		else
		{
			// Only the key name is recorded, not its path, so a nested key reported here cannot be
			// told apart from a top-level key with the same name.
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	/// <summary>
	/// Two-level form: the value under stName must be a list whose items are lists of objects, and
	/// the result is a jagged MissionRewardData[][].
	/// </summary>
	public static void ParseStructArrayArray_MissionRewardData(Dictionary<string, object> dictionary, string stName, ref MissionRewardData[][] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> value = dictionary[stName] as List<object>;
			if (value == null)
			{
				// Uses the multi-array error code instead of the array code, so the caller can
				// tell which shape of parser rejected the data.
				const int funcId = JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT;
				int subId = 0;
				throw new JSONFormatException(funcId, subId, "item \"" + stName + "\" is not List<object>");
			}
			else
			{
				// Only the outer dimension is sized here; each row is sized from its own inner
				// list, so rows may differ in length and an empty inner list gives an empty row.
				target = new MissionRewardData[value.Count][];
				int i = 0;
				foreach (object item in value)
				{
					List<object> innerList = item as List<object>;
					if (innerList == null)
					{
						const int funcId = JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT;
						// A row that is not a list reports its index plus one, the same scheme as
						// the one-dimensional parser.
						int subId = i + 1;
						throw new JSONFormatException(funcId, subId, "item \"" + stName + "\"[" + i + "] is not List<object>");
					}
					target[i] = new MissionRewardData[innerList.Count];
					int j = 0;
					foreach (object innerItem in innerList)
					{
						Dictionary<string, object> itemDictionary = innerItem as Dictionary<string, object>;
						if (itemDictionary == null)
						{
							const int funcId = JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT;
							// Both indices are packed as (j+1)*256+(i+1): row 2, item 0 gives
							// 1*256+3 = 259, and row 0, item 1 gives 2*256+1 = 513. The message
							// repeats both indices in plain form.
							int subId = (j + 1) * 256 + (i + 1);
							throw new JSONFormatException(funcId, subId, "item \"" + stName + "\"[" + i + "][" + j + "] is not Dictionary<string, object>");
						}
						// The inner slot is created fresh before filling, in the same way as the
						// one-dimensional case.
						target[i][j] = new MissionRewardData();
						ParseStruct_MissionRewardData_Core(itemDictionary, ref target[i][j], ref stringBuilder);
						++j;
					}
					++i;
				}
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	// --------
	/// <summary>battle_map_gachaテーブルの戦闘開始制限データ制限.</summary>
	private static void ParseStruct_BattleLimit_Core(Dictionary<string, object> dictionary, ref BattleLimit target, ref StringBuilder stringBuilder)
	{
		// Each key is read by its own independent call, and all calls share one builder, so
		// several missing keys in one object each add a line; the call order only changes the
		// order of those lines.
		ParseInt(dictionary, "limit_id", ref target.limit_id, ref stringBuilder);
		ParseInt(dictionary, "key_item", ref target.key_item, ref stringBuilder);
		// legion, gender and job are list fields and go through ParseIntArray; the remaining
		// fields are single ints.
		ParseIntArray(dictionary, "legion", ref target.legion, ref stringBuilder);
		ParseIntArray(dictionary, "gender", ref target.gender, ref stringBuilder);
		ParseIntArray(dictionary, "job", ref target.job, ref stringBuilder);
		ParseInt(dictionary, "cost", ref target.cost, ref stringBuilder);
		ParseInt(dictionary, "party_num", ref target.party_num, ref stringBuilder);
		ParseInt(dictionary, "rarity", ref target.rarity, ref stringBuilder);
		ParseInt(dictionary, "user_rank", ref target.user_rank, ref stringBuilder);
	}

	/// <summary>battle_map_gachaテーブルの戦闘開始制限データ制限.</summary>
	public static void ParseStruct_BattleLimit(Dictionary<string, object> dictionary, string stName, ref BattleLimit target, ref StringBuilder stringBuilder)
	{
		// Single-object form: the value under stName must itself be a dictionary, not a list.
		if (dictionary.ContainsKey(stName))
		{
			Dictionary<string, object> value = dictionary[stName] as Dictionary<string, object>;
			if (value == null)
			{
				// ERRCODE_PARSE_STRUCT with subId 0, since a single object has no element index to
				// report.
				const int funcId = JSONFormatException.ERRCODE_PARSE_STRUCT;
				int subId = 0;
				throw new JSONFormatException(funcId, subId, "item \"" + stName + "\" is not Dictionary<string, object>");
			}
			else
			{
				// target is replaced only after the shape check passes, so a malformed value
				// throws while the caller's previous BattleLimit is still in place.
				target = new BattleLimit();
				ParseStruct_BattleLimit_Core(value, ref target, ref stringBuilder);
			}
		}
		else
		{
			// Missing key: the caller's BattleLimit is not reset, so stale data from earlier use
			// survives.
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	/// <summary>battle_map_gachaテーブルの戦闘開始制限データ制限.</summary>
	public static void ParseStructArray_BattleLimit(Dictionary<string, object> dictionary, string stName, ref BattleLimit[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> value = dictionary[stName] as List<object>;
			if (value == null)
			{
				const int funcId = JSONFormatException.ERRCODE_PARSE_ARRAY_STRUCT;
				int subId = 0;
				throw new JSONFormatException(funcId, subId, "item \"" + stName + "\" is not List<object>");
			}
			else
			{
				// As with the other array parsers, this assignment happens before the elements are
				// validated, and an empty list gives a zero-length array.
				target = new BattleLimit[value.Count];
				int i = 0;
				foreach (object item in value)
				{
					Dictionary<string, object> itemDictionary = item as Dictionary<string, object>;
					if (itemDictionary == null)
					{
						const int funcId = JSONFormatException.ERRCODE_PARSE_ARRAY_STRUCT;
						// Element i reports subId i+1 under ERRCODE_PARSE_ARRAY_STRUCT.
						int subId = i + 1;
						throw new JSONFormatException(funcId, subId, "item \"" + stName + "\"[" + i + "] is not Dictionary<string, object>");
					}
					target[i] = new BattleLimit();
					// ref to the array slot lets _Core write the fields straight into the element
					// that was just created.
					ParseStruct_BattleLimit_Core(itemDictionary, ref target[i], ref stringBuilder);
					++i;
				}
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	/// <summary>battle_map_gachaテーブルの戦闘開始制限データ制限.</summary>
	public static void ParseStructArrayArray_BattleLimit(Dictionary<string, object> dictionary, string stName, ref BattleLimit[][] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> value = dictionary[stName] as List<object>;
			if (value == null)
			{
				const int funcId = JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT;
				int subId = 0;
				throw new JSONFormatException(funcId, subId, "item \"" + stName + "\" is not List<object>");
			}
			else
			{
				// Jagged result: the outer array is allocated now and each row later, once its
				// inner list is known to be a list.
				target = new BattleLimit[value.Count][];
				int i = 0;
				foreach (object item in value)
				{
					List<object> innerList = item as List<object>;
					if (innerList == null)
					{
						const int funcId = JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT;
						int subId = i + 1;
						throw new JSONFormatException(funcId, subId, "item \"" + stName + "\"[" + i + "] is not List<object>");
					}
					target[i] = new BattleLimit[innerList.Count];
					int j = 0;
					foreach (object innerItem in innerList)
					{
						Dictionary<string, object> itemDictionary = innerItem as Dictionary<string, object>;
						if (itemDictionary == null)
						{
							const int funcId = JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT;
							// Example: the fourth item (j=3) of the second row (i=1) gives 4*256+2
							// = 1026.
							int subId = (j + 1) * 256 + (i + 1);
							throw new JSONFormatException(funcId, subId, "item \"" + stName + "\"[" + i + "][" + j + "] is not Dictionary<string, object>");
						}
						target[i][j] = new BattleLimit();
						ParseStruct_BattleLimit_Core(itemDictionary, ref target[i][j], ref stringBuilder);
						++j;
					}
					++i;
				}
			}
		}
		else
		{
			// Same soft error as the other wrappers; only a wrong shape throws.
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	// --------
	/// <summary>エピソードタイトルデータ.静的パラメータデータベースのエピソード対応キーの詳細.</summary>
	private static void ParseStruct_EpisodeTitleData_Core(Dictionary<string, object> dictionary, ref EpisodeTitleData target, ref StringBuilder stringBuilder)
	{
		// All three fields, episode_number included, are read with ParseString, so they land in
		// string fields rather than being read as numbers.
		ParseString(dictionary, "episode_part", ref target.episode_part, ref stringBuilder);
		ParseString(dictionary, "episode_number", ref target.episode_number, ref stringBuilder);
		ParseString(dictionary, "episode_title", ref target.episode_title, ref stringBuilder);
	}

	/// <summary>エピソードタイトルデータ.静的パラメータデータベースのエピソード対応キーの詳細.</summary>
	public static void ParseStruct_EpisodeTitleData(Dictionary<string, object> dictionary, string stName, ref EpisodeTitleData target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			// A list here, instead of an object, is rejected, because only the struct form is
			// accepted.
			Dictionary<string, object> value = dictionary[stName] as Dictionary<string, object>;
			if (value == null)
			{
				const int funcId = JSONFormatException.ERRCODE_PARSE_STRUCT;
				int subId = 0;
				throw new JSONFormatException(funcId, subId, "item \"" + stName + "\" is not Dictionary<string, object>");
			}
			else
			{
				// A fresh EpisodeTitleData is assigned before _Core runs, so fields whose keys are
				// absent keep the new instance's initial values, not the old ones.
				target = new EpisodeTitleData();
				ParseStruct_EpisodeTitleData_Core(value, ref target, ref stringBuilder);
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	/// <summary>エピソードタイトルデータ.静的パラメータデータベースのエピソード対応キーの詳細.</summary>
	public static void ParseStructArray_EpisodeTitleData(Dictionary<string, object> dictionary, string stName, ref EpisodeTitleData[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> value = dictionary[stName] as List<object>;
			if (value == null)
			{
				const int funcId = JSONFormatException.ERRCODE_PARSE_ARRAY_STRUCT;
				int subId = 0;
				throw new JSONFormatException(funcId, subId, "item \"" + stName + "\" is not List<object>");
			}
			else
			{
				// A zero-length list gives an empty EpisodeTitleData array, and the caller sees no
				// error message.
				target = new EpisodeTitleData[value.Count];
				int i = 0;
				foreach (object item in value)
				{
					Dictionary<string, object> itemDictionary = item as Dictionary<string, object>;
					if (itemDictionary == null)
					{
						const int funcId = JSONFormatException.ERRCODE_PARSE_ARRAY_STRUCT;
						// The element index plus one lets the caller locate the bad entry without
						// parsing the message.
						int subId = i + 1;
						throw new JSONFormatException(funcId, subId, "item \"" + stName + "\"[" + i + "] is not Dictionary<string, object>");
					}
					target[i] = new EpisodeTitleData();
					ParseStruct_EpisodeTitleData_Core(itemDictionary, ref target[i], ref stringBuilder);
					++i;
				}
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	/// <summary>エピソードタイトルデータ.静的パラメータデータベースのエピソード対応キーの詳細.</summary>
	public static void ParseStructArrayArray_EpisodeTitleData(Dictionary<string, object> dictionary, string stName, ref EpisodeTitleData[][] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> value = dictionary[stName] as List<object>;
			if (value == null)
			{
				const int funcId = JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT;
				int subId = 0;
				throw new JSONFormatException(funcId, subId, "item \"" + stName + "\" is not List<object>");
			}
			else
			{
				// Outer allocation for the jagged form; inner rows follow inside the loop.
				target = new EpisodeTitleData[value.Count][];
				int i = 0;
				foreach (object item in value)
				{
					List<object> innerList = item as List<object>;
					if (innerList == null)
					{
						const int funcId = JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT;
						int subId = i + 1;
						throw new JSONFormatException(funcId, subId, "item \"" + stName + "\"[" + i + "] is not List<object>");
					}
					target[i] = new EpisodeTitleData[innerList.Count];
					int j = 0;
					foreach (object innerItem in innerList)
					{
						Dictionary<string, object> itemDictionary = innerItem as Dictionary<string, object>;
						if (itemDictionary == null)
						{
							const int funcId = JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT;
							// Same packing of two indices: row 0, item 0 gives 1*256+1 = 257,
							// which is never 0, so it cannot be mistaken for a whole-value error.
							int subId = (j + 1) * 256 + (i + 1);
							throw new JSONFormatException(funcId, subId, "item \"" + stName + "\"[" + i + "][" + j + "] is not Dictionary<string, object>");
						}
						target[i][j] = new EpisodeTitleData();
						ParseStruct_EpisodeTitleData_Core(itemDictionary, ref target[i][j], ref stringBuilder);
						++j;
					}
					++i;
				}
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	// --------
	/// <summary>リザルト画面のイベント演出情報.</summary>
	private static void ParseStruct_ResultEventData_Core(Dictionary<string, object> dictionary, ref ResultEventData target, ref StringBuilder stringBuilder)
	{
		// type is read as an int and message as a string; each missing key is reported separately
		// through the shared builder.
		ParseInt(dictionary, "type", ref target.type, ref stringBuilder);
		ParseString(dictionary, "message", ref target.message, ref stringBuilder);
	}

	/// <summary>リザルト画面のイベント演出情報.</summary>
	public static void ParseStruct_ResultEventData(Dictionary<string, object> dictionary, string stName, ref ResultEventData target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			Dictionary<string, object> value = dictionary[stName] as Dictionary<string, object>;
			if (value == null)
			{
				const int funcId = JSONFormatException.ERRCODE_PARSE_STRUCT;
				int subId = 0;
				throw new JSONFormatException(funcId, subId, "item \"" + stName + "\" is not Dictionary<string, object>");
			}
			else
			{
				// Created only after the dictionary check, so a bad shape throws without touching
				// the caller's ResultEventData.
				target = new ResultEventData();
				ParseStruct_ResultEventData_Core(value, ref target, ref stringBuilder);
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	/// <summary>リザルト画面のイベント演出情報.</summary>
	public static void ParseStructArray_ResultEventData(Dictionary<string, object> dictionary, string stName, ref ResultEventData[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> value = dictionary[stName] as List<object>;
			if (value == null)
			{
				const int funcId = JSONFormatException.ERRCODE_PARSE_ARRAY_STRUCT;
				int subId = 0;
				throw new JSONFormatException(funcId, subId, "item \"" + stName + "\" is not List<object>");
			}
			else
			{
				// Sized from the list count and written to the caller before elements are
				// validated.
				target = new ResultEventData[value.Count];
				int i = 0;
				foreach (object item in value)
				{
					Dictionary<string, object> itemDictionary = item as Dictionary<string, object>;
					if (itemDictionary == null)
					{
						const int funcId = JSONFormatException.ERRCODE_PARSE_ARRAY_STRUCT;
						// subId for element i is i+1.
						int subId = i + 1;
						throw new JSONFormatException(funcId, subId, "item \"" + stName + "\"[" + i + "] is not Dictionary<string, object>");
					}
					target[i] = new ResultEventData();
					ParseStruct_ResultEventData_Core(itemDictionary, ref target[i], ref stringBuilder);
					++i;
				}
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	/// <summary>リザルト画面のイベント演出情報.</summary>
	public static void ParseStructArrayArray_ResultEventData(Dictionary<string, object> dictionary, string stName, ref ResultEventData[][] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> value = dictionary[stName] as List<object>;
			if (value == null)
			{
				const int funcId = JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT;
				int subId = 0;
				throw new JSONFormatException(funcId, subId, "item \"" + stName + "\" is not List<object>");
			}
			else
			{
				// Jagged form, with each row sized later from its own inner list.
				target = new ResultEventData[value.Count][];
				int i = 0;
				foreach (object item in value)
				{
					List<object> innerList = item as List<object>;
					if (innerList == null)
					{
						const int funcId = JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT;
						int subId = i + 1;
						throw new JSONFormatException(funcId, subId, "item \"" + stName + "\"[" + i + "] is not List<object>");
					}
					target[i] = new ResultEventData[innerList.Count];
					int j = 0;
					foreach (object innerItem in innerList)
					{
						Dictionary<string, object> itemDictionary = innerItem as Dictionary<string, object>;
						if (itemDictionary == null)
						{
							const int funcId = JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT;
							// Example: row 5, item 2 gives 3*256+6 = 774.
							int subId = (j + 1) * 256 + (i + 1);
							throw new JSONFormatException(funcId, subId, "item \"" + stName + "\"[" + i + "][" + j + "] is not Dictionary<string, object>");
						}
						target[i][j] = new ResultEventData();
						ParseStruct_ResultEventData_Core(itemDictionary, ref target[i][j], ref stringBuilder);
						++j;
					}
					++i;
				}
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	// --------
	/// <summary>開催中のレイドイベント.</summary>
	private static void ParseStruct_RaidEventInfo_Core(Dictionary<string, object> dictionary, ref RaidEventInfo target, ref StringBuilder stringBuilder)
	{
		// limit_list is read as an int array, while limit_type, limit_select and batch_count are
		// single ints next to it.
		ParseInt(dictionary, "raid_id", ref target.raid_id, ref stringBuilder);
		ParseString(dictionary, "banner_image_file", ref target.banner_image_file, ref stringBuilder);
		ParseInt(dictionary, "limit_type", ref target.limit_type, ref stringBuilder);
		ParseIntArray(dictionary, "limit_list", ref target.limit_list, ref stringBuilder);
		ParseInt(dictionary, "limit_select", ref target.limit_select, ref stringBuilder);
		ParseInt(dictionary, "batch_count", ref target.batch_count, ref stringBuilder);
	}

	/// <summary>開催中のレイドイベント.</summary>
	public static void ParseStruct_RaidEventInfo(Dictionary<string, object> dictionary, string stName, ref RaidEventInfo target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			Dictionary<string, object> value = dictionary[stName] as Dictionary<string, object>;
			if (value == null)
			{
				const int funcId = JSONFormatException.ERRCODE_PARSE_STRUCT;
				int subId = 0;
				throw new JSONFormatException(funcId, subId, "item \"" + stName + "\" is not Dictionary<string, object>");
			}
			else
			{
				// The new RaidEventInfo is created only after the value is confirmed to be a
				// dictionary.
				target = new RaidEventInfo();
				ParseStruct_RaidEventInfo_Core(value, ref target, ref stringBuilder);
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	/// <summary>開催中のレイドイベント.</summary>
	public static void ParseStructArray_RaidEventInfo(Dictionary<string, object> dictionary, string stName, ref RaidEventInfo[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> value = dictionary[stName] as List<object>;
			if (value == null)
			{
				const int funcId = JSONFormatException.ERRCODE_PARSE_ARRAY_STRUCT;
				int subId = 0;
				throw new JSONFormatException(funcId, subId, "item \"" + stName + "\" is not List<object>");
			}
			else
			{
				// Empty list gives an empty array; a non-dictionary element aborts with that
				// element's index plus one.
				target = new RaidEventInfo[value.Count];
				int i = 0;
				foreach (object item in value)
				{
					Dictionary<string, object> itemDictionary = item as Dictionary<string, object>;
					if (itemDictionary == null)
					{
						const int funcId = JSONFormatException.ERRCODE_PARSE_ARRAY_STRUCT;
						int subId = i + 1;
						throw new JSONFormatException(funcId, subId, "item \"" + stName + "\"[" + i + "] is not Dictionary<string, object>");
					}
					target[i] = new RaidEventInfo();
					ParseStruct_RaidEventInfo_Core(itemDictionary, ref target[i], ref stringBuilder);
					++i;
				}
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	/// <summary>開催中のレイドイベント.</summary>
	public static void ParseStructArrayArray_RaidEventInfo(Dictionary<string, object> dictionary, string stName, ref RaidEventInfo[][] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> value = dictionary[stName] as List<object>;
			if (value == null)
			{
				const int funcId = JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT;
				int subId = 0;
				throw new JSONFormatException(funcId, subId, "item \"" + stName + "\" is not List<object>");
			}
			else
			{
				// Outer dimension only; rows are built as their inner lists are checked.
				target = new RaidEventInfo[value.Count][];
				int i = 0;
				foreach (object item in value)
				{
					List<object> innerList = item as List<object>;
					if (innerList == null)
					{
						const int funcId = JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT;
						int subId = i + 1;
						throw new JSONFormatException(funcId, subId, "item \"" + stName + "\"[" + i + "] is not List<object>");
					}
					target[i] = new RaidEventInfo[innerList.Count];
					int j = 0;
					foreach (object innerItem in innerList)
					{
						Dictionary<string, object> itemDictionary = innerItem as Dictionary<string, object>;
						if (itemDictionary == null)
						{
							const int funcId = JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT;
							// Same (j+1)*256+(i+1) scheme as the other two-level parsers.
							int subId = (j + 1) * 256 + (i + 1);
							throw new JSONFormatException(funcId, subId, "item \"" + stName + "\"[" + i + "][" + j + "] is not Dictionary<string, object>");
						}
						target[i][j] = new RaidEventInfo();
						ParseStruct_RaidEventInfo_Core(itemDictionary, ref target[i][j], ref stringBuilder);
						++j;
					}
					++i;
				}
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	// --------
	/// <summary>レイド画面ボススキルの援護攻撃時に表示するデータ.</summary>
	private static void ParseStruct_RaidBossData_Core(Dictionary<string, object> dictionary, ref RaidBossData target, ref StringBuilder stringBuilder)
	{
		// raid_boss_id and time are read as long, while the level, hp, max hp, character id and
		// friend_help_flag are read as int.
		ParseLong(dictionary, "raid_boss_id", ref target.raid_boss_id, ref stringBuilder);
		ParseInt(dictionary, "raid_boss_level", ref target.raid_boss_level, ref stringBuilder);
		ParseInt(dictionary, "raid_boss_hp", ref target.raid_boss_hp, ref stringBuilder);
		ParseInt(dictionary, "raid_boss_max_hp", ref target.raid_boss_max_hp, ref stringBuilder);
		ParseInt(dictionary, "raid_boss_character_id", ref target.raid_boss_character_id, ref stringBuilder);
		ParseLong(dictionary, "time", ref target.time, ref stringBuilder);
		ParseString(dictionary, "owner_user_name", ref target.owner_user_name, ref stringBuilder);
		ParseInt(dictionary, "friend_help_flag", ref target.friend_help_flag, ref stringBuilder);
		// helper_list is handed to ParseStructArray_RaidHelperData with the same builder. If the
		// key is absent, "convert error helper_list" is added and the field stays as the new
		// instance had it; a non-list or bad element throws out of this method, ending the whole
		// boss parse.
		ParseStructArray_RaidHelperData(dictionary, "helper_list", ref target.helper_list, ref stringBuilder);
	}

	/// <summary>レイド画面ボススキルの援護攻撃時に表示するデータ.</summary>
	public static void ParseStruct_RaidBossData(Dictionary<string, object> dictionary, string stName, ref RaidBossData target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			Dictionary<string, object> value = dictionary[stName] as Dictionary<string, object>;
			if (value == null)
			{
				const int funcId = JSONFormatException.ERRCODE_PARSE_STRUCT;
				int subId = 0;
				throw new JSONFormatException(funcId, subId, "item \"" + stName + "\" is not Dictionary<string, object>");
			}
			else
			{
				// Because the nested helper list is parsed inside this call, a malformed helper
				// entry surfaces as an array-struct error even though the caller asked for a
				// single struct.
				target = new RaidBossData();
				ParseStruct_RaidBossData_Core(value, ref target, ref stringBuilder);
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	/// <summary>レイド画面ボススキルの援護攻撃時に表示するデータ.</summary>
	public static void ParseStructArray_RaidBossData(Dictionary<string, object> dictionary, string stName, ref RaidBossData[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> value = dictionary[stName] as List<object>;
			if (value == null)
			{
				const int funcId = JSONFormatException.ERRCODE_PARSE_ARRAY_STRUCT;
				int subId = 0;
				throw new JSONFormatException(funcId, subId, "item \"" + stName + "\" is not List<object>");
			}
			else
			{
				// Each boss element in turn parses its own helper_list, so a boss list of n items
				// makes n nested list parses.
				target = new RaidBossData[value.Count];
				int i = 0;
				foreach (object item in value)
				{
					Dictionary<string, object> itemDictionary = item as Dictionary<string, object>;
					if (itemDictionary == null)
					{
						const int funcId = JSONFormatException.ERRCODE_PARSE_ARRAY_STRUCT;
						int subId = i + 1;
						throw new JSONFormatException(funcId, subId, "item \"" + stName + "\"[" + i + "] is not Dictionary<string, object>");
					}
					target[i] = new RaidBossData();
					// Each boss's missing keys, including nested ones, are added to the same
					// builder in list order.
					ParseStruct_RaidBossData_Core(itemDictionary, ref target[i], ref stringBuilder);
					++i;
				}
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	/// <summary>レイド画面ボススキルの援護攻撃時に表示するデータ.</summary>
	public static void ParseStructArrayArray_RaidBossData(Dictionary<string, object> dictionary, string stName, ref RaidBossData[][] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> value = dictionary[stName] as List<object>;
			if (value == null)
			{
				const int funcId = JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT;
				int subId = 0;
				throw new JSONFormatException(funcId, subId, "item \"" + stName + "\" is not List<object>");
			}
			else
			{
				// Jagged boss form; each inner element is parsed with the full boss _Core, helper
				// list included.
				target = new RaidBossData[value.Count][];
				int i = 0;
				foreach (object item in value)
				{
					List<object> innerList = item as List<object>;
					if (innerList == null)
					{
						const int funcId = JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT;
						int subId = i + 1;
						throw new JSONFormatException(funcId, subId, "item \"" + stName + "\"[" + i + "] is not List<object>");
					}
					target[i] = new RaidBossData[innerList.Count];
					int j = 0;
					foreach (object innerItem in innerList)
					{
						Dictionary<string, object> itemDictionary = innerItem as Dictionary<string, object>;
						if (itemDictionary == null)
						{
							const int funcId = JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT;
							// The packed subId identifies only the boss position; an error inside
							// a boss's helper_list throws from the nested parser with that
							// parser's own code and index.
							int subId = (j + 1) * 256 + (i + 1);
							throw new JSONFormatException(funcId, subId, "item \"" + stName + "\"[" + i + "][" + j + "] is not Dictionary<string, object>");
						}
						target[i][j] = new RaidBossData();
						ParseStruct_RaidBossData_Core(itemDictionary, ref target[i][j], ref stringBuilder);
						++j;
					}
					++i;
				}
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	// --------
	/// <summary>レイド援護攻撃ユーザー名.</summary>
	private static void ParseStruct_RaidHelperData_Core(Dictionary<string, object> dictionary, ref RaidHelperData target, ref StringBuilder stringBuilder)
	{
		// user_name is a string and damage an int.
		ParseString(dictionary, "user_name", ref target.user_name, ref stringBuilder);
		ParseInt(dictionary, "damage", ref target.damage, ref stringBuilder);
	}

	/// <summary>レイド援護攻撃ユーザー名.</summary>
	public static void ParseStruct_RaidHelperData(Dictionary<string, object> dictionary, string stName, ref RaidHelperData target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			Dictionary<string, object> value = dictionary[stName] as Dictionary<string, object>;
			if (value == null)
			{
				const int funcId = JSONFormatException.ERRCODE_PARSE_STRUCT;
				int subId = 0;
				throw new JSONFormatException(funcId, subId, "item \"" + stName + "\" is not Dictionary<string, object>");
			}
			else
			{
				// Created only after the shape check, as in the other single-object wrappers.
				target = new RaidHelperData();
				ParseStruct_RaidHelperData_Core(value, ref target, ref stringBuilder);
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	/// <summary>レイド援護攻撃ユーザー名.</summary>
	public static void ParseStructArray_RaidHelperData(Dictionary<string, object> dictionary, string stName, ref RaidHelperData[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> value = dictionary[stName] as List<object>;
			if (value == null)
			{
				const int funcId = JSONFormatException.ERRCODE_PARSE_ARRAY_STRUCT;
				int subId = 0;
				throw new JSONFormatException(funcId, subId, "item \"" + stName + "\" is not List<object>");
			}
			else
			{
				// This is the parser reached through RaidBossData's helper_list, so its soft
				// errors and exceptions show up during a boss parse.
				target = new RaidHelperData[value.Count];
				int i = 0;
				foreach (object item in value)
				{
					Dictionary<string, object> itemDictionary = item as Dictionary<string, object>;
					if (itemDictionary == null)
					{
						const int funcId = JSONFormatException.ERRCODE_PARSE_ARRAY_STRUCT;
						// Helper element i reports subId i+1.
						int subId = i + 1;
						throw new JSONFormatException(funcId, subId, "item \"" + stName + "\"[" + i + "] is not Dictionary<string, object>");
					}
					target[i] = new RaidHelperData();
					ParseStruct_RaidHelperData_Core(itemDictionary, ref target[i], ref stringBuilder);
					++i;
				}
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	/// <summary>レイド援護攻撃ユーザー名.</summary>
	public static void ParseStructArrayArray_RaidHelperData(Dictionary<string, object> dictionary, string stName, ref RaidHelperData[][] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> value = dictionary[stName] as List<object>;
			if (value == null)
			{
				const int funcId = JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT;
				int subId = 0;
				throw new JSONFormatException(funcId, subId, "item \"" + stName + "\" is not List<object>");
			}
			else
			{
				// Jagged form for helper data, with rows sized one by one.
				target = new RaidHelperData[value.Count][];
				int i = 0;
				foreach (object item in value)
				{
					List<object> innerList = item as List<object>;
					if (innerList == null)
					{
						const int funcId = JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT;
						int subId = i + 1;
						throw new JSONFormatException(funcId, subId, "item \"" + stName + "\"[" + i + "] is not List<object>");
					}
					target[i] = new RaidHelperData[innerList.Count];
					int j = 0;
					foreach (object innerItem in innerList)
					{
						Dictionary<string, object> itemDictionary = innerItem as Dictionary<string, object>;
						if (itemDictionary == null)
						{
							const int funcId = JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT;
							// Example: row 0, item 0 gives 1*256+1 = 257.
							int subId = (j + 1) * 256 + (i + 1);
							throw new JSONFormatException(funcId, subId, "item \"" + stName + "\"[" + i + "][" + j + "] is not Dictionary<string, object>");
						}
						target[i][j] = new RaidHelperData();
						ParseStruct_RaidHelperData_Core(itemDictionary, ref target[i][j], ref stringBuilder);
						++j;
					}
					++i;
				}
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	// --------
	/// <summary>レイド援護攻撃(演出内容を含む).</summary>
	private static void ParseStruct_RaidSupportAttackData_Core(Dictionary<string, object> dictionary, ref RaidSupportAttackData target, ref StringBuilder stringBuilder)
	{
		// user_name is copied as a plain string alongside the nested character record.
		ParseString(dictionary, "user_name", ref target.user_name, ref stringBuilder);
		// character_data is a nested object passed to ParseStruct_BattleCharacterData with the
		// same builder, so its messages join this parse's log.
		ParseStruct_BattleCharacterData(dictionary, "character_data", ref target.character_data, ref stringBuilder);
	}

	/// <summary>レイド援護攻撃(演出内容を含む).</summary>
	public static void ParseStruct_RaidSupportAttackData(Dictionary<string, object> dictionary, string stName, ref RaidSupportAttackData target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			// A non-dictionary value, including JSON null, throws ERRCODE_PARSE_STRUCT with subId
			// 0.
			Dictionary<string, object> value = dictionary[stName] as Dictionary<string, object>;
			if (value == null)
			{
				const int funcId = JSONFormatException.ERRCODE_PARSE_STRUCT;
				int subId = 0;
				throw new JSONFormatException(funcId, subId, "item \"" + stName + "\" is not Dictionary<string, object>");
			}
			else
			{
				// Replaced only after validation; _Core then fills user_name and character_data on
				// the new instance.
				target = new RaidSupportAttackData();
				ParseStruct_RaidSupportAttackData_Core(value, ref target, ref stringBuilder);
			}
		}
		else
		{
			// Missing key: logged in the shared builder, and the caller's existing
			// RaidSupportAttackData is left unchanged.
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	// --------
}
