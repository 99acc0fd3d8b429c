/*
 * Fills an OptionSetResponse with only the common response part, in one step followed by a single
 * yield.
 */
using System.Collections.Generic;
using System.Collections;
using System.Text;
public partial class ServerResponseParseHelper
{
	public static IEnumerator ParseClass_OptionSetResponse(Dictionary<string, object> dictionary, OptionSetResponse target)
	{
		var builder = new StringBuilder();
		ParseClass_ServerWebResponse(dictionary, target, ref builder);
		yield return null;
	}
}
