/*
 * Fills a FriendSearchResponse with the common response part and then one FriendData read from the
 * friend key, one yield after each step.
 */
using System.Collections.Generic;
using System.Collections;
using System.Text;
public partial class ServerResponseParseHelper
{
	public static IEnumerator ParseClass_FriendSearchResponse(Dictionary<string, object> dictionary, FriendSearchResponse target)
	{
		var builder = new StringBuilder();
		ParseClass_ServerWebResponse(dictionary, target, ref builder);
		yield return null;
		ParseStruct_FriendData(dictionary, "friend", ref target.friend, ref builder);
		yield return null;
	}
}
