/*
 * Converts already-decoded JSON trees (string-keyed dictionaries and object lists) into typed
 * records for items, animes, parties, presents, prizes, medal-shop lineup entries, PvP ranks and
 * quests. Each record type has a private _Core method that copies fixed keys into a target through
 * the shared scalar helpers. Up to three public wrappers find a named field in a parent dictionary
 * and build one record, a flat array or a jagged array, calling _Core per element. A missing field
 * appends a "convert error" line to the caller's builder and leaves the target alone. A wrongly
 * shaped field throws JSONFormatException, whose detail number locates the bad element.
 */
using System.Collections.Generic;
using System.Text;

public partial class ServerResponseParseHelper
{
	/// <summary>
	/// Jagged form for ItemData. The field must be a list whose entries are themselves lists of
	/// objects. The result gets one row per outer entry, and each row is sized to its own inner
	/// list, so rows may differ in length. An empty inner list gives a zero-length row, not null.
	/// </summary>
	public static void ParseStructArrayArray_ItemData(Dictionary<string, object> dictionary, string stName, ref ItemData[][] target, ref StringBuilder stringBuilder)
	{
		// ContainsKey tests only whether the key is present. A key whose value is null still takes
		// this branch and then fails the cast below, so it throws instead of being logged as
		// missing.
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = dictionary[stName] as List<object>;
			if (list == null)
			{
				throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, 0, "item \"" + stName + "\" is not List<object>");
			}
			// target is reassigned through ref before any entry is checked. If a later entry
			// throws, the caller keeps this new array with the earlier rows filled and the
			// remaining slots null.
			target = new ItemData[list.Count][];
			// index follows the outer position alongside the enumerator. It feeds both the 0-based
			// position printed in the message and the 1-based detail number.
			int index = 0;
			using (List<object>.Enumerator enumerator = list.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					List<object> innerList = enumerator.Current as List<object>;
					if (innerList == null)
					{
						// Detail index + 1 is the 1-based outer position of the bad entry.
						throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, index + 1, string.Concat(new object[]
						{
							"item \"",
							stName,
							"\"[",
							index,
							"] is not List<object>"
						}));
					}
					// Each row is allocated to its exact inner count before its elements are
					// parsed. A failure at [i][j] therefore leaves row i with j parsed records
					// followed by empty slots.
					target[index] = new ItemData[innerList.Count];
					int innerIndex = 0;
					using (List<object>.Enumerator innerEnumerator = innerList.GetEnumerator())
					{
						while (innerEnumerator.MoveNext())
						{
							Dictionary<string, object> itemDictionary = innerEnumerator.Current as Dictionary<string, object>;
							if (itemDictionary == null)
							{
								// Detail packs both positions as (inner + 1) * 256 + (outer + 1).
								// For entry [2][3] that is 4 * 256 + 3 = 1027, so detail % 256 - 1
								// gives 2 and detail / 256 - 1 gives 3, as long as the outer index
								// stays below 255.
								throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, (innerIndex + 1) * 256 + (index + 1), string.Concat(new object[]
								{
									"item \"",
									stName,
									"\"[",
									index,
									"][",
									innerIndex,
									"] is not Dictionary<string, object>"
								}));
							}
							// A fresh ItemData is stored in the slot before _Core fills it. Any
							// key the element lacks keeps the value a new ItemData starts with.
							target[index][innerIndex] = new ItemData();
							ServerResponseParseHelper.ParseStruct_ItemData_Core(itemDictionary, ref target[index][innerIndex], ref stringBuilder);
							innerIndex++;
						}
					}
					index++;
				}
			}
			return;
		}
		// A missing field does not stop parsing. Its name is logged to the shared builder, and
		// target keeps whatever the caller passed in, which may be null.
		stringBuilder.AppendLine("convert error " + stName);
	}

	/// <summary>
	/// Reads six keys in a fixed order into the given AnimeData, passing the same builder to every
	/// helper. If a helper throws, the fields read before it stay set.
	/// </summary>
	private static void ParseStruct_AnimeData_Core(Dictionary<string, object> dictionary, ref AnimeData target, ref StringBuilder stringBuilder)
	{
		ServerResponseParseHelper.ParseInt(dictionary, "id", ref target.id, ref stringBuilder);
		ServerResponseParseHelper.ParseString(dictionary, "title", ref target.title, ref stringBuilder);
		ServerResponseParseHelper.ParseInt(dictionary, "legion", ref target.legion, ref stringBuilder);
		ServerResponseParseHelper.ParseString(dictionary, "outline", ref target.outline, ref stringBuilder);
		ServerResponseParseHelper.ParseString(dictionary, "thumbnail", ref target.thumbnail, ref stringBuilder);
		ServerResponseParseHelper.ParseInt(dictionary, "pub_flg", ref target.pub_flg, ref stringBuilder);
	}

	/// <summary>
	/// Single-object form. The named field must itself be a JSON object, and target is replaced
	/// only after that check passes. A wrongly typed field therefore throws with detail 0 and
	/// leaves the caller's previous target as it was.
	/// </summary>
	public static void ParseStruct_AnimeData(Dictionary<string, object> dictionary, string stName, ref AnimeData target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			Dictionary<string, object> itemDictionary = dictionary[stName] as Dictionary<string, object>;
			if (itemDictionary == null)
			{
				throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_STRUCT, 0, "item \"" + stName + "\" is not Dictionary<string, object>");
			}
			// Building a new record, instead of filling the incoming one, keeps fields that this
			// response lacks from carrying over from an earlier parse.
			target = new AnimeData();
			ServerResponseParseHelper.ParseStruct_AnimeData_Core(itemDictionary, ref target, ref stringBuilder);
			return;
		}
		else
		{
			// Unlike the wrong-type case, absence returns normally. Callers must read the builder
			// to tell a missing record from a parsed one.
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Flat list form: code 92 for a non-list value or a non-object element, with detail index + 1
	/// giving the 1-based position of the bad element.
	/// </summary>
	public static void ParseStructArray_AnimeData(Dictionary<string, object> dictionary, string stName, ref AnimeData[] target, ref StringBuilder stringBuilder)
	{
		// An empty list here yields a zero-length array. That separates "present but empty" from
		// the missing-key case, which leaves target unchanged.
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = dictionary[stName] as List<object>;
			if (list == null)
			{
				throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_ARRAY_STRUCT, 0, "item \"" + stName + "\" is not List<object>");
			}
			// As in the jagged form, the new array reaches the caller at once. A bad element at
			// position k throws after slots 0 to k - 1 have already been filled.
			target = new AnimeData[list.Count];
			int index = 0;
			using (List<object>.Enumerator enumerator = list.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					Dictionary<string, object> itemDictionary = enumerator.Current as Dictionary<string, object>;
					if (itemDictionary == null)
					{
						// index + 1 keeps detail 0 reserved for the whole field being the wrong
						// type.
						throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_ARRAY_STRUCT, index + 1, string.Concat(new object[]
						{
							"item \"",
							stName,
							"\"[",
							index,
							"] is not Dictionary<string, object>"
						}));
					}
					// Passing ref target[index] lets _Core write straight into the slot just
					// created.
					target[index] = new AnimeData();
					ServerResponseParseHelper.ParseStruct_AnimeData_Core(itemDictionary, ref target[index], ref stringBuilder);
					index++;
				}
			}
			return;
		}
		stringBuilder.AppendLine("convert error " + stName);
	}

	/// <summary>
	/// Jagged form for AnimeData, with the same shape rules and detail scheme as the ItemData
	/// version. Outer and inner failures share the multi-array code and are told apart only by the
	/// detail value.
	/// </summary>
	public static void ParseStructArrayArray_AnimeData(Dictionary<string, object> dictionary, string stName, ref AnimeData[][] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = dictionary[stName] as List<object>;
			if (list == null)
			{
				throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, 0, "item \"" + stName + "\" is not List<object>");
			}
			// Sized from the outer list's Count, so every outer entry that is a list gets exactly
			// one row.
			target = new AnimeData[list.Count][];
			int index = 0;
			using (List<object>.Enumerator enumerator = list.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					List<object> innerList = enumerator.Current as List<object>;
					if (innerList == null)
					{
						// A non-list outer entry at index 4 gives detail 5 and a message ending in
						// "[4] is not List<object>".
						throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, index + 1, string.Concat(new object[]
						{
							"item \"",
							stName,
							"\"[",
							index,
							"] is not List<object>"
						}));
					}
					target[index] = new AnimeData[innerList.Count];
					int innerIndex = 0;
					using (List<object>.Enumerator innerEnumerator = innerList.GetEnumerator())
					{
						while (innerEnumerator.MoveNext())
						{
							Dictionary<string, object> itemDictionary = innerEnumerator.Current as Dictionary<string, object>;
							if (itemDictionary == null)
							{
								// A non-object at [0][0] gives (0 + 1) * 256 + (0 + 1) = 257, the
								// smallest detail an inner element can produce.
								throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, (innerIndex + 1) * 256 + (index + 1), string.Concat(new object[]
								{
									"item \"",
									stName,
									"\"[",
									index,
									"][",
									innerIndex,
									"] is not Dictionary<string, object>"
								}));
							}
							target[index][innerIndex] = new AnimeData();
							ServerResponseParseHelper.ParseStruct_AnimeData_Core(itemDictionary, ref target[index][innerIndex], ref stringBuilder);
							innerIndex++;
						}
					}
					// The outer index advances only after a whole row has parsed, so an inner
					// throw reports the row that was in progress.
					index++;
				}
			}
			return;
		}
		stringBuilder.AppendLine("convert error " + stName);
	}

	/// <summary>
	/// Fills member through the long-array helper and leader_index as an int. The two keys are read
	/// independently, and nothing here compares leader_index with the length of member.
	/// </summary>
	private static void ParseStruct_PartyData_Core(Dictionary<string, object> dictionary, ref PartyData target, ref StringBuilder stringBuilder)
	{
		ServerResponseParseHelper.ParseLongArray(dictionary, "member", ref target.member, ref stringBuilder);
		ServerResponseParseHelper.ParseInt(dictionary, "leader_index", ref target.leader_index, ref stringBuilder);
	}

	/// <summary>
	/// Single PartyData from the named field. It throws with detail 0 if the field is not an object
	/// and only logs if the key is absent.
	/// </summary>
	public static void ParseStruct_PartyData(Dictionary<string, object> dictionary, string stName, ref PartyData target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			Dictionary<string, object> itemDictionary = dictionary[stName] as Dictionary<string, object>;
			if (itemDictionary == null)
			{
				throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_STRUCT, 0, "item \"" + stName + "\" is not Dictionary<string, object>");
			}
			// The previous PartyData is discarded here, so a member list from an earlier parse
			// does not survive when this response omits "member".
			target = new PartyData();
			ServerResponseParseHelper.ParseStruct_PartyData_Core(itemDictionary, ref target, ref stringBuilder);
			return;
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Flat PartyData array. Every element must be an object, and each gets its own new PartyData
	/// before its two keys are read.
	/// </summary>
	public static void ParseStructArray_PartyData(Dictionary<string, object> dictionary, string stName, ref PartyData[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = dictionary[stName] as List<object>;
			if (list == null)
			{
				throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_ARRAY_STRUCT, 0, "item \"" + stName + "\" is not List<object>");
			}
			target = new PartyData[list.Count];
			int index = 0;
			using (List<object>.Enumerator enumerator = list.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					Dictionary<string, object> itemDictionary = enumerator.Current as Dictionary<string, object>;
					if (itemDictionary == null)
					{
						// If the third element is not an object, the detail is 3 and the message
						// shows position [2].
						throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_ARRAY_STRUCT, index + 1, string.Concat(new object[]
						{
							"item \"",
							stName,
							"\"[",
							index,
							"] is not Dictionary<string, object>"
						}));
					}
					target[index] = new PartyData();
					ServerResponseParseHelper.ParseStruct_PartyData_Core(itemDictionary, ref target[index], ref stringBuilder);
					index++;
				}
			}
			return;
		}
		stringBuilder.AppendLine("convert error " + stName);
	}

	/// <summary>
	/// Jagged PartyData array. It follows the same outer-list, inner-list, object nesting and the
	/// same detail packing as the other jagged forms here.
	/// </summary>
	public static void ParseStructArrayArray_PartyData(Dictionary<string, object> dictionary, string stName, ref PartyData[][] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = dictionary[stName] as List<object>;
			if (list == null)
			{
				throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, 0, "item \"" + stName + "\" is not List<object>");
			}
			// An outer list of three entries yields three rows, each still unallocated until its
			// inner list passes the type check.
			target = new PartyData[list.Count][];
			int index = 0;
			using (List<object>.Enumerator enumerator = list.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					List<object> innerList = enumerator.Current as List<object>;
					if (innerList == null)
					{
						throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, index + 1, string.Concat(new object[]
						{
							"item \"",
							stName,
							"\"[",
							index,
							"] is not List<object>"
						}));
					}
					target[index] = new PartyData[innerList.Count];
					int innerIndex = 0;
					using (List<object>.Enumerator innerEnumerator = innerList.GetEnumerator())
					{
						while (innerEnumerator.MoveNext())
						{
							Dictionary<string, object> itemDictionary = innerEnumerator.Current as Dictionary<string, object>;
							if (itemDictionary == null)
							{
								// A non-object at [1][0] gives (0 + 1) * 256 + (1 + 1) = 258.
								throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, (innerIndex + 1) * 256 + (index + 1), string.Concat(new object[]
								{
									"item \"",
									stName,
									"\"[",
									index,
									"][",
									innerIndex,
									"] is not Dictionary<string, object>"
								}));
							}
							target[index][innerIndex] = new PartyData();
							ServerResponseParseHelper.ParseStruct_PartyData_Core(itemDictionary, ref target[index][innerIndex], ref stringBuilder);
							innerIndex++;
						}
					}
					index++;
				}
			}
			return;
		}
		stringBuilder.AppendLine("convert error " + stName);
	}

	/// <summary>
	/// present_id goes through the long helper, while type, id and num are ints and message and
	/// name are strings. Keys are read in this order, so a throw partway through leaves the earlier
	/// fields filled.
	/// </summary>
	private static void ParseStruct_PresentData_Core(Dictionary<string, object> dictionary, ref PresentData target, ref StringBuilder stringBuilder)
	{
		ServerResponseParseHelper.ParseLong(dictionary, "present_id", ref target.present_id, ref stringBuilder);
		ServerResponseParseHelper.ParseString(dictionary, "message", ref target.message, ref stringBuilder);
		ServerResponseParseHelper.ParseInt(dictionary, "type", ref target.type, ref stringBuilder);
		ServerResponseParseHelper.ParseInt(dictionary, "id", ref target.id, ref stringBuilder);
		ServerResponseParseHelper.ParseInt(dictionary, "num", ref target.num, ref stringBuilder);
		ServerResponseParseHelper.ParseString(dictionary, "name", ref target.name, ref stringBuilder);
	}

	/// <summary>
	/// Single PresentData. As in every single form here, detail 0 marks the field itself being the
	/// wrong type, since there is no element position to report.
	/// </summary>
	public static void ParseStruct_PresentData(Dictionary<string, object> dictionary, string stName, ref PresentData target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			Dictionary<string, object> itemDictionary = dictionary[stName] as Dictionary<string, object>;
			if (itemDictionary == null)
			{
				throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_STRUCT, 0, "item \"" + stName + "\" is not Dictionary<string, object>");
			}
			target = new PresentData();
			ServerResponseParseHelper.ParseStruct_PresentData_Core(itemDictionary, ref target, ref stringBuilder);
			return;
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Flat PresentData array. The array length always equals the list length when parsing
	/// completes without a throw.
	/// </summary>
	public static void ParseStructArray_PresentData(Dictionary<string, object> dictionary, string stName, ref PresentData[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = dictionary[stName] as List<object>;
			if (list == null)
			{
				throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_ARRAY_STRUCT, 0, "item \"" + stName + "\" is not List<object>");
			}
			target = new PresentData[list.Count];
			int index = 0;
			using (List<object>.Enumerator enumerator = list.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					Dictionary<string, object> itemDictionary = enumerator.Current as Dictionary<string, object>;
					if (itemDictionary == null)
					{
						// Element errors start at detail 1, because the value 0 is already used
						// for the whole field being the wrong type.
						throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_ARRAY_STRUCT, index + 1, string.Concat(new object[]
						{
							"item \"",
							stName,
							"\"[",
							index,
							"] is not Dictionary<string, object>"
						}));
					}
					target[index] = new PresentData();
					ServerResponseParseHelper.ParseStruct_PresentData_Core(itemDictionary, ref target[index], ref stringBuilder);
					index++;
				}
			}
			return;
		}
		stringBuilder.AppendLine("convert error " + stName);
	}

	/// <summary>
	/// Jagged PresentData array. Inner lists may be empty, which gives zero-length rows alongside
	/// full ones.
	/// </summary>
	public static void ParseStructArrayArray_PresentData(Dictionary<string, object> dictionary, string stName, ref PresentData[][] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = dictionary[stName] as List<object>;
			if (list == null)
			{
				throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, 0, "item \"" + stName + "\" is not List<object>");
			}
			target = new PresentData[list.Count][];
			int index = 0;
			using (List<object>.Enumerator enumerator = list.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					List<object> innerList = enumerator.Current as List<object>;
					if (innerList == null)
					{
						throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, index + 1, string.Concat(new object[]
						{
							"item \"",
							stName,
							"\"[",
							index,
							"] is not List<object>"
						}));
					}
					target[index] = new PresentData[innerList.Count];
					int innerIndex = 0;
					using (List<object>.Enumerator innerEnumerator = innerList.GetEnumerator())
					{
						while (innerEnumerator.MoveNext())
						{
							Dictionary<string, object> itemDictionary = innerEnumerator.Current as Dictionary<string, object>;
							if (itemDictionary == null)
							{
								// The outer position is encoded as index + 1 so that the low part
								// is never 0, even for the first row.
								throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, (innerIndex + 1) * 256 + (index + 1), string.Concat(new object[]
								{
									"item \"",
									stName,
									"\"[",
									index,
									"][",
									innerIndex,
									"] is not Dictionary<string, object>"
								}));
							}
							target[index][innerIndex] = new PresentData();
							ServerResponseParseHelper.ParseStruct_PresentData_Core(itemDictionary, ref target[index][innerIndex], ref stringBuilder);
							innerIndex++;
						}
					}
					index++;
				}
			}
			return;
		}
		stringBuilder.AppendLine("convert error " + stName);
	}

	/// <summary>
	/// Reads type, id and num as ints. The lineup and quest parsers below reuse this method, so a
	/// change here alters how their nested prizes are read as well.
	/// </summary>
	private static void ParseStruct_PrizeData_Core(Dictionary<string, object> dictionary, ref PrizeData target, ref StringBuilder stringBuilder)
	{
		ServerResponseParseHelper.ParseInt(dictionary, "type", ref target.type, ref stringBuilder);
		ServerResponseParseHelper.ParseInt(dictionary, "id", ref target.id, ref stringBuilder);
		ServerResponseParseHelper.ParseInt(dictionary, "num", ref target.num, ref stringBuilder);
	}

	/// <summary>
	/// Single PrizeData. QuestData_Core calls it for "prize"; if that key is missing the quest
	/// parse continues, and the quest's prize keeps the value a new QuestData starts with.
	/// </summary>
	public static void ParseStruct_PrizeData(Dictionary<string, object> dictionary, string stName, ref PrizeData target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			Dictionary<string, object> itemDictionary = dictionary[stName] as Dictionary<string, object>;
			if (itemDictionary == null)
			{
				throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_STRUCT, 0, "item \"" + stName + "\" is not Dictionary<string, object>");
			}
			target = new PrizeData();
			ServerResponseParseHelper.ParseStruct_PrizeData_Core(itemDictionary, ref target, ref stringBuilder);
			return;
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Flat PrizeData array. MedalShopLineupData_Core calls it for "prize_list", so a malformed
	/// prize list throws the array-struct code out through the lineup parse and any wrapper around
	/// it.
	/// </summary>
	public static void ParseStructArray_PrizeData(Dictionary<string, object> dictionary, string stName, ref PrizeData[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = dictionary[stName] as List<object>;
			if (list == null)
			{
				throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_ARRAY_STRUCT, 0, "item \"" + stName + "\" is not List<object>");
			}
			target = new PrizeData[list.Count];
			int index = 0;
			using (List<object>.Enumerator enumerator = list.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					Dictionary<string, object> itemDictionary = enumerator.Current as Dictionary<string, object>;
					if (itemDictionary == null)
					{
						// Inside a nested call, this detail counts positions within prize_list,
						// not within the outer collection being parsed.
						throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_ARRAY_STRUCT, index + 1, string.Concat(new object[]
						{
							"item \"",
							stName,
							"\"[",
							index,
							"] is not Dictionary<string, object>"
						}));
					}
					target[index] = new PrizeData();
					ServerResponseParseHelper.ParseStruct_PrizeData_Core(itemDictionary, ref target[index], ref stringBuilder);
					index++;
				}
			}
			return;
		}
		stringBuilder.AppendLine("convert error " + stName);
	}

	/// <summary>
	/// Jagged PrizeData array, built and checked the same way as the other jagged forms in this
	/// class.
	/// </summary>
	public static void ParseStructArrayArray_PrizeData(Dictionary<string, object> dictionary, string stName, ref PrizeData[][] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = dictionary[stName] as List<object>;
			if (list == null)
			{
				throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, 0, "item \"" + stName + "\" is not List<object>");
			}
			target = new PrizeData[list.Count][];
			int index = 0;
			using (List<object>.Enumerator enumerator = list.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					List<object> innerList = enumerator.Current as List<object>;
					if (innerList == null)
					{
						throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, index + 1, string.Concat(new object[]
						{
							"item \"",
							stName,
							"\"[",
							index,
							"] is not List<object>"
						}));
					}
					target[index] = new PrizeData[innerList.Count];
					int innerIndex = 0;
					using (List<object>.Enumerator innerEnumerator = innerList.GetEnumerator())
					{
						while (innerEnumerator.MoveNext())
						{
							Dictionary<string, object> itemDictionary = innerEnumerator.Current as Dictionary<string, object>;
							if (itemDictionary == null)
							{
								// Example: the second inner entry of the first row gives 2 * 256 +
								// 1 = 513.
								throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, (innerIndex + 1) * 256 + (index + 1), string.Concat(new object[]
								{
									"item \"",
									stName,
									"\"[",
									index,
									"][",
									innerIndex,
									"] is not Dictionary<string, object>"
								}));
							}
							target[index][innerIndex] = new PrizeData();
							ServerResponseParseHelper.ParseStruct_PrizeData_Core(itemDictionary, ref target[index][innerIndex], ref stringBuilder);
							innerIndex++;
						}
					}
					index++;
				}
			}
			return;
		}
		stringBuilder.AppendLine("convert error " + stName);
	}

	/// <summary>
	/// Reads eight keys in order. prize_list comes seventh, so if it throws, title through price
	/// are already set and remain_count is never read.
	/// </summary>
	private static void ParseStruct_MedalShopLineupData_Core(Dictionary<string, object> dictionary, ref MedalShopLineupData target, ref StringBuilder stringBuilder)
	{
		ServerResponseParseHelper.ParseString(dictionary, "title", ref target.title, ref stringBuilder);
		ServerResponseParseHelper.ParseInt(dictionary, "medal_shop_id", ref target.medal_shop_id, ref stringBuilder);
		ServerResponseParseHelper.ParseInt(dictionary, "pvp_rank", ref target.pvp_rank, ref stringBuilder);
		ServerResponseParseHelper.ParseInt(dictionary, "tab_type", ref target.tab_type, ref stringBuilder);
		ServerResponseParseHelper.ParseString(dictionary, "sales_msg", ref target.sales_msg, ref stringBuilder);
		ServerResponseParseHelper.ParseInt(dictionary, "price", ref target.price, ref stringBuilder);
		// Hands over this entry's own dictionary and the same builder, so a missing prize_list is
		// logged under that key name with no hint of which lineup entry lacked it.
		ServerResponseParseHelper.ParseStructArray_PrizeData(dictionary, "prize_list", ref target.prize_list, ref stringBuilder);
		ServerResponseParseHelper.ParseInt(dictionary, "remain_count", ref target.remain_count, ref stringBuilder);
	}

	/// <summary>
	/// Single lineup entry. Its nested prize list is rebuilt as part of the fresh record, so prizes
	/// from an earlier parse never remain.
	/// </summary>
	public static void ParseStruct_MedalShopLineupData(Dictionary<string, object> dictionary, string stName, ref MedalShopLineupData target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			Dictionary<string, object> itemDictionary = dictionary[stName] as Dictionary<string, object>;
			if (itemDictionary == null)
			{
				throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_STRUCT, 0, "item \"" + stName + "\" is not Dictionary<string, object>");
			}
			target = new MedalShopLineupData();
			ServerResponseParseHelper.ParseStruct_MedalShopLineupData_Core(itemDictionary, ref target, ref stringBuilder);
			return;
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Flat lineup array. Each element runs the full lineup parse, including its prize list, before
	/// the next element is examined.
	/// </summary>
	public static void ParseStructArray_MedalShopLineupData(Dictionary<string, object> dictionary, string stName, ref MedalShopLineupData[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = dictionary[stName] as List<object>;
			if (list == null)
			{
				throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_ARRAY_STRUCT, 0, "item \"" + stName + "\" is not List<object>");
			}
			target = new MedalShopLineupData[list.Count];
			int index = 0;
			using (List<object>.Enumerator enumerator = list.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					Dictionary<string, object> itemDictionary = enumerator.Current as Dictionary<string, object>;
					if (itemDictionary == null)
					{
						// Only a non-object at this level uses this detail. A failure inside an
						// element's prize_list throws with that inner list's own code and position
						// instead.
						throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_ARRAY_STRUCT, index + 1, string.Concat(new object[]
						{
							"item \"",
							stName,
							"\"[",
							index,
							"] is not Dictionary<string, object>"
						}));
					}
					target[index] = new MedalShopLineupData();
					ServerResponseParseHelper.ParseStruct_MedalShopLineupData_Core(itemDictionary, ref target[index], ref stringBuilder);
					index++;
				}
			}
			return;
		}
		stringBuilder.AppendLine("convert error " + stName);
	}

	/// <summary>
	/// Jagged lineup array. A throw from a nested prize list leaves the current row partly filled,
	/// just like a failure at this level.
	/// </summary>
	public static void ParseStructArrayArray_MedalShopLineupData(Dictionary<string, object> dictionary, string stName, ref MedalShopLineupData[][] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = dictionary[stName] as List<object>;
			if (list == null)
			{
				throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, 0, "item \"" + stName + "\" is not List<object>");
			}
			target = new MedalShopLineupData[list.Count][];
			int index = 0;
			using (List<object>.Enumerator enumerator = list.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					List<object> innerList = enumerator.Current as List<object>;
					if (innerList == null)
					{
						throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, index + 1, string.Concat(new object[]
						{
							"item \"",
							stName,
							"\"[",
							index,
							"] is not List<object>"
						}));
					}
					target[index] = new MedalShopLineupData[innerList.Count];
					int innerIndex = 0;
					using (List<object>.Enumerator innerEnumerator = innerList.GetEnumerator())
					{
						while (innerEnumerator.MoveNext())
						{
							Dictionary<string, object> itemDictionary = innerEnumerator.Current as Dictionary<string, object>;
							if (itemDictionary == null)
							{
								// For a lineup at [0][1], a non-object gives 2 * 256 + 1 = 513.
								throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, (innerIndex + 1) * 256 + (index + 1), string.Concat(new object[]
								{
									"item \"",
									stName,
									"\"[",
									index,
									"][",
									innerIndex,
									"] is not Dictionary<string, object>"
								}));
							}
							target[index][innerIndex] = new MedalShopLineupData();
							ServerResponseParseHelper.ParseStruct_MedalShopLineupData_Core(itemDictionary, ref target[index][innerIndex], ref stringBuilder);
							innerIndex++;
						}
					}
					index++;
				}
			}
			return;
		}
		stringBuilder.AppendLine("convert error " + stName);
	}

	/// <summary>
	/// Reads next_exp, exp and rank as three independent ints. No step here checks how exp relates
	/// to next_exp.
	/// </summary>
	private static void ParseStruct_PvpRankData_Core(Dictionary<string, object> dictionary, ref PvpRankData target, ref StringBuilder stringBuilder)
	{
		ServerResponseParseHelper.ParseInt(dictionary, "next_exp", ref target.next_exp, ref stringBuilder);
		ServerResponseParseHelper.ParseInt(dictionary, "exp", ref target.exp, ref stringBuilder);
		ServerResponseParseHelper.ParseInt(dictionary, "rank", ref target.rank, ref stringBuilder);
	}

	/// <summary>
	/// Single PvpRankData from the named field, following the usual rule: missing keys are logged,
	/// and wrongly typed fields throw detail 0.
	/// </summary>
	public static void ParseStruct_PvpRankData(Dictionary<string, object> dictionary, string stName, ref PvpRankData target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			Dictionary<string, object> itemDictionary = dictionary[stName] as Dictionary<string, object>;
			if (itemDictionary == null)
			{
				throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_STRUCT, 0, "item \"" + stName + "\" is not Dictionary<string, object>");
			}
			target = new PvpRankData();
			ServerResponseParseHelper.ParseStruct_PvpRankData_Core(itemDictionary, ref target, ref stringBuilder);
			return;
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Flat PvpRankData array. An empty list is accepted and produces an empty array.
	/// </summary>
	public static void ParseStructArray_PvpRankData(Dictionary<string, object> dictionary, string stName, ref PvpRankData[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = dictionary[stName] as List<object>;
			if (list == null)
			{
				throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_ARRAY_STRUCT, 0, "item \"" + stName + "\" is not List<object>");
			}
			target = new PvpRankData[list.Count];
			int index = 0;
			using (List<object>.Enumerator enumerator = list.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					Dictionary<string, object> itemDictionary = enumerator.Current as Dictionary<string, object>;
					if (itemDictionary == null)
					{
						throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_ARRAY_STRUCT, index + 1, string.Concat(new object[]
						{
							"item \"",
							stName,
							"\"[",
							index,
							"] is not Dictionary<string, object>"
						}));
					}
					target[index] = new PvpRankData();
					ServerResponseParseHelper.ParseStruct_PvpRankData_Core(itemDictionary, ref target[index], ref stringBuilder);
					index++;
				}
			}
			return;
		}
		stringBuilder.AppendLine("convert error " + stName);
	}

	/// <summary>
	/// Jagged PvpRankData array. Each row's length comes from its own inner list, and no
	/// rectangular shape is enforced.
	/// </summary>
	public static void ParseStructArrayArray_PvpRankData(Dictionary<string, object> dictionary, string stName, ref PvpRankData[][] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = dictionary[stName] as List<object>;
			if (list == null)
			{
				throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, 0, "item \"" + stName + "\" is not List<object>");
			}
			target = new PvpRankData[list.Count][];
			int index = 0;
			using (List<object>.Enumerator enumerator = list.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					List<object> innerList = enumerator.Current as List<object>;
					if (innerList == null)
					{
						throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, index + 1, string.Concat(new object[]
						{
							"item \"",
							stName,
							"\"[",
							index,
							"] is not List<object>"
						}));
					}
					target[index] = new PvpRankData[innerList.Count];
					int innerIndex = 0;
					using (List<object>.Enumerator innerEnumerator = innerList.GetEnumerator())
					{
						while (innerEnumerator.MoveNext())
						{
							Dictionary<string, object> itemDictionary = innerEnumerator.Current as Dictionary<string, object>;
							if (itemDictionary == null)
							{
								// A non-object at [3][0] gives 1 * 256 + 4 = 260.
								throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, (innerIndex + 1) * 256 + (index + 1), string.Concat(new object[]
								{
									"item \"",
									stName,
									"\"[",
									index,
									"][",
									innerIndex,
									"] is not Dictionary<string, object>"
								}));
							}
							target[index][innerIndex] = new PvpRankData();
							ServerResponseParseHelper.ParseStruct_PvpRankData_Core(itemDictionary, ref target[index][innerIndex], ref stringBuilder);
							innerIndex++;
						}
					}
					index++;
				}
			}
			return;
		}
		stringBuilder.AppendLine("convert error " + stName);
	}

	/// <summary>
	/// Reads nineteen keys in order. The flags is_new, is_open and is_clear go through the sbyte
	/// helper, end through the long helper, and limit_id through the int-array helper. The nested
	/// mission list and prize come last, so a throw there leaves every scalar field already set.
	/// </summary>
	private static void ParseStruct_QuestData_Core(Dictionary<string, object> dictionary, ref QuestData target, ref StringBuilder stringBuilder)
	{
		ServerResponseParseHelper.ParseInt(dictionary, "quest_id", ref target.quest_id, ref stringBuilder);
		ServerResponseParseHelper.ParseString(dictionary, "name", ref target.name, ref stringBuilder);
		ServerResponseParseHelper.ParseInt(dictionary, "type", ref target.type, ref stringBuilder);
		ServerResponseParseHelper.ParseInt(dictionary, "place_id", ref target.place_id, ref stringBuilder);
		ServerResponseParseHelper.ParseInt(dictionary, "chapter", ref target.chapter, ref stringBuilder);
		ServerResponseParseHelper.ParseInt(dictionary, "sequence", ref target.sequence, ref stringBuilder);
		ServerResponseParseHelper.ParseInt(dictionary, "step_now", ref target.step_now, ref stringBuilder);
		ServerResponseParseHelper.ParseInt(dictionary, "step_max", ref target.step_max, ref stringBuilder);
		ServerResponseParseHelper.ParseInt(dictionary, "limit_type", ref target.limit_type, ref stringBuilder);
		ServerResponseParseHelper.ParseIntArray(dictionary, "limit_id", ref target.limit_id, ref stringBuilder);
		ServerResponseParseHelper.ParseInt(dictionary, "character_id", ref target.character_id, ref stringBuilder);
		ServerResponseParseHelper.ParseInt(dictionary, "ap", ref target.ap, ref stringBuilder);
		ServerResponseParseHelper.ParseInt(dictionary, "level", ref target.level, ref stringBuilder);
		ServerResponseParseHelper.ParseSbyte(dictionary, "is_new", ref target.is_new, ref stringBuilder);
		ServerResponseParseHelper.ParseSbyte(dictionary, "is_open", ref target.is_open, ref stringBuilder);
		ServerResponseParseHelper.ParseSbyte(dictionary, "is_clear", ref target.is_clear, ref stringBuilder);
		ServerResponseParseHelper.ParseLong(dictionary, "end", ref target.end, ref stringBuilder);
		// Recurses through another struct-array parser with the same builder. Its failures surface
		// with that parser's own error code.
		ServerResponseParseHelper.ParseStructArray_Mission(dictionary, "mission", ref target.mission, ref stringBuilder);
		// prize is a single object here, unlike the prize_list array of lineup entries. A
		// non-object value throws the plain struct code with detail 0.
		ServerResponseParseHelper.ParseStruct_PrizeData(dictionary, "prize", ref target.prize, ref stringBuilder);
	}

	/// <summary>
	/// Single QuestData. A throw from its nested prize or mission field escapes from this call even
	/// though the quest field itself is a valid object.
	/// </summary>
	public static void ParseStruct_QuestData(Dictionary<string, object> dictionary, string stName, ref QuestData target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			Dictionary<string, object> itemDictionary = dictionary[stName] as Dictionary<string, object>;
			if (itemDictionary == null)
			{
				throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_STRUCT, 0, "item \"" + stName + "\" is not Dictionary<string, object>");
			}
			// The new QuestData ensures that mission and prize from an earlier parse never survive
			// a response that omits them.
			target = new QuestData();
			ServerResponseParseHelper.ParseStruct_QuestData_Core(itemDictionary, ref target, ref stringBuilder);
			return;
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Flat QuestData array. Each element recurses into its mission and prize fields, so the code
	/// and detail of a thrown exception may describe a nested field rather than a position in this
	/// list.
	/// </summary>
	public static void ParseStructArray_QuestData(Dictionary<string, object> dictionary, string stName, ref QuestData[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = dictionary[stName] as List<object>;
			if (list == null)
			{
				throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_ARRAY_STRUCT, 0, "item \"" + stName + "\" is not List<object>");
			}
			target = new QuestData[list.Count];
			int index = 0;
			using (List<object>.Enumerator enumerator = list.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					Dictionary<string, object> itemDictionary = enumerator.Current as Dictionary<string, object>;
					if (itemDictionary == null)
					{
						// If element [5] is not an object, the detail is 6. That applies only at
						// this level, not to nested failures.
						throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_ARRAY_STRUCT, index + 1, string.Concat(new object[]
						{
							"item \"",
							stName,
							"\"[",
							index,
							"] is not Dictionary<string, object>"
						}));
					}
					// The slot is initialised before _Core runs, so a nested throw leaves this
					// element partly filled in the caller's array.
					target[index] = new QuestData();
					ServerResponseParseHelper.ParseStruct_QuestData_Core(itemDictionary, ref target[index], ref stringBuilder);
					index++;
				}
			}
			return;
		}
		stringBuilder.AppendLine("convert error " + stName);
	}
}
