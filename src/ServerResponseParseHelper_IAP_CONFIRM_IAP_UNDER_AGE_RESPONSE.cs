/*
 * Fills an IapConfirmIapUnderAgeResponse with the common response part, then the item_id and
 * uniq_id strings, yielding after each step, so three MoveNext calls return true.
 */
using System.Collections.Generic;
using System.Collections;
using System.Text;
public partial class ServerResponseParseHelper
{
	public static IEnumerator ParseClass_IapConfirmIapUnderAgeResponse(Dictionary<string, object> dictionary, IapConfirmIapUnderAgeResponse target)
	{
		var builder = new StringBuilder();
		ParseClass_ServerWebResponse(dictionary, target, ref builder);
		yield return null;
		ParseString(dictionary, "item_id", ref target.item_id, ref builder);
		yield return null;
		ParseString(dictionary, "uniq_id", ref target.uniq_id, ref builder);
		yield return null;
	}
}
