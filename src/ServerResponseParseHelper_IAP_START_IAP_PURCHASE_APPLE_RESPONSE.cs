/*
 * Fills an IapStartIapPurchaseAppleResponse: common response part, the need_parental_confirm
 * integer, then the item_id and uniq_id strings, yielding after each step.
 */
using System.Collections.Generic;
using System.Collections;
using System.Text;
public partial class ServerResponseParseHelper
{
	public static IEnumerator ParseClass_IapStartIapPurchaseAppleResponse(Dictionary<string, object> dictionary, IapStartIapPurchaseAppleResponse target)
	{
		var builder = new StringBuilder();
		ParseClass_ServerWebResponse(dictionary, target, ref builder);
		yield return null;
		// need_parental_confirm is read before the two ids, so it is set one step earlier than
		// they are.
		ParseInt(dictionary, "need_parental_confirm", ref target.need_parental_confirm, ref builder);
		yield return null;
		ParseString(dictionary, "item_id", ref target.item_id, ref builder);
		yield return null;
		ParseString(dictionary, "uniq_id", ref target.uniq_id, ref builder);
		yield return null;
	}
}
