/*
 * Fills an IapUserAgeChangeExecResponse with the common response part and then the limit integer,
 * yielding once after each of the two steps.
 */
using System.Collections.Generic;
using System.Collections;
using System.Text;
public partial class ServerResponseParseHelper
{
	public static IEnumerator ParseClass_IapUserAgeChangeExecResponse(Dictionary<string, object> dictionary, IapUserAgeChangeExecResponse target)
	{
		var builder = new StringBuilder();
		ParseClass_ServerWebResponse(dictionary, target, ref builder);
		yield return null;
		ParseInt(dictionary, "limit", ref target.limit, ref builder);
		yield return null;
	}
}
