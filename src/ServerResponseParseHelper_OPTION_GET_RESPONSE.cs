/*
 * Fills an OptionGetResponse with the common response part and then the param_array of OptionData,
 * yielding once after each of the two steps.
 */
using System.Collections.Generic;
using System.Collections;
using System.Text;
public partial class ServerResponseParseHelper
{
	public static IEnumerator ParseClass_OptionGetResponse(Dictionary<string, object> dictionary, OptionGetResponse target)
	{
		var builder = new StringBuilder();
		ParseClass_ServerWebResponse(dictionary, target, ref builder);
		yield return null;
		ParseStructArray_OptionData(dictionary, "param_array", ref target.param_array, ref builder);
		yield return null;
	}
}
