/*
 * Holds the followed entry plus the new follow and follower counts, filled by
 * ServerResponseParseHelper.ParseClass_FollowResponse through the shared step-and-catch wrapper.
 */
using System.Collections;
using System.Collections.Generic;

/*
推した時に呼ぶやつ
	*/
public class FollowResponse : ServerWebResponse
{
	public FriendData follow;
	public int follow_num;
	public int follower_num;
	public FollowResponse()
		: base()
	{
		// Unlike the list responses, this single FriendData starts as a new object, so a fresh
		// instance does not hold null here.
		follow = new FriendData();
		follow_num = 0;
		follower_num = 0;
		__type = "Follow";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator parseFunc = ServerResponseParseHelper.ParseClass_FollowResponse(dictionary, this);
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
