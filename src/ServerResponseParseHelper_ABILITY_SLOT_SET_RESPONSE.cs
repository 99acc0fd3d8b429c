/*
 * Fills an AbilitySlotSetResponse from a decoded key-value dictionary, running the common response
 * parse before reading card_data and yielding after each step.
 */
using System.Collections.Generic;
using System.Collections;
using System.Text;
public partial class ServerResponseParseHelper
{
	public static IEnumerator ParseClass_AbilitySlotSetResponse(Dictionary<string, object> dictionary, AbilitySlotSetResponse target)
	{
		var builder = new StringBuilder();
		ParseClass_ServerWebResponse(dictionary, target, ref builder);
		yield return null;
		ParseStruct_CardData(dictionary, "card_data", ref target.card_data, ref builder);
		yield return null;
	}
}
