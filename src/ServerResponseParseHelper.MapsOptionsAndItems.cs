/*
 * Converts already-decoded JSON, held as nested Dictionary<string,object> and List<object> values,
 * into typed records for login stamps, info messages, product data, maps, places, map popups,
 * options and items. For a record type, a private Core method copies fields under fixed keys
 * through the shared ParseString, ParseInt and ParseIntArray helpers, and public wrappers find a
 * named entry and hand it to Core as a single object, a list or a list of lists. The same
 * StringBuilder is threaded by ref through every call, so a missing key anywhere in a nested tree
 * adds a line to one shared log instead of stopping the parse. A value of the wrong shape throws
 * JSONFormatException, which carries an error kind and a position code telling which element
 * failed.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public partial class ServerResponseParseHelper
{
	
	
	/// <summary>
	/// Builds a LoginStamp array from the list stored under stName. Each list element must be an
	/// object, and it is filled by ParseStruct_LoginStamp_Core. When stName is absent the method
	/// only logs, so the caller's existing array is kept.
	/// </summary>
	public static void ParseStructArray_LoginStamp (Dictionary<string,object> dictionary, string stName, ref LoginStamp[] target,ref StringBuilder stringBuilder)
	{
		// An absent key is a soft error that is logged, but a present key holding the wrong type
		// is a hard error that throws. Callers can therefore pass partially filled payloads, yet
		// cannot pass malformed ones.
		if( dictionary.ContainsKey(stName) ) {
			// The as cast returns null both for a non-list value and for a JSON null, so a key
			// that is present but null also throws below.
			List<object> targetList = dictionary[stName] as List<object>;
			if(targetList == null) {
				// Position 0 stands for the field as a whole, as opposed to one of its elements.
				throw new JSONFormatException(JSON_ERROR.ARRAY_STRUCT_ERROR,0,"item \"" + stName + "\" is not List<object>");
			}
			// The new array is written through ref before any element is parsed. If a later
			// element throws, the caller is left holding this array with the remaining slots
			// unfilled. An empty list gives a zero-length array and no error.
			target = new LoginStamp[targetList.Count];
			int targetPosition = 0;
			foreach( object item in targetList ) {
				Dictionary<string, object> parseDic = item as Dictionary<string, object> ;
				if( parseDic == null ) {
					// The position is reported one-based, so element [0] gives code 1 and stays
					// distinct from the whole-field code 0.
					throw new JSONFormatException(JSON_ERROR.ARRAY_STRUCT_ERROR,(targetPosition+1),"item \"" + stName + "\"[" + targetPosition + "] is not Dictionary<string, object>");
				}
				// A fresh instance is placed in the slot first, and Core then fills that array
				// element in place through ref, so no copy is taken.
				target[targetPosition] = new LoginStamp();
				ParseStruct_LoginStamp_Core(parseDic,ref target[targetPosition],ref stringBuilder);
				targetPosition ++;
			}
		}else{
			// Only the missing key is logged here. Missing keys inside each element are logged by
			// the Core helpers into the same builder.
			stringBuilder.AppendLine("convert error " + stName );
		}
	}
	
	/// <summary>
	/// Builds a jagged LoginStamp array from a list of lists. Each outer element must itself be a
	/// list, and each inner element must be an object. Inner lists may have different lengths, so
	/// each row gets its own size.
	/// </summary>
	public static void ParseStructArrayArray_LoginStamp (Dictionary<string,object> dictionary, string stName, ref LoginStamp[][] target,ref StringBuilder stringBuilder)
	{
		if( dictionary.ContainsKey(stName) ) {
			List<object> targetList = dictionary[stName] as List<object>;
			if(targetList == null) {
				throw new JSONFormatException(JSON_ERROR.ARRAYARRAY_STRUCT_ERROR,0,"item \"" + stName + "\" is not List<object>");
			}
			// Only the outer dimension is allocated here. Each row is created separately once its
			// inner list has passed the type check.
			target = new LoginStamp[targetList.Count][];
			int targetPosition = 0;
			foreach( object item in targetList ) {
				List<object> innerList = item as List<object> ;
				if( innerList == null ) {
					throw new JSONFormatException(JSON_ERROR.ARRAYARRAY_STRUCT_ERROR,(targetPosition+1),"item \"" + stName + "\"[" + targetPosition + "] is not List<object>");
				}
				// Rows are assigned one at a time. If a throw occurs mid-way, the rows already
				// parsed remain, while later rows stay null in the caller's array.
				target[targetPosition] = new LoginStamp[innerList.Count];
				int innerPosition = 0;
				foreach( object innerItem in innerList ) {
					Dictionary<string, object> parseDic = innerItem as Dictionary<string, object>;
					if( parseDic == null ) {
						// The position code packs both indexes as (inner+1)*256 + (outer+1). For
						// example, a bad element at [2][0] gives 1*256 + 3 = 259, and one at
						// [0][4] gives 5*256 + 1 = 1281.
						throw new JSONFormatException(JSON_ERROR.ARRAYARRAY_STRUCT_ERROR,(((innerPosition+1)*256)+(targetPosition+1)),"item \"" + stName + "\"[" + targetPosition + "][" + innerPosition + "] is not Dictionary<string, object>");
					}
					target[targetPosition][innerPosition] = new LoginStamp();
					ParseStruct_LoginStamp_Core(parseDic,ref target[targetPosition][innerPosition],ref stringBuilder);
					innerPosition ++;
				}
				targetPosition ++;
			}
		}else{
			stringBuilder.AppendLine("convert error " + stName );
		}
	}
	
	/// <summary>
	/// Copies the "message" and "voice" strings. What happens when either key is missing is decided
	/// inside ParseString, which writes to the shared builder.
	/// </summary>
	static void ParseStruct_InfoMessage_Core(Dictionary<string,object> dictionary, ref InfoMessage target,ref StringBuilder stringBuilder)
	{
		ParseString(dictionary,"message",ref target.message, ref stringBuilder);
		ParseString(dictionary,"voice",ref target.voice, ref stringBuilder);
	}
	
	/// <summary>
	/// Reads a single InfoMessage stored under stName. The target is replaced only after the value
	/// has been confirmed to be an object; otherwise the method throws STRUCT_ERROR with position
	/// 0.
	/// </summary>
	public static void ParseStruct_InfoMessage (Dictionary<string,object> dictionary, string stName, ref InfoMessage target,ref StringBuilder stringBuilder)
	{
		if( dictionary.ContainsKey(stName) ) {
			Dictionary<string, object> parseDic = dictionary[stName] as Dictionary<string, object>;
			if( parseDic == null ) {
				throw new JSONFormatException(JSON_ERROR.STRUCT_ERROR,0,"item \"" + stName + "\" is not Dictionary<string, object>");
			}
			// A new instance is assigned before Core runs, so any earlier contents of target are
			// dropped, not merged with the fresh fields.
			target = new InfoMessage();
			ParseStruct_InfoMessage_Core(parseDic,ref target,ref stringBuilder);
			
		}else{
			stringBuilder.AppendLine("convert error " + stName );
		}
	}
	/// <summary>
	/// Uses the same list-to-array pattern as the LoginStamp version: log on a missing key, throw
	/// ARRAY_STRUCT_ERROR on a non-list value or a non-object element, with one-based element
	/// positions.
	/// </summary>
	public static void ParseStructArray_InfoMessage (Dictionary<string,object> dictionary, string stName, ref InfoMessage[] target,ref StringBuilder stringBuilder)
	{
		if( dictionary.ContainsKey(stName) ) {
			List<object> targetList = dictionary[stName] as List<object>;
			if(targetList == null) {
				throw new JSONFormatException(JSON_ERROR.ARRAY_STRUCT_ERROR,0,"item \"" + stName + "\" is not List<object>");
			}
			target = new InfoMessage[targetList.Count];
			int targetPosition = 0;
			foreach( object item in targetList ) {
				Dictionary<string, object> parseDic = item as Dictionary<string, object> ;
				if( parseDic == null ) {
					throw new JSONFormatException(JSON_ERROR.ARRAY_STRUCT_ERROR,(targetPosition+1),"item \"" + stName + "\"[" + targetPosition + "] is not Dictionary<string, object>");
				}
				target[targetPosition] = new InfoMessage();
				ParseStruct_InfoMessage_Core(parseDic,ref target[targetPosition],ref stringBuilder);
				targetPosition ++;
			}
		}else{
			stringBuilder.AppendLine("convert error " + stName );
		}
	}
	
	/// <summary>
	/// Uses the jagged-array pattern for InfoMessage, with the same (inner+1)*256 + (outer+1)
	/// position encoding for element errors.
	/// </summary>
	public static void ParseStructArrayArray_InfoMessage (Dictionary<string,object> dictionary, string stName, ref InfoMessage[][] target,ref StringBuilder stringBuilder)
	{
		if( dictionary.ContainsKey(stName) ) {
			List<object> targetList = dictionary[stName] as List<object>;
			if(targetList == null) {
				throw new JSONFormatException(JSON_ERROR.ARRAYARRAY_STRUCT_ERROR,0,"item \"" + stName + "\" is not List<object>");
			}
			target = new InfoMessage[targetList.Count][];
			int targetPosition = 0;
			foreach( object item in targetList ) {
				List<object> innerList = item as List<object> ;
				if( innerList == null ) {
					throw new JSONFormatException(JSON_ERROR.ARRAYARRAY_STRUCT_ERROR,(targetPosition+1),"item \"" + stName + "\"[" + targetPosition + "] is not List<object>");
				}
				target[targetPosition] = new InfoMessage[innerList.Count];
				int innerPosition = 0;
				foreach( object innerItem in innerList ) {
					Dictionary<string, object> parseDic = innerItem as Dictionary<string, object>;
					if( parseDic == null ) {
						// For example, a non-object at [1][2] gives code 3*256 + 2 = 770.
						throw new JSONFormatException(JSON_ERROR.ARRAYARRAY_STRUCT_ERROR,(((innerPosition+1)*256)+(targetPosition+1)),"item \"" + stName + "\"[" + targetPosition + "][" + innerPosition + "] is not Dictionary<string, object>");
					}
					target[targetPosition][innerPosition] = new InfoMessage();
					ParseStruct_InfoMessage_Core(parseDic,ref target[targetPosition][innerPosition],ref stringBuilder);
					innerPosition ++;
				}
				targetPosition ++;
			}
		}else{
			stringBuilder.AppendLine("convert error " + stName );
		}
	}
	
	/// <summary>
	/// Reads product fields under fixed keys: two strings, four ints and the "event_type_list" int
	/// array. Each field is parsed independently, so one missing key does not stop the others from
	/// being read.
	/// </summary>
	static void ParseStruct_CpProductData_Core(Dictionary<string,object> dictionary, ref CpProductData target,ref StringBuilder stringBuilder)
	{
		ParseString(dictionary,"product_id",ref target.product_id, ref stringBuilder);
		ParseString(dictionary,"item_name",ref target.item_name, ref stringBuilder);
		ParseInt(dictionary,"price",ref target.price, ref stringBuilder);
		ParseInt(dictionary,"add_cp_buy",ref target.add_cp_buy, ref stringBuilder);
		ParseInt(dictionary,"add_cp_free",ref target.add_cp_free, ref stringBuilder);
		// The int array goes through ParseIntArray, so its empty-list and wrong-type handling
		// follows that helper, not the struct-array rules used in this file.
		ParseIntArray(dictionary,"event_type_list",ref target.event_type_list, ref stringBuilder);
		ParseInt(dictionary,"group_id",ref target.group_id, ref stringBuilder);
	}
	
	/// <summary>
	/// Wraps the CpProductData Core for a single object under stName. The instance is replaced only
	/// once the value is known to be a dictionary.
	/// </summary>
	public static void ParseStruct_CpProductData (Dictionary<string,object> dictionary, string stName, ref CpProductData target,ref StringBuilder stringBuilder)
	{
		if( dictionary.ContainsKey(stName) ) {
			Dictionary<string, object> parseDic = dictionary[stName] as Dictionary<string, object>;
			if( parseDic == null ) {
				throw new JSONFormatException(JSON_ERROR.STRUCT_ERROR,0,"item \"" + stName + "\" is not Dictionary<string, object>");
			}
			target = new CpProductData();
			ParseStruct_CpProductData_Core(parseDic,ref target,ref stringBuilder);
			
		}else{
			stringBuilder.AppendLine("convert error " + stName );
		}
	}
	/// <summary>
	/// Builds a CpProductData array in list order, with element i parsed from list item i.
	/// </summary>
	public static void ParseStructArray_CpProductData (Dictionary<string,object> dictionary, string stName, ref CpProductData[] target,ref StringBuilder stringBuilder)
	{
		if( dictionary.ContainsKey(stName) ) {
			List<object> targetList = dictionary[stName] as List<object>;
			if(targetList == null) {
				throw new JSONFormatException(JSON_ERROR.ARRAY_STRUCT_ERROR,0,"item \"" + stName + "\" is not List<object>");
			}
			target = new CpProductData[targetList.Count];
			int targetPosition = 0;
			foreach( object item in targetList ) {
				Dictionary<string, object> parseDic = item as Dictionary<string, object> ;
				if( parseDic == null ) {
					throw new JSONFormatException(JSON_ERROR.ARRAY_STRUCT_ERROR,(targetPosition+1),"item \"" + stName + "\"[" + targetPosition + "] is not Dictionary<string, object>");
				}
				target[targetPosition] = new CpProductData();
				ParseStruct_CpProductData_Core(parseDic,ref target[targetPosition],ref stringBuilder);
				targetPosition ++;
			}
		}else{
			stringBuilder.AppendLine("convert error " + stName );
		}
	}
	
	/// <summary>
	/// Builds a jagged CpProductData array, in which the inner arrays are sized from their own
	/// lists.
	/// </summary>
	public static void ParseStructArrayArray_CpProductData (Dictionary<string,object> dictionary, string stName, ref CpProductData[][] target,ref StringBuilder stringBuilder)
	{
		if( dictionary.ContainsKey(stName) ) {
			List<object> targetList = dictionary[stName] as List<object>;
			if(targetList == null) {
				throw new JSONFormatException(JSON_ERROR.ARRAYARRAY_STRUCT_ERROR,0,"item \"" + stName + "\" is not List<object>");
			}
			target = new CpProductData[targetList.Count][];
			int targetPosition = 0;
			foreach( object item in targetList ) {
				List<object> innerList = item as List<object> ;
				if( innerList == null ) {
					throw new JSONFormatException(JSON_ERROR.ARRAYARRAY_STRUCT_ERROR,(targetPosition+1),"item \"" + stName + "\"[" + targetPosition + "] is not List<object>");
				}
				target[targetPosition] = new CpProductData[innerList.Count];
				int innerPosition = 0;
				foreach( object innerItem in innerList ) {
					Dictionary<string, object> parseDic = innerItem as Dictionary<string, object>;
					if( parseDic == null ) {
						throw new JSONFormatException(JSON_ERROR.ARRAYARRAY_STRUCT_ERROR,(((innerPosition+1)*256)+(targetPosition+1)),"item \"" + stName + "\"[" + targetPosition + "][" + innerPosition + "] is not Dictionary<string, object>");
					}
					target[targetPosition][innerPosition] = new CpProductData();
					ParseStruct_CpProductData_Core(parseDic,ref target[targetPosition][innerPosition],ref stringBuilder);
					innerPosition ++;
				}
				targetPosition ++;
			}
		}else{
			stringBuilder.AppendLine("convert error " + stName );
		}
	}
	
	/// <summary>
	/// Reads "area_id" and then hands the "place_data" entry to ParseStructArray_PlaceData. As a
	/// result, a missing place list is logged under the name "place_data", and a malformed place
	/// throws ARRAY_STRUCT_ERROR numbered by its place index, not by the map's index.
	/// </summary>
	static void ParseStruct_MapData_Core(Dictionary<string,object> dictionary, ref MapData target,ref StringBuilder stringBuilder)
	{
		ParseInt(dictionary,"area_id",ref target.area_id, ref stringBuilder);
		// The nested call writes the new PlaceData array directly into target.place_data through
		// ref, replacing whatever array the MapData held before.
		ParseStructArray_PlaceData(dictionary,"place_data",ref target.place_data, ref stringBuilder);
	}
	
	/// <summary>
	/// Reads a single MapData under stName. Any exception thrown by the nested place parsing passes
	/// straight through this wrapper.
	/// </summary>
	public static void ParseStruct_MapData (Dictionary<string,object> dictionary, string stName, ref MapData target,ref StringBuilder stringBuilder)
	{
		if( dictionary.ContainsKey(stName) ) {
			Dictionary<string, object> parseDic = dictionary[stName] as Dictionary<string, object>;
			if( parseDic == null ) {
				throw new JSONFormatException(JSON_ERROR.STRUCT_ERROR,0,"item \"" + stName + "\" is not Dictionary<string, object>");
			}
			target = new MapData();
			ParseStruct_MapData_Core(parseDic,ref target,ref stringBuilder);
			
		}else{
			stringBuilder.AppendLine("convert error " + stName );
		}
	}
	/// <summary>
	/// Builds a MapData array. Each element triggers its own nested place-array parse, so a single
	/// call can produce log lines for several maps.
	/// </summary>
	public static void ParseStructArray_MapData (Dictionary<string,object> dictionary, string stName, ref MapData[] target,ref StringBuilder stringBuilder)
	{
		if( dictionary.ContainsKey(stName) ) {
			List<object> targetList = dictionary[stName] as List<object>;
			if(targetList == null) {
				throw new JSONFormatException(JSON_ERROR.ARRAY_STRUCT_ERROR,0,"item \"" + stName + "\" is not List<object>");
			}
			target = new MapData[targetList.Count];
			int targetPosition = 0;
			foreach( object item in targetList ) {
				Dictionary<string, object> parseDic = item as Dictionary<string, object> ;
				if( parseDic == null ) {
					throw new JSONFormatException(JSON_ERROR.ARRAY_STRUCT_ERROR,(targetPosition+1),"item \"" + stName + "\"[" + targetPosition + "] is not Dictionary<string, object>");
				}
				target[targetPosition] = new MapData();
				// If a place inside this map is malformed, the exception comes from the nested
				// call. The code it carries then describes the place's position and says nothing
				// about which map held it.
				ParseStruct_MapData_Core(parseDic,ref target[targetPosition],ref stringBuilder);
				targetPosition ++;
			}
		}else{
			stringBuilder.AppendLine("convert error " + stName );
		}
	}
	
	/// <summary>
	/// Builds a jagged MapData array. Errors from the nested place parse report only the place
	/// index, as they do for the flat version.
	/// </summary>
	public static void ParseStructArrayArray_MapData (Dictionary<string,object> dictionary, string stName, ref MapData[][] target,ref StringBuilder stringBuilder)
	{
		if( dictionary.ContainsKey(stName) ) {
			List<object> targetList = dictionary[stName] as List<object>;
			if(targetList == null) {
				throw new JSONFormatException(JSON_ERROR.ARRAYARRAY_STRUCT_ERROR,0,"item \"" + stName + "\" is not List<object>");
			}
			target = new MapData[targetList.Count][];
			int targetPosition = 0;
			foreach( object item in targetList ) {
				List<object> innerList = item as List<object> ;
				if( innerList == null ) {
					throw new JSONFormatException(JSON_ERROR.ARRAYARRAY_STRUCT_ERROR,(targetPosition+1),"item \"" + stName + "\"[" + targetPosition + "] is not List<object>");
				}
				target[targetPosition] = new MapData[innerList.Count];
				int innerPosition = 0;
				foreach( object innerItem in innerList ) {
					Dictionary<string, object> parseDic = innerItem as Dictionary<string, object>;
					if( parseDic == null ) {
						throw new JSONFormatException(JSON_ERROR.ARRAYARRAY_STRUCT_ERROR,(((innerPosition+1)*256)+(targetPosition+1)),"item \"" + stName + "\"[" + targetPosition + "][" + innerPosition + "] is not Dictionary<string, object>");
					}
					target[targetPosition][innerPosition] = new MapData();
					// The element is filled in place through ref, and this includes its nested
					// place_data array.
					ParseStruct_MapData_Core(parseDic,ref target[targetPosition][innerPosition],ref stringBuilder);
					innerPosition ++;
				}
				targetPosition ++;
			}
		}else{
			stringBuilder.AppendLine("convert error " + stName );
		}
	}
	
	/// <summary>
	/// Reads a place's id, name, the is_open and is_new flags and its x and y coordinates. The two
	/// flags are read as ints, not bools, so callers compare them numerically.
	/// </summary>
	static void ParseStruct_PlaceData_Core(Dictionary<string,object> dictionary, ref PlaceData target,ref StringBuilder stringBuilder)
	{
		ParseInt(dictionary,"place_id",ref target.place_id, ref stringBuilder);
		ParseString(dictionary,"name",ref target.name, ref stringBuilder);
		ParseInt(dictionary,"is_open",ref target.is_open, ref stringBuilder);
		ParseInt(dictionary,"is_new",ref target.is_new, ref stringBuilder);
		ParseInt(dictionary,"x",ref target.x, ref stringBuilder);
		ParseInt(dictionary,"y",ref target.y, ref stringBuilder);
	}
	
	/// <summary>
	/// Reads a single PlaceData under stName, replacing target only once the value is confirmed to
	/// be an object.
	/// </summary>
	public static void ParseStruct_PlaceData (Dictionary<string,object> dictionary, string stName, ref PlaceData target,ref StringBuilder stringBuilder)
	{
		if( dictionary.ContainsKey(stName) ) {
			Dictionary<string, object> parseDic = dictionary[stName] as Dictionary<string, object>;
			if( parseDic == null ) {
				throw new JSONFormatException(JSON_ERROR.STRUCT_ERROR,0,"item \"" + stName + "\" is not Dictionary<string, object>");
			}
			target = new PlaceData();
			ParseStruct_PlaceData_Core(parseDic,ref target,ref stringBuilder);
			
		}else{
			stringBuilder.AppendLine("convert error " + stName );
		}
	}
	/// <summary>
	/// Builds a PlaceData array. This is the method that ParseStruct_MapData_Core uses for
	/// "place_data".
	/// </summary>
	public static void ParseStructArray_PlaceData (Dictionary<string,object> dictionary, string stName, ref PlaceData[] target,ref StringBuilder stringBuilder)
	{
		if( dictionary.ContainsKey(stName) ) {
			List<object> targetList = dictionary[stName] as List<object>;
			if(targetList == null) {
				throw new JSONFormatException(JSON_ERROR.ARRAY_STRUCT_ERROR,0,"item \"" + stName + "\" is not List<object>");
			}
			target = new PlaceData[targetList.Count];
			int targetPosition = 0;
			foreach( object item in targetList ) {
				Dictionary<string, object> parseDic = item as Dictionary<string, object> ;
				if( parseDic == null ) {
					throw new JSONFormatException(JSON_ERROR.ARRAY_STRUCT_ERROR,(targetPosition+1),"item \"" + stName + "\"[" + targetPosition + "] is not Dictionary<string, object>");
				}
				target[targetPosition] = new PlaceData();
				ParseStruct_PlaceData_Core(parseDic,ref target[targetPosition],ref stringBuilder);
				targetPosition ++;
			}
		}else{
			stringBuilder.AppendLine("convert error " + stName );
		}
	}
	
	/// <summary>
	/// Builds a jagged PlaceData array, with the same two-index position encoding used for the
	/// other record types.
	/// </summary>
	public static void ParseStructArrayArray_PlaceData (Dictionary<string,object> dictionary, string stName, ref PlaceData[][] target,ref StringBuilder stringBuilder)
	{
		if( dictionary.ContainsKey(stName) ) {
			List<object> targetList = dictionary[stName] as List<object>;
			if(targetList == null) {
				throw new JSONFormatException(JSON_ERROR.ARRAYARRAY_STRUCT_ERROR,0,"item \"" + stName + "\" is not List<object>");
			}
			target = new PlaceData[targetList.Count][];
			int targetPosition = 0;
			foreach( object item in targetList ) {
				List<object> innerList = item as List<object> ;
				if( innerList == null ) {
					throw new JSONFormatException(JSON_ERROR.ARRAYARRAY_STRUCT_ERROR,(targetPosition+1),"item \"" + stName + "\"[" + targetPosition + "] is not List<object>");
				}
				target[targetPosition] = new PlaceData[innerList.Count];
				int innerPosition = 0;
				foreach( object innerItem in innerList ) {
					Dictionary<string, object> parseDic = innerItem as Dictionary<string, object>;
					if( parseDic == null ) {
						throw new JSONFormatException(JSON_ERROR.ARRAYARRAY_STRUCT_ERROR,(((innerPosition+1)*256)+(targetPosition+1)),"item \"" + stName + "\"[" + targetPosition + "][" + innerPosition + "] is not Dictionary<string, object>");
					}
					target[targetPosition][innerPosition] = new PlaceData();
					ParseStruct_PlaceData_Core(parseDic,ref target[targetPosition][innerPosition],ref stringBuilder);
					innerPosition ++;
				}
				targetPosition ++;
			}
		}else{
			stringBuilder.AppendLine("convert error " + stName );
		}
	}
	
	/// <summary>
	/// Reads the popup fields under fixed keys. "seq" is read as a string while the ids are read as
	/// ints. The "prize" entry is handed to ParseStruct_PrizeData, so its missing-key and
	/// wrong-shape handling comes from that method and uses the same builder.
	/// </summary>
	static void ParseStruct_MapPlacePopup_Core(Dictionary<string,object> dictionary, ref MapPlacePopup target,ref StringBuilder stringBuilder)
	{
		ParseInt(dictionary,"popup_id",ref target.popup_id, ref stringBuilder);
		ParseString(dictionary,"seq",ref target.seq, ref stringBuilder);
		ParseInt(dictionary,"place_id",ref target.place_id, ref stringBuilder);
		ParseInt(dictionary,"quest_id",ref target.quest_id, ref stringBuilder);
		ParseInt(dictionary,"icon_type",ref target.icon_type, ref stringBuilder);
		ParseInt(dictionary,"icon_id",ref target.icon_id, ref stringBuilder);
		ParseString(dictionary,"message",ref target.message, ref stringBuilder);
		// The nested prize parse writes into target.prize through ref, which replaces the prize
		// the instance started with.
		ParseStruct_PrizeData(dictionary,"prize",ref target.prize, ref stringBuilder);
	}
	
	/// <summary>
	/// Reads a single MapPlacePopup under stName. A malformed "prize" inside it throws from the
	/// nested call.
	/// </summary>
	public static void ParseStruct_MapPlacePopup (Dictionary<string,object> dictionary, string stName, ref MapPlacePopup target,ref StringBuilder stringBuilder)
	{
		if( dictionary.ContainsKey(stName) ) {
			Dictionary<string, object> parseDic = dictionary[stName] as Dictionary<string, object>;
			if( parseDic == null ) {
				throw new JSONFormatException(JSON_ERROR.STRUCT_ERROR,0,"item \"" + stName + "\" is not Dictionary<string, object>");
			}
			target = new MapPlacePopup();
			ParseStruct_MapPlacePopup_Core(parseDic,ref target,ref stringBuilder);
			
		}else{
			stringBuilder.AppendLine("convert error " + stName );
		}
	}
	/// <summary>
	/// Builds a MapPlacePopup array in list order.
	/// </summary>
	public static void ParseStructArray_MapPlacePopup (Dictionary<string,object> dictionary, string stName, ref MapPlacePopup[] target,ref StringBuilder stringBuilder)
	{
		if( dictionary.ContainsKey(stName) ) {
			List<object> targetList = dictionary[stName] as List<object>;
			if(targetList == null) {
				throw new JSONFormatException(JSON_ERROR.ARRAY_STRUCT_ERROR,0,"item \"" + stName + "\" is not List<object>");
			}
			target = new MapPlacePopup[targetList.Count];
			int targetPosition = 0;
			foreach( object item in targetList ) {
				Dictionary<string, object> parseDic = item as Dictionary<string, object> ;
				if( parseDic == null ) {
					throw new JSONFormatException(JSON_ERROR.ARRAY_STRUCT_ERROR,(targetPosition+1),"item \"" + stName + "\"[" + targetPosition + "] is not Dictionary<string, object>");
				}
				target[targetPosition] = new MapPlacePopup();
				ParseStruct_MapPlacePopup_Core(parseDic,ref target[targetPosition],ref stringBuilder);
				targetPosition ++;
			}
		}else{
			stringBuilder.AppendLine("convert error " + stName );
		}
	}
	
	/// <summary>
	/// Builds a jagged MapPlacePopup array, in which each row holds one inner list of popups.
	/// </summary>
	public static void ParseStructArrayArray_MapPlacePopup (Dictionary<string,object> dictionary, string stName, ref MapPlacePopup[][] target,ref StringBuilder stringBuilder)
	{
		if( dictionary.ContainsKey(stName) ) {
			List<object> targetList = dictionary[stName] as List<object>;
			if(targetList == null) {
				throw new JSONFormatException(JSON_ERROR.ARRAYARRAY_STRUCT_ERROR,0,"item \"" + stName + "\" is not List<object>");
			}
			target = new MapPlacePopup[targetList.Count][];
			int targetPosition = 0;
			foreach( object item in targetList ) {
				List<object> innerList = item as List<object> ;
				if( innerList == null ) {
					throw new JSONFormatException(JSON_ERROR.ARRAYARRAY_STRUCT_ERROR,(targetPosition+1),"item \"" + stName + "\"[" + targetPosition + "] is not List<object>");
				}
				target[targetPosition] = new MapPlacePopup[innerList.Count];
				int innerPosition = 0;
				foreach( object innerItem in innerList ) {
					Dictionary<string, object> parseDic = innerItem as Dictionary<string, object>;
					if( parseDic == null ) {
						throw new JSONFormatException(JSON_ERROR.ARRAYARRAY_STRUCT_ERROR,(((innerPosition+1)*256)+(targetPosition+1)),"item \"" + stName + "\"[" + targetPosition + "][" + innerPosition + "] is not Dictionary<string, object>");
					}
					target[targetPosition][innerPosition] = new MapPlacePopup();
					ParseStruct_MapPlacePopup_Core(parseDic,ref target[targetPosition][innerPosition],ref stringBuilder);
					innerPosition ++;
				}
				targetPosition ++;
			}
		}else{
			stringBuilder.AppendLine("convert error " + stName );
		}
	}
	
	/// <summary>
	/// Reads the two integer fields "type" and "val". Their meaning is not interpreted here.
	/// </summary>
	static void ParseStruct_OptionData_Core(Dictionary<string,object> dictionary, ref OptionData target,ref StringBuilder stringBuilder)
	{
		ParseInt(dictionary,"type",ref target.type, ref stringBuilder);
		ParseInt(dictionary,"val",ref target.val, ref stringBuilder);
	}
	
	/// <summary>
	/// Reads a single OptionData under stName, throwing STRUCT_ERROR if the value is not an object.
	/// </summary>
	public static void ParseStruct_OptionData (Dictionary<string,object> dictionary, string stName, ref OptionData target,ref StringBuilder stringBuilder)
	{
		if( dictionary.ContainsKey(stName) ) {
			Dictionary<string, object> parseDic = dictionary[stName] as Dictionary<string, object>;
			if( parseDic == null ) {
				throw new JSONFormatException(JSON_ERROR.STRUCT_ERROR,0,"item \"" + stName + "\" is not Dictionary<string, object>");
			}
			target = new OptionData();
			ParseStruct_OptionData_Core(parseDic,ref target,ref stringBuilder);
			
		}else{
			stringBuilder.AppendLine("convert error " + stName );
		}
	}
	/// <summary>
	/// Builds an OptionData array. A zero-length list gives a zero-length array, not a missing-key
	/// log line.
	/// </summary>
	public static void ParseStructArray_OptionData (Dictionary<string,object> dictionary, string stName, ref OptionData[] target,ref StringBuilder stringBuilder)
	{
		if( dictionary.ContainsKey(stName) ) {
			List<object> targetList = dictionary[stName] as List<object>;
			if(targetList == null) {
				throw new JSONFormatException(JSON_ERROR.ARRAY_STRUCT_ERROR,0,"item \"" + stName + "\" is not List<object>");
			}
			target = new OptionData[targetList.Count];
			int targetPosition = 0;
			foreach( object item in targetList ) {
				Dictionary<string, object> parseDic = item as Dictionary<string, object> ;
				if( parseDic == null ) {
					throw new JSONFormatException(JSON_ERROR.ARRAY_STRUCT_ERROR,(targetPosition+1),"item \"" + stName + "\"[" + targetPosition + "] is not Dictionary<string, object>");
				}
				target[targetPosition] = new OptionData();
				ParseStruct_OptionData_Core(parseDic,ref target[targetPosition],ref stringBuilder);
				targetPosition ++;
			}
		}else{
			stringBuilder.AppendLine("convert error " + stName );
		}
	}
	
	/// <summary>
	/// Builds a jagged OptionData array, using the same row-by-row allocation and position codes as
	/// the other types.
	/// </summary>
	public static void ParseStructArrayArray_OptionData (Dictionary<string,object> dictionary, string stName, ref OptionData[][] target,ref StringBuilder stringBuilder)
	{
		if( dictionary.ContainsKey(stName) ) {
			List<object> targetList = dictionary[stName] as List<object>;
			if(targetList == null) {
				throw new JSONFormatException(JSON_ERROR.ARRAYARRAY_STRUCT_ERROR,0,"item \"" + stName + "\" is not List<object>");
			}
			target = new OptionData[targetList.Count][];
			int targetPosition = 0;
			foreach( object item in targetList ) {
				List<object> innerList = item as List<object> ;
				if( innerList == null ) {
					throw new JSONFormatException(JSON_ERROR.ARRAYARRAY_STRUCT_ERROR,(targetPosition+1),"item \"" + stName + "\"[" + targetPosition + "] is not List<object>");
				}
				target[targetPosition] = new OptionData[innerList.Count];
				int innerPosition = 0;
				foreach( object innerItem in innerList ) {
					Dictionary<string, object> parseDic = innerItem as Dictionary<string, object>;
					if( parseDic == null ) {
						// With the encoding (inner+1)*256 + (outer+1), a bad option at [0][0]
						// gives 257, never 0 or 1. Those two codes stay reserved for errors on the
						// field as a whole and on an outer element.
						throw new JSONFormatException(JSON_ERROR.ARRAYARRAY_STRUCT_ERROR,(((innerPosition+1)*256)+(targetPosition+1)),"item \"" + stName + "\"[" + targetPosition + "][" + innerPosition + "] is not Dictionary<string, object>");
					}
					target[targetPosition][innerPosition] = new OptionData();
					ParseStruct_OptionData_Core(parseDic,ref target[targetPosition][innerPosition],ref stringBuilder);
					innerPosition ++;
				}
				targetPosition ++;
			}
		}else{
			stringBuilder.AppendLine("convert error " + stName );
		}
	}
	
	/// <summary>
	/// Reads an item's id, count, name, text and the "is_use" flag. Like the place flags, "is_use"
	/// is stored as an int.
	/// </summary>
	static void ParseStruct_ItemData_Core(Dictionary<string,object> dictionary, ref ItemData target,ref StringBuilder stringBuilder)
	{
		ParseInt(dictionary,"item_id",ref target.item_id, ref stringBuilder);
		ParseInt(dictionary,"num",ref target.num, ref stringBuilder);
		ParseString(dictionary,"name",ref target.name, ref stringBuilder);
		ParseString(dictionary,"text",ref target.text, ref stringBuilder);
		ParseInt(dictionary,"is_use",ref target.is_use, ref stringBuilder);
	}
	
	/// <summary>
	/// Reads a single ItemData under stName. When the key is absent the method only logs, and the
	/// caller's target stays as it was.
	/// </summary>
	public static void ParseStruct_ItemData (Dictionary<string,object> dictionary, string stName, ref ItemData target,ref StringBuilder stringBuilder)
	{
		if( dictionary.ContainsKey(stName) ) {
			Dictionary<string, object> parseDic = dictionary[stName] as Dictionary<string, object>;
			if( parseDic == null ) {
				throw new JSONFormatException(JSON_ERROR.STRUCT_ERROR,0,"item \"" + stName + "\" is not Dictionary<string, object>");
			}
			target = new ItemData();
			ParseStruct_ItemData_Core(parseDic,ref target,ref stringBuilder);
			
		}else{
			stringBuilder.AppendLine("convert error " + stName );
		}
	}
	/// <summary>
	/// Builds an ItemData array from the list under stName. Every element must be an object, or the
	/// method throws ARRAY_STRUCT_ERROR with its one-based position.
	/// </summary>
	public static void ParseStructArray_ItemData (Dictionary<string,object> dictionary, string stName, ref ItemData[] target,ref StringBuilder stringBuilder)
	{
		if( dictionary.ContainsKey(stName) ) {
			List<object> targetList = dictionary[stName] as List<object>;
			if(targetList == null) {
				throw new JSONFormatException(JSON_ERROR.ARRAY_STRUCT_ERROR,0,"item \"" + stName + "\" is not List<object>");
			}
			target = new ItemData[targetList.Count];
			int targetPosition = 0;
			foreach( object item in targetList ) {
				Dictionary<string, object> parseDic = item as Dictionary<string, object> ;
				if( parseDic == null ) {
					throw new JSONFormatException(JSON_ERROR.ARRAY_STRUCT_ERROR,(targetPosition+1),"item \"" + stName + "\"[" + targetPosition + "] is not Dictionary<string, object>");
				}
				// A new instance is created for the slot before Core fills it, so none of an
				// earlier array's contents carry over into this one.
				target[targetPosition] = new ItemData();
				ParseStruct_ItemData_Core(parseDic,ref target[targetPosition],ref stringBuilder);
				targetPosition ++;
			}
		}else{
			stringBuilder.AppendLine("convert error " + stName );
		}
	}
	
	
}
