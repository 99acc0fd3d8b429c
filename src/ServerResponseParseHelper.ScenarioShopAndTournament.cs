/*
 * Converts already-decoded JSON, held as Dictionary<string, object> trees with List<object> for
 * arrays, into typed records for episodes, stages, shop items, the items inside a shop entry, and
 * tournament data. Each record type has a private _Core routine that reads its fields by key into
 * a target passed by ref. Public wrappers look up one key in a parent dictionary and read it as a
 * single record, a one-level array or a jagged two-level array. Wrappers allocate the target and
 * then call _Core for each element, and several _Core routines call other wrappers for nested
 * records, so a response is walked top-down through these methods. An absent key only adds a
 * "convert error <key>" line to the shared StringBuilder, while a value of the wrong shape throws
 * JSONFormatException with a code that names the failing position.
 */
using System.Text;
using System.Collections.Generic;


public partial class ServerResponseParseHelper
{
    /// <summary>
    /// Replaces target with a new array the length of the JSON list under stName. It fills that
    /// array in list order, passing each element's dictionary to
    /// ParseStruct_RaidSupportAttackData_Core. An empty list gives a zero-length array, not null.
    /// </summary>
    public static void ParseStructArray_RaidSupportAttackData (Dictionary<string, object> dictionary, string stName, ref RaidSupportAttackData[] target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey (stName)) {
            // The as cast yields null both for a value of another type and for a JSON null stored
            // under the key, so both cases throw here rather than being logged as a soft error.
            List<object> array = dictionary [stName] as List<object>;
            if (array == null) {
                throw new JSONFormatException (JSONFormatException.ERRCODE_PARSE_ARRAY_STRUCT, 0, "item \"" + stName + "\" is not List<object>");
            }

            // The caller's variable is replaced before any element is read. If a later element
            // throws, the caller is left holding this partly filled array, with the remaining
            // slots at their default.
            target = new RaidSupportAttackData[array.Count];

            int index = 0;
            foreach (var item in array) {
                Dictionary<string, object> itemDictionary = item as Dictionary<string, object>;
                if (itemDictionary == null) {
                    // The position code is 1-based so that 0 can mean the whole value failed. For
                    // example, the third element (index 2) reports 3.
                    throw new JSONFormatException (JSONFormatException.ERRCODE_PARSE_ARRAY_STRUCT, index + 1, "item \"" + stName + "\"[" + index + "] is not Dictionary<string, object>");
                }

                // A fresh instance goes into the slot before _Core runs, because _Core writes
                // straight into the array slot through ref.
                target [index] = new RaidSupportAttackData ();
                ParseStruct_RaidSupportAttackData_Core (itemDictionary, ref target [index], ref stringBuilder);
                
                ++index;
            }
        } else {
            // A missing key is a soft error. The message is collected for the caller, and target
            // keeps whatever it held before, which may be null.
            stringBuilder.AppendLine ("convert error " + stName);
        }
    }

    /// <summary>
    /// Builds a jagged array from a list of lists. Each inner JSON list becomes its own row, so
    /// rows can differ in length, and an empty inner list gives a zero-length row.
    /// </summary>
    public static void ParseStructArrayArray_RaidSupportAttackData (Dictionary<string, object> dictionary, string stName, ref RaidSupportAttackData[][] target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey (stName)) {
            List<object> array = dictionary [stName] as List<object>;
            if (array == null) {
                throw new JSONFormatException (JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, 0, "item \"" + stName + "\" is not List<object>");
            }

            // Only the outer length is known at this point. Each row is allocated once its inner
            // list has been checked.
            target = new RaidSupportAttackData[array.Count][];

            int index = 0;
            foreach (var item in array) {
                List<object> innerList = item as List<object>;
                if (innerList == null) {
                    // A row that is not a list reports its 1-based outer position, the same scheme
                    // the one-level reader uses for elements.
                    throw new JSONFormatException (JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, index + 1, "item \"" + stName + "\"[" + index + "] is not List<object>");
                }

                target [index] = new RaidSupportAttackData[innerList.Count];

                int innerIndex = 0;
                foreach (var innerItem in innerList) {
                    Dictionary<string, object> itemDictionary = innerItem as Dictionary<string, object>;
                    if (itemDictionary == null) {
                        // Both positions are packed into one code, (innerIndex + 1) * 256 + (index
                        // + 1). For row 2, element 0 that gives 1 * 256 + 3 = 259: the outer
                        // position sits in the low 8 bits while index + 1 stays below 256, and the
                        // inner position sits above them.
                        throw new JSONFormatException (JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, (innerIndex + 1) * 256 + (index + 1), "item \"" + stName + "\"[" + index + "][" + innerIndex + "] is not Dictionary<string, object>");
                    }

                    target [index] [innerIndex] = new RaidSupportAttackData ();
                    ParseStruct_RaidSupportAttackData_Core (itemDictionary, ref target [index] [innerIndex], ref stringBuilder);
              
                    ++innerIndex;
                }

                ++index;
            }
        } else {
            // As in the other wrappers, a missing key leaves target as it was and only records the
            // key name.
            stringBuilder.AppendLine ("convert error " + stName);
        }
    }
    
    /// <summary>
    /// Fills one episode from its own dictionary: id, name and clear flag as scalars, then the
    /// nested "stage" list through ParseStructArray_StageData. All lookups run against the
    /// episode's dictionary, not the parent's, so keys such as "is_clear" here cannot clash with
    /// the stage elements' own "is_clear".
    /// </summary>
    private static void ParseStruct_EpisodeData_Core (Dictionary<string, object> dictionary, ref EpisodeData target, ref StringBuilder stringBuilder)
    {
        
        ParseInt (dictionary, "episode_id", ref target.episode_id, ref stringBuilder);
        
        ParseString (dictionary, "episode_name", ref target.episode_name, ref stringBuilder);
        
        ParseInt (dictionary, "is_clear", ref target.is_clear, ref stringBuilder);
        
        // The stage list is read last. An episode whose dictionary lacks "stage" keeps the stage
        // array it already had, which for a freshly constructed episode is whatever the
        // constructor left. A stage element that is not an object throws out of the whole episode
        // read.
        ParseStructArray_StageData (dictionary, "stage", ref target.stage, ref stringBuilder);
        
    }

    /// <summary>
    /// Reads one nested object under stName. Unlike the array forms, it reports
    /// ERRCODE_PARSE_STRUCT with position 0, since there is only one value to point at.
    /// </summary>
    public static void ParseStruct_EpisodeData (Dictionary<string, object> dictionary, string stName, ref EpisodeData target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey (stName)) {
            Dictionary<string, object> itemDictionary = dictionary [stName] as Dictionary<string, object>;
            if (itemDictionary == null) {
                throw new JSONFormatException (JSONFormatException.ERRCODE_PARSE_STRUCT, 0, "item \"" + stName + "\" is not Dictionary<string, object>");
            }

            // target is replaced with a new instance before filling, so field values from an
            // earlier read into the same variable do not carry over.
            target = new EpisodeData ();
            ParseStruct_EpisodeData_Core (itemDictionary, ref target, ref stringBuilder);
        } else {
            // No exception is thrown for an absent key, so callers that need the record must check
            // stringBuilder.
            stringBuilder.AppendLine ("convert error " + stName);
        }
    }

    /// <summary>
    /// Same flow as the RaidSupportAttackData array reader, but each element goes through the
    /// episode routine above, which in turn reads that element's stage list.
    /// </summary>
    public static void ParseStructArray_EpisodeData (Dictionary<string, object> dictionary, string stName, ref EpisodeData[] target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey (stName)) {
            List<object> array = dictionary [stName] as List<object>;
            if (array == null) {
                throw new JSONFormatException (JSONFormatException.ERRCODE_PARSE_ARRAY_STRUCT, 0, "item \"" + stName + "\" is not List<object>");
            }

            // The array is handed to the caller at once, so a failure on a later episode still
            // leaves the earlier episodes filled in.
            target = new EpisodeData[array.Count];

            int index = 0;
            foreach (var item in array) {
                Dictionary<string, object> itemDictionary = item as Dictionary<string, object>;
                if (itemDictionary == null) {
                    throw new JSONFormatException (JSONFormatException.ERRCODE_PARSE_ARRAY_STRUCT, index + 1, "item \"" + stName + "\"[" + index + "] is not Dictionary<string, object>");
                }

                target [index] = new EpisodeData ();
                ParseStruct_EpisodeData_Core (itemDictionary, ref target [index], ref stringBuilder);
                
                ++index;
            }
        } else {
            stringBuilder.AppendLine ("convert error " + stName);
        }
    }

    /// <summary>
    /// Jagged form for episodes. Every element is read as a full episode including its stages, so a
    /// badly shaped stage list inside any element ends this whole call with an exception.
    /// </summary>
    public static void ParseStructArrayArray_EpisodeData (Dictionary<string, object> dictionary, string stName, ref EpisodeData[][] target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey (stName)) {
            List<object> array = dictionary [stName] as List<object>;
            if (array == null) {
                throw new JSONFormatException (JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, 0, "item \"" + stName + "\" is not List<object>");
            }

            target = new EpisodeData[array.Count][];

            int index = 0;
            foreach (var item in array) {
                List<object> innerList = item as List<object>;
                if (innerList == null) {
                    // The code is 1-based on the outer index: the first row reports 1.
                    throw new JSONFormatException (JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, index + 1, "item \"" + stName + "\"[" + index + "] is not List<object>");
                }

                target [index] = new EpisodeData[innerList.Count];

                int innerIndex = 0;
                foreach (var innerItem in innerList) {
                    Dictionary<string, object> itemDictionary = innerItem as Dictionary<string, object>;
                    if (itemDictionary == null) {
                        // Same packing as the other jagged readers. Row 0, element 1 gives 2 * 256
                        // + 1 = 513.
                        throw new JSONFormatException (JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, (innerIndex + 1) * 256 + (index + 1), "item \"" + stName + "\"[" + index + "][" + innerIndex + "] is not Dictionary<string, object>");
                    }

                    target [index] [innerIndex] = new EpisodeData ();
                    ParseStruct_EpisodeData_Core (itemDictionary, ref target [index] [innerIndex], ref stringBuilder);
              
                    ++innerIndex;
                }

                ++index;
            }
        } else {
            stringBuilder.AppendLine ("convert error " + stName);
        }
    }
    
    /// <summary>
    /// Leaf reader for a stage: quest id, clear flag and title. It is used by every StageData
    /// wrapper here and, through ParseStructArray_StageData, by the episode reader for each stage
    /// of an episode.
    /// </summary>
    private static void ParseStruct_StageData_Core (Dictionary<string, object> dictionary, ref StageData target, ref StringBuilder stringBuilder)
    {
        
        ParseInt (dictionary, "quest_id", ref target.quest_id, ref stringBuilder);
        
        ParseInt (dictionary, "is_clear", ref target.is_clear, ref stringBuilder);
        
        ParseString (dictionary, "title", ref target.title, ref stringBuilder);
        
    }

    /// <summary>
    /// Single-object form. An element that is not a dictionary throws with position 0, and an
    /// absent key only logs.
    /// </summary>
    public static void ParseStruct_StageData (Dictionary<string, object> dictionary, string stName, ref StageData target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey (stName)) {
            Dictionary<string, object> itemDictionary = dictionary [stName] as Dictionary<string, object>;
            if (itemDictionary == null) {
                throw new JSONFormatException (JSONFormatException.ERRCODE_PARSE_STRUCT, 0, "item \"" + stName + "\" is not Dictionary<string, object>");
            }

            // A new instance replaces the old one before _Core fills it.
            target = new StageData ();
            ParseStruct_StageData_Core (itemDictionary, ref target, ref stringBuilder);
        } else {
            stringBuilder.AppendLine ("convert error " + stName);
        }
    }

    /// <summary>
    /// One-level list of stages. The episode reader calls this with the key "stage" and the
    /// episode's own dictionary.
    /// </summary>
    public static void ParseStructArray_StageData (Dictionary<string, object> dictionary, string stName, ref StageData[] target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey (stName)) {
            List<object> array = dictionary [stName] as List<object>;
            if (array == null) {
                throw new JSONFormatException (JSONFormatException.ERRCODE_PARSE_ARRAY_STRUCT, 0, "item \"" + stName + "\" is not List<object>");
            }

            // An empty JSON list yields a zero-length array, so an episode with no stages still
            // gets a non-null array when the key is present.
            target = new StageData[array.Count];

            int index = 0;
            foreach (var item in array) {
                Dictionary<string, object> itemDictionary = item as Dictionary<string, object>;
                if (itemDictionary == null) {
                    throw new JSONFormatException (JSONFormatException.ERRCODE_PARSE_ARRAY_STRUCT, index + 1, "item \"" + stName + "\"[" + index + "] is not Dictionary<string, object>");
                }

                target [index] = new StageData ();
                ParseStruct_StageData_Core (itemDictionary, ref target [index], ref stringBuilder);
                
                ++index;
            }
        } else {
            stringBuilder.AppendLine ("convert error " + stName);
        }
    }

    /// <summary>
    /// Jagged stage reader, following the same row-then-element order and error codes as the other
    /// jagged readers.
    /// </summary>
    public static void ParseStructArrayArray_StageData (Dictionary<string, object> dictionary, string stName, ref StageData[][] target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey (stName)) {
            List<object> array = dictionary [stName] as List<object>;
            if (array == null) {
                throw new JSONFormatException (JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, 0, "item \"" + stName + "\" is not List<object>");
            }

            target = new StageData[array.Count][];

            int index = 0;
            foreach (var item in array) {
                List<object> innerList = item as List<object>;
                if (innerList == null) {
                    throw new JSONFormatException (JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, index + 1, "item \"" + stName + "\"[" + index + "] is not List<object>");
                }

                target [index] = new StageData[innerList.Count];

                int innerIndex = 0;
                foreach (var innerItem in innerList) {
                    Dictionary<string, object> itemDictionary = innerItem as Dictionary<string, object>;
                    if (itemDictionary == null) {
                        // For example, row 1, element 2 gives 3 * 256 + 2 = 770.
                        throw new JSONFormatException (JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, (innerIndex + 1) * 256 + (index + 1), "item \"" + stName + "\"[" + index + "][" + innerIndex + "] is not Dictionary<string, object>");
                    }

                    target [index] [innerIndex] = new StageData ();
                    ParseStruct_StageData_Core (itemDictionary, ref target [index] [innerIndex], ref stringBuilder);
              
                    ++innerIndex;
                }

                ++index;
            }
        } else {
            stringBuilder.AppendLine ("convert error " + stName);
        }
    }
    
    /// <summary>
    /// Fills a shop entry: display strings, ids, effect, limit, item-type, price and bought count
    /// as ints, the "is_new" flag as an sbyte, "end" as a long, and the nested "item_list" of
    /// ShopItemInfo records. The numeric reader for each key is fixed here, so changing a field's
    /// declared type also means changing the reader called for it.
    /// </summary>
    private static void ParseStruct_ShopItemData_Core (Dictionary<string, object> dictionary, ref ShopItemData target, ref StringBuilder stringBuilder)
    {
        
        ParseString (dictionary, "title", ref target.title, ref stringBuilder);
        
        ParseInt (dictionary, "shopitem_id", ref target.shopitem_id, ref stringBuilder);
        
        ParseInt (dictionary, "shopitem_effect", ref target.shopitem_effect, ref stringBuilder);
        
        ParseString (dictionary, "image_icon", ref target.image_icon, ref stringBuilder);
        
        ParseInt (dictionary, "limit", ref target.limit, ref stringBuilder);
        
        ParseString (dictionary, "text", ref target.text, ref stringBuilder);
        
        ParseInt (dictionary, "use_item_type", ref target.use_item_type, ref stringBuilder);
        
        ParseInt (dictionary, "price", ref target.price, ref stringBuilder);
        
        // The nested list is read partway through the field sequence. If item_list has the wrong
        // shape, the exception stops this routine before bought_num, is_new and end are read,
        // leaving them at their constructed values.
        ParseStructArray_ShopItemInfo (dictionary, "item_list", ref target.item_list, ref stringBuilder);
        
        ParseInt (dictionary, "bought_num", ref target.bought_num, ref stringBuilder);
        
        // is_new uses the sbyte reader, unlike the int flags elsewhere in this file such as
        // is_clear.
        ParseSbyte (dictionary, "is_new", ref target.is_new, ref stringBuilder);
        
        // end is read as a long, the only 64-bit field read in this file.
        ParseLong (dictionary, "end", ref target.end, ref stringBuilder);
        
    }

    /// <summary>
    /// Single shop entry under stName, with the same soft and hard error paths as the other
    /// single-object readers.
    /// </summary>
    public static void ParseStruct_ShopItemData (Dictionary<string, object> dictionary, string stName, ref ShopItemData target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey (stName)) {
            Dictionary<string, object> itemDictionary = dictionary [stName] as Dictionary<string, object>;
            if (itemDictionary == null) {
                throw new JSONFormatException (JSONFormatException.ERRCODE_PARSE_STRUCT, 0, "item \"" + stName + "\" is not Dictionary<string, object>");
            }

            // Replacing target first means a shop entry read twice never mixes old item_list
            // contents with new ones.
            target = new ShopItemData ();
            ParseStruct_ShopItemData_Core (itemDictionary, ref target, ref stringBuilder);
        } else {
            stringBuilder.AppendLine ("convert error " + stName);
        }
    }

    /// <summary>
    /// Reads a list of shop entries in order, and each entry reads its own item_list.
    /// </summary>
    public static void ParseStructArray_ShopItemData (Dictionary<string, object> dictionary, string stName, ref ShopItemData[] target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey (stName)) {
            List<object> array = dictionary [stName] as List<object>;
            if (array == null) {
                throw new JSONFormatException (JSONFormatException.ERRCODE_PARSE_ARRAY_STRUCT, 0, "item \"" + stName + "\" is not List<object>");
            }

            // Allocated before the loop, so an element that throws leaves later slots at their
            // default.
            target = new ShopItemData[array.Count];

            int index = 0;
            foreach (var item in array) {
                Dictionary<string, object> itemDictionary = item as Dictionary<string, object>;
                if (itemDictionary == null) {
                    // Element position is reported 1-based, with 0 reserved for the value under
                    // stName itself not being a list.
                    throw new JSONFormatException (JSONFormatException.ERRCODE_PARSE_ARRAY_STRUCT, index + 1, "item \"" + stName + "\"[" + index + "] is not Dictionary<string, object>");
                }

                target [index] = new ShopItemData ();
                ParseStruct_ShopItemData_Core (itemDictionary, ref target [index], ref stringBuilder);
                
                ++index;
            }
        } else {
            stringBuilder.AppendLine ("convert error " + stName);
        }
    }

    /// <summary>
    /// Jagged form for shop entries, with row and element positions packed into the error code as
    /// elsewhere.
    /// </summary>
    public static void ParseStructArrayArray_ShopItemData (Dictionary<string, object> dictionary, string stName, ref ShopItemData[][] target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey (stName)) {
            List<object> array = dictionary [stName] as List<object>;
            if (array == null) {
                throw new JSONFormatException (JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, 0, "item \"" + stName + "\" is not List<object>");
            }

            target = new ShopItemData[array.Count][];

            int index = 0;
            foreach (var item in array) {
                List<object> innerList = item as List<object>;
                if (innerList == null) {
                    throw new JSONFormatException (JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, index + 1, "item \"" + stName + "\"[" + index + "] is not List<object>");
                }

                target [index] = new ShopItemData[innerList.Count];

                int innerIndex = 0;
                foreach (var innerItem in innerList) {
                    Dictionary<string, object> itemDictionary = innerItem as Dictionary<string, object>;
                    if (itemDictionary == null) {
                        // Row 0, element 0 gives 1 * 256 + 1 = 257, so a zero result never occurs
                        // at this depth.
                        throw new JSONFormatException (JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, (innerIndex + 1) * 256 + (index + 1), "item \"" + stName + "\"[" + index + "][" + innerIndex + "] is not Dictionary<string, object>");
                    }

                    target [index] [innerIndex] = new ShopItemData ();
                    ParseStruct_ShopItemData_Core (itemDictionary, ref target [index] [innerIndex], ref stringBuilder);
              
                    ++innerIndex;
                }

                ++index;
            }
        } else {
            stringBuilder.AppendLine ("convert error " + stName);
        }
    }
    
    /// <summary>
    /// Leaf reader for one item bundled in a shop entry: id, name, count and type. It is reached
    /// through item_list in the shop entry reader as well as through its own wrappers.
    /// </summary>
    private static void ParseStruct_ShopItemInfo_Core (Dictionary<string, object> dictionary, ref ShopItemInfo target, ref StringBuilder stringBuilder)
    {
        
        ParseInt (dictionary, "id", ref target.id, ref stringBuilder);
        
        ParseString (dictionary, "name", ref target.name, ref stringBuilder);
        
        ParseInt (dictionary, "num", ref target.num, ref stringBuilder);
        
        ParseInt (dictionary, "type", ref target.type, ref stringBuilder);
        
    }

    /// <summary>
    /// Single ShopItemInfo under stName.
    /// </summary>
    public static void ParseStruct_ShopItemInfo (Dictionary<string, object> dictionary, string stName, ref ShopItemInfo target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey (stName)) {
            Dictionary<string, object> itemDictionary = dictionary [stName] as Dictionary<string, object>;
            if (itemDictionary == null) {
                throw new JSONFormatException (JSONFormatException.ERRCODE_PARSE_STRUCT, 0, "item \"" + stName + "\" is not Dictionary<string, object>");
            }

            // The fresh instance means fields from a previous read do not survive.
            target = new ShopItemInfo ();
            ParseStruct_ShopItemInfo_Core (itemDictionary, ref target, ref stringBuilder);
        } else {
            stringBuilder.AppendLine ("convert error " + stName);
        }
    }

    /// <summary>
    /// One-level list of ShopItemInfo. The shop entry reader calls this with the key "item_list".
    /// </summary>
    public static void ParseStructArray_ShopItemInfo (Dictionary<string, object> dictionary, string stName, ref ShopItemInfo[] target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey (stName)) {
            List<object> array = dictionary [stName] as List<object>;
            if (array == null) {
                throw new JSONFormatException (JSONFormatException.ERRCODE_PARSE_ARRAY_STRUCT, 0, "item \"" + stName + "\" is not List<object>");
            }

            // An empty item_list yields a zero-length array rather than null.
            target = new ShopItemInfo[array.Count];

            int index = 0;
            foreach (var item in array) {
                Dictionary<string, object> itemDictionary = item as Dictionary<string, object>;
                if (itemDictionary == null) {
                    throw new JSONFormatException (JSONFormatException.ERRCODE_PARSE_ARRAY_STRUCT, index + 1, "item \"" + stName + "\"[" + index + "] is not Dictionary<string, object>");
                }

                target [index] = new ShopItemInfo ();
                ParseStruct_ShopItemInfo_Core (itemDictionary, ref target [index], ref stringBuilder);
                
                ++index;
            }
        } else {
            stringBuilder.AppendLine ("convert error " + stName);
        }
    }

    /// <summary>
    /// Jagged form for ShopItemInfo, built row by row from a list of lists.
    /// </summary>
    public static void ParseStructArrayArray_ShopItemInfo (Dictionary<string, object> dictionary, string stName, ref ShopItemInfo[][] target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey (stName)) {
            List<object> array = dictionary [stName] as List<object>;
            if (array == null) {
                throw new JSONFormatException (JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, 0, "item \"" + stName + "\" is not List<object>");
            }

            target = new ShopItemInfo[array.Count][];

            int index = 0;
            foreach (var item in array) {
                List<object> innerList = item as List<object>;
                if (innerList == null) {
                    throw new JSONFormatException (JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, index + 1, "item \"" + stName + "\"[" + index + "] is not List<object>");
                }

                target [index] = new ShopItemInfo[innerList.Count];

                int innerIndex = 0;
                foreach (var innerItem in innerList) {
                    Dictionary<string, object> itemDictionary = innerItem as Dictionary<string, object>;
                    if (itemDictionary == null) {
                        // Row 3, element 1 gives 2 * 256 + 4 = 516.
                        throw new JSONFormatException (JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, (innerIndex + 1) * 256 + (index + 1), "item \"" + stName + "\"[" + index + "][" + innerIndex + "] is not Dictionary<string, object>");
                    }

                    target [index] [innerIndex] = new ShopItemInfo ();
                    ParseStruct_ShopItemInfo_Core (itemDictionary, ref target [index] [innerIndex], ref stringBuilder);
              
                    ++innerIndex;
                }

                ++index;
            }
        } else {
            stringBuilder.AppendLine ("convert error " + stName);
        }
    }
    
    /// <summary>
    /// Assembles a record from two nested objects and three ints. tournament_info is read by
    /// ParseStruct_TournamentInfo in this file, and tournament_round_info by
    /// ParseStruct_TournamentRoundInfo. Both look up their keys in this record's dictionary.
    /// </summary>
    private static void ParseStruct_TournamentHomeInfo_Core (Dictionary<string, object> dictionary, ref TournamentHomeInfo target, ref StringBuilder stringBuilder)
    {
        
        // If tournament_info holds something other than an object, the exception ends this routine
        // before the round info and the three int fields are read.
        ParseStruct_TournamentInfo (dictionary, "tournament_info", ref target.tournament_info, ref stringBuilder);
        
        ParseStruct_TournamentRoundInfo (dictionary, "tournament_round_info", ref target.tournament_round_info, ref stringBuilder);
        
        // The scalars are read after both nested objects, so a nested shape error leaves ranking,
        // is_entry and round_max unset.
        ParseInt (dictionary, "ranking", ref target.ranking, ref stringBuilder);
        
        ParseInt (dictionary, "is_entry", ref target.is_entry, ref stringBuilder);
        
        ParseInt (dictionary, "round_max", ref target.round_max, ref stringBuilder);
        
    }

    /// <summary>
    /// Single-object form for the record above, with the same absent-key logging and wrong-type
    /// exception.
    /// </summary>
    public static void ParseStruct_TournamentHomeInfo (Dictionary<string, object> dictionary, string stName, ref TournamentHomeInfo target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey (stName)) {
            Dictionary<string, object> itemDictionary = dictionary [stName] as Dictionary<string, object>;
            if (itemDictionary == null) {
                throw new JSONFormatException (JSONFormatException.ERRCODE_PARSE_STRUCT, 0, "item \"" + stName + "\" is not Dictionary<string, object>");
            }

            // The new instance starts with its own default nested values. A missing
            // "tournament_info" key inside it leaves that field at this default.
            target = new TournamentHomeInfo ();
            ParseStruct_TournamentHomeInfo_Core (itemDictionary, ref target, ref stringBuilder);
        } else {
            stringBuilder.AppendLine ("convert error " + stName);
        }
    }

    /// <summary>
    /// One-level list of these records. Each element parses its nested tournament and round objects
    /// in turn.
    /// </summary>
    public static void ParseStructArray_TournamentHomeInfo (Dictionary<string, object> dictionary, string stName, ref TournamentHomeInfo[] target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey (stName)) {
            List<object> array = dictionary [stName] as List<object>;
            if (array == null) {
                throw new JSONFormatException (JSONFormatException.ERRCODE_PARSE_ARRAY_STRUCT, 0, "item \"" + stName + "\" is not List<object>");
            }

            // As with the other list readers, the new array is visible to the caller even if a
            // later element throws.
            target = new TournamentHomeInfo[array.Count];

            int index = 0;
            foreach (var item in array) {
                Dictionary<string, object> itemDictionary = item as Dictionary<string, object>;
                if (itemDictionary == null) {
                    throw new JSONFormatException (JSONFormatException.ERRCODE_PARSE_ARRAY_STRUCT, index + 1, "item \"" + stName + "\"[" + index + "] is not Dictionary<string, object>");
                }

                target [index] = new TournamentHomeInfo ();
                ParseStruct_TournamentHomeInfo_Core (itemDictionary, ref target [index], ref stringBuilder);
                
                ++index;
            }
        } else {
            stringBuilder.AppendLine ("convert error " + stName);
        }
    }

    /// <summary>
    /// Jagged form for these records, with the same row allocation and position packing as the
    /// other jagged readers.
    /// </summary>
    public static void ParseStructArrayArray_TournamentHomeInfo (Dictionary<string, object> dictionary, string stName, ref TournamentHomeInfo[][] target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey (stName)) {
            List<object> array = dictionary [stName] as List<object>;
            if (array == null) {
                throw new JSONFormatException (JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, 0, "item \"" + stName + "\" is not List<object>");
            }

            target = new TournamentHomeInfo[array.Count][];

            int index = 0;
            foreach (var item in array) {
                List<object> innerList = item as List<object>;
                if (innerList == null) {
                    throw new JSONFormatException (JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, index + 1, "item \"" + stName + "\"[" + index + "] is not List<object>");
                }

                target [index] = new TournamentHomeInfo[innerList.Count];

                int innerIndex = 0;
                foreach (var innerItem in innerList) {
                    Dictionary<string, object> itemDictionary = innerItem as Dictionary<string, object>;
                    if (itemDictionary == null) {
                        // Row 1, element 1 gives 2 * 256 + 2 = 514.
                        throw new JSONFormatException (JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, (innerIndex + 1) * 256 + (index + 1), "item \"" + stName + "\"[" + index + "][" + innerIndex + "] is not Dictionary<string, object>");
                    }

                    target [index] [innerIndex] = new TournamentHomeInfo ();
                    ParseStruct_TournamentHomeInfo_Core (itemDictionary, ref target [index] [innerIndex], ref stringBuilder);
              
                    ++innerIndex;
                }

                ++index;
            }
        } else {
            stringBuilder.AppendLine ("convert error " + stName);
        }
    }
    
    /// <summary>
    /// Reads a tournament's id, name and banner file name, then four int status fields. The status
    /// values are stored as received, with no range check or mapping here.
    /// </summary>
    private static void ParseStruct_TournamentInfo_Core (Dictionary<string, object> dictionary, ref TournamentInfo target, ref StringBuilder stringBuilder)
    {
        
        ParseInt (dictionary, "tournament_id", ref target.tournament_id, ref stringBuilder);
        
        ParseString (dictionary, "tournament_name", ref target.tournament_name, ref stringBuilder);
        
        ParseString (dictionary, "banner_image_file", ref target.banner_image_file, ref stringBuilder);
        
        ParseInt (dictionary, "tournament_status", ref target.tournament_status, ref stringBuilder);
        
        ParseInt (dictionary, "round_no", ref target.round_no, ref stringBuilder);
        
        ParseInt (dictionary, "round_status", ref target.round_status, ref stringBuilder);
        
        ParseInt (dictionary, "unfinished_flag", ref target.unfinished_flag, ref stringBuilder);
        
    }

    /// <summary>
    /// Called by the record reader above with the key "tournament_info". When that key is absent,
    /// only the message is logged and the caller's field keeps its value.
    /// </summary>
    public static void ParseStruct_TournamentInfo (Dictionary<string, object> dictionary, string stName, ref TournamentInfo target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey (stName)) {
            Dictionary<string, object> itemDictionary = dictionary [stName] as Dictionary<string, object>;
            if (itemDictionary == null) {
                throw new JSONFormatException (JSONFormatException.ERRCODE_PARSE_STRUCT, 0, "item \"" + stName + "\" is not Dictionary<string, object>");
            }

            // Replaces the caller's instance, so values from an earlier tournament do not leak
            // into this one.
            target = new TournamentInfo ();
            ParseStruct_TournamentInfo_Core (itemDictionary, ref target, ref stringBuilder);
        } else {
            stringBuilder.AppendLine ("convert error " + stName);
        }
    }

    /// <summary>
    /// One-level list of tournaments, filled in JSON order.
    /// </summary>
    public static void ParseStructArray_TournamentInfo (Dictionary<string, object> dictionary, string stName, ref TournamentInfo[] target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey (stName)) {
            List<object> array = dictionary [stName] as List<object>;
            if (array == null) {
                throw new JSONFormatException (JSONFormatException.ERRCODE_PARSE_ARRAY_STRUCT, 0, "item \"" + stName + "\" is not List<object>");
            }

            target = new TournamentInfo[array.Count];

            int index = 0;
            foreach (var item in array) {
                Dictionary<string, object> itemDictionary = item as Dictionary<string, object>;
                if (itemDictionary == null) {
                    throw new JSONFormatException (JSONFormatException.ERRCODE_PARSE_ARRAY_STRUCT, index + 1, "item \"" + stName + "\"[" + index + "] is not Dictionary<string, object>");
                }

                target [index] = new TournamentInfo ();
                ParseStruct_TournamentInfo_Core (itemDictionary, ref target [index], ref stringBuilder);
                
                ++index;
            }
        } else {
            stringBuilder.AppendLine ("convert error " + stName);
        }
    }

    /// <summary>
    /// Jagged form for tournaments, with the same allocation order and error codes as the other
    /// jagged readers.
    /// </summary>
    public static void ParseStructArrayArray_TournamentInfo (Dictionary<string, object> dictionary, string stName, ref TournamentInfo[][] target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey (stName)) {
            List<object> array = dictionary [stName] as List<object>;
            if (array == null) {
                throw new JSONFormatException (JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, 0, "item \"" + stName + "\" is not List<object>");
            }

            target = new TournamentInfo[array.Count][];

            int index = 0;
            foreach (var item in array) {
                List<object> innerList = item as List<object>;
                if (innerList == null) {
                    throw new JSONFormatException (JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, index + 1, "item \"" + stName + "\"[" + index + "] is not List<object>");
                }

                target [index] = new TournamentInfo[innerList.Count];

                int innerIndex = 0;
                foreach (var innerItem in innerList) {
                    Dictionary<string, object> itemDictionary = innerItem as Dictionary<string, object>;
                    if (itemDictionary == null) {
                        // Row 0, element 4 gives 5 * 256 + 1 = 1281.
                        throw new JSONFormatException (JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, (innerIndex + 1) * 256 + (index + 1), "item \"" + stName + "\"[" + index + "][" + innerIndex + "] is not Dictionary<string, object>");
                    }

                    target [index] [innerIndex] = new TournamentInfo ();
                    ParseStruct_TournamentInfo_Core (itemDictionary, ref target [index] [innerIndex], ref stringBuilder);
              
                    ++innerIndex;
                }

                ++index;
            }
        } else {
            stringBuilder.AppendLine ("convert error " + stName);
        }
    }
    
    /// <summary>
    /// Reads a round's name, battle and turn limits, win rank, and its battle start and end. Start
    /// and end are read as strings, so no date or time conversion happens here.
    /// </summary>
    private static void ParseStruct_TournamentRoundInfo_Core (Dictionary<string, object> dictionary, ref TournamentRoundInfo target, ref StringBuilder stringBuilder)
    {
        
        ParseString (dictionary, "round_name", ref target.round_name, ref stringBuilder);
        
        ParseInt (dictionary, "battle_limit", ref target.battle_limit, ref stringBuilder);
        
        ParseInt (dictionary, "turn_limit", ref target.turn_limit, ref stringBuilder);
        
        ParseInt (dictionary, "win_rank", ref target.win_rank, ref stringBuilder);
        
        ParseString (dictionary, "battle_start", ref target.battle_start, ref stringBuilder);
        
        ParseString (dictionary, "battle_end", ref target.battle_end, ref stringBuilder);
        
    }
}
