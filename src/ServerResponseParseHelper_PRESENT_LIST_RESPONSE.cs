/*
 * Fills a PresentListResponse with the common response part and then the present_list array of
 * PresentData, yielding once after each of the two steps.
 */
using System.Collections.Generic;
using System.Collections;
using System.Text;
public partial class ServerResponseParseHelper
{
	public static IEnumerator ParseClass_PresentListResponse(Dictionary<string, object> dictionary, PresentListResponse target)
	{
		var builder = new StringBuilder();
		ParseClass_ServerWebResponse(dictionary, target, ref builder);
		yield return null;
		ParseStructArray_PresentData(dictionary, "present_list", ref target.present_list, ref builder);
		yield return null;
	}
}
