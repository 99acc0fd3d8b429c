/*
 * Receives the helper list as a FriendData array through
 * ServerResponseParseHelper.ParseClass_UserHelpResponse, using the shared step-and-catch wrapper.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/*
助っ人一覧取得
	*/
public class UserHelpResponse : ServerWebResponse
{
	public FriendData[] helper_list;
	public UserHelpResponse()
		: base()
	{
		// This is null on a fresh instance, so check it before iterating.
		helper_list = null;
		__type = "UserHelp";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator parseFunc = ServerResponseParseHelper.ParseClass_UserHelpResponse(dictionary, this);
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
