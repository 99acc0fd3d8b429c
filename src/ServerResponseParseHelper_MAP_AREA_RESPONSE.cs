/*
 * Fills a MapAreaResponse in eight yielded steps: common response part, map_data, quest_list, two
 * integer ids, raid_event_info, user_data and the popup_list array.
 */
using System.Collections.Generic;
using System.Collections;
using System.Text;
public partial class ServerResponseParseHelper
{
	public static IEnumerator ParseClass_MapAreaResponse(Dictionary<string, object> dictionary, MapAreaResponse target)
	{
		var builder = new StringBuilder();
		ParseClass_ServerWebResponse(dictionary, target, ref builder);
		yield return null;
		ParseStruct_MapData(dictionary, "map_data", ref target.map_data, ref builder);
		yield return null;
		ParseStructArray_QuestData(dictionary, "quest_list", ref target.quest_list, ref builder);
		yield return null;
		// leader_character_id and next_map_area_id are plain integers read with ParseInt.
		ParseInt(dictionary, "leader_character_id", ref target.leader_character_id, ref builder);
		yield return null;
		ParseInt(dictionary, "next_map_area_id", ref target.next_map_area_id, ref builder);
		yield return null;
		// raid_event_info and user_data use the same struct parsers and key names as HomeResponse.
		ParseStruct_RaidEventInfo(dictionary, "raid_event_info", ref target.raid_event_info, ref builder);
		yield return null;
		ParseStruct_UserData(dictionary, "user_data", ref target.user_data, ref builder);
		yield return null;
		ParseStructArray_MapPlacePopup(dictionary, "popup_list", ref target.popup_list, ref builder);
		yield return null;
	}
}
