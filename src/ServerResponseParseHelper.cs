/*
 * Turns JSON that has already been decoded into Dictionary<string, object> and List<object> trees
 * into typed records, one record type at a time. For each type, a private Core method copies named
 * keys into the fields of an instance that already exists. Public wrappers look up a key and check
 * its shape, then create fresh instances and call Core for a single object, a list of objects or a
 * list of lists. A missing key only appends a "convert error" line to the shared StringBuilder,
 * while a value of the wrong shape throws JSONFormatException with an error code and a position.
 * AbilityBase nests AbilityEffectBase, which nests AbilityEffectLevelData, through the array
 * wrappers.
 */
using System.Text;
using System.Collections.Generic;

// ServerResponseParseHelper
public partial class ServerResponseParseHelper
{
	/// <summary>
	/// Fills the two string fields of a MessageBase that the caller has already created, reading
	/// the keys "id" and "message". It neither creates the instance nor checks the dictionary, so
	/// callers must pass a non-null dictionary and a constructed target, as the three public
	/// wrappers below do.
	/// </summary>
	private static void ParseStruct_MessageBase_Core(Dictionary<string, object> dictionary,
		ref MessageBase target, ref StringBuilder stringBuilder)
	{
		// Each field is read by its own call, so the absence of one key does not stop the next
		// field from being read; the same StringBuilder is passed on to every helper.
		ParseString(dictionary, "id", ref target.id, ref stringBuilder);
		ParseString(dictionary, "message", ref target.message, ref stringBuilder);
	}

