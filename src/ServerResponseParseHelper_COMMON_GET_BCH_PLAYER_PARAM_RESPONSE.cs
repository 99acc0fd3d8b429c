/*
 * Fills a CommonGetBchPlayerParamResponse from a decoded dictionary, running the common response
 * parse and then five string reads, with one yield after each.
 */
using System.Collections.Generic;
using System.Collections;
using System.Text;
public partial class ServerResponseParseHelper
{
	public static IEnumerator ParseClass_CommonGetBchPlayerParamResponse(Dictionary<string, object> dictionary, CommonGetBchPlayerParamResponse target)
	{
		var builder = new StringBuilder();
		ParseClass_ServerWebResponse(dictionary, target, ref builder);
		yield return null;
		// Every key read here matches its field name, and each goes through ParseString, so these
		// fields must take the type that helper writes.
		ParseString(dictionary, "pid", ref target.pid, ref builder);
		yield return null;
		ParseString(dictionary, "plyr_ssn", ref target.plyr_ssn, ref builder);
		yield return null;
		ParseString(dictionary, "page_ssn", ref target.page_ssn, ref builder);
		yield return null;
		ParseString(dictionary, "d", ref target.d, ref builder);
		yield return null;
		ParseString(dictionary, "bk", ref target.bk, ref builder);
		yield return null;
	}
}
