/*
 * Fills a UserRenameResponse: common response part, then the name and message strings, yielding
 * after each of the three steps, so name is set one step before message.
 */
using System.Collections.Generic;
using System.Collections;
using System.Text;
public partial class ServerResponseParseHelper
{
	public static IEnumerator ParseClass_UserRenameResponse(Dictionary<string, object> dictionary, UserRenameResponse target)
	{
		var builder = new StringBuilder();
		ParseClass_ServerWebResponse(dictionary, target, ref builder);
		yield return null;
		ParseString(dictionary, "name", ref target.name, ref builder);
		yield return null;
		ParseString(dictionary, "message", ref target.message, ref builder);
		yield return null;
	}
}
