/*
 * Receives the follow list as a FriendData array, filled by
 * ServerResponseParseHelper.ParseClass_FollowListResponse through the same step-and-catch wrapper
 * as the other responses.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/*
推し一覧を得る
	*/
public class FollowListResponse : ServerWebResponse
{
	public FriendData[] follow_list;
	public FollowListResponse()
		: base()
	{
		// A fresh instance holds null, not an empty array, so readers must check for null.
		follow_list = null;
		__type = "FollowList";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator parseFunc = ServerResponseParseHelper.ParseClass_FollowListResponse(dictionary, this);
		while (true)
		{
			try
			{
				if (!parseFunc.MoveNext())
				{
					break;
				}
			}
			catch (System.Exception e)
			{
				SetException(e);
				break;
			}
			yield return parseFunc;
		}
	}
}
