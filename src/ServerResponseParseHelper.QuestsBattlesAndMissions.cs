/*
 * Converts JSON that has already been decoded into Dictionary<string, object> and List<object>
 * trees into quest, quest display, battle, enemy wave, battle character and mission objects. Each
 * type has a private _Core method that copies named keys into a target's fields. Public wrappers
 * look up stName and hand the Core a single nested dictionary, a list of dictionaries, or a list
 * of lists of dictionaries. Cores call the wrappers of other types, so one battle entry is filled
 * in a single recursive pass through missions, waves and characters. A missing key is only logged
 * to the shared StringBuilder, while a value of the wrong shape throws JSONFormatException.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public partial class ServerResponseParseHelper
{
	/// <summary>
	/// Reads dictionary[stName] as a jagged array: the outer list becomes target's rows and each
	/// inner list becomes one row of QuestData. Every element is filled by
	/// ParseStruct_QuestData_Core. An absent key is logged and leaves target as the caller passed
	/// it; an empty outer or inner list yields a zero-length array with no log entry.
	/// </summary>
	public static void ParseStructArrayArray_QuestData(Dictionary<string, object> dictionary, string stName, ref QuestData[][] target, ref StringBuilder stringBuilder)
	{
		// An absent key is not an error here, so optional response items can be skipped while
		// parsing of the enclosing object continues.
		if(dictionary.ContainsKey(stName))
		{
			List<object> rootList = dictionary[stName] as List<object>;
			// The as cast gives null both for a JSON null and for any non-list value, so both
			// cases throw; position 0 marks the top-level item itself rather than an element.
			if(rootList == null) throw new JSONFormatException((int)JSONFormatException.ExceptionType.ST_STRUCTARRAYARRAYFORMATERROR, 0, "item \"" + stName + "\" is not List<object>");
			// target is replaced before any element is checked, and because it is a ref parameter,
			// the caller's variable already holds this array if a later element throws. Rows
			// before the bad one are then filled and the rest keep the array's default contents.
			target = new QuestData[rootList.Count][];
			int rootIndex = 0;
			// foreach gives no index, so rootIndex is counted by hand and advanced only after the
			// row is finished; it serves both as the array slot and in the error positions.
			foreach(object childRootElement in rootList)
			{
				List<object> childRootList = childRootElement as List<object>;
				// For outer elements the position is rootIndex + 1, so element 0 reports 1 and the
				// value 0 stays reserved for the top-level item.
				if(childRootList == null) throw new JSONFormatException((int)JSONFormatException.ExceptionType.ST_STRUCTARRAYARRAYFORMATERROR, rootIndex + 1, "item \"" + stName + "\"[" + rootIndex + "] is not List<object>");
				// Each row is sized from its own inner list, so rows may differ in length;
				// [[a,b],[c]] gives rows of length 2 and 1.
				target[rootIndex] = new QuestData[childRootList.Count];
				int childRootIndex = 0;
				foreach(object childChildRootElement in childRootList)
				{
					Dictionary<string, object> childChildRootDictionary = childChildRootElement as Dictionary<string, object>;
					// Both indices are packed into one number, inner index times 0x100 plus the
					// outer index, each offset by one: element [2][5] reports (5 + 1) * 256 + (2 +
					// 1) = 1539.
					if(childChildRootDictionary == null) throw new JSONFormatException((int)JSONFormatException.ExceptionType.ST_STRUCTARRAYARRAYFORMATERROR, (childRootIndex + 1) * 0x100 + (rootIndex + 1), "item \"" + stName + "\"[" + rootIndex + "][" + childRootIndex + "] is not Dictionary<string, object>");
					// A fresh object is stored before the Core runs, so the Core always writes
					// into a new instance and never into one left over from an earlier parse.
					target[rootIndex][childRootIndex] = new QuestData();
					ParseStruct_QuestData_Core(childChildRootDictionary, ref target[rootIndex][childRootIndex], ref stringBuilder);
					childRootIndex ++;
				}
				rootIndex ++;
			}
		}
		else
		{
			// Only the missing key's name is appended; the StringBuilder collects such lines from
			// every nested call, so one log covers the whole response.
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	/// <summary>
	/// Reads the integer quest_id and the nested quest_show_info object. The nested read goes
	/// through the public QuestShowInfo wrapper, so a missing quest_show_info is logged, while a
	/// non-object value throws ST_STRUCTFORMATERROR.
	/// </summary>
	private static void ParseStruct_OpenQuestShowInfo_Core(Dictionary<string, object> dictionary, ref OpenQuestShowInfo target, ref StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "quest_id", ref target.quest_id, ref stringBuilder);
		ParseStruct_QuestShowInfo(dictionary, "quest_show_info", ref target.quest_show_info, ref stringBuilder);
	}
	/// <summary>
	/// Reads dictionary[stName] as one nested object; it is the single-object form of the same
	/// pattern the array readers use, and ends in the same Core.
	/// </summary>
	public static void ParseStruct_OpenQuestShowInfo(Dictionary<string, object> dictionary, string stName, ref OpenQuestShowInfo target, ref StringBuilder stringBuilder)
	{
		if(dictionary.ContainsKey(stName))
		{
			Dictionary<string, object> childDictionary = dictionary[stName] as Dictionary<string, object>;
			// Position is always 0 here because a single struct has no element index to report.
			if(childDictionary == null) throw new JSONFormatException((int)JSONFormatException.ExceptionType.ST_STRUCTFORMATERROR, 0, "item \"" + stName + "\" is not Dictionary<string, object>");
			// target is replaced only after the shape check passes, so a wrong-shaped value throws
			// with the caller's old object still in place.
			target = new OpenQuestShowInfo();
			ParseStruct_OpenQuestShowInfo_Core(childDictionary, ref target, ref stringBuilder);
		}
		else
		{
			// Nothing is assigned on this branch, so the caller keeps whatever target held before,
			// which may be null.
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	/// <summary>
	/// Turns a list of objects into an OpenQuestShowInfo array of the same length and order,
	/// parsing each entry with the shared Core.
	/// </summary>
	public static void ParseStructArray_OpenQuestShowInfo(Dictionary<string, object> dictionary, string stName, ref OpenQuestShowInfo[] target, ref StringBuilder stringBuilder)
	{
		if(dictionary.ContainsKey(stName))
		{
			List<object> rootList = dictionary[stName] as List<object>;
			// ST_STRUCTARRAYFORMATERROR distinguishes a bad flat list from a bad single struct or
			// jagged list in the exception's type code.
			if(rootList == null) throw new JSONFormatException((int)JSONFormatException.ExceptionType.ST_STRUCTARRAYFORMATERROR, 0, "item \"" + stName + "\" is not List<object>");
			// As with the jagged reader, the new array is visible to the caller through ref at
			// once, so a throw at element n leaves elements 0 to n-1 filled.
			target = new OpenQuestShowInfo[rootList.Count];
			int rootIndex = 0;
			foreach(object rootElement in rootList)
			{
				Dictionary<string, object> childDictionary = rootElement as Dictionary<string, object>;
				// A nested list or a bare number in the list throws here, with position rootIndex
				// + 1; the third element reports 3.
				if(childDictionary == null) throw new JSONFormatException((int)JSONFormatException.ExceptionType.ST_STRUCTARRAYFORMATERROR, rootIndex + 1, "item \"" + stName + "\"[" + rootIndex + "] is not Dictionary<string, object>");
				target[rootIndex] = new OpenQuestShowInfo();
				// Passing the array slot by ref lets the Core fill the stored element in place,
				// whether the type is a class or a struct.
				ParseStruct_OpenQuestShowInfo_Core(childDictionary, ref target[rootIndex], ref stringBuilder);
				rootIndex ++;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	/// <summary>
	/// Jagged counterpart for OpenQuestShowInfo; every inner element goes through the same Core as
	/// the single and flat forms, so all three stay consistent when fields are added there.
	/// </summary>
	public static void ParseStructArrayArray_OpenQuestShowInfo(Dictionary<string, object> dictionary, string stName, ref OpenQuestShowInfo[][] target, ref StringBuilder stringBuilder)
	{
		if(dictionary.ContainsKey(stName))
		{
			List<object> rootList = dictionary[stName] as List<object>;
			if(rootList == null) throw new JSONFormatException((int)JSONFormatException.ExceptionType.ST_STRUCTARRAYARRAYFORMATERROR, 0, "item \"" + stName + "\" is not List<object>");
			target = new OpenQuestShowInfo[rootList.Count][];
			int rootIndex = 0;
			foreach(object childRootElement in rootList)
			{
				List<object> childRootList = childRootElement as List<object>;
				if(childRootList == null) throw new JSONFormatException((int)JSONFormatException.ExceptionType.ST_STRUCTARRAYARRAYFORMATERROR, rootIndex + 1, "item \"" + stName + "\"[" + rootIndex + "] is not List<object>");
				target[rootIndex] = new OpenQuestShowInfo[childRootList.Count];
				int childRootIndex = 0;
				foreach(object childChildRootElement in childRootList)
				{
					Dictionary<string, object> childChildRootDictionary = childChildRootElement as Dictionary<string, object>;
					// Outer index 0, inner index 1 gives (1 + 1) * 0x100 + (0 + 1) = 513.
					if(childChildRootDictionary == null) throw new JSONFormatException((int)JSONFormatException.ExceptionType.ST_STRUCTARRAYARRAYFORMATERROR, (childRootIndex + 1) * 0x100 + (rootIndex + 1), "item \"" + stName + "\"[" + rootIndex + "][" + childRootIndex + "] is not Dictionary<string, object>");
					target[rootIndex][childRootIndex] = new OpenQuestShowInfo();
					ParseStruct_OpenQuestShowInfo_Core(childChildRootDictionary, ref target[rootIndex][childRootIndex], ref stringBuilder);
					childRootIndex ++;
				}
				rootIndex ++;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	/// <summary>
	/// Copies three display strings; it has no nested objects, so this Core never throws on its
	/// own, and any missing key is handled by ParseString.
	/// </summary>
	private static void ParseStruct_QuestShowInfo_Core(Dictionary<string, object> dictionary, ref QuestShowInfo target, ref StringBuilder stringBuilder)
	{
		ParseString(dictionary, "area_name", ref target.area_name, ref stringBuilder);
		ParseString(dictionary, "place_name", ref target.place_name, ref stringBuilder);
		ParseString(dictionary, "quest_name", ref target.quest_name, ref stringBuilder);
	}
	/// <summary>
	/// Used by the OpenQuestShowInfo Core for its quest_show_info key, as well as directly by
	/// callers.
	/// </summary>
	public static void ParseStruct_QuestShowInfo(Dictionary<string, object> dictionary, string stName, ref QuestShowInfo target, ref StringBuilder stringBuilder)
	{
		if(dictionary.ContainsKey(stName))
		{
			Dictionary<string, object> childDictionary = dictionary[stName] as Dictionary<string, object>;
			if(childDictionary == null) throw new JSONFormatException((int)JSONFormatException.ExceptionType.ST_STRUCTFORMATERROR, 0, "item \"" + stName + "\" is not Dictionary<string, object>");
			target = new QuestShowInfo();
			ParseStruct_QuestShowInfo_Core(childDictionary, ref target, ref stringBuilder);
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	/// <summary>
	/// Flat list form for QuestShowInfo; an empty list produces an empty array rather than leaving
	/// target unchanged.
	/// </summary>
	public static void ParseStructArray_QuestShowInfo(Dictionary<string, object> dictionary, string stName, ref QuestShowInfo[] target, ref StringBuilder stringBuilder)
	{
		if(dictionary.ContainsKey(stName))
		{
			List<object> rootList = dictionary[stName] as List<object>;
			if(rootList == null) throw new JSONFormatException((int)JSONFormatException.ExceptionType.ST_STRUCTARRAYFORMATERROR, 0, "item \"" + stName + "\" is not List<object>");
			target = new QuestShowInfo[rootList.Count];
			int rootIndex = 0;
			foreach(object rootElement in rootList)
			{
				Dictionary<string, object> childDictionary = rootElement as Dictionary<string, object>;
				// Only dictionaries are accepted as elements; a string element such as a bare
				// quest name throws with the 1-based position.
				if(childDictionary == null) throw new JSONFormatException((int)JSONFormatException.ExceptionType.ST_STRUCTARRAYFORMATERROR, rootIndex + 1, "item \"" + stName + "\"[" + rootIndex + "] is not Dictionary<string, object>");
				target[rootIndex] = new QuestShowInfo();
				ParseStruct_QuestShowInfo_Core(childDictionary, ref target[rootIndex], ref stringBuilder);
				rootIndex ++;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	/// <summary>
	/// Jagged form for QuestShowInfo; an inner list that is not a list throws at rootIndex + 1
	/// before any of its elements are read.
	/// </summary>
	public static void ParseStructArrayArray_QuestShowInfo(Dictionary<string, object> dictionary, string stName, ref QuestShowInfo[][] target, ref StringBuilder stringBuilder)
	{
		if(dictionary.ContainsKey(stName))
		{
			List<object> rootList = dictionary[stName] as List<object>;
			if(rootList == null) throw new JSONFormatException((int)JSONFormatException.ExceptionType.ST_STRUCTARRAYARRAYFORMATERROR, 0, "item \"" + stName + "\" is not List<object>");
			target = new QuestShowInfo[rootList.Count][];
			int rootIndex = 0;
			foreach(object childRootElement in rootList)
			{
				List<object> childRootList = childRootElement as List<object>;
				if(childRootList == null) throw new JSONFormatException((int)JSONFormatException.ExceptionType.ST_STRUCTARRAYARRAYFORMATERROR, rootIndex + 1, "item \"" + stName + "\"[" + rootIndex + "] is not List<object>");
				target[rootIndex] = new QuestShowInfo[childRootList.Count];
				int childRootIndex = 0;
				foreach(object childChildRootElement in childRootList)
				{
					Dictionary<string, object> childChildRootDictionary = childChildRootElement as Dictionary<string, object>;
					// Same packed position as elsewhere: element [3][0] reports (0 + 1) * 256 + (3
					// + 1) = 260.
					if(childChildRootDictionary == null) throw new JSONFormatException((int)JSONFormatException.ExceptionType.ST_STRUCTARRAYARRAYFORMATERROR, (childRootIndex + 1) * 0x100 + (rootIndex + 1), "item \"" + stName + "\"[" + rootIndex + "][" + childRootIndex + "] is not Dictionary<string, object>");
					target[rootIndex][childRootIndex] = new QuestShowInfo();
					ParseStruct_QuestShowInfo_Core(childChildRootDictionary, ref target[rootIndex][childRootIndex], ref stringBuilder);
					childRootIndex ++;
				}
				rootIndex ++;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	/// <summary>
	/// Fills one battle setup from scalar keys and four nested lists. Fields are read in this fixed
	/// order, so log lines for missing keys appear in this order, and a malformed nested list
	/// throws only after the fields above it have been written into target.
	/// </summary>
	private static void ParseStruct_BattleInformation_Core(Dictionary<string, object> dictionary, ref BattleInformation target, ref StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "quest_id", ref target.quest_id, ref stringBuilder);
		ParseInt(dictionary, "quest_pattern", ref target.quest_pattern, ref stringBuilder);
		ParseString(dictionary, "quest_name", ref target.quest_name, ref stringBuilder);
		ParseInt(dictionary, "battle_type", ref target.battle_type, ref stringBuilder);
		ParseString(dictionary, "bgm_name", ref target.bgm_name, ref stringBuilder);
		ParseString(dictionary, "boss_bgm_name", ref target.boss_bgm_name, ref stringBuilder);
		ParseInt(dictionary, "background_id", ref target.background_id, ref stringBuilder);
		ParseString(dictionary, "tips", ref target.tips, ref stringBuilder);
		ParseInt(dictionary, "rule_timelimit", ref target.rule_timelimit, ref stringBuilder);
		// Each nested reader replaces its field only when the key is present; an absent mission
		// list leaves target.mission as constructed and adds a log line.
		ParseStructArray_Mission(dictionary, "mission", ref target.mission, ref stringBuilder);
		// Each wave is itself a dictionary holding an enemy list, so this descends two levels,
		// waves then characters, through the EnemyWave Core.
		ParseStructArray_EnemyWave(dictionary, "enemy_wave", ref target.enemy_wave, ref stringBuilder);
		// The party uses the same character reader as the enemies of each wave, so both sides
		// carry identical fields.
		ParseStructArray_BattleCharacterData(dictionary, "party", ref target.party, ref stringBuilder);
		ParseStructArray_BattlepieceBattleData(dictionary, "battlepiece", ref target.battlepiece, ref stringBuilder);
		ParseInt(dictionary, "battlepiece_drop_rate", ref target.battlepiece_drop_rate, ref stringBuilder);
		ParseInt(dictionary, "is_init_skill_gauge_full", ref target.is_init_skill_gauge_full, ref stringBuilder);
	}
	/// <summary>
	/// Single-object wrapper for a battle; a wrong-shaped value throws before the fresh
	/// BattleInformation is assigned.
	/// </summary>
	public static void ParseStruct_BattleInformation(Dictionary<string, object> dictionary, string stName, ref BattleInformation target, ref StringBuilder stringBuilder)
	{
		if(dictionary.ContainsKey(stName))
		{
			Dictionary<string, object> childDictionary = dictionary[stName] as Dictionary<string, object>;
			if(childDictionary == null) throw new JSONFormatException((int)JSONFormatException.ExceptionType.ST_STRUCTFORMATERROR, 0, "item \"" + stName + "\" is not Dictionary<string, object>");
			// Creating a new object first means fields whose keys are absent keep the constructor
			// defaults, not values from an earlier battle.
			target = new BattleInformation();
			ParseStruct_BattleInformation_Core(childDictionary, ref target, ref stringBuilder);
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	/// <summary>
	/// Flat list form for battles; each entry runs the full recursive Core, including its missions,
	/// waves and party.
	/// </summary>
	public static void ParseStructArray_BattleInformation(Dictionary<string, object> dictionary, string stName, ref BattleInformation[] target, ref StringBuilder stringBuilder)
	{
		if(dictionary.ContainsKey(stName))
		{
			List<object> rootList = dictionary[stName] as List<object>;
			if(rootList == null) throw new JSONFormatException((int)JSONFormatException.ExceptionType.ST_STRUCTARRAYFORMATERROR, 0, "item \"" + stName + "\" is not List<object>");
			// The array length comes from the list count, so list order on the wire is kept as
			// array order.
			target = new BattleInformation[rootList.Count];
			int rootIndex = 0;
			foreach(object rootElement in rootList)
			{
				Dictionary<string, object> childDictionary = rootElement as Dictionary<string, object>;
				if(childDictionary == null) throw new JSONFormatException((int)JSONFormatException.ExceptionType.ST_STRUCTARRAYFORMATERROR, rootIndex + 1, "item \"" + stName + "\"[" + rootIndex + "] is not Dictionary<string, object>");
				target[rootIndex] = new BattleInformation();
				ParseStruct_BattleInformation_Core(childDictionary, ref target[rootIndex], ref stringBuilder);
				rootIndex ++;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	/// <summary>
	/// Jagged form for battles; each inner list is read fully, including the nested lists inside
	/// every battle, before the next outer row starts.
	/// </summary>
	public static void ParseStructArrayArray_BattleInformation(Dictionary<string, object> dictionary, string stName, ref BattleInformation[][] target, ref StringBuilder stringBuilder)
	{
		if(dictionary.ContainsKey(stName))
		{
			List<object> rootList = dictionary[stName] as List<object>;
			if(rootList == null) throw new JSONFormatException((int)JSONFormatException.ExceptionType.ST_STRUCTARRAYARRAYFORMATERROR, 0, "item \"" + stName + "\" is not List<object>");
			target = new BattleInformation[rootList.Count][];
			int rootIndex = 0;
			foreach(object childRootElement in rootList)
			{
				List<object> childRootList = childRootElement as List<object>;
				if(childRootList == null) throw new JSONFormatException((int)JSONFormatException.ExceptionType.ST_STRUCTARRAYARRAYFORMATERROR, rootIndex + 1, "item \"" + stName + "\"[" + rootIndex + "] is not List<object>");
				target[rootIndex] = new BattleInformation[childRootList.Count];
				int childRootIndex = 0;
				foreach(object childChildRootElement in childRootList)
				{
					Dictionary<string, object> childChildRootDictionary = childChildRootElement as Dictionary<string, object>;
					// Inner position uses the high part and outer the low part: element [0][0]
					// reports 257, not 0, so it cannot be confused with the top-level item.
					if(childChildRootDictionary == null) throw new JSONFormatException((int)JSONFormatException.ExceptionType.ST_STRUCTARRAYARRAYFORMATERROR, (childRootIndex + 1) * 0x100 + (rootIndex + 1), "item \"" + stName + "\"[" + rootIndex + "][" + childRootIndex + "] is not Dictionary<string, object>");
					target[rootIndex][childRootIndex] = new BattleInformation();
					ParseStruct_BattleInformation_Core(childChildRootDictionary, ref target[rootIndex][childRootIndex], ref stringBuilder);
					childRootIndex ++;
				}
				rootIndex ++;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	/// <summary>
	/// A wave holds only its enemy list, parsed with the character array reader; a wave dictionary
	/// without an enemy key is logged and its enemy field stays as constructed.
	/// </summary>
	private static void ParseStruct_EnemyWave_Core(Dictionary<string, object> dictionary, ref EnemyWave target, ref StringBuilder stringBuilder)
	{
		ParseStructArray_BattleCharacterData(dictionary, "enemy", ref target.enemy, ref stringBuilder);
	}
	/// <summary>
	/// Single-object wrapper for one wave; the fresh EnemyWave is assigned only after the value has
	/// proved to be a dictionary.
	/// </summary>
	public static void ParseStruct_EnemyWave(Dictionary<string, object> dictionary, string stName, ref EnemyWave target, ref StringBuilder stringBuilder)
	{
		if(dictionary.ContainsKey(stName))
		{
			Dictionary<string, object> childDictionary = dictionary[stName] as Dictionary<string, object>;
			if(childDictionary == null) throw new JSONFormatException((int)JSONFormatException.ExceptionType.ST_STRUCTFORMATERROR, 0, "item \"" + stName + "\" is not Dictionary<string, object>");
			target = new EnemyWave();
			ParseStruct_EnemyWave_Core(childDictionary, ref target, ref stringBuilder);
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	/// <summary>
	/// Used by the BattleInformation Core for its enemy_wave key; the list order gives the order of
	/// waves in the array.
	/// </summary>
	public static void ParseStructArray_EnemyWave(Dictionary<string, object> dictionary, string stName, ref EnemyWave[] target, ref StringBuilder stringBuilder)
	{
		if(dictionary.ContainsKey(stName))
		{
			List<object> rootList = dictionary[stName] as List<object>;
			if(rootList == null) throw new JSONFormatException((int)JSONFormatException.ExceptionType.ST_STRUCTARRAYFORMATERROR, 0, "item \"" + stName + "\" is not List<object>");
			// An empty enemy_wave list yields a zero-length array, which is distinct from the key
			// being absent, where nothing is assigned.
			target = new EnemyWave[rootList.Count];
			int rootIndex = 0;
			foreach(object rootElement in rootList)
			{
				Dictionary<string, object> childDictionary = rootElement as Dictionary<string, object>;
				if(childDictionary == null) throw new JSONFormatException((int)JSONFormatException.ExceptionType.ST_STRUCTARRAYFORMATERROR, rootIndex + 1, "item \"" + stName + "\"[" + rootIndex + "] is not Dictionary<string, object>");
				target[rootIndex] = new EnemyWave();
				ParseStruct_EnemyWave_Core(childDictionary, ref target[rootIndex], ref stringBuilder);
				rootIndex ++;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	/// <summary>
	/// Jagged form for waves; each element still descends into its enemy list, so a bad enemy entry
	/// throws from the character reader with that reader's own positions.
	/// </summary>
	public static void ParseStructArrayArray_EnemyWave(Dictionary<string, object> dictionary, string stName, ref EnemyWave[][] target, ref StringBuilder stringBuilder)
	{
		if(dictionary.ContainsKey(stName))
		{
			List<object> rootList = dictionary[stName] as List<object>;
			if(rootList == null) throw new JSONFormatException((int)JSONFormatException.ExceptionType.ST_STRUCTARRAYARRAYFORMATERROR, 0, "item \"" + stName + "\" is not List<object>");
			target = new EnemyWave[rootList.Count][];
			int rootIndex = 0;
			foreach(object childRootElement in rootList)
			{
				List<object> childRootList = childRootElement as List<object>;
				if(childRootList == null) throw new JSONFormatException((int)JSONFormatException.ExceptionType.ST_STRUCTARRAYARRAYFORMATERROR, rootIndex + 1, "item \"" + stName + "\"[" + rootIndex + "] is not List<object>");
				target[rootIndex] = new EnemyWave[childRootList.Count];
				int childRootIndex = 0;
				foreach(object childChildRootElement in childRootList)
				{
					Dictionary<string, object> childChildRootDictionary = childChildRootElement as Dictionary<string, object>;
					// Element [1][2] reports (2 + 1) * 256 + (1 + 1) = 770.
					if(childChildRootDictionary == null) throw new JSONFormatException((int)JSONFormatException.ExceptionType.ST_STRUCTARRAYARRAYFORMATERROR, (childRootIndex + 1) * 0x100 + (rootIndex + 1), "item \"" + stName + "\"[" + rootIndex + "][" + childRootIndex + "] is not Dictionary<string, object>");
					target[rootIndex][childRootIndex] = new EnemyWave();
					ParseStruct_EnemyWave_Core(childChildRootDictionary, ref target[rootIndex][childRootIndex], ref stringBuilder);
					childRootIndex ++;
				}
				rootIndex ++;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	/// <summary>
	/// Fills one fighter from integer stats, name strings, an ability list and an integer array.
	/// The same Core serves party members and wave enemies, so any field added here applies to both
	/// sides.
	/// </summary>
	private static void ParseStruct_BattleCharacterData_Core(Dictionary<string, object> dictionary, ref BattleCharacterData target, ref StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "base_id", ref target.base_id, ref stringBuilder);
		ParseString(dictionary, "name", ref target.name, ref stringBuilder);
		ParseInt(dictionary, "sd_chara_id", ref target.sd_chara_id, ref stringBuilder);
		ParseInt(dictionary, "character_id", ref target.character_id, ref stringBuilder);
		ParseInt(dictionary, "lv", ref target.lv, ref stringBuilder);
		ParseInt(dictionary, "hp", ref target.hp, ref stringBuilder);
		ParseInt(dictionary, "atk", ref target.atk, ref stringBuilder);
		ParseInt(dictionary, "def", ref target.def, ref stringBuilder);
		ParseInt(dictionary, "rec", ref target.rec, ref stringBuilder);
		ParseInt(dictionary, "guts", ref target.guts, ref stringBuilder);
		ParseInt(dictionary, "style", ref target.style, ref stringBuilder);
		ParseInt(dictionary, "gender", ref target.gender, ref stringBuilder);
		ParseInt(dictionary, "legion", ref target.legion, ref stringBuilder);
		ParseInt(dictionary, "skill_id", ref target.skill_id, ref stringBuilder);
		ParseInt(dictionary, "skill_lv", ref target.skill_lv, ref stringBuilder);
		ParseString(dictionary, "ai_name", ref target.ai_name, ref stringBuilder);
		// Abilities go through the AbilityData array reader, so their shape errors are reported
		// against the ability_list key, not against the character.
		ParseStructArray_AbilityData(dictionary, "ability_list", ref target.ability_list, ref stringBuilder);
		ParseInt(dictionary, "position_idx", ref target.position_idx, ref stringBuilder);
		ParseInt(dictionary, "size_x", ref target.size_x, ref stringBuilder);
		ParseInt(dictionary, "size_y", ref target.size_y, ref stringBuilder);
		// drop_type is read as a plain integer array rather than a list of objects.
		ParseIntArray(dictionary, "drop_type", ref target.drop_type, ref stringBuilder);
		ParseInt(dictionary, "gold", ref target.gold, ref stringBuilder);
		ParseInt(dictionary, "boss", ref target.boss, ref stringBuilder);
	}
	/// <summary>
	/// Single-object wrapper for a character; on a missing key the caller's target is left
	/// untouched and only the name is logged.
	/// </summary>
	public static void ParseStruct_BattleCharacterData(Dictionary<string, object> dictionary, string stName, ref BattleCharacterData target, ref StringBuilder stringBuilder)
	{
		if(dictionary.ContainsKey(stName))
		{
			Dictionary<string, object> childDictionary = dictionary[stName] as Dictionary<string, object>;
			if(childDictionary == null) throw new JSONFormatException((int)JSONFormatException.ExceptionType.ST_STRUCTFORMATERROR, 0, "item \"" + stName + "\" is not Dictionary<string, object>");
			target = new BattleCharacterData();
			ParseStruct_BattleCharacterData_Core(childDictionary, ref target, ref stringBuilder);
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	/// <summary>
	/// Shared by the battle party and every wave's enemy list; stName is the key under which the
	/// list is found in the dictionary passed in.
	/// </summary>
	public static void ParseStructArray_BattleCharacterData(Dictionary<string, object> dictionary, string stName, ref BattleCharacterData[] target, ref StringBuilder stringBuilder)
	{
		if(dictionary.ContainsKey(stName))
		{
			List<object> rootList = dictionary[stName] as List<object>;
			if(rootList == null) throw new JSONFormatException((int)JSONFormatException.ExceptionType.ST_STRUCTARRAYFORMATERROR, 0, "item \"" + stName + "\" is not List<object>");
			// Slots are sized up front, so even if an element throws, the array length already
			// matches the list.
			target = new BattleCharacterData[rootList.Count];
			int rootIndex = 0;
			foreach(object rootElement in rootList)
			{
				Dictionary<string, object> childDictionary = rootElement as Dictionary<string, object>;
				if(childDictionary == null) throw new JSONFormatException((int)JSONFormatException.ExceptionType.ST_STRUCTARRAYFORMATERROR, rootIndex + 1, "item \"" + stName + "\"[" + rootIndex + "] is not Dictionary<string, object>");
				target[rootIndex] = new BattleCharacterData();
				ParseStruct_BattleCharacterData_Core(childDictionary, ref target[rootIndex], ref stringBuilder);
				rootIndex ++;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	/// <summary>
	/// Jagged form for characters, for values shaped as a list of lists of character dictionaries.
	/// </summary>
	public static void ParseStructArrayArray_BattleCharacterData(Dictionary<string, object> dictionary, string stName, ref BattleCharacterData[][] target, ref StringBuilder stringBuilder)
	{
		if(dictionary.ContainsKey(stName))
		{
			List<object> rootList = dictionary[stName] as List<object>;
			if(rootList == null) throw new JSONFormatException((int)JSONFormatException.ExceptionType.ST_STRUCTARRAYARRAYFORMATERROR, 0, "item \"" + stName + "\" is not List<object>");
			target = new BattleCharacterData[rootList.Count][];
			int rootIndex = 0;
			foreach(object childRootElement in rootList)
			{
				List<object> childRootList = childRootElement as List<object>;
				if(childRootList == null) throw new JSONFormatException((int)JSONFormatException.ExceptionType.ST_STRUCTARRAYARRAYFORMATERROR, rootIndex + 1, "item \"" + stName + "\"[" + rootIndex + "] is not List<object>");
				target[rootIndex] = new BattleCharacterData[childRootList.Count];
				int childRootIndex = 0;
				foreach(object childChildRootElement in childRootList)
				{
					Dictionary<string, object> childChildRootDictionary = childChildRootElement as Dictionary<string, object>;
					// The message spells out both indices, while the numeric position packs them,
					// for example [0][4] gives (4 + 1) * 256 + 1 = 1281.
					if(childChildRootDictionary == null) throw new JSONFormatException((int)JSONFormatException.ExceptionType.ST_STRUCTARRAYARRAYFORMATERROR, (childRootIndex + 1) * 0x100 + (rootIndex + 1), "item \"" + stName + "\"[" + rootIndex + "][" + childRootIndex + "] is not Dictionary<string, object>");
					target[rootIndex][childRootIndex] = new BattleCharacterData();
					ParseStruct_BattleCharacterData_Core(childChildRootDictionary, ref target[rootIndex][childRootIndex], ref stringBuilder);
					childRootIndex ++;
				}
				rootIndex ++;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	/// <summary>
	/// Reads a mission's id, type, parameter, title and clear flag, then its prize object; the
	/// prize is read last, so a malformed prize throws after the scalar fields are set.
	/// </summary>
	private static void ParseStruct_Mission_Core(Dictionary<string, object> dictionary, ref Mission target, ref StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "mission_id", ref target.mission_id, ref stringBuilder);
		ParseInt(dictionary, "mission_type", ref target.mission_type, ref stringBuilder);
		ParseInt(dictionary, "mission_param", ref target.mission_param, ref stringBuilder);
		ParseString(dictionary, "mission_title", ref target.mission_title, ref stringBuilder);
		ParseInt(dictionary, "is_clear", ref target.is_clear, ref stringBuilder);
		// The prize is a single nested object, not a list, so ParseStruct_PrizeData treats a list
		// value here as a shape error.
		ParseStruct_PrizeData(dictionary, "prize", ref target.prize, ref stringBuilder);
	}
	/// <summary>
	/// Single-object wrapper for one mission; it shares its Core with the array forms used for the
	/// battle's mission list.
	/// </summary>
	public static void ParseStruct_Mission(Dictionary<string, object> dictionary, string stName, ref Mission target, ref StringBuilder stringBuilder)
	{
		if(dictionary.ContainsKey(stName))
		{
			Dictionary<string, object> childDictionary = dictionary[stName] as Dictionary<string, object>;
			if(childDictionary == null) throw new JSONFormatException((int)JSONFormatException.ExceptionType.ST_STRUCTFORMATERROR, 0, "item \"" + stName + "\" is not Dictionary<string, object>");
			target = new Mission();
			ParseStruct_Mission_Core(childDictionary, ref target, ref stringBuilder);
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	/// <summary>
	/// Called by the BattleInformation Core for the mission key, giving one Mission per list entry
	/// in the same order.
	/// </summary>
	public static void ParseStructArray_Mission(Dictionary<string, object> dictionary, string stName, ref Mission[] target, ref StringBuilder stringBuilder)
	{
		if(dictionary.ContainsKey(stName))
		{
			List<object> rootList = dictionary[stName] as List<object>;
			if(rootList == null) throw new JSONFormatException((int)JSONFormatException.ExceptionType.ST_STRUCTARRAYFORMATERROR, 0, "item \"" + stName + "\" is not List<object>");
			// A list of three missions yields Mission[3], filled from index 0 upward as the loop
			// advances rootIndex.
			target = new Mission[rootList.Count];
			int rootIndex = 0;
			foreach(object rootElement in rootList)
			{
				Dictionary<string, object> childDictionary = rootElement as Dictionary<string, object>;
				if(childDictionary == null) throw new JSONFormatException((int)JSONFormatException.ExceptionType.ST_STRUCTARRAYFORMATERROR, rootIndex + 1, "item \"" + stName + "\"[" + rootIndex + "] is not Dictionary<string, object>");
				target[rootIndex] = new Mission();
				ParseStruct_Mission_Core(childDictionary, ref target[rootIndex], ref stringBuilder);
				rootIndex ++;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	/// <summary>
	/// Jagged form for missions; each inner list is sized and filled independently.
	/// </summary>
	public static void ParseStructArrayArray_Mission(Dictionary<string, object> dictionary, string stName, ref Mission[][] target, ref StringBuilder stringBuilder)
	{
		if(dictionary.ContainsKey(stName))
		{
			List<object> rootList = dictionary[stName] as List<object>;
			if(rootList == null) throw new JSONFormatException((int)JSONFormatException.ExceptionType.ST_STRUCTARRAYARRAYFORMATERROR, 0, "item \"" + stName + "\" is not List<object>");
			target = new Mission[rootList.Count][];
			int rootIndex = 0;
			foreach(object childRootElement in rootList)
			{
				List<object> childRootList = childRootElement as List<object>;
				if(childRootList == null) throw new JSONFormatException((int)JSONFormatException.ExceptionType.ST_STRUCTARRAYARRAYFORMATERROR, rootIndex + 1, "item \"" + stName + "\"[" + rootIndex + "] is not List<object>");
				target[rootIndex] = new Mission[childRootList.Count];
				int childRootIndex = 0;
				foreach(object childChildRootElement in childRootList)
				{
					Dictionary<string, object> childChildRootDictionary = childChildRootElement as Dictionary<string, object>;
					// Element [2][0] reports (0 + 1) * 256 + (2 + 1) = 259.
					if(childChildRootDictionary == null) throw new JSONFormatException((int)JSONFormatException.ExceptionType.ST_STRUCTARRAYARRAYFORMATERROR, (childRootIndex + 1) * 0x100 + (rootIndex + 1), "item \"" + stName + "\"[" + rootIndex + "][" + childRootIndex + "] is not Dictionary<string, object>");
					target[rootIndex][childRootIndex] = new Mission();
					ParseStruct_Mission_Core(childChildRootDictionary, ref target[rootIndex][childRootIndex], ref stringBuilder);
					childRootIndex ++;
				}
				rootIndex ++;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	/// <summary>
	/// Pairs a mission id with its prize, using the same prize reader as the Mission Core, so the
	/// prize dictionary has the same shape in both.
	/// </summary>
	private static void ParseStruct_MissionRewardData_Core(Dictionary<string, object> dictionary, ref MissionRewardData target, ref StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "mission_id", ref target.mission_id, ref stringBuilder);
		ParseStruct_PrizeData(dictionary, "prize", ref target.prize, ref stringBuilder);
	}
	/// <summary>
	/// Single-object wrapper for a mission reward; it is read only as one nested object, not as a
	/// list.
	/// </summary>
	public static void ParseStruct_MissionRewardData(Dictionary<string, object> dictionary, string stName, ref MissionRewardData target, ref StringBuilder stringBuilder)
	{
		if(dictionary.ContainsKey(stName))
		{
			Dictionary<string, object> childDictionary = dictionary[stName] as Dictionary<string, object>;
			// A list or scalar under stName throws with position 0, since a single struct has no
			// element index.
			if(childDictionary == null) throw new JSONFormatException((int)JSONFormatException.ExceptionType.ST_STRUCTFORMATERROR, 0, "item \"" + stName + "\" is not Dictionary<string, object>");
			target = new MissionRewardData();
			ParseStruct_MissionRewardData_Core(childDictionary, ref target, ref stringBuilder);
		}
		else
		{
			// Logging instead of throwing means a response without this reward still parses, and
			// the caller must check target itself if the reward is required.
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
}
