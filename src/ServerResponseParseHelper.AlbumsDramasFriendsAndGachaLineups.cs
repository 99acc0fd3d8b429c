/*
 * Turns decoded JSON, held as Dictionary<string, object> objects and List<object> arrays, into
 * AbilityData, CharacterAlbumData, CharacterQuestShowData, DramaData, FriendData, GachaLineup and
 * GachaPack values. Each type has a Core method that reads its named fields through shared scalar,
 * array and struct parsers. Public wrappers look up one key and pass a single object, a list of
 * objects or a list of lists to that Core. One StringBuilder is threaded through every call: a
 * missing key adds a "convert error" line and leaves the target untouched, while a value of the
 * wrong shape throws JSONFormatException with a position code. Core methods nest, so an album
 * reads its quest list, a friend its card and a pack its lineup.
 */
using System.Collections.Generic;
using System.Text;

public partial class ServerResponseParseHelper
{
/// <summary>
/// Looks up stName in dictionary. When the key is present, its value must be a JSON object: target
/// is replaced by a new AbilityData, and ParseStruct_AbilityData_Core fills it. When the key is
/// absent, only the error line is appended and target keeps whatever the caller passed in. A caller
/// must therefore read stringBuilder, not target, to learn that the key was missing.
/// </summary>
public static void ParseStruct_AbilityData (System.Collections.Generic.Dictionary<string, object> dictionary, string stName, ref AbilityData target, ref System.Text.StringBuilder stringBuilder){
    if ( dictionary.ContainsKey( stName) ) {
        Dictionary<string, object> itemDictionary = dictionary[ stName] as Dictionary<string, object>;
        // A key mapped to JSON null, a number, a string or a list also ends up here, because the
        // as-cast yields null for each of them. The position argument is 0 because the fault lies
        // in the item itself, not in an element of it.
        if ( itemDictionary == null) {
            throw new JSONFormatException( JSONFormatException.ERRCODE_PARSE_STRUCT, 0, "item \"" + stName + "\" is not Dictionary<string, object>");
        }
        // The fresh instance is assigned before the Core runs, so any field the Core leaves unset
        // holds the new instance's value, not a value from the caller's earlier target.
        target = new AbilityData();
        ParseStruct_AbilityData_Core (itemDictionary, ref target, ref stringBuilder);
    } else {
        // The message names only the key, not the path above it, so keys with the same name at
        // different depths produce the same text.
        stringBuilder.AppendLine( "convert error " + stName);
    }
}
/// <summary>
/// Expects stName to map to a JSON array whose elements are all objects, and yields one AbilityData
/// per element in list order. An empty list gives a zero-length array, not null. A missing key logs
/// an error and leaves target as the caller passed it.
/// </summary>
public static void ParseStructArray_AbilityData (System.Collections.Generic.Dictionary<string, object> dictionary, string stName, ref AbilityData[] target, ref System.Text.StringBuilder stringBuilder){
    if ( dictionary.ContainsKey( stName)) {
        List<object> itemList = dictionary[ stName] as List<object>;
        if ( itemList == null) {
            throw new JSONFormatException( JSONFormatException.ERRCODE_PARSE_ARRAY_STRUCT, 0, "item \"" + stName + "\" is not List<object>");
        }
        // target is reassigned before any element is checked. If a later element throws, the
        // caller's variable already holds this new array with only the earlier slots filled.
        target = new AbilityData[itemList.Count];
        int index = 0;
        foreach ( object element in itemList) {
            System.Collections.Generic.Dictionary<string, object> item = element as System.Collections.Generic.Dictionary<string, object>;
            if ( item == null) {
                // Element positions are reported 1-based, so code 0 keeps meaning "the list
                // itself". The third element (index 2) reports 3.
                throw new JSONFormatException( JSONFormatException.ERRCODE_PARSE_ARRAY_STRUCT, index + 1, "item \"" + stName + "\"[" + index + "] is not Dictionary<string, object>");
            }
            target[index] = new AbilityData();
            // The array slot is passed by ref, so the Core writes straight into that element. This
            // works whether AbilityData is a class or a struct.
            ParseStruct_AbilityData_Core (item, ref target[index], ref stringBuilder);
            ++index;
        }
    } else {
        stringBuilder.AppendLine( "convert error " + stName);
    }
}
/// <summary>
/// Reads a list of lists of objects into a jagged array. Each row is sized to its own inner list,
/// so rows may differ in length: [[{},{}],[]] gives rows of length 2 and 0.
/// </summary>
public static void ParseStructArrayArray_AbilityData (System.Collections.Generic.Dictionary<string, object> dictionary, string stName, ref AbilityData[][] target, ref System.Text.StringBuilder stringBuilder){
    if ( dictionary.ContainsKey( stName)) {
        List<object> itemList = dictionary[ stName] as List<object>;
        if ( itemList == null) {
            throw new JSONFormatException( JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, 0, "item \"" + stName + "\" is not List<object>");
        }
        // Only the outer dimension is allocated here. Each row is created when its inner list is
        // reached, so a row stays null if an earlier element throws.
        target = new AbilityData[itemList.Count][];
        int index = 0;
        foreach ( object element in itemList) {
            List<object> innerList = element as List<object>;
            if ( innerList == null) {
                // An outer element that is not a list reports index + 1, using the same 1-based
                // scheme as the flat array parser.
                throw new JSONFormatException( JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, index + 1, "item \"" + stName + "\"[" + index + "] is not List<object>");
            }
            target[index] = new AbilityData[innerList.Count];
            int innerIndex = 0;
            foreach ( object innerElement in innerList) {
                System.Collections.Generic.Dictionary<string, object> itemDictionary = innerElement as System.Collections.Generic.Dictionary<string, object>;
                if ( itemDictionary == null) {
                    // The position packs both indices as (innerIndex + 1) * 256 + (index + 1). For
                    // item[2][1] that is 2 * 256 + 3 = 515. While index + 1 stays below 256, code
                    // % 256 gives the outer part and code / 256 gives the inner part, each one
                    // more than the real index.
                    throw new JSONFormatException( JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, ( innerIndex + 1) * 256 + ( index + 1), "item \"" + stName + "\"[" + index + "][" + innerIndex + "] is not Dictionary<string, object>");
                }
                target[index][innerIndex] = new AbilityData();
                // Because this passes a ref to the jagged slot, the Core fills the element in
                // place, just as in the flat array version.
                ParseStruct_AbilityData_Core (itemDictionary, ref target[index][innerIndex], ref stringBuilder);
                ++innerIndex;
            }
            ++index;
        }
    } else {
        stringBuilder.AppendLine( "convert error " + stName);
    }
}
/// <summary>
/// Fills an album entry from one JSON object: three integers, then chara_quest_list. The quest list
/// is read through ParseStructArray_CharacterQuestShowData, which shares this builder, so a
/// malformed quest entry throws out of the album parse. Any fields already read stay set on target.
/// </summary>
private static void ParseStruct_CharacterAlbumData_Core (System.Collections.Generic.Dictionary<string, object> dictionary, ref CharacterAlbumData target, ref System.Text.StringBuilder stringBuilder){
    ParseInt(dictionary, "base_id", ref target.base_id, ref stringBuilder);
    ParseInt(dictionary, "ability_count", ref target.ability_count, ref stringBuilder);
    ParseInt(dictionary, "friendship_level", ref target.friendship_level, ref stringBuilder);
    // The quest list must be a JSON array of objects. If the key is absent, this field stays as
    // the new album instance had it and one error line names chara_quest_list.
    ParseStructArray_CharacterQuestShowData(dictionary, "chara_quest_list", ref target.chara_quest_list, ref stringBuilder);
}
/// <summary>
/// Wraps one CharacterAlbumData object under stName. The quest list is read inside the Core, so a
/// single call can walk down into a nested array and throw from there.
/// </summary>
public static void ParseStruct_CharacterAlbumData (System.Collections.Generic.Dictionary<string, object> dictionary, string stName, ref CharacterAlbumData target, ref System.Text.StringBuilder stringBuilder){
    if ( dictionary.ContainsKey( stName) ) {
        Dictionary<string, object> itemDictionary = dictionary[ stName] as Dictionary<string, object>;
        if ( itemDictionary == null) {
            throw new JSONFormatException( JSONFormatException.ERRCODE_PARSE_STRUCT, 0, "item \"" + stName + "\" is not Dictionary<string, object>");
        }
        target = new CharacterAlbumData();
        ParseStruct_CharacterAlbumData_Core (itemDictionary, ref target, ref stringBuilder);
    } else {
        stringBuilder.AppendLine( "convert error " + stName);
    }
}
/// <summary>
/// Builds one CharacterAlbumData per object in the list. A bad quest entry inside any album throws
/// with a position relative to that album's chara_quest_list, not to this outer list.
/// </summary>
public static void ParseStructArray_CharacterAlbumData (System.Collections.Generic.Dictionary<string, object> dictionary, string stName, ref CharacterAlbumData[] target, ref System.Text.StringBuilder stringBuilder){
    if ( dictionary.ContainsKey( stName)) {
        List<object> itemList = dictionary[ stName] as List<object>;
        if ( itemList == null) {
            throw new JSONFormatException( JSONFormatException.ERRCODE_PARSE_ARRAY_STRUCT, 0, "item \"" + stName + "\" is not List<object>");
        }
        // As with the other array parsers, target is replaced up front. An empty list yields a
        // zero-length array.
        target = new CharacterAlbumData[itemList.Count];
        int index = 0;
        foreach ( object element in itemList) {
            System.Collections.Generic.Dictionary<string, object> item = element as System.Collections.Generic.Dictionary<string, object>;
            if ( item == null) {
                throw new JSONFormatException( JSONFormatException.ERRCODE_PARSE_ARRAY_STRUCT, index + 1, "item \"" + stName + "\"[" + index + "] is not Dictionary<string, object>");
            }
            target[index] = new CharacterAlbumData();
            ParseStruct_CharacterAlbumData_Core (item, ref target[index], ref stringBuilder);
            ++index;
        }
    } else {
        stringBuilder.AppendLine( "convert error " + stName);
    }
}
/// <summary>
/// Jagged form of the album parser. Each album at [row][col] still reads its own quest list, so
/// this one call can go three array levels deep.
/// </summary>
public static void ParseStructArrayArray_CharacterAlbumData (System.Collections.Generic.Dictionary<string, object> dictionary, string stName, ref CharacterAlbumData[][] target, ref System.Text.StringBuilder stringBuilder){
    if ( dictionary.ContainsKey( stName)) {
        List<object> itemList = dictionary[ stName] as List<object>;
        if ( itemList == null) {
            throw new JSONFormatException( JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, 0, "item \"" + stName + "\" is not List<object>");
        }
        target = new CharacterAlbumData[itemList.Count][];
        int index = 0;
        foreach ( object element in itemList) {
            List<object> innerList = element as List<object>;
            if ( innerList == null) {
                throw new JSONFormatException( JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, index + 1, "item \"" + stName + "\"[" + index + "] is not List<object>");
            }
            target[index] = new CharacterAlbumData[innerList.Count];
            int innerIndex = 0;
            foreach ( object innerElement in innerList) {
                System.Collections.Generic.Dictionary<string, object> itemDictionary = innerElement as System.Collections.Generic.Dictionary<string, object>;
                if ( itemDictionary == null) {
                    // For album[0][3] the code is (3 + 1) * 256 + (0 + 1) = 1025.
                    throw new JSONFormatException( JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, ( innerIndex + 1) * 256 + ( index + 1), "item \"" + stName + "\"[" + index + "][" + innerIndex + "] is not Dictionary<string, object>");
                }
                target[index][innerIndex] = new CharacterAlbumData();
                ParseStruct_CharacterAlbumData_Core (itemDictionary, ref target[index][innerIndex], ref stringBuilder);
                ++innerIndex;
            }
            ++index;
        }
    } else {
        stringBuilder.AppendLine( "convert error " + stName);
    }
}
/// <summary>
/// Reads one quest entry. quest_name and place_name are strings. quest_id, area_id, place_id and
/// is_open are ints, so is_open comes through ParseInt as an integer value, not a bool.
/// </summary>
private static void ParseStruct_CharacterQuestShowData_Core (System.Collections.Generic.Dictionary<string, object> dictionary, ref CharacterQuestShowData target, ref System.Text.StringBuilder stringBuilder){
    ParseString(dictionary, "quest_name", ref target.quest_name, ref stringBuilder);
    ParseInt(dictionary, "quest_id", ref target.quest_id, ref stringBuilder);
    ParseInt(dictionary, "area_id", ref target.area_id, ref stringBuilder);
    ParseInt(dictionary, "place_id", ref target.place_id, ref stringBuilder);
    ParseString(dictionary, "place_name", ref target.place_name, ref stringBuilder);
    ParseInt(dictionary, "is_open", ref target.is_open, ref stringBuilder);
}
/// <summary>
/// Single-object wrapper for a quest entry. Besides the nested call from the album Core, it can be
/// called directly for a response holding one quest under stName.
/// </summary>
public static void ParseStruct_CharacterQuestShowData (System.Collections.Generic.Dictionary<string, object> dictionary, string stName, ref CharacterQuestShowData target, ref System.Text.StringBuilder stringBuilder){
    if ( dictionary.ContainsKey( stName) ) {
        Dictionary<string, object> itemDictionary = dictionary[ stName] as Dictionary<string, object>;
        if ( itemDictionary == null) {
            throw new JSONFormatException( JSONFormatException.ERRCODE_PARSE_STRUCT, 0, "item \"" + stName + "\" is not Dictionary<string, object>");
        }
        target = new CharacterQuestShowData();
        ParseStruct_CharacterQuestShowData_Core (itemDictionary, ref target, ref stringBuilder);
    } else {
        stringBuilder.AppendLine( "convert error " + stName);
    }
}
/// <summary>
/// This is the parser the album Core calls for chara_quest_list. Its error text and positions refer
/// to that key and to indices within the quest list.
/// </summary>
public static void ParseStructArray_CharacterQuestShowData (System.Collections.Generic.Dictionary<string, object> dictionary, string stName, ref CharacterQuestShowData[] target, ref System.Text.StringBuilder stringBuilder){
    if ( dictionary.ContainsKey( stName)) {
        List<object> itemList = dictionary[ stName] as List<object>;
        if ( itemList == null) {
            throw new JSONFormatException( JSONFormatException.ERRCODE_PARSE_ARRAY_STRUCT, 0, "item \"" + stName + "\" is not List<object>");
        }
        // The array length follows itemList.Count exactly, so there are no spare slots: each
        // element of the JSON list maps to the slot with the same index.
        target = new CharacterQuestShowData[itemList.Count];
        int index = 0;
        foreach ( object element in itemList) {
            System.Collections.Generic.Dictionary<string, object> item = element as System.Collections.Generic.Dictionary<string, object>;
            if ( item == null) {
                throw new JSONFormatException( JSONFormatException.ERRCODE_PARSE_ARRAY_STRUCT, index + 1, "item \"" + stName + "\"[" + index + "] is not Dictionary<string, object>");
            }
            target[index] = new CharacterQuestShowData();
            ParseStruct_CharacterQuestShowData_Core (item, ref target[index], ref stringBuilder);
            ++index;
        }
    } else {
        stringBuilder.AppendLine( "convert error " + stName);
    }
}
/// <summary>
/// Jagged quest parser. It uses the same rules as the other ArrayArray methods: both levels must be
/// lists, and the innermost elements must be objects.
/// </summary>
public static void ParseStructArrayArray_CharacterQuestShowData (System.Collections.Generic.Dictionary<string, object> dictionary, string stName, ref CharacterQuestShowData[][] target, ref System.Text.StringBuilder stringBuilder){
    if ( dictionary.ContainsKey( stName)) {
        List<object> itemList = dictionary[ stName] as List<object>;
        if ( itemList == null) {
            throw new JSONFormatException( JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, 0, "item \"" + stName + "\" is not List<object>");
        }
        target = new CharacterQuestShowData[itemList.Count][];
        int index = 0;
        foreach ( object element in itemList) {
            List<object> innerList = element as List<object>;
            if ( innerList == null) {
                throw new JSONFormatException( JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, index + 1, "item \"" + stName + "\"[" + index + "] is not List<object>");
            }
            target[index] = new CharacterQuestShowData[innerList.Count];
            int innerIndex = 0;
            foreach ( object innerElement in innerList) {
                System.Collections.Generic.Dictionary<string, object> itemDictionary = innerElement as System.Collections.Generic.Dictionary<string, object>;
                if ( itemDictionary == null) {
                    // Quest item[1][0] reports (0 + 1) * 256 + (1 + 1) = 258, which tells it apart
                    // from the flat-array code 2 for item[1].
                    throw new JSONFormatException( JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, ( innerIndex + 1) * 256 + ( index + 1), "item \"" + stName + "\"[" + index + "][" + innerIndex + "] is not Dictionary<string, object>");
                }
                target[index][innerIndex] = new CharacterQuestShowData();
                ParseStruct_CharacterQuestShowData_Core (itemDictionary, ref target[index][innerIndex], ref stringBuilder);
                ++innerIndex;
            }
            ++index;
        }
    } else {
        stringBuilder.AppendLine( "convert error " + stName);
    }
}
/// <summary>
/// drama_id is read as a long, while characters is an int array and effects, backgrounds, bgms, ses
/// and movies are string arrays. script is a single string. All calls share the builder in field
/// order, so any lines they add appear in this order.
/// </summary>
private static void ParseStruct_DramaData_Core (System.Collections.Generic.Dictionary<string, object> dictionary, ref DramaData target, ref System.Text.StringBuilder stringBuilder){
    ParseLong(dictionary, "drama_id", ref target.drama_id, ref stringBuilder);
    // characters is read through ParseIntArray, not as a struct list, so each element is expected
    // as a number, not an object.
    ParseIntArray(dictionary, "characters", ref target.characters, ref stringBuilder);
    ParseStringArray(dictionary, "effects", ref target.effects, ref stringBuilder);
    ParseStringArray(dictionary, "backgrounds", ref target.backgrounds, ref stringBuilder);
    ParseStringArray(dictionary, "bgms", ref target.bgms, ref stringBuilder);
    ParseStringArray(dictionary, "ses", ref target.ses, ref stringBuilder);
    ParseStringArray(dictionary, "movies", ref target.movies, ref stringBuilder);
    ParseString(dictionary, "script", ref target.script, ref stringBuilder);
}
/// <summary>
/// Single DramaData wrapper. A missing key leaves target as passed in, so a caller reading
/// target.script afterwards sees the old value or default.
/// </summary>
public static void ParseStruct_DramaData (System.Collections.Generic.Dictionary<string, object> dictionary, string stName, ref DramaData target, ref System.Text.StringBuilder stringBuilder){
    if ( dictionary.ContainsKey( stName) ) {
        Dictionary<string, object> itemDictionary = dictionary[ stName] as Dictionary<string, object>;
        if ( itemDictionary == null) {
            throw new JSONFormatException( JSONFormatException.ERRCODE_PARSE_STRUCT, 0, "item \"" + stName + "\" is not Dictionary<string, object>");
        }
        target = new DramaData();
        ParseStruct_DramaData_Core (itemDictionary, ref target, ref stringBuilder);
    } else {
        stringBuilder.AppendLine( "convert error " + stName);
    }
}
/// <summary>
/// One DramaData per object in the list. Each drama's string arrays are read independently inside
/// the Core.
/// </summary>
public static void ParseStructArray_DramaData (System.Collections.Generic.Dictionary<string, object> dictionary, string stName, ref DramaData[] target, ref System.Text.StringBuilder stringBuilder){
    if ( dictionary.ContainsKey( stName)) {
        List<object> itemList = dictionary[ stName] as List<object>;
        if ( itemList == null) {
            throw new JSONFormatException( JSONFormatException.ERRCODE_PARSE_ARRAY_STRUCT, 0, "item \"" + stName + "\" is not List<object>");
        }
        target = new DramaData[itemList.Count];
        int index = 0;
        foreach ( object element in itemList) {
            System.Collections.Generic.Dictionary<string, object> item = element as System.Collections.Generic.Dictionary<string, object>;
            if ( item == null) {
                throw new JSONFormatException( JSONFormatException.ERRCODE_PARSE_ARRAY_STRUCT, index + 1, "item \"" + stName + "\"[" + index + "] is not Dictionary<string, object>");
            }
            target[index] = new DramaData();
            ParseStruct_DramaData_Core (item, ref target[index], ref stringBuilder);
            ++index;
        }
    } else {
        stringBuilder.AppendLine( "convert error " + stName);
    }
}
/// <summary>
/// Jagged DramaData parser. Rows are allocated one by one, so an inner list of length zero gives an
/// empty row, not a null one.
/// </summary>
public static void ParseStructArrayArray_DramaData (System.Collections.Generic.Dictionary<string, object> dictionary, string stName, ref DramaData[][] target, ref System.Text.StringBuilder stringBuilder){
    if ( dictionary.ContainsKey( stName)) {
        List<object> itemList = dictionary[ stName] as List<object>;
        if ( itemList == null) {
            throw new JSONFormatException( JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, 0, "item \"" + stName + "\" is not List<object>");
        }
        target = new DramaData[itemList.Count][];
        int index = 0;
        foreach ( object element in itemList) {
            List<object> innerList = element as List<object>;
            if ( innerList == null) {
                throw new JSONFormatException( JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, index + 1, "item \"" + stName + "\"[" + index + "] is not List<object>");
            }
            target[index] = new DramaData[innerList.Count];
            int innerIndex = 0;
            foreach ( object innerElement in innerList) {
                System.Collections.Generic.Dictionary<string, object> itemDictionary = innerElement as System.Collections.Generic.Dictionary<string, object>;
                if ( itemDictionary == null) {
                    // A non-object at drama[0][0] reports (0 + 1) * 256 + (0 + 1) = 257, the
                    // smallest code this nested check can produce.
                    throw new JSONFormatException( JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, ( innerIndex + 1) * 256 + ( index + 1), "item \"" + stName + "\"[" + index + "][" + innerIndex + "] is not Dictionary<string, object>");
                }
                target[index][innerIndex] = new DramaData();
                ParseStruct_DramaData_Core (itemDictionary, ref target[index][innerIndex], ref stringBuilder);
                ++innerIndex;
            }
            ++index;
        }
    } else {
        stringBuilder.AppendLine( "convert error " + stName);
    }
}
/// <summary>
/// Reads one friend entry. user_id, rank and is_follow are ints, last_time is a long, and name and
/// user_message are strings. The card object is handed to ParseStruct_CardData with the same
/// builder, so card messages land next to the friend's.
/// </summary>
private static void ParseStruct_FriendData_Core (System.Collections.Generic.Dictionary<string, object> dictionary, ref FriendData target, ref System.Text.StringBuilder stringBuilder){
    ParseInt(dictionary, "user_id", ref target.user_id, ref stringBuilder);
    ParseString(dictionary, "name", ref target.name, ref stringBuilder);
    ParseInt(dictionary, "rank", ref target.rank, ref stringBuilder);
    ParseLong(dictionary, "last_time", ref target.last_time, ref stringBuilder);
    ParseString(dictionary, "user_message", ref target.user_message, ref stringBuilder);
    ParseInt(dictionary, "is_follow", ref target.is_follow, ref stringBuilder);
    // card is read last, so every scalar friend field is already on target by the time the card
    // parser runs.
    ParseStruct_CardData(dictionary, "card", ref target.card, ref stringBuilder);
}
/// <summary>
/// Single FriendData wrapper. A missing key or a non-object value is handled the same way as for
/// the other single-struct wrappers here.
/// </summary>
public static void ParseStruct_FriendData (System.Collections.Generic.Dictionary<string, object> dictionary, string stName, ref FriendData target, ref System.Text.StringBuilder stringBuilder){
    if ( dictionary.ContainsKey( stName) ) {
        Dictionary<string, object> itemDictionary = dictionary[ stName] as Dictionary<string, object>;
        if ( itemDictionary == null) {
            throw new JSONFormatException( JSONFormatException.ERRCODE_PARSE_STRUCT, 0, "item \"" + stName + "\" is not Dictionary<string, object>");
        }
        target = new FriendData();
        ParseStruct_FriendData_Core (itemDictionary, ref target, ref stringBuilder);
    } else {
        stringBuilder.AppendLine( "convert error " + stName);
    }
}
/// <summary>
/// One FriendData per object. Each entry also parses its nested card, so a failure inside any card
/// stops the whole list parse at that friend.
/// </summary>
public static void ParseStructArray_FriendData (System.Collections.Generic.Dictionary<string, object> dictionary, string stName, ref FriendData[] target, ref System.Text.StringBuilder stringBuilder){
    if ( dictionary.ContainsKey( stName)) {
        List<object> itemList = dictionary[ stName] as List<object>;
        if ( itemList == null) {
            throw new JSONFormatException( JSONFormatException.ERRCODE_PARSE_ARRAY_STRUCT, 0, "item \"" + stName + "\" is not List<object>");
        }
        // target is sized from itemList.Count before the loop, so a list of 50 friends allocates
        // 50 slots even if element 0 then throws.
        target = new FriendData[itemList.Count];
        int index = 0;
        foreach ( object element in itemList) {
            System.Collections.Generic.Dictionary<string, object> item = element as System.Collections.Generic.Dictionary<string, object>;
            if ( item == null) {
                throw new JSONFormatException( JSONFormatException.ERRCODE_PARSE_ARRAY_STRUCT, index + 1, "item \"" + stName + "\"[" + index + "] is not Dictionary<string, object>");
            }
            target[index] = new FriendData();
            ParseStruct_FriendData_Core (item, ref target[index], ref stringBuilder);
            ++index;
        }
    } else {
        stringBuilder.AppendLine( "convert error " + stName);
    }
}
/// <summary>
/// Jagged FriendData parser. It uses the same shape checks and 256-based position packing as the
/// other ArrayArray methods.
/// </summary>
public static void ParseStructArrayArray_FriendData (System.Collections.Generic.Dictionary<string, object> dictionary, string stName, ref FriendData[][] target, ref System.Text.StringBuilder stringBuilder){
    if ( dictionary.ContainsKey( stName)) {
        List<object> itemList = dictionary[ stName] as List<object>;
        if ( itemList == null) {
            throw new JSONFormatException( JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, 0, "item \"" + stName + "\" is not List<object>");
        }
        target = new FriendData[itemList.Count][];
        int index = 0;
        foreach ( object element in itemList) {
            List<object> innerList = element as List<object>;
            if ( innerList == null) {
                throw new JSONFormatException( JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, index + 1, "item \"" + stName + "\"[" + index + "] is not List<object>");
            }
            target[index] = new FriendData[innerList.Count];
            int innerIndex = 0;
            foreach ( object innerElement in innerList) {
                System.Collections.Generic.Dictionary<string, object> itemDictionary = innerElement as System.Collections.Generic.Dictionary<string, object>;
                if ( itemDictionary == null) {
                    // For friend[4][2] the code is (2 + 1) * 256 + (4 + 1) = 773.
                    throw new JSONFormatException( JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, ( innerIndex + 1) * 256 + ( index + 1), "item \"" + stName + "\"[" + index + "][" + innerIndex + "] is not Dictionary<string, object>");
                }
                target[index][innerIndex] = new FriendData();
                ParseStruct_FriendData_Core (itemDictionary, ref target[index][innerIndex], ref stringBuilder);
                ++innerIndex;
            }
            ++index;
        }
    } else {
        stringBuilder.AppendLine( "convert error " + stName);
    }
}
/// <summary>
/// Reads one lineup entry: the int id, the string name and the int rarity. The GachaPack Core calls
/// this for each element of lineup_list.
/// </summary>
private static void ParseStruct_GachaLineup_Core (System.Collections.Generic.Dictionary<string, object> dictionary, ref GachaLineup target, ref System.Text.StringBuilder stringBuilder){
    ParseInt(dictionary, "id", ref target.id, ref stringBuilder);
    ParseString(dictionary, "name", ref target.name, ref stringBuilder);
    ParseInt(dictionary, "rarity", ref target.rarity, ref stringBuilder);
}
/// <summary>
/// Single GachaLineup wrapper. It is kept alongside the array form so that one lineup object under
/// any key can be read the same way.
/// </summary>
public static void ParseStruct_GachaLineup (System.Collections.Generic.Dictionary<string, object> dictionary, string stName, ref GachaLineup target, ref System.Text.StringBuilder stringBuilder){
    if ( dictionary.ContainsKey( stName) ) {
        Dictionary<string, object> itemDictionary = dictionary[ stName] as Dictionary<string, object>;
        if ( itemDictionary == null) {
            throw new JSONFormatException( JSONFormatException.ERRCODE_PARSE_STRUCT, 0, "item \"" + stName + "\" is not Dictionary<string, object>");
        }
        target = new GachaLineup();
        ParseStruct_GachaLineup_Core (itemDictionary, ref target, ref stringBuilder);
    } else {
        stringBuilder.AppendLine( "convert error " + stName);
    }
}
/// <summary>
/// This is the parser GachaPack's Core uses for lineup_list. Its error messages and positions name
/// that key and the index within one pack's lineup.
/// </summary>
public static void ParseStructArray_GachaLineup (System.Collections.Generic.Dictionary<string, object> dictionary, string stName, ref GachaLineup[] target, ref System.Text.StringBuilder stringBuilder){
    if ( dictionary.ContainsKey( stName)) {
        List<object> itemList = dictionary[ stName] as List<object>;
        if ( itemList == null) {
            throw new JSONFormatException( JSONFormatException.ERRCODE_PARSE_ARRAY_STRUCT, 0, "item \"" + stName + "\" is not List<object>");
        }
        // An empty lineup_list yields a zero-length array, so a pack with no lineup entries still
        // gets a non-null array.
        target = new GachaLineup[itemList.Count];
        int index = 0;
        foreach ( object element in itemList) {
            System.Collections.Generic.Dictionary<string, object> item = element as System.Collections.Generic.Dictionary<string, object>;
            if ( item == null) {
                throw new JSONFormatException( JSONFormatException.ERRCODE_PARSE_ARRAY_STRUCT, index + 1, "item \"" + stName + "\"[" + index + "] is not Dictionary<string, object>");
            }
            target[index] = new GachaLineup();
            ParseStruct_GachaLineup_Core (item, ref target[index], ref stringBuilder);
            ++index;
        }
    } else {
        stringBuilder.AppendLine( "convert error " + stName);
    }
}
/// <summary>
/// Jagged GachaLineup parser. Each row is sized to its own inner list, and every inner element must
/// be an object.
/// </summary>
public static void ParseStructArrayArray_GachaLineup (System.Collections.Generic.Dictionary<string, object> dictionary, string stName, ref GachaLineup[][] target, ref System.Text.StringBuilder stringBuilder){
    if ( dictionary.ContainsKey( stName)) {
        List<object> itemList = dictionary[ stName] as List<object>;
        if ( itemList == null) {
            throw new JSONFormatException( JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, 0, "item \"" + stName + "\" is not List<object>");
        }
        target = new GachaLineup[itemList.Count][];
        int index = 0;
        foreach ( object element in itemList) {
            List<object> innerList = element as List<object>;
            if ( innerList == null) {
                throw new JSONFormatException( JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, index + 1, "item \"" + stName + "\"[" + index + "] is not List<object>");
            }
            target[index] = new GachaLineup[innerList.Count];
            int innerIndex = 0;
            foreach ( object innerElement in innerList) {
                System.Collections.Generic.Dictionary<string, object> itemDictionary = innerElement as System.Collections.Generic.Dictionary<string, object>;
                if ( itemDictionary == null) {
                    // For lineup[1][1] the code is (1 + 1) * 256 + (1 + 1) = 514.
                    throw new JSONFormatException( JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT, ( innerIndex + 1) * 256 + ( index + 1), "item \"" + stName + "\"[" + index + "][" + innerIndex + "] is not Dictionary<string, object>");
                }
                target[index][innerIndex] = new GachaLineup();
                ParseStruct_GachaLineup_Core (itemDictionary, ref target[index][innerIndex], ref stringBuilder);
                ++innerIndex;
            }
            ++index;
        }
    } else {
        stringBuilder.AppendLine( "convert error " + stName);
    }
}
/// <summary>
/// Reads a pack in a fixed order: identity and text fields, then two parallel groups of settings
/// prefixed g1_ and g2_, then status and ticket flags, three float rates and finally lineup_list.
/// Each group holds a type, ticket name and id, base point, point, multi count and button name.
/// </summary>
private static void ParseStruct_GachaPack_Core (System.Collections.Generic.Dictionary<string, object> dictionary, ref GachaPack target, ref System.Text.StringBuilder stringBuilder){
    ParseInt(dictionary, "id", ref target.id, ref stringBuilder);
    ParseInt(dictionary, "group_gacha_id", ref target.group_gacha_id, ref stringBuilder);
    ParseString(dictionary, "name", ref target.name, ref stringBuilder);
    ParseString(dictionary, "image", ref target.image, ref stringBuilder);
    ParseString(dictionary, "message", ref target.message, ref stringBuilder);
    ParseString(dictionary, "term_message", ref target.term_message, ref stringBuilder);
    ParseInt(dictionary, "message_top_id", ref target.message_top_id, ref stringBuilder);
    ParseInt(dictionary, "message_bottom_id", ref target.message_bottom_id, ref stringBuilder);
    // The g2_ block below mirrors this g1_ block field for field. A change to one group's keys or
    // types usually has to be repeated in the other.
    ParseInt(dictionary, "g1_type", ref target.g1_type, ref stringBuilder);
    ParseString(dictionary, "g1_ticket_name", ref target.g1_ticket_name, ref stringBuilder);
    ParseInt(dictionary, "g1_point_base", ref target.g1_point_base, ref stringBuilder);
    ParseInt(dictionary, "g1_point", ref target.g1_point, ref stringBuilder);
    ParseInt(dictionary, "g1_multi_num", ref target.g1_multi_num, ref stringBuilder);
    ParseString(dictionary, "g1_button_name", ref target.g1_button_name, ref stringBuilder);
    ParseInt(dictionary, "g1_ticket_id", ref target.g1_ticket_id, ref stringBuilder);
    ParseInt(dictionary, "g2_type", ref target.g2_type, ref stringBuilder);
    ParseString(dictionary, "g2_ticket_name", ref target.g2_ticket_name, ref stringBuilder);
    ParseInt(dictionary, "g2_point_base", ref target.g2_point_base, ref stringBuilder);
    ParseInt(dictionary, "g2_point", ref target.g2_point, ref stringBuilder);
    ParseInt(dictionary, "g2_multi_num", ref target.g2_multi_num, ref stringBuilder);
    ParseString(dictionary, "g2_button_name", ref target.g2_button_name, ref stringBuilder);
    ParseInt(dictionary, "g2_ticket_id", ref target.g2_ticket_id, ref stringBuilder);
    ParseInt(dictionary, "status", ref target.status, ref stringBuilder);
    ParseInt(dictionary, "ticket_num", ref target.ticket_num, ref stringBuilder);
    ParseInt(dictionary, "is_ticket_only", ref target.is_ticket_only, ref stringBuilder);
    ParseInt(dictionary, "is_view_lineup", ref target.is_view_lineup, ref stringBuilder);
    ParseInt(dictionary, "gacha_type", ref target.gacha_type, ref stringBuilder);
    // rate_r, rate_sr and rate_ssr go through ParseFloat. They are the only float fields in this
    // file.
    ParseFloat(dictionary, "rate_r", ref target.rate_r, ref stringBuilder);
    ParseFloat(dictionary, "rate_sr", ref target.rate_sr, ref stringBuilder);
    ParseFloat(dictionary, "rate_ssr", ref target.rate_ssr, ref stringBuilder);
    // The lineup is parsed last, so if one of its entries throws, every scalar pack field above is
    // already filled on target.
    ParseStructArray_GachaLineup(dictionary, "lineup_list", ref target.lineup_list, ref stringBuilder);
}
/// <summary>
/// Single GachaPack wrapper. One call reads the pack's scalars and, through the Core, its whole
/// lineup array.
/// </summary>
public static void ParseStruct_GachaPack (System.Collections.Generic.Dictionary<string, object> dictionary, string stName, ref GachaPack target, ref System.Text.StringBuilder stringBuilder){
    if ( dictionary.ContainsKey( stName) ) {
        Dictionary<string, object> itemDictionary = dictionary[ stName] as Dictionary<string, object>;
        if ( itemDictionary == null) {
            throw new JSONFormatException( JSONFormatException.ERRCODE_PARSE_STRUCT, 0, "item \"" + stName + "\" is not Dictionary<string, object>");
        }
        target = new GachaPack();
        ParseStruct_GachaPack_Core (itemDictionary, ref target, ref stringBuilder);
    } else {
        stringBuilder.AppendLine( "convert error " + stName);
    }
}
/// <summary>
/// Builds one GachaPack per object in the list. A bad lineup entry in any pack throws with a
/// position relative to that pack's lineup_list, not to this outer list.
/// </summary>
public static void ParseStructArray_GachaPack (System.Collections.Generic.Dictionary<string, object> dictionary, string stName, ref GachaPack[] target, ref System.Text.StringBuilder stringBuilder){
    if ( dictionary.ContainsKey( stName)) {
        List<object> itemList = dictionary[ stName] as List<object>;
        if ( itemList == null) {
            throw new JSONFormatException( JSONFormatException.ERRCODE_PARSE_ARRAY_STRUCT, 0, "item \"" + stName + "\" is not List<object>");
        }
        // target is replaced before the loop, so after a throw at pack index 3, slots 0 to 2 hold
        // complete packs and the rest hold the array's default contents.
        target = new GachaPack[itemList.Count];
        int index = 0;
        foreach ( object element in itemList) {
            System.Collections.Generic.Dictionary<string, object> item = element as System.Collections.Generic.Dictionary<string, object>;
            if ( item == null) {
                throw new JSONFormatException( JSONFormatException.ERRCODE_PARSE_ARRAY_STRUCT, index + 1, "item \"" + stName + "\"[" + index + "] is not Dictionary<string, object>");
            }
            target[index] = new GachaPack();
            // The ref slot lets the Core fill the pack in place, including the nested lineup array
            // it assigns through ParseStructArray_GachaLineup.
            ParseStruct_GachaPack_Core (item, ref target[index], ref stringBuilder);
            ++index;
        }
    } else {
        stringBuilder.AppendLine( "convert error " + stName);
    }
}
}
