/*
 * Fills an IapStartIapPurchaseGoogleResponse with the same keys, types and order as the Apple
 * start parser: need_parental_confirm, then item_id and uniq_id.
 */
using System.Collections.Generic;
using System.Collections;
using System.Text;
public partial class ServerResponseParseHelper
{
	public static IEnumerator ParseClass_IapStartIapPurchaseGoogleResponse(Dictionary<string, object> dictionary, IapStartIapPurchaseGoogleResponse target)
	{
		var builder = new StringBuilder();
		ParseClass_ServerWebResponse(dictionary, target, ref builder);
		yield return null;
		// There are four steps with one yield each, so the enumerator returns true four times
		// before ending.
		ParseInt(dictionary, "need_parental_confirm", ref target.need_parental_confirm, ref builder);
		yield return null;
		ParseString(dictionary, "item_id", ref target.item_id, ref builder);
		yield return null;
		ParseString(dictionary, "uniq_id", ref target.uniq_id, ref builder);
		yield return null;
	}
}
