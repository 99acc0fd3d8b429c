/*
 * Receives the follower list as a FriendData array through
 * ServerResponseParseHelper.ParseClass_FollowerListResponse, wrapped so that any parse exception
 * goes to SetException.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/*
　フォロワーの一覧を取得します。
   */
public class FollowerListResponse : ServerWebResponse
{
	public FriendData[] follower_list;
	public FollowerListResponse()
		: base()
	{
		// This stays null until parsing assigns it, so callers must check before iterating.
		follower_list = null;
		__type = "FollowerList";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator parseFunc = ServerResponseParseHelper.ParseClass_FollowerListResponse(dictionary, this);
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
