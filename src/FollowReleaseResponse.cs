/*
 * Carries the follow_num and follower_num counts returned after a release, both zero until parsed.
 * They are filled through ServerResponseParseHelper.ParseClass_FollowReleaseResponse, and an
 * exception raised while parsing is handed to SetException and ends the loop.
 */
using System;
using System.Collections;
using System.Collections.Generic;

//推したプレイヤーを解除する
public class FollowReleaseResponse : ServerWebResponse
{
	public int follow_num;
	public int follower_num;
	public FollowReleaseResponse()
		: base()
	{
		follow_num = 0;
		follower_num = 0;
		__type = "FollowRelease";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator parseFunc = ServerResponseParseHelper.ParseClass_FollowReleaseResponse(dictionary, this);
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
