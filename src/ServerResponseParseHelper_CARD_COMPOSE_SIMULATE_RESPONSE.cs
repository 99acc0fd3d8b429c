/*
 * Fills a CardComposeSimulateResponse: common response part, before and after card data, then two
 * experience gains, yielding after each.
 */
using System.Collections.Generic;
using System.Collections;
using System.Text;
public partial class ServerResponseParseHelper
{
	public static IEnumerator ParseClass_CardComposeSimulateResponse(Dictionary<string, object> dictionary, CardComposeSimulateResponse target)
	{
		var builder = new StringBuilder();
		ParseClass_ServerWebResponse(dictionary, target, ref builder);
		yield return null;
		ParseStruct_CardData(dictionary, "before_data", ref target.before_data, ref builder);
		yield return null;
		ParseStruct_CardData(dictionary, "after_data", ref target.after_data, ref builder);
		yield return null;
		// add_exp and add_friendship_exp are read from their own keys; nothing here derives them
		// from the before and after data.
		ParseInt(dictionary, "add_exp", ref target.add_exp, ref builder);
		yield return null;
		ParseInt(dictionary, "add_friendship_exp", ref target.add_friendship_exp, ref builder);
		yield return null;
	}
}
