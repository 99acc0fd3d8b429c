/*
 * Receives the reply to a UserRecoverTp request as a single int. The parser stepped by
 * ParseResponse fills it, and a thrown exception goes to SetException.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// レスポンスのユーザーデータ形式
public class UserRecoverTpResponse : ServerWebResponse
{
	public int val;

	public UserRecoverTpResponse()
	{
		// val starts at 0 and keeps that value if the parser leaves it unset.
		this.val = 0;

		this.__type = "UserRecoverTp";
	}
	public override IEnumerator ParseResponse(Dictionary<String, System.Object> dictionary)
	{
		IEnumerator IEnm = ServerResponseParseHelper.ParseClass_UserRecoverTpResponse(dictionary, this);
		do
		{
			try
			{
				if (IEnm.MoveNext() == false) break;
			}
			catch(Exception e)
			{
				SetException(e);
				break;
			}
			yield return IEnm;
		}
		while (true);
			yield break;
	}
}
