/*
 * Receives the reply to a UserRecoverBp request as two ints. The parser stepped by ParseResponse
 * fills them, and thrown exceptions go to SetException.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// レスポンスのユーザーデータ形式
public class UserRecoverBpResponse : ServerWebResponse
{
	public int val;
	public int cp_num;

	public UserRecoverBpResponse()
	{
		// val and cp_num start at 0 and keep that value until the parser fills them.
		this.val = 0;
		this.cp_num = 0;

		this.__type = "UserRecoverBp";
	}
	public override IEnumerator ParseResponse(Dictionary<String, System.Object> dictionary)
	{
		IEnumerator IEnm = ServerResponseParseHelper.ParseClass_UserRecoverBpResponse(dictionary, this);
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
