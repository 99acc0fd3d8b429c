/*
 * Turns already-decoded JSON, held as Dictionary<string, object> maps and List<object> arrays,
 * into records such as SkillBase, ItemBase, EvolveBase, TipsBase, SocialAchievementBase and the
 * three battle-piece types. Private Core methods copy named fields with ParseInt, ParseLong,
 * ParseString or ParseIntArray. Public wrappers look up one key and pass each map they find to a
 * Core method, building a single object, a flat array or a jagged array of arrays. A missing key
 * is not treated as an error: the wrapper appends "convert error" and the key to the StringBuilder
 * and leaves the target as it was. A value of the wrong shape throws JSONFormatException, with a
 * code for the expected shape and a number that locates the bad element. One StringBuilder is
 * passed down through every call, so the caller reads a single combined log after parsing.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public partial class ServerResponseParseHelper
{
	/// <summary>
	/// Reads dictionary[stName] as a JSON array of objects and rebuilds target as a SkillBase array
	/// of the same length, filling slot i from the i-th map. The ref target is replaced outright,
	/// so an array the caller held before is dropped, not merged. An empty list gives a zero-length
	/// array.
	/// </summary>
	public static void ParseStructArray_SkillBase( Dictionary<string, object> dictionary, string stName, ref SkillBase[] target, ref StringBuilder stringBuilder )
	{
		// The presence check comes first so that an absent key is only logged. An exception is
		// thrown only when the key is present but its value has the wrong shape.
		if ( dictionary.ContainsKey( stName ) )
		{
			List<object> list = dictionary[stName] as List<object>;
			// The as-cast gives null both for a value of another type and for a JSON null stored
			// under the key. Either case throws with index 0, which stands for the container
			// itself rather than one of its elements.
			if ( list == null ) { throw new JSONFormatException( JSONFormatException.ERRCODE_PARSE_ARRAY_STRUCT, 0, "item \"" + stName + "\" is not List<object>" ); }
			// target is assigned before any element is checked. If a later element throws, the
			// caller's reference already points at this new array, with only the earlier slots
			// filled.
			target = new SkillBase[ list.Count ];
			int idx = 0;
			foreach ( object item in list )
			{
				var itemDict = item as Dictionary<string, object>;
				// The number passed is idx + 1, which keeps 0 for the whole-container failure
				// above. For example, a bad third element (idx 2) reports 3, while the message
				// text shows the zero-based [2].
				if ( itemDict == null ) { throw new JSONFormatException( JSONFormatException.ERRCODE_PARSE_ARRAY_STRUCT, idx + 1, "item \"" + stName + "\"[" + idx + "] is not Dictionary<string, object>" ); }
				target[ idx ] = new SkillBase();
				// Each slot gets a fresh instance first and is then filled in place through ref.
				// Any field the Core method does not set keeps the default of a new instance.
				ParseStruct_SkillBase_Core( itemDict, ref target[ idx ], ref stringBuilder );
				// foreach gives no position, so idx is counted by hand. It advances only after the
				// Core call, which keeps the slot and the reported error number in line with the
				// list position.
				++idx;
			}
		}
		else
		{
			// Missing key: the line is appended and the method returns normally with target
			// unchanged. Callers learn that the field was absent only by reading the builder.
			stringBuilder.AppendLine( "convert error " + stName );
		}
	}

	/// <summary>
	/// Jagged-array form: the key must hold a list of lists of maps, and each inner list becomes
	/// its own SkillBase row. Rows may differ in length; for example [[a,b],[],[c]] gives rows of
	/// length 2, 0 and 1.
	/// </summary>
	public static void ParseStructArrayArray_SkillBase( Dictionary<string, object> dictionary, string stName, ref SkillBase[ ][ ] target, ref StringBuilder stringBuilder )
	{
		if ( dictionary.ContainsKey( stName ) )
		{
			List<object> arrayarray = dictionary[stName] as List<object>;
			// Uses ERRCODE_PARSE_MULTIARRAY_STRUCT instead of the flat-array code, so a handler
			// can tell which shape the caller expected.
			if ( arrayarray == null ) { throw new JSONFormatException( JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, 0, "item \"" + stName + "\" is not List<object>" ); }
			// Only the outer array is sized here. Each row stays unassigned until its inner list
			// is reached in the loop below.
			target = new SkillBase[ arrayarray.Count ][ ];
			int idx = 0;
			foreach ( object item in arrayarray )
			{
				var innerList = item as List<object>;
				// A row that is not a list reports only idx + 1. For example, row 0 reports 1, and
				// the message shows [0].
				if ( innerList == null ) { throw new JSONFormatException( JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, idx + 1, "item \"" + stName + "\"[" + idx + "] is not List<object>" ); }
				// Each row is sized to its own inner list before it is filled. A failure part way
				// through leaves some rows complete, one row partly filled and the later rows
				// unassigned.
				target[ idx ] = new SkillBase[ innerList.Count ];
				int idxItem = 0;
				foreach ( object itemInArr in innerList )
				{
					var itemDict = itemInArr as Dictionary<string, object>;
					// The error number packs both positions as (idxItem + 1) * 256 + (idx + 1).
					// For row 2, element 3 this gives 4 * 256 + 3 = 1027; dividing by 256 gives 4
					// with remainder 3, each one more than its zero-based index.
					if ( itemDict == null ) { throw new JSONFormatException( JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, (idxItem + 1) * 256 + (idx + 1), "item \"" + stName + "\"[" + idx + "][" + idxItem + "] is not Dictionary<string, object>" ); }
					target[ idx ][ idxItem ] = new SkillBase();
					ParseStruct_SkillBase_Core( itemDict, ref target[ idx ][ idxItem ], ref stringBuilder );
					++idxItem;
				}
				// idx advances only after the whole inner loop, and idxItem is declared inside the
				// outer loop, so it restarts at 0 for each row.
				++idx;
			}
		}
		else
		{
			stringBuilder.AppendLine( "convert error " + stName );
		}
	}

	/// <summary>
	/// Fills one ItemBase from a map by passing each key to ParseInt or ParseString along with the
	/// shared builder; this method checks no keys itself. The order of the calls sets the order of
	/// any lines those helpers add to the builder.
	/// </summary>
	static void ParseStruct_ItemBase_Core( System.Collections.Generic.Dictionary<string, object> dictionary, ref ItemBase target, ref System.Text.StringBuilder stringBuilder )
	{
		ParseInt( dictionary, "item_id", ref target.item_id, ref stringBuilder );
		ParseString( dictionary, "name", ref target.name, ref stringBuilder );
		ParseString( dictionary, "text", ref target.text, ref stringBuilder );
		ParseInt( dictionary, "is_use", ref target.is_use, ref stringBuilder );
	}

	/// <summary>
	/// Single-object form: the key must hold a map, which fills a new ItemBase that replaces
	/// target. On a missing key target keeps whatever the caller passed in.
	/// </summary>
	public static void ParseStruct_ItemBase( System.Collections.Generic.Dictionary<string, object> dictionary, string stName, ref ItemBase target, ref System.Text.StringBuilder stringBuilder )
	{
		if ( dictionary.ContainsKey( stName ) )
		{
			System.Collections.Generic.Dictionary<string, object> itemDict = dictionary[stName] as System.Collections.Generic.Dictionary<string, object>;
			// ERRCODE_PARSE_STRUCT with index 0, since a single object has no element position to
			// report.
			if ( itemDict == null ) { throw new JSONFormatException( JSONFormatException.ERRCODE_PARSE_STRUCT, 0, "item \"" + stName + "\" is not Dictionary<string, object>" ); }
			// A fresh instance is assigned before filling, so values from the caller's earlier
			// object never carry over into the result.
			target = new ItemBase();
			ParseStruct_ItemBase_Core( itemDict, ref target, ref stringBuilder );
		}
		else
		{
			stringBuilder.AppendLine( "convert error " + stName );
		}
	}

	/// <summary>
	/// Same flow as the SkillBase array reader, with ParseStruct_ItemBase_Core filling each
	/// element. An empty JSON list gives a zero-length ItemBase array, not null.
	/// </summary>
	public static void ParseStructArray_ItemBase( System.Collections.Generic.Dictionary<string, object> dictionary, string stName, ref ItemBase[] target, ref System.Text.StringBuilder stringBuilder )
	{
		if ( dictionary.ContainsKey( stName ) )
		{
			System.Collections.Generic.List<object> list = dictionary[stName] as System.Collections.Generic.List<object>;
			if ( list == null ) { throw new JSONFormatException( JSONFormatException.ERRCODE_PARSE_ARRAY_STRUCT, 0, "item \"" + stName + "\" is not List<object>" ); }
			target = new ItemBase[ list.Count ];
			int idx = 0;
			foreach ( object item in list )
			{
				var itemDict = item as System.Collections.Generic.Dictionary<string, object>;
				// idx + 1 here; for example, the first element (idx 0) reports 1, so 0 still means
				// the list itself was not a list.
				if ( itemDict == null ) { throw new JSONFormatException( JSONFormatException.ERRCODE_PARSE_ARRAY_STRUCT, idx + 1, "item \"" + stName + "\"[" + idx + "] is not Dictionary<string, object>" ); }
				target[ idx ] = new ItemBase();
				ParseStruct_ItemBase_Core( itemDict, ref target[ idx ], ref stringBuilder );
				++idx;
			}
		}
		else
		{
			stringBuilder.AppendLine( "convert error " + stName );
		}
	}

	/// <summary>
	/// Jagged ItemBase reader with the same row-by-row allocation and the same packed error number
	/// as the SkillBase version.
	/// </summary>
	public static void ParseStructArrayArray_ItemBase( System.Collections.Generic.Dictionary<string, object> dictionary, string stName, ref ItemBase[ ][ ] target, ref System.Text.StringBuilder stringBuilder )
	{
		if ( dictionary.ContainsKey( stName ) )
		{
			System.Collections.Generic.List<object> arrayarray = dictionary[stName] as System.Collections.Generic.List<object>;
			if ( arrayarray == null ) { throw new JSONFormatException( JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, 0, "item \"" + stName + "\" is not List<object>" ); }
			target = new ItemBase[ arrayarray.Count ][ ];
			int idx = 0;
			foreach ( object item in arrayarray )
			{
				var innerList = item as System.Collections.Generic.List<object>;
				if ( innerList == null ) { throw new JSONFormatException( JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, idx + 1, "item \"" + stName + "\"[" + idx + "] is not List<object>" ); }
				target[ idx ] = new ItemBase[ innerList.Count ];
				int idxItem = 0;
				foreach ( object itemInArr in innerList )
				{
					var itemDict = itemInArr as System.Collections.Generic.Dictionary<string, object>;
					// Same packing: row 0, element 0 gives 1 * 256 + 1 = 257, the smallest number
					// this check can report.
					if ( itemDict == null ) { throw new JSONFormatException( JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, (idxItem + 1) * 256 + (idx + 1), "item \"" + stName + "\"[" + idx + "][" + idxItem + "] is not Dictionary<string, object>" ); }
					target[ idx ][ idxItem ] = new ItemBase();
					ParseStruct_ItemBase_Core( itemDict, ref target[ idx ][ idxItem ], ref stringBuilder );
					++idxItem;
				}
				++idx;
			}
		}
		else
		{
			stringBuilder.AppendLine( "convert error " + stName );
		}
	}

	/// <summary>
	/// Fills EvolveBase from a map. material_id goes through ParseIntArray, so that field holds a
	/// list of ints, while evolve_id, after_id and need_gold are single ints.
	/// </summary>
	static void ParseStruct_EvolveBase_Core( System.Collections.Generic.Dictionary<string, object> dictionary, ref EvolveBase target, ref System.Text.StringBuilder stringBuilder )
	{
		ParseInt( dictionary, "evolve_id", ref target.evolve_id, ref stringBuilder );
		ParseInt( dictionary, "after_id", ref target.after_id, ref stringBuilder );
		ParseIntArray( dictionary, "material_id", ref target.material_id, ref stringBuilder );
		ParseInt( dictionary, "need_gold", ref target.need_gold, ref stringBuilder );
	}

	/// <summary>
	/// Single EvolveBase reader. It replaces target with a new instance only when the key holds a
	/// map.
	/// </summary>
	public static void ParseStruct_EvolveBase( System.Collections.Generic.Dictionary<string, object> dictionary, string stName, ref EvolveBase target, ref System.Text.StringBuilder stringBuilder )
	{
		if ( dictionary.ContainsKey( stName ) )
		{
			System.Collections.Generic.Dictionary<string, object> itemDict = dictionary[stName] as System.Collections.Generic.Dictionary<string, object>;
			if ( itemDict == null ) { throw new JSONFormatException( JSONFormatException.ERRCODE_PARSE_STRUCT, 0, "item \"" + stName + "\" is not Dictionary<string, object>" ); }
			target = new EvolveBase();
			ParseStruct_EvolveBase_Core( itemDict, ref target, ref stringBuilder );
		}
		else
		{
			stringBuilder.AppendLine( "convert error " + stName );
		}
	}

	/// <summary>
	/// Flat EvolveBase array reader. Each element's material_id list is parsed separately by the
	/// Core method.
	/// </summary>
	public static void ParseStructArray_EvolveBase( System.Collections.Generic.Dictionary<string, object> dictionary, string stName, ref EvolveBase[] target, ref System.Text.StringBuilder stringBuilder )
	{
		if ( dictionary.ContainsKey( stName ) )
		{
			System.Collections.Generic.List<object> list = dictionary[stName] as System.Collections.Generic.List<object>;
			if ( list == null ) { throw new JSONFormatException( JSONFormatException.ERRCODE_PARSE_ARRAY_STRUCT, 0, "item \"" + stName + "\" is not List<object>" ); }
			// The array is sized from the JSON list before any element is validated, matching the
			// other flat readers.
			target = new EvolveBase[ list.Count ];
			int idx = 0;
			foreach ( object item in list )
			{
				var itemDict = item as System.Collections.Generic.Dictionary<string, object>;
				if ( itemDict == null ) { throw new JSONFormatException( JSONFormatException.ERRCODE_PARSE_ARRAY_STRUCT, idx + 1, "item \"" + stName + "\"[" + idx + "] is not Dictionary<string, object>" ); }
				target[ idx ] = new EvolveBase();
				ParseStruct_EvolveBase_Core( itemDict, ref target[ idx ], ref stringBuilder );
				++idx;
			}
		}
		else
		{
			stringBuilder.AppendLine( "convert error " + stName );
		}
	}

	/// <summary>
	/// Jagged EvolveBase reader. Each inner list becomes one row of its own length.
	/// </summary>
	public static void ParseStructArrayArray_EvolveBase( System.Collections.Generic.Dictionary<string, object> dictionary, string stName, ref EvolveBase[ ][ ] target, ref System.Text.StringBuilder stringBuilder )
	{
		if ( dictionary.ContainsKey( stName ) )
		{
			System.Collections.Generic.List<object> arrayarray = dictionary[stName] as System.Collections.Generic.List<object>;
			if ( arrayarray == null ) { throw new JSONFormatException( JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, 0, "item \"" + stName + "\" is not List<object>" ); }
			target = new EvolveBase[ arrayarray.Count ][ ];
			int idx = 0;
			foreach ( object item in arrayarray )
			{
				var innerList = item as System.Collections.Generic.List<object>;
				if ( innerList == null ) { throw new JSONFormatException( JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, idx + 1, "item \"" + stName + "\"[" + idx + "] is not List<object>" ); }
				target[ idx ] = new EvolveBase[ innerList.Count ];
				int idxItem = 0;
				foreach ( object itemInArr in innerList )
				{
					var itemDict = itemInArr as System.Collections.Generic.Dictionary<string, object>;
					// For row 1, element 0 the number is 1 * 256 + 2 = 258.
					if ( itemDict == null ) { throw new JSONFormatException( JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, (idxItem + 1) * 256 + (idx + 1), "item \"" + stName + "\"[" + idx + "][" + idxItem + "] is not Dictionary<string, object>" ); }
					target[ idx ][ idxItem ] = new EvolveBase();
					ParseStruct_EvolveBase_Core( itemDict, ref target[ idx ][ idxItem ], ref stringBuilder );
					++idxItem;
				}
				++idx;
			}
		}
		else
		{
			stringBuilder.AppendLine( "convert error " + stName );
		}
	}

	/// <summary>
	/// Fills TipsBase with three ints and the text string, in the order base_id, type, episode_id,
	/// text.
	/// </summary>
	static void ParseStruct_TipsBase_Core( System.Collections.Generic.Dictionary<string, object> dictionary, ref TipsBase target, ref System.Text.StringBuilder stringBuilder )
	{
		ParseInt( dictionary, "base_id", ref target.base_id, ref stringBuilder );
		ParseInt( dictionary, "type", ref target.type, ref stringBuilder );
		ParseInt( dictionary, "episode_id", ref target.episode_id, ref stringBuilder );
		ParseString( dictionary, "text", ref target.text, ref stringBuilder );
	}

	/// <summary>
	/// Single TipsBase reader with the usual outcomes: absent key logged, non-map value thrown,
	/// otherwise target replaced.
	/// </summary>
	public static void ParseStruct_TipsBase( System.Collections.Generic.Dictionary<string, object> dictionary, string stName, ref TipsBase target, ref System.Text.StringBuilder stringBuilder )
	{
		if ( dictionary.ContainsKey( stName ) )
		{
			System.Collections.Generic.Dictionary<string, object> itemDict = dictionary[stName] as System.Collections.Generic.Dictionary<string, object>;
			if ( itemDict == null ) { throw new JSONFormatException( JSONFormatException.ERRCODE_PARSE_STRUCT, 0, "item \"" + stName + "\" is not Dictionary<string, object>" ); }
			target = new TipsBase();
			ParseStruct_TipsBase_Core( itemDict, ref target, ref stringBuilder );
		}
		else
		{
			stringBuilder.AppendLine( "convert error " + stName );
		}
	}

	/// <summary>
	/// Flat TipsBase array reader. It follows the same per-element creation and Core filling as the
	/// other record types.
	/// </summary>
	public static void ParseStructArray_TipsBase( System.Collections.Generic.Dictionary<string, object> dictionary, string stName, ref TipsBase[] target, ref System.Text.StringBuilder stringBuilder )
	{
		if ( dictionary.ContainsKey( stName ) )
		{
			System.Collections.Generic.List<object> list = dictionary[stName] as System.Collections.Generic.List<object>;
			if ( list == null ) { throw new JSONFormatException( JSONFormatException.ERRCODE_PARSE_ARRAY_STRUCT, 0, "item \"" + stName + "\" is not List<object>" ); }
			target = new TipsBase[ list.Count ];
			int idx = 0;
			foreach ( object item in list )
			{
				var itemDict = item as System.Collections.Generic.Dictionary<string, object>;
				if ( itemDict == null ) { throw new JSONFormatException( JSONFormatException.ERRCODE_PARSE_ARRAY_STRUCT, idx + 1, "item \"" + stName + "\"[" + idx + "] is not Dictionary<string, object>" ); }
				target[ idx ] = new TipsBase();
				ParseStruct_TipsBase_Core( itemDict, ref target[ idx ], ref stringBuilder );
				++idx;
			}
		}
		else
		{
			stringBuilder.AppendLine( "convert error " + stName );
		}
	}

	/// <summary>
	/// Jagged TipsBase reader. An empty outer list gives a zero-length outer array, and an empty
	/// inner list gives a zero-length row.
	/// </summary>
	public static void ParseStructArrayArray_TipsBase( System.Collections.Generic.Dictionary<string, object> dictionary, string stName, ref TipsBase[ ][ ] target, ref System.Text.StringBuilder stringBuilder )
	{
		if ( dictionary.ContainsKey( stName ) )
		{
			System.Collections.Generic.List<object> arrayarray = dictionary[stName] as System.Collections.Generic.List<object>;
			if ( arrayarray == null ) { throw new JSONFormatException( JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, 0, "item \"" + stName + "\" is not List<object>" ); }
			target = new TipsBase[ arrayarray.Count ][ ];
			int idx = 0;
			foreach ( object item in arrayarray )
			{
				var innerList = item as System.Collections.Generic.List<object>;
				if ( innerList == null ) { throw new JSONFormatException( JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, idx + 1, "item \"" + stName + "\"[" + idx + "] is not List<object>" ); }
				target[ idx ] = new TipsBase[ innerList.Count ];
				int idxItem = 0;
				foreach ( object itemInArr in innerList )
				{
					var itemDict = itemInArr as System.Collections.Generic.Dictionary<string, object>;
					if ( itemDict == null ) { throw new JSONFormatException( JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, (idxItem + 1) * 256 + (idx + 1), "item \"" + stName + "\"[" + idx + "][" + idxItem + "] is not Dictionary<string, object>" ); }
					target[ idx ][ idxItem ] = new TipsBase();
					ParseStruct_TipsBase_Core( itemDict, ref target[ idx ][ idxItem ], ref stringBuilder );
					++idxItem;
				}
				++idx;
			}
		}
		else
		{
			stringBuilder.AppendLine( "convert error " + stName );
		}
	}

	/// <summary>
	/// Fills SocialAchievementBase with one int and three strings. game_center_id and
	/// googleplay_games_id are read as text, not numbers.
	/// </summary>
	static void ParseStruct_SocialAchievementBase_Core( System.Collections.Generic.Dictionary<string, object> dictionary, ref SocialAchievementBase target, ref System.Text.StringBuilder stringBuilder )
	{
		ParseInt( dictionary, "uniq_id", ref target.uniq_id, ref stringBuilder );
		ParseString( dictionary, "name", ref target.name, ref stringBuilder );
		ParseString( dictionary, "game_center_id", ref target.game_center_id, ref stringBuilder );
		ParseString( dictionary, "googleplay_games_id", ref target.googleplay_games_id, ref stringBuilder );
	}

	/// <summary>
	/// Single SocialAchievementBase reader. target is left unchanged when stName is absent.
	/// </summary>
	public static void ParseStruct_SocialAchievementBase( System.Collections.Generic.Dictionary<string, object> dictionary, string stName, ref SocialAchievementBase target, ref System.Text.StringBuilder stringBuilder )
	{
		if ( dictionary.ContainsKey( stName ) )
		{
			System.Collections.Generic.Dictionary<string, object> itemDict = dictionary[stName] as System.Collections.Generic.Dictionary<string, object>;
			if ( itemDict == null ) { throw new JSONFormatException( JSONFormatException.ERRCODE_PARSE_STRUCT, 0, "item \"" + stName + "\" is not Dictionary<string, object>" ); }
			target = new SocialAchievementBase();
			ParseStruct_SocialAchievementBase_Core( itemDict, ref target, ref stringBuilder );
		}
		else
		{
			stringBuilder.AppendLine( "convert error " + stName );
		}
	}

	/// <summary>
	/// Flat SocialAchievementBase array reader. Element i of the result always comes from position
	/// i of the JSON list.
	/// </summary>
	public static void ParseStructArray_SocialAchievementBase( System.Collections.Generic.Dictionary<string, object> dictionary, string stName, ref SocialAchievementBase[] target, ref System.Text.StringBuilder stringBuilder )
	{
		if ( dictionary.ContainsKey( stName ) )
		{
			System.Collections.Generic.List<object> list = dictionary[stName] as System.Collections.Generic.List<object>;
			if ( list == null ) { throw new JSONFormatException( JSONFormatException.ERRCODE_PARSE_ARRAY_STRUCT, 0, "item \"" + stName + "\" is not List<object>" ); }
			target = new SocialAchievementBase[ list.Count ];
			int idx = 0;
			foreach ( object item in list )
			{
				var itemDict = item as System.Collections.Generic.Dictionary<string, object>;
				if ( itemDict == null ) { throw new JSONFormatException( JSONFormatException.ERRCODE_PARSE_ARRAY_STRUCT, idx + 1, "item \"" + stName + "\"[" + idx + "] is not Dictionary<string, object>" ); }
				target[ idx ] = new SocialAchievementBase();
				ParseStruct_SocialAchievementBase_Core( itemDict, ref target[ idx ], ref stringBuilder );
				++idx;
			}
		}
		else
		{
			stringBuilder.AppendLine( "convert error " + stName );
		}
	}

	/// <summary>
	/// Jagged SocialAchievementBase reader. A failure reports the same packed row and element
	/// number as the other jagged readers.
	/// </summary>
	public static void ParseStructArrayArray_SocialAchievementBase( System.Collections.Generic.Dictionary<string, object> dictionary, string stName, ref SocialAchievementBase[ ][ ] target, ref System.Text.StringBuilder stringBuilder )
	{
		if ( dictionary.ContainsKey( stName ) )
		{
			System.Collections.Generic.List<object> arrayarray = dictionary[stName] as System.Collections.Generic.List<object>;
			if ( arrayarray == null ) { throw new JSONFormatException( JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, 0, "item \"" + stName + "\" is not List<object>" ); }
			target = new SocialAchievementBase[ arrayarray.Count ][ ];
			int idx = 0;
			foreach ( object item in arrayarray )
			{
				var innerList = item as System.Collections.Generic.List<object>;
				if ( innerList == null ) { throw new JSONFormatException( JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, idx + 1, "item \"" + stName + "\"[" + idx + "] is not List<object>" ); }
				target[ idx ] = new SocialAchievementBase[ innerList.Count ];
				int idxItem = 0;
				foreach ( object itemInArr in innerList )
				{
					var itemDict = itemInArr as System.Collections.Generic.Dictionary<string, object>;
					if ( itemDict == null ) { throw new JSONFormatException( JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, (idxItem + 1) * 256 + (idx + 1), "item \"" + stName + "\"[" + idx + "][" + idxItem + "] is not Dictionary<string, object>" ); }
					target[ idx ][ idxItem ] = new SocialAchievementBase();
					ParseStruct_SocialAchievementBase_Core( itemDict, ref target[ idx ][ idxItem ], ref stringBuilder );
					++idxItem;
				}
				++idx;
			}
		}
		else
		{
			stringBuilder.AppendLine( "convert error " + stName );
		}
	}

	/// <summary>
	/// Fills BattlepieceData. battlepiece_id goes through ParseLong, unlike BattlepieceBattleData
	/// below, which reads the same key with ParseInt. param is an int array and the remaining
	/// fields are single ints.
	/// </summary>
	static void ParseStruct_BattlepieceData_Core( System.Collections.Generic.Dictionary<string, object> dictionary, ref BattlepieceData target, ref System.Text.StringBuilder stringBuilder )
	{
		ParseLong( dictionary, "battlepiece_id", ref target.battlepiece_id, ref stringBuilder );
		ParseInt( dictionary, "base_id", ref target.base_id, ref stringBuilder );
		ParseInt( dictionary, "level", ref target.level, ref stringBuilder );
		ParseInt( dictionary, "next_exp", ref target.next_exp, ref stringBuilder );
		ParseInt( dictionary, "exp", ref target.exp, ref stringBuilder );
		ParseInt( dictionary, "is_lock", ref target.is_lock, ref stringBuilder );
		ParseInt( dictionary, "sell_price", ref target.sell_price, ref stringBuilder );
		ParseInt( dictionary, "sell_ring", ref target.sell_ring, ref stringBuilder );
		ParseIntArray( dictionary, "param", ref target.param, ref stringBuilder );
	}

	/// <summary>
	/// Single BattlepieceData reader. A new instance replaces target before any field is read.
	/// </summary>
	public static void ParseStruct_BattlepieceData( System.Collections.Generic.Dictionary<string, object> dictionary, string stName, ref BattlepieceData target, ref System.Text.StringBuilder stringBuilder )
	{
		if ( dictionary.ContainsKey( stName ) )
		{
			System.Collections.Generic.Dictionary<string, object> itemDict = dictionary[stName] as System.Collections.Generic.Dictionary<string, object>;
			if ( itemDict == null ) { throw new JSONFormatException( JSONFormatException.ERRCODE_PARSE_STRUCT, 0, "item \"" + stName + "\" is not Dictionary<string, object>" ); }
			target = new BattlepieceData();
			ParseStruct_BattlepieceData_Core( itemDict, ref target, ref stringBuilder );
		}
		else
		{
			stringBuilder.AppendLine( "convert error " + stName );
		}
	}

	/// <summary>
	/// Flat BattlepieceData array reader. Each map in the list becomes one fully parsed
	/// BattlepieceData.
	/// </summary>
	public static void ParseStructArray_BattlepieceData( System.Collections.Generic.Dictionary<string, object> dictionary, string stName, ref BattlepieceData[] target, ref System.Text.StringBuilder stringBuilder )
	{
		if ( dictionary.ContainsKey( stName ) )
		{
			System.Collections.Generic.List<object> list = dictionary[stName] as System.Collections.Generic.List<object>;
			if ( list == null ) { throw new JSONFormatException( JSONFormatException.ERRCODE_PARSE_ARRAY_STRUCT, 0, "item \"" + stName + "\" is not List<object>" ); }
			target = new BattlepieceData[ list.Count ];
			int idx = 0;
			foreach ( object item in list )
			{
				var itemDict = item as System.Collections.Generic.Dictionary<string, object>;
				if ( itemDict == null ) { throw new JSONFormatException( JSONFormatException.ERRCODE_PARSE_ARRAY_STRUCT, idx + 1, "item \"" + stName + "\"[" + idx + "] is not Dictionary<string, object>" ); }
				target[ idx ] = new BattlepieceData();
				ParseStruct_BattlepieceData_Core( itemDict, ref target[ idx ], ref stringBuilder );
				++idx;
			}
		}
		else
		{
			stringBuilder.AppendLine( "convert error " + stName );
		}
	}

	/// <summary>
	/// Jagged BattlepieceData reader, with row-by-row allocation as in the other jagged readers.
	/// </summary>
	public static void ParseStructArrayArray_BattlepieceData( System.Collections.Generic.Dictionary<string, object> dictionary, string stName, ref BattlepieceData[ ][ ] target, ref System.Text.StringBuilder stringBuilder )
	{
		if ( dictionary.ContainsKey( stName ) )
		{
			System.Collections.Generic.List<object> arrayarray = dictionary[stName] as System.Collections.Generic.List<object>;
			if ( arrayarray == null ) { throw new JSONFormatException( JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, 0, "item \"" + stName + "\" is not List<object>" ); }
			target = new BattlepieceData[ arrayarray.Count ][ ];
			int idx = 0;
			foreach ( object item in arrayarray )
			{
				var innerList = item as System.Collections.Generic.List<object>;
				if ( innerList == null ) { throw new JSONFormatException( JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, idx + 1, "item \"" + stName + "\"[" + idx + "] is not List<object>" ); }
				target[ idx ] = new BattlepieceData[ innerList.Count ];
				int idxItem = 0;
				foreach ( object itemInArr in innerList )
				{
					var itemDict = itemInArr as System.Collections.Generic.Dictionary<string, object>;
					// For row 0, element 2 the number is 3 * 256 + 1 = 769.
					if ( itemDict == null ) { throw new JSONFormatException( JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, (idxItem + 1) * 256 + (idx + 1), "item \"" + stName + "\"[" + idx + "][" + idxItem + "] is not Dictionary<string, object>" ); }
					target[ idx ][ idxItem ] = new BattlepieceData();
					ParseStruct_BattlepieceData_Core( itemDict, ref target[ idx ][ idxItem ], ref stringBuilder );
					++idxItem;
				}
				++idx;
			}
		}
		else
		{
			stringBuilder.AppendLine( "convert error " + stName );
		}
	}

	/// <summary>
	/// Fills BattlepieceBattleData with only battlepiece_id, level and param. These keys are also
	/// read by the BattlepieceData Core, but here battlepiece_id is an int.
	/// </summary>
	static void ParseStruct_BattlepieceBattleData_Core( System.Collections.Generic.Dictionary<string, object> dictionary, ref BattlepieceBattleData target, ref System.Text.StringBuilder stringBuilder )
	{
		ParseInt( dictionary, "battlepiece_id", ref target.battlepiece_id, ref stringBuilder );
		ParseInt( dictionary, "level", ref target.level, ref stringBuilder );
		ParseIntArray( dictionary, "param", ref target.param, ref stringBuilder );
	}

	/// <summary>
	/// Single BattlepieceBattleData reader. It throws ERRCODE_PARSE_STRUCT when the value under
	/// stName is not a map.
	/// </summary>
	public static void ParseStruct_BattlepieceBattleData( System.Collections.Generic.Dictionary<string, object> dictionary, string stName, ref BattlepieceBattleData target, ref System.Text.StringBuilder stringBuilder )
	{
		if ( dictionary.ContainsKey( stName ) )
		{
			System.Collections.Generic.Dictionary<string, object> itemDict = dictionary[stName] as System.Collections.Generic.Dictionary<string, object>;
			if ( itemDict == null ) { throw new JSONFormatException( JSONFormatException.ERRCODE_PARSE_STRUCT, 0, "item \"" + stName + "\" is not Dictionary<string, object>" ); }
			target = new BattlepieceBattleData();
			ParseStruct_BattlepieceBattleData_Core( itemDict, ref target, ref stringBuilder );
		}
		else
		{
			stringBuilder.AppendLine( "convert error " + stName );
		}
	}

	/// <summary>
	/// Flat BattlepieceBattleData array reader. An element that is not a map throws with its
	/// position plus one.
	/// </summary>
	public static void ParseStructArray_BattlepieceBattleData( System.Collections.Generic.Dictionary<string, object> dictionary, string stName, ref BattlepieceBattleData[] target, ref System.Text.StringBuilder stringBuilder )
	{
		if ( dictionary.ContainsKey( stName ) )
		{
			System.Collections.Generic.List<object> list = dictionary[stName] as System.Collections.Generic.List<object>;
			if ( list == null ) { throw new JSONFormatException( JSONFormatException.ERRCODE_PARSE_ARRAY_STRUCT, 0, "item \"" + stName + "\" is not List<object>" ); }
			target = new BattlepieceBattleData[ list.Count ];
			int idx = 0;
			foreach ( object item in list )
			{
				var itemDict = item as System.Collections.Generic.Dictionary<string, object>;
				if ( itemDict == null ) { throw new JSONFormatException( JSONFormatException.ERRCODE_PARSE_ARRAY_STRUCT, idx + 1, "item \"" + stName + "\"[" + idx + "] is not Dictionary<string, object>" ); }
				target[ idx ] = new BattlepieceBattleData();
				ParseStruct_BattlepieceBattleData_Core( itemDict, ref target[ idx ], ref stringBuilder );
				++idx;
			}
		}
		else
		{
			stringBuilder.AppendLine( "convert error " + stName );
		}
	}

	/// <summary>
	/// Jagged BattlepieceBattleData reader. A row that is not a list and an element that is not a
	/// map report different numbers, as in the other jagged readers.
	/// </summary>
	public static void ParseStructArrayArray_BattlepieceBattleData( System.Collections.Generic.Dictionary<string, object> dictionary, string stName, ref BattlepieceBattleData[ ][ ] target, ref System.Text.StringBuilder stringBuilder )
	{
		if ( dictionary.ContainsKey( stName ) )
		{
			System.Collections.Generic.List<object> arrayarray = dictionary[stName] as System.Collections.Generic.List<object>;
			if ( arrayarray == null ) { throw new JSONFormatException( JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, 0, "item \"" + stName + "\" is not List<object>" ); }
			target = new BattlepieceBattleData[ arrayarray.Count ][ ];
			int idx = 0;
			foreach ( object item in arrayarray )
			{
				var innerList = item as System.Collections.Generic.List<object>;
				if ( innerList == null ) { throw new JSONFormatException( JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, idx + 1, "item \"" + stName + "\"[" + idx + "] is not List<object>" ); }
				target[ idx ] = new BattlepieceBattleData[ innerList.Count ];
				int idxItem = 0;
				foreach ( object itemInArr in innerList )
				{
					var itemDict = itemInArr as System.Collections.Generic.Dictionary<string, object>;
					if ( itemDict == null ) { throw new JSONFormatException( JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, (idxItem + 1) * 256 + (idx + 1), "item \"" + stName + "\"[" + idx + "][" + idxItem + "] is not Dictionary<string, object>" ); }
					target[ idx ][ idxItem ] = new BattlepieceBattleData();
					ParseStruct_BattlepieceBattleData_Core( itemDict, ref target[ idx ][ idxItem ], ref stringBuilder );
					++idxItem;
				}
				++idx;
			}
		}
		else
		{
			stringBuilder.AppendLine( "convert error " + stName );
		}
	}

	/// <summary>
	/// Fills BattlepieceMaterialData with four ints: material_id, material_value, material_num and
	/// material_consume_gold.
	/// </summary>
	static void ParseStruct_BattlepieceMaterialData_Core( System.Collections.Generic.Dictionary<string, object> dictionary, ref BattlepieceMaterialData target, ref System.Text.StringBuilder stringBuilder )
	{
		ParseInt( dictionary, "material_id", ref target.material_id, ref stringBuilder );
		ParseInt( dictionary, "material_value", ref target.material_value, ref stringBuilder );
		ParseInt( dictionary, "material_num", ref target.material_num, ref stringBuilder );
		ParseInt( dictionary, "material_consume_gold", ref target.material_consume_gold, ref stringBuilder );
	}

	/// <summary>
	/// Single BattlepieceMaterialData reader. The key must hold a map, or ERRCODE_PARSE_STRUCT is
	/// thrown with index 0.
	/// </summary>
	public static void ParseStruct_BattlepieceMaterialData( System.Collections.Generic.Dictionary<string, object> dictionary, string stName, ref BattlepieceMaterialData target, ref System.Text.StringBuilder stringBuilder )
	{
		if ( dictionary.ContainsKey( stName ) )
		{
			System.Collections.Generic.Dictionary<string, object> itemDict = dictionary[stName] as System.Collections.Generic.Dictionary<string, object>;
			if ( itemDict == null ) { throw new JSONFormatException( JSONFormatException.ERRCODE_PARSE_STRUCT, 0, "item \"" + stName + "\" is not Dictionary<string, object>" ); }
			target = new BattlepieceMaterialData();
			ParseStruct_BattlepieceMaterialData_Core( itemDict, ref target, ref stringBuilder );
		}
		else
		{
			// Absent key: logged to the shared builder, and target is left as the caller passed
			// it.
			stringBuilder.AppendLine( "convert error " + stName );
		}
	}
}
