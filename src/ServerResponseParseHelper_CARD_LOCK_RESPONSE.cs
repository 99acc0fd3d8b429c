/*
 * Fills a CardLockResponse with only the common response part. The first MoveNext does all the
 * parsing and the second returns false.
 */
using System.Collections.Generic;
using System.Collections;
using System.Text;
public partial class ServerResponseParseHelper
{
	public static IEnumerator ParseClass_CardLockResponse(Dictionary<string, object> dictionary, CardLockResponse target)
	{
		var builder = new StringBuilder();
		ParseClass_ServerWebResponse(dictionary, target, ref builder);
		yield return null;
	}
}
