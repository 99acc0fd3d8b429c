/*
 * Fills a FollowResponse in four yielded steps: common response part, the follow key read as a
 * single FriendData struct rather than an array, then the follow and follower counts.
 */
using System.Collections.Generic;
using System.Collections;
using System.Text;
public partial class ServerResponseParseHelper
{
	public static IEnumerator ParseClass_FollowResponse(Dictionary<string, object> dictionary, FollowResponse target)
	{
		var builder = new StringBuilder();
		ParseClass_ServerWebResponse(dictionary, target, ref builder);
		yield return null;
		ParseStruct_FriendData(dictionary, "follow", ref target.follow, ref builder);
		yield return null;
		ParseInt(dictionary, "follow_num", ref target.follow_num, ref builder);
		yield return null;
		ParseInt(dictionary, "follower_num", ref target.follower_num, ref builder);
		yield return null;
	}
}
