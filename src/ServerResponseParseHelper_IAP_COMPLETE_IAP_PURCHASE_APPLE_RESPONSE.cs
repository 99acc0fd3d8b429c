/*
 * Fills an IapCompleteIapPurchaseAppleResponse: common response part, then cp, cp_destination, msg
 * and stat, yielding after each of the five steps.
 */
using System.Collections.Generic;
using System.Collections;
using System.Text;
public partial class ServerResponseParseHelper
{
	public static IEnumerator ParseClass_IapCompleteIapPurchaseAppleResponse(Dictionary<string, object> dictionary, IapCompleteIapPurchaseAppleResponse target)
	{
		var builder = new StringBuilder();
		ParseClass_ServerWebResponse(dictionary, target, ref builder);
		yield return null;
		ParseInt(dictionary, "cp", ref target.cp, ref builder);
		yield return null;
		ParseInt(dictionary, "cp_destination", ref target.cp_destination, ref builder);
		yield return null;
		ParseString(dictionary, "msg", ref target.msg, ref builder);
		yield return null;
		// stat is read as an integer while msg just above is a string; both come from their own
		// keys.
		ParseInt(dictionary, "stat", ref target.stat, ref builder);
		yield return null;
	}
}
