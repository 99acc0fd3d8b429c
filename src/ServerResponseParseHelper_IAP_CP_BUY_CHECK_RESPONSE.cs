/*
 * Fills an IapCpBuyCheckResponse: common response part, the is_cp_buy integer, then the message
 * string, with one yield after each of the three steps.
 */
using System.Collections.Generic;
using System.Collections;
using System.Text;
public partial class ServerResponseParseHelper
{
	public static IEnumerator ParseClass_IapCpBuyCheckResponse(Dictionary<string, object> dictionary, IapCpBuyCheckResponse target)
	{
		var builder = new StringBuilder();
		ParseClass_ServerWebResponse(dictionary, target, ref builder);
		yield return null;
		ParseInt(dictionary, "is_cp_buy", ref target.is_cp_buy, ref builder);
		yield return null;
		ParseString(dictionary, "message", ref target.message, ref builder);
		yield return null;
	}
}
