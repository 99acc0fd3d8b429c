/*
 * Fills a CardEvolveResponse: common response part, the card_list array, money, then before_data
 * and after_data, yielding once after each of the five steps.
 */
using System.Collections.Generic;
using System.Collections;
using System.Text;
public partial class ServerResponseParseHelper
{
	public static IEnumerator ParseClass_CardEvolveResponse(Dictionary<string, object> dictionary, CardEvolveResponse target)
	{
		var builder = new StringBuilder();
		ParseClass_ServerWebResponse(dictionary, target, ref builder);
		yield return null;
		ParseStructArray_CardData(dictionary, "card_list", ref target.card_list, ref builder);
		yield return null;
		ParseInt(dictionary, "money", ref target.money, ref builder);
		yield return null;
		// before_data and after_data come from separate keys into separate fields, and neither
		// read uses the other.
		ParseStruct_CardData(dictionary, "before_data", ref target.before_data, ref builder);
		yield return null;
		ParseStruct_CardData(dictionary, "after_data", ref target.after_data, ref builder);
		yield return null;
	}
}
