/*
 * Fills a FollowReleaseResponse with the common response part and then the follow and follower
 * counts as integers, yielding after each of the three steps.
 */
using System.Collections.Generic;
using System.Collections;
using System.Text;
public partial class ServerResponseParseHelper
{
	public static IEnumerator ParseClass_FollowReleaseResponse(Dictionary<string, object> dictionary, FollowReleaseResponse target)
	{
		var builder = new StringBuilder();
		ParseClass_ServerWebResponse(dictionary, target, ref builder);
		yield return null;
		ParseInt(dictionary, "follow_num", ref target.follow_num, ref builder);
		yield return null;
		ParseInt(dictionary, "follower_num", ref target.follower_num, ref builder);
		yield return null;
	}
}