	/// <summary>
	/// Reads the object stored under stName into target, with three outcomes: the key is absent, so
	/// target is untouched and "convert error &lt;stName&gt;" is appended; the value is present but
	/// not a dictionary, so JSONFormatException is thrown with position 0; otherwise target is
	/// replaced by a new MessageBase filled by the Core method.
	/// </summary>
	public static void ParseStruct_MessageBase(Dictionary<string, object> dictionary, string stName,
		ref MessageBase target, ref StringBuilder stringBuilder)
	{
		// The key is tested before indexing because the Dictionary indexer throws
		// KeyNotFoundException for an absent key; the test turns absence into a logged line
		// instead.
		if(dictionary.ContainsKey(stName))
		{
			// The as cast yields null both for a value of another type and for a JSON null, so a
			// key that is present but null throws instead of being logged as missing.
			var item = dictionary[stName] as Dictionary<string, object>;
			if(item == null)
				throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_STRUCT, 0, "item \"" + stName + "\" is not Dictionary<string, object>");
			// A new instance is assigned before parsing, so no field values from whatever target
			// held earlier survive; if Core throws partway, target keeps this partly filled
			// instance.
			target = new MessageBase();
			ParseStruct_MessageBase_Core(item, ref target, ref stringBuilder);
		}
		else
			stringBuilder.AppendLine("convert error " + stName);
	}
	
	/// <summary>
	/// Reads a JSON array of objects under stName into a new MessageBase array whose length equals
	/// the list count, so an empty list gives a zero-length array rather than leaving target as it
	/// was.
	/// </summary>
	public static void ParseStructArray_MessageBase(Dictionary<string, object> dictionary, string stName,
		ref MessageBase[] target, ref StringBuilder stringBuilder)
	{
		if(dictionary.ContainsKey(stName))
		{
			// Only a List<object> passes this cast; a single object, a scalar or a JSON null
			// stored under stName throws with position 0.
			var itemArray = dictionary[stName] as List<object>;
			if(itemArray == null)
				throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_ARRAY_STRUCT, 0, "item \"" + stName + "\" is not List<object>");
			// The array is assigned to target before any element is checked, so if the element at
			// index 3 is not an object, target is left holding elements 0 to 2 filled and the rest
			// unset.
			target = new MessageBase[itemArray.Count];
			int index = 0;
			// foreach walks the list in order, so index is the position in both the source list
			// and the target array.
			foreach(var item in itemArray)
			{
				var itemDictionary = item as Dictionary<string, object>;
				// Element positions in the exception are one-based so that 0 stays reserved for
				// the outer value; a bad element at index 4 reports 5.
				if(itemDictionary == null)
					throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_ARRAY_STRUCT, index + 1, "item \"" + stName + "\"[" + index + "] is not Dictionary<string, object>");
				target[index] = new MessageBase();
				// Passing ref target[index] lets Core write directly into the array slot that was
				// just given a fresh instance.
				ParseStruct_MessageBase_Core(itemDictionary, ref target[index], ref stringBuilder);
				index++;
			}
		}
		else
			stringBuilder.AppendLine("convert error " + stName);
	}
	
	/// <summary>
	/// Reads a list of lists of objects into a jagged array. Each inner array is sized from its own
	/// list, so rows may differ in length, and an empty inner list gives a zero-length row.
	/// </summary>
	public static void ParseStructArrayArray_MessageBase(Dictionary<string, object> dictionary, string stName,
		ref MessageBase[][] target, ref StringBuilder stringBuilder)
	{
		if(dictionary.ContainsKey(stName))
		{
			var itemArrayArray = dictionary[stName] as List<object>;
			if(itemArrayArray == null)
				throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, 0, "item \"" + stName + "\" is not List<object>");
			// The outer array is assigned to target before any row is checked, so a later
			// exception leaves the rows already built in place and the remaining rows null.
			target = new MessageBase[itemArrayArray.Count][];
			int index = 0;
			foreach(var itemArray in itemArrayArray)
			{
				var innerList = itemArray as List<object>;
				// A row that is not a list reports only its one-based row number, the same scheme
				// the single-level array uses for elements.
				if(innerList == null)
					throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, index + 1, "item \"" + stName + "\"[" + index + "] is not List<object>");
				target[index] = new MessageBase[innerList.Count];
				int innerIndex = 0;
				foreach(var item in innerList)
				{
					var itemDictionary = item as Dictionary<string, object>;
					// For a bad object inside a row, the position packs both indices as
					// (innerIndex + 1) * 256 + (index + 1). For row index 2 and column innerIndex
					// 1 this is 2 * 256 + 3 = 515; dividing 515 by 256 gives 2, the column plus
					// one, and the remainder 3 is the row plus one, which holds while the row
					// number stays below 256.
					if(itemDictionary == null)
						throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, (innerIndex + 1) * 256 + (index + 1), "item \"" + stName + "\"[" + index + "][" + innerIndex + "] is not Dictionary<string, object>");
					target[index][innerIndex] = new MessageBase();
					ParseStruct_MessageBase_Core(itemDictionary, ref target[index][innerIndex], ref stringBuilder);
					// innerIndex is declared inside the outer loop, so it restarts at 0 for every
					// row.
					innerIndex++;
				}
				index++;
			}
		}
		else
			stringBuilder.AppendLine("convert error " + stName);
	}

	/// <summary>
	/// Copies a character's fields from flat keys of the same names. Ints, longs, strings and int
	/// arrays each go through their own helper, so each field's declared type must match the helper
	/// chosen here; drama_id is the one field read as a long.
	/// </summary>
	private static void ParseStruct_CharacterBase_Core(Dictionary<string, object> dictionary,
		ref CharacterBase target, ref StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "base_id", ref target.base_id, ref stringBuilder);
		ParseString(dictionary, "full_name", ref target.full_name, ref stringBuilder);
		ParseString(dictionary, "name", ref target.name, ref stringBuilder);
		ParseString(dictionary, "profile", ref target.profile, ref stringBuilder);
		ParseInt(dictionary, "sd_chara_id", ref target.sd_chara_id, ref stringBuilder);
		ParseInt(dictionary, "combine_group_id", ref target.combine_group_id, ref stringBuilder);
		ParseInt(dictionary, "deck_group_id", ref target.deck_group_id, ref stringBuilder);
		ParseInt(dictionary, "rarity", ref target.rarity, ref stringBuilder);
		ParseInt(dictionary, "cost", ref target.cost, ref stringBuilder);
		ParseInt(dictionary, "gender", ref target.gender, ref stringBuilder);
		ParseInt(dictionary, "job_type", ref target.job_type, ref stringBuilder);
		ParseInt(dictionary, "legion", ref target.legion, ref stringBuilder);
		ParseInt(dictionary, "max_level", ref target.max_level, ref stringBuilder);
		ParseInt(dictionary, "max_skill_lv", ref target.max_skill_lv, ref stringBuilder);
		ParseInt(dictionary, "max_friendship_lv", ref target.max_friendship_lv, ref stringBuilder);
		ParseInt(dictionary, "max_slot", ref target.max_slot, ref stringBuilder);
		ParseInt(dictionary, "max_hp", ref target.max_hp, ref stringBuilder);
		ParseInt(dictionary, "max_atk", ref target.max_atk, ref stringBuilder);
		ParseInt(dictionary, "max_def", ref target.max_def, ref stringBuilder);
		ParseInt(dictionary, "max_rec", ref target.max_rec, ref stringBuilder);
		ParseInt(dictionary, "max_guts", ref target.max_guts, ref stringBuilder);
		ParseInt(dictionary, "not_base", ref target.not_base, ref stringBuilder);
		ParseInt(dictionary, "not_battle", ref target.not_battle, ref stringBuilder);
		ParseInt(dictionary, "not_material", ref target.not_material, ref stringBuilder);
		ParseInt(dictionary, "not_sell", ref target.not_sell, ref stringBuilder);
		// evolution_id is read as one int array in a single call instead of going through a
		// struct-array wrapper, since its elements are plain numbers rather than objects.
		ParseIntArray(dictionary, "evolution_id", ref target.evolution_id, ref stringBuilder);
		ParseInt(dictionary, "skill_id", ref target.skill_id, ref stringBuilder);
		ParseInt(dictionary, "ability_id_1", ref target.ability_id_1, ref stringBuilder);
		ParseInt(dictionary, "ability_id_2", ref target.ability_id_2, ref stringBuilder);
		ParseInt(dictionary, "friendship_ability_id", ref target.friendship_ability_id, ref stringBuilder);
		ParseInt(dictionary, "quest_id_1", ref target.quest_id_1, ref stringBuilder);
		ParseInt(dictionary, "quest_id_2", ref target.quest_id_2, ref stringBuilder);
		ParseLong(dictionary, "drama_id", ref target.drama_id, ref stringBuilder);
		ParseString(dictionary, "character_voice", ref target.character_voice, ref stringBuilder);
		ParseString(dictionary, "voice_id", ref target.voice_id, ref stringBuilder);
		ParseInt(dictionary, "is_album", ref target.is_album, ref stringBuilder);
	}

	/// <summary>
	/// Same absent, wrong-shape and replace outcomes as the MessageBase wrapper, finishing with the
	/// CharacterBase Core method.
	/// </summary>
	public static void ParseStruct_CharacterBase(Dictionary<string, object> dictionary, string stName,
		ref CharacterBase target, ref StringBuilder stringBuilder)
	{
		if(dictionary.ContainsKey(stName))
		{
			var item = dictionary[stName] as Dictionary<string, object>;
			if(item == null)
				throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_STRUCT, 0, "item \"" + stName + "\" is not Dictionary<string, object>");
			target = new CharacterBase();
			ParseStruct_CharacterBase_Core(item, ref target, ref stringBuilder);
		}
		else
			stringBuilder.AppendLine("convert error " + stName);
	}
	
	public static void ParseStructArray_CharacterBase(Dictionary<string, object> dictionary, string stName,
		ref CharacterBase[] target, ref StringBuilder stringBuilder)
	{
		if(dictionary.ContainsKey(stName))
		{
			var itemArray = dictionary[stName] as List<object>;
			if(itemArray == null)
				throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_ARRAY_STRUCT, 0, "item \"" + stName + "\" is not List<object>");
			// The array length comes from the list count, so a list of 5 objects yields
			// CharacterBase[5] even if parsing stops early at a bad element.
			target = new CharacterBase[itemArray.Count];
			int index = 0;
			foreach(var item in itemArray)
			{
				var itemDictionary = item as Dictionary<string, object>;
				if(itemDictionary == null)
					throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_ARRAY_STRUCT, index + 1, "item \"" + stName + "\"[" + index + "] is not Dictionary<string, object>");
				target[index] = new CharacterBase();
				ParseStruct_CharacterBase_Core(itemDictionary, ref target[index], ref stringBuilder);
				index++;
			}
		}
		else
			stringBuilder.AppendLine("convert error " + stName);
	}
	
	/// <summary>
	/// Jagged form for characters, with the same row sizing and packed error positions as the
	/// MessageBase version.
	/// </summary>
	public static void ParseStructArrayArray_CharacterBase(Dictionary<string, object> dictionary, string stName,
		ref CharacterBase[][] target, ref StringBuilder stringBuilder)
	{
		if(dictionary.ContainsKey(stName))
		{
			var itemArrayArray = dictionary[stName] as List<object>;
			if(itemArrayArray == null)
				throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, 0, "item \"" + stName + "\" is not List<object>");
			target = new CharacterBase[itemArrayArray.Count][];
			int index = 0;
			foreach(var itemArray in itemArrayArray)
			{
				var innerList = itemArray as List<object>;
				if(innerList == null)
					throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, index + 1, "item \"" + stName + "\"[" + index + "] is not List<object>");
				target[index] = new CharacterBase[innerList.Count];
				int innerIndex = 0;
				foreach(var item in innerList)
				{
					var itemDictionary = item as Dictionary<string, object>;
					if(itemDictionary == null)
						throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, (innerIndex + 1) * 256 + (index + 1), "item \"" + stName + "\"[" + index + "][" + innerIndex + "] is not Dictionary<string, object>");
					target[index][innerIndex] = new CharacterBase();
					ParseStruct_CharacterBase_Core(itemDictionary, ref target[index][innerIndex], ref stringBuilder);
					innerIndex++;
				}
				index++;
			}
		}
		else
			stringBuilder.AppendLine("convert error " + stName);
	}

	/// <summary>
	/// Reads the ability's own fields and then its "effect" list. Through that nested call, this
	/// Core method reaches two levels down, into AbilityEffectBase and then AbilityEffectLevelData,
	/// and a JSONFormatException from either level passes out through this method unchanged.
	/// </summary>
	private static void ParseStruct_AbilityBase_Core(Dictionary<string, object> dictionary,
		ref AbilityBase target, ref StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "ability_id", ref target.ability_id, ref stringBuilder);
		ParseInt(dictionary, "type", ref target.type, ref stringBuilder);
		ParseString(dictionary, "name", ref target.name, ref stringBuilder);
		ParseString(dictionary, "text", ref target.text, ref stringBuilder);
		ParseInt(dictionary, "trigger_type", ref target.trigger_type, ref stringBuilder);
		ParseInt(dictionary, "trigger_condition", ref target.trigger_condition, ref stringBuilder);
		// The nested wrapper sees only this ability's dictionary, so a missing "effect" key logs
		// "convert error effect" without the parent's name, and a malformed effect reports its own
		// index rather than the ability's.
		ParseStructArray_AbilityEffectBase(dictionary, "effect", ref target.effect, ref stringBuilder);
	}

	public static void ParseStruct_AbilityBase(Dictionary<string, object> dictionary, string stName,
		ref AbilityBase target, ref StringBuilder stringBuilder)
	{
		if(dictionary.ContainsKey(stName))
		{
			var item = dictionary[stName] as Dictionary<string, object>;
			if(item == null)
				throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_STRUCT, 0, "item \"" + stName + "\" is not Dictionary<string, object>");
			// If Core throws from deep inside the effect list, target has already been replaced,
			// so the caller is left with a partly filled AbilityBase.
			target = new AbilityBase();
			ParseStruct_AbilityBase_Core(item, ref target, ref stringBuilder);
		}
		else
			stringBuilder.AppendLine("convert error " + stName);
	}
	
	public static void ParseStructArray_AbilityBase(Dictionary<string, object> dictionary, string stName,
		ref AbilityBase[] target, ref StringBuilder stringBuilder)
	{
		if(dictionary.ContainsKey(stName))
		{
			var itemArray = dictionary[stName] as List<object>;
			if(itemArray == null)
				throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_ARRAY_STRUCT, 0, "item \"" + stName + "\" is not List<object>");
			// Each element parsed here runs its whole effect and level_data nesting before the
			// next element starts, so log lines from nested keys appear grouped by ability in list
			// order.
			target = new AbilityBase[itemArray.Count];
			int index = 0;
			foreach(var item in itemArray)
			{
				var itemDictionary = item as Dictionary<string, object>;
				if(itemDictionary == null)
					throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_ARRAY_STRUCT, index + 1, "item \"" + stName + "\"[" + index + "] is not Dictionary<string, object>");
				target[index] = new AbilityBase();
				ParseStruct_AbilityBase_Core(itemDictionary, ref target[index], ref stringBuilder);
				index++;
			}
		}
		else
			stringBuilder.AppendLine("convert error " + stName);
	}
	
	/// <summary>
	/// Jagged form for abilities; each inner object still carries its own nested effect arrays,
	/// making three levels of lists below a single row entry.
	/// </summary>
	public static void ParseStructArrayArray_AbilityBase(Dictionary<string, object> dictionary, string stName,
		ref AbilityBase[][] target, ref StringBuilder stringBuilder)
	{
		if(dictionary.ContainsKey(stName))
		{
			var itemArrayArray = dictionary[stName] as List<object>;
			if(itemArrayArray == null)
				throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, 0, "item \"" + stName + "\" is not List<object>");
			target = new AbilityBase[itemArrayArray.Count][];
			int index = 0;
			foreach(var itemArray in itemArrayArray)
			{
				var innerList = itemArray as List<object>;
				if(innerList == null)
					throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, index + 1, "item \"" + stName + "\"[" + index + "] is not List<object>");
				target[index] = new AbilityBase[innerList.Count];
				int innerIndex = 0;
				foreach(var item in innerList)
				{
					var itemDictionary = item as Dictionary<string, object>;
					if(itemDictionary == null)
						throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, (innerIndex + 1) * 256 + (index + 1), "item \"" + stName + "\"[" + index + "][" + innerIndex + "] is not Dictionary<string, object>");
					target[index][innerIndex] = new AbilityBase();
					ParseStruct_AbilityBase_Core(itemDictionary, ref target[index][innerIndex], ref stringBuilder);
					innerIndex++;
				}
				index++;
			}
		}
		else
			stringBuilder.AppendLine("convert error " + stName);
	}

	/// <summary>
	/// Reads effect_type and then the level_data list; each entry becomes an AbilityEffectLevelData
	/// through the array wrapper, so an effect with an empty level_data list gets a zero-length
	/// array.
	/// </summary>
	private static void ParseStruct_AbilityEffectBase_Core(Dictionary<string, object> dictionary,
		ref AbilityEffectBase target, ref StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "effect_type", ref target.effect_type, ref stringBuilder);
		ParseStructArray_AbilityEffectLevelData(dictionary, "level_data", ref target.level_data, ref stringBuilder);
	}

	/// <summary>
	/// Same three outcomes as the other single-object wrappers, applied to AbilityEffectBase.
	/// </summary>
	public static void ParseStruct_AbilityEffectBase(Dictionary<string, object> dictionary, string stName,
		ref AbilityEffectBase target, ref StringBuilder stringBuilder)
	{
		if(dictionary.ContainsKey(stName))
		{
			var item = dictionary[stName] as Dictionary<string, object>;
			if(item == null)
				throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_STRUCT, 0, "item \"" + stName + "\" is not Dictionary<string, object>");
			target = new AbilityEffectBase();
			ParseStruct_AbilityEffectBase_Core(item, ref target, ref stringBuilder);
		}
		else
			stringBuilder.AppendLine("convert error " + stName);
	}
	
	/// <summary>
	/// AbilityBase calls this wrapper with the key "effect"; its position numbers count effects
	/// inside one ability, starting at 1.
	/// </summary>
	public static void ParseStructArray_AbilityEffectBase(Dictionary<string, object> dictionary, string stName,
		ref AbilityEffectBase[] target, ref StringBuilder stringBuilder)
	{
		if(dictionary.ContainsKey(stName))
		{
			var itemArray = dictionary[stName] as List<object>;
			if(itemArray == null)
				throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_ARRAY_STRUCT, 0, "item \"" + stName + "\" is not List<object>");
			target = new AbilityEffectBase[itemArray.Count];
			int index = 0;
			foreach(var item in itemArray)
			{
				var itemDictionary = item as Dictionary<string, object>;
				if(itemDictionary == null)
					throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_ARRAY_STRUCT, index + 1, "item \"" + stName + "\"[" + index + "] is not Dictionary<string, object>");
				target[index] = new AbilityEffectBase();
				ParseStruct_AbilityEffectBase_Core(itemDictionary, ref target[index], ref stringBuilder);
				index++;
			}
		}
		else
			stringBuilder.AppendLine("convert error " + stName);
	}
	
	/// <summary>
	/// Jagged form for effects, with the same packed (inner + 1) * 256 + (outer + 1) positions for
	/// bad objects.
	/// </summary>
	public static void ParseStructArrayArray_AbilityEffectBase(Dictionary<string, object> dictionary, string stName,
		ref AbilityEffectBase[][] target, ref StringBuilder stringBuilder)
	{
		if(dictionary.ContainsKey(stName))
		{
			var itemArrayArray = dictionary[stName] as List<object>;
			if(itemArrayArray == null)
				throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, 0, "item \"" + stName + "\" is not List<object>");
			target = new AbilityEffectBase[itemArrayArray.Count][];
			int index = 0;
			foreach(var itemArray in itemArrayArray)
			{
				var innerList = itemArray as List<object>;
				if(innerList == null)
					throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, index + 1, "item \"" + stName + "\"[" + index + "] is not List<object>");
				target[index] = new AbilityEffectBase[innerList.Count];
				int innerIndex = 0;
				foreach(var item in innerList)
				{
					var itemDictionary = item as Dictionary<string, object>;
					if(itemDictionary == null)
						throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, (innerIndex + 1) * 256 + (index + 1), "item \"" + stName + "\"[" + index + "][" + innerIndex + "] is not Dictionary<string, object>");
					target[index][innerIndex] = new AbilityEffectBase();
					ParseStruct_AbilityEffectBase_Core(itemDictionary, ref target[index][innerIndex], ref stringBuilder);
					innerIndex++;
				}
				index++;
			}
		}
		else
			stringBuilder.AppendLine("convert error " + stName);
	}

	/// <summary>
	/// Last level of the nesting: level and probability are plain ints and param is an int array,
	/// with no further object lookups.
	/// </summary>
	private static void ParseStruct_AbilityEffectLevelData_Core(Dictionary<string, object> dictionary,
		ref AbilityEffectLevelData target, ref StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "level", ref target.level, ref stringBuilder);
		ParseInt(dictionary, "probability", ref target.probability, ref stringBuilder);
		ParseIntArray(dictionary, "param", ref target.param, ref stringBuilder);
	}

	/// <summary>
	/// Same three outcomes as the other single-object wrappers, applied to AbilityEffectLevelData.
	/// </summary>
	public static void ParseStruct_AbilityEffectLevelData(Dictionary<string, object> dictionary, string stName,
		ref AbilityEffectLevelData target, ref StringBuilder stringBuilder)
	{
		if(dictionary.ContainsKey(stName))
		{
			var item = dictionary[stName] as Dictionary<string, object>;
			if(item == null)
				throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_STRUCT, 0, "item \"" + stName + "\" is not Dictionary<string, object>");
			target = new AbilityEffectLevelData();
			ParseStruct_AbilityEffectLevelData_Core(item, ref target, ref stringBuilder);
		}
		else
			stringBuilder.AppendLine("convert error " + stName);
	}
	
	/// <summary>
	/// AbilityEffectBase calls this wrapper with the key "level_data"; a bad entry there reports
	/// its index within that one effect.
	/// </summary>
	public static void ParseStructArray_AbilityEffectLevelData(Dictionary<string, object> dictionary, string stName,
		ref AbilityEffectLevelData[] target, ref StringBuilder stringBuilder)
	{
		if(dictionary.ContainsKey(stName))
		{
			var itemArray = dictionary[stName] as List<object>;
			if(itemArray == null)
				throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_ARRAY_STRUCT, 0, "item \"" + stName + "\" is not List<object>");
			target = new AbilityEffectLevelData[itemArray.Count];
			int index = 0;
			foreach(var item in itemArray)
			{
				var itemDictionary = item as Dictionary<string, object>;
				if(itemDictionary == null)
					throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_ARRAY_STRUCT, index + 1, "item \"" + stName + "\"[" + index + "] is not Dictionary<string, object>");
				target[index] = new AbilityEffectLevelData();
				ParseStruct_AbilityEffectLevelData_Core(itemDictionary, ref target[index], ref stringBuilder);
				index++;
			}
		}
		else
			stringBuilder.AppendLine("convert error " + stName);
	}
	
	/// <summary>
	/// Jagged form for level data, with the same row sizing and packed error positions as the other
	/// jagged wrappers.
	/// </summary>
	public static void ParseStructArrayArray_AbilityEffectLevelData(Dictionary<string, object> dictionary, string stName,
		ref AbilityEffectLevelData[][] target, ref StringBuilder stringBuilder)
	{
		if(dictionary.ContainsKey(stName))
		{
			var itemArrayArray = dictionary[stName] as List<object>;
			if(itemArrayArray == null)
				throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, 0, "item \"" + stName + "\" is not List<object>");
			target = new AbilityEffectLevelData[itemArrayArray.Count][];
			int index = 0;
			foreach(var itemArray in itemArrayArray)
			{
				var innerList = itemArray as List<object>;
				if(innerList == null)
					throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, index + 1, "item \"" + stName + "\"[" + index + "] is not List<object>");
				target[index] = new AbilityEffectLevelData[innerList.Count];
				int innerIndex = 0;
				foreach(var item in innerList)
				{
					var itemDictionary = item as Dictionary<string, object>;
					if(itemDictionary == null)
						throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, (innerIndex + 1) * 256 + (index + 1), "item \"" + stName + "\"[" + index + "][" + innerIndex + "] is not Dictionary<string, object>");
					target[index][innerIndex] = new AbilityEffectLevelData();
					ParseStruct_AbilityEffectLevelData_Core(itemDictionary, ref target[index][innerIndex], ref stringBuilder);
					innerIndex++;
				}
				index++;
			}
		}
		else
			stringBuilder.AppendLine("convert error " + stName);
	}

	/// <summary>
	/// Flat record with no nesting: seven ints and two strings, each read from a key of the same
	/// name.
	/// </summary>
	private static void ParseStruct_BattlepieceBase_Core(Dictionary<string, object> dictionary,
		ref BattlepieceBase target, ref StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "base_id", ref target.base_id, ref stringBuilder);
		ParseInt(dictionary, "icon_type", ref target.icon_type, ref stringBuilder);
		ParseString(dictionary, "name", ref target.name, ref stringBuilder);
		ParseInt(dictionary, "max_level", ref target.max_level, ref stringBuilder);
		ParseInt(dictionary, "effect_timing", ref target.effect_timing, ref stringBuilder);
		ParseInt(dictionary, "consume_timing", ref target.consume_timing, ref stringBuilder);
		ParseInt(dictionary, "rate", ref target.rate, ref stringBuilder);
		ParseInt(dictionary, "rarity", ref target.rarity, ref stringBuilder);
		ParseString(dictionary, "text", ref target.text, ref stringBuilder);
	}

	/// <summary>
	/// Same three outcomes as the other single-object wrappers, applied to BattlepieceBase.
	/// </summary>
	public static void ParseStruct_BattlepieceBase(Dictionary<string, object> dictionary, string stName,
		ref BattlepieceBase target, ref StringBuilder stringBuilder)
	{
		if(dictionary.ContainsKey(stName))
		{
			var item = dictionary[stName] as Dictionary<string, object>;
			if(item == null)
				throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_STRUCT, 0, "item \"" + stName + "\" is not Dictionary<string, object>");
			target = new BattlepieceBase();
			ParseStruct_BattlepieceBase_Core(item, ref target, ref stringBuilder);
		}
		else
			stringBuilder.AppendLine("convert error " + stName);
	}
	
	/// <summary>
	/// List form for BattlepieceBase; the length and the one-based error positions follow the
	/// MessageBase array wrapper.
	/// </summary>
	public static void ParseStructArray_BattlepieceBase(Dictionary<string, object> dictionary, string stName,
		ref BattlepieceBase[] target, ref StringBuilder stringBuilder)
	{
		if(dictionary.ContainsKey(stName))
		{
			var itemArray = dictionary[stName] as List<object>;
			if(itemArray == null)
				throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_ARRAY_STRUCT, 0, "item \"" + stName + "\" is not List<object>");
			target = new BattlepieceBase[itemArray.Count];
			int index = 0;
			foreach(var item in itemArray)
			{
				var itemDictionary = item as Dictionary<string, object>;
				if(itemDictionary == null)
					throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_ARRAY_STRUCT, index + 1, "item \"" + stName + "\"[" + index + "] is not Dictionary<string, object>");
				target[index] = new BattlepieceBase();
				ParseStruct_BattlepieceBase_Core(itemDictionary, ref target[index], ref stringBuilder);
				index++;
			}
		}
		else
			stringBuilder.AppendLine("convert error " + stName);
	}
	
	/// <summary>
	/// Jagged form for BattlepieceBase, with rows sized independently and bad objects reported by
	/// packed position.
	/// </summary>
	public static void ParseStructArrayArray_BattlepieceBase(Dictionary<string, object> dictionary, string stName,
		ref BattlepieceBase[][] target, ref StringBuilder stringBuilder)
	{
		if(dictionary.ContainsKey(stName))
		{
			var itemArrayArray = dictionary[stName] as List<object>;
			if(itemArrayArray == null)
				throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, 0, "item \"" + stName + "\" is not List<object>");
			target = new BattlepieceBase[itemArrayArray.Count][];
			int index = 0;
			foreach(var itemArray in itemArrayArray)
			{
				var innerList = itemArray as List<object>;
				if(innerList == null)
					throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, index + 1, "item \"" + stName + "\"[" + index + "] is not List<object>");
				target[index] = new BattlepieceBase[innerList.Count];
				int innerIndex = 0;
				foreach(var item in innerList)
				{
					var itemDictionary = item as Dictionary<string, object>;
					if(itemDictionary == null)
						throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, (innerIndex + 1) * 256 + (index + 1), "item \"" + stName + "\"[" + index + "][" + innerIndex + "] is not Dictionary<string, object>");
					target[index][innerIndex] = new BattlepieceBase();
					ParseStruct_BattlepieceBase_Core(itemDictionary, ref target[index][innerIndex], ref stringBuilder);
					innerIndex++;
				}
				index++;
			}
		}
		else
			stringBuilder.AppendLine("convert error " + stName);
	}

	/// <summary>
	/// Flat record: three ints and two strings, each read from a key of the same name.
	/// </summary>
	private static void ParseStruct_SkillBase_Core(Dictionary<string, object> dictionary,
		ref SkillBase target, ref StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "skill_id", ref target.skill_id, ref stringBuilder);
		ParseString(dictionary, "name", ref target.name, ref stringBuilder);
		ParseString(dictionary, "text", ref target.text, ref stringBuilder);
		ParseInt(dictionary, "skill_cost", ref target.skill_cost, ref stringBuilder);
		ParseInt(dictionary, "skill_power", ref target.skill_power, ref stringBuilder);
	}

	/// <summary>
	/// Same three outcomes as the other single-object wrappers, applied to SkillBase.
	/// </summary>
	public static void ParseStruct_SkillBase(Dictionary<string, object> dictionary, string stName,
		ref SkillBase target, ref StringBuilder stringBuilder)
	{
		if(dictionary.ContainsKey(stName))
		{
			var item = dictionary[stName] as Dictionary<string, object>;
			if(item == null)
				throw new JSONFormatException(JSONFormatException.ERRCODE_PARSE_STRUCT, 0, "item \"" + stName + "\" is not Dictionary<string, object>");
			target = new SkillBase();
			ParseStruct_SkillBase_Core(item, ref target, ref stringBuilder);
		}
		else
			stringBuilder.AppendLine("convert error " + stName);
	}

}
