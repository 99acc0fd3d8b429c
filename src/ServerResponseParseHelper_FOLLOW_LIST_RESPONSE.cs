/*
 * Fills a FollowListResponse: common response part, then follow_list read with the same FriendData
 * array parser used for followers, one yield per step.
 */
using System.Collections.Generic;
using System.Collections;
using System.Text;
public partial class ServerResponseParseHelper
{
	public static IEnumerator ParseClass_FollowListResponse(Dictionary<string, object> dictionary, FollowListResponse target)
	{
		var builder = new StringBuilder();
		ParseClass_ServerWebResponse(dictionary, target, ref builder);
		yield return null;
		ParseStructArray_FriendData(dictionary, "follow_list", ref target.follow_list, ref builder);
		yield return null;
	}
}
