/*
 * Receives a single FriendData result through
 * ServerResponseParseHelper.ParseClass_FriendSearchResponse, using the shared wrapper that routes
 * parse exceptions to SetException.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/*
フレンド検索
	*/
public class FriendSearchResponse : ServerWebResponse
{
	public FriendData friend;
	public FriendSearchResponse()
		: base()
	{
		// This starts as a new FriendData rather than null.
		friend = new FriendData();
		__type = "FriendSearch";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator parseFunc = ServerResponseParseHelper.ParseClass_FriendSearchResponse(dictionary, this);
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
