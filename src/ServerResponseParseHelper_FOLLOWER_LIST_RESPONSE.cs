/*
 * Fills a FollowerListResponse from a decoded dictionary: common response part, then the
 * follower_list array of FriendData, with one yield after each.
 */
using System.Collections.Generic;
using System.Collections;
using System.Text;
public partial class ServerResponseParseHelper
{
	public static IEnumerator ParseClass_FollowerListResponse(Dictionary<string, object> dictionary, FollowerListResponse target)
	{
		var builder = new StringBuilder();
		ParseClass_ServerWebResponse(dictionary, target, ref builder);
		yield return null;
		ParseStructArray_FriendData(dictionary, "follower_list", ref target.follower_list, ref builder);
		yield return null;
	}
}
