/*
 * Fills a CardComposeResponse in seven yielded steps: common response part, the card_list array,
 * result, money, the before and after card snapshots, and open_character_quest.
 */
using System.Collections.Generic;
using System.Collections;
using System.Text;
public partial class ServerResponseParseHelper
{
	public static IEnumerator ParseClass_CardComposeResponse(Dictionary<string, object> dictionary, CardComposeResponse target)
	{
		var builder = new StringBuilder();
		ParseClass_ServerWebResponse(dictionary, target, ref builder);
		yield return null;
		ParseStructArray_CardData(dictionary, "card_list", ref target.card_list, ref builder);
		yield return null;
		// result is the one value here read through ParseSbyte instead of ParseInt, so its field
		// type has to match what that helper writes.
		ParseSbyte(dictionary, "result", ref target.result, ref builder);
		yield return null;
		ParseInt(dictionary, "money", ref target.money, ref builder);
		yield return null;
		ParseStruct_CardData(dictionary, "before_data", ref target.before_data, ref builder);
		yield return null;
		ParseStruct_CardData(dictionary, "after_data", ref target.after_data, ref builder);
		yield return null;
		ParseStruct_QuestShowInfo(dictionary, "open_character_quest", ref target.open_character_quest, ref builder);
		yield return null;
	}
}
