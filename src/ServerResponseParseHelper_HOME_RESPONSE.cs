/*
 * Fills a HomeResponse from a decoded dictionary in fifteen yielded steps, mixing struct, struct
 * array, string, int and int array reads. One StringBuilder, created per call, is passed by ref to
 * every step. The caller must drive the enumerator to its end before using target, since each
 * field is only written when its step runs. Key order sets only the yield order; no read here
 * depends on another.
 */
using System.Collections.Generic;
using System.Collections;
using System.Text;
public partial class ServerResponseParseHelper
{
	public static IEnumerator ParseClass_HomeResponse(Dictionary<string, object> dictionary, HomeResponse target)
	{
		var builder = new StringBuilder();
		ParseClass_ServerWebResponse(dictionary, target, ref builder);
		yield return null;
		ParseStruct_UserData(dictionary, "user_data", ref target.user_data, ref builder);
		yield return null;
		ParseInt(dictionary, "present_num", ref target.present_num, ref builder);
		yield return null;
		ParseStructArray_AreaData(dictionary, "area", ref target.area, ref builder);
		yield return null;
		ParseStructArray_LoginStamp(dictionary, "login_bonus", ref target.login_bonus, ref builder);
		yield return null;
		// help_bonus is read with ParseString, the only string value in this response.
		ParseString(dictionary, "help_bonus", ref target.help_bonus, ref builder);
		yield return null;
		// party is the one value read with ParseIntArray, an integer array rather than a struct
		// array.
		ParseIntArray(dictionary, "party", ref target.party, ref builder);
		yield return null;
		ParseInt(dictionary, "next_map_area_id", ref target.next_map_area_id, ref builder);
		yield return null;
		ParseInt(dictionary, "last_clear_episode", ref target.last_clear_episode, ref builder);
		yield return null;
		ParseInt(dictionary, "slot_lot_all_ticket", ref target.slot_lot_all_ticket, ref builder);
		yield return null;
		ParseInt(dictionary, "slot_lot_single_ticket", ref target.slot_lot_single_ticket, ref builder);
		yield return null;
		ParseStruct_RaidEventInfo(dictionary, "raid_event_info", ref target.raid_event_info, ref builder);
		yield return null;
		ParseStruct_InfoMessage(dictionary, "info_message", ref target.info_message, ref builder);
		yield return null;
		ParseStructArray_CaltavanStoryData(dictionary, "caltavan_story_list", ref target.caltavan_story_list, ref builder);
		yield return null;
		ParseStruct_TournamentHomeInfo(dictionary, "tournament_home_info", ref target.tournament_home_info, ref builder);
		yield return null;
	}
}
