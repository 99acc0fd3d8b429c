/*
 * Fills a UserHelpResponse with the common response part and then helper_list, read with the same
 * FriendData array parser used for follow lists.
 */
using System.Collections.Generic;
using System.Collections;
using System.Text;
public partial class ServerResponseParseHelper
{
	public static IEnumerator ParseClass_UserHelpResponse(Dictionary<string, object> dictionary, UserHelpResponse target)
	{
		var builder = new StringBuilder();
		ParseClass_ServerWebResponse(dictionary, target, ref builder);
		yield return null;
		ParseStructArray_FriendData(dictionary, "helper_list", ref target.helper_list, ref builder);
		yield return null;
	}
}
