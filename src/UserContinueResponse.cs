/*
 * Receives the reply to a UserContinue request as three ints. The parser that ParseResponse steps
 * through fills them, and any exception it throws is recorded through SetException.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// レスポンスのユーザーデータ形式
public class UserContinueResponse : ServerWebResponse
{
	public int battlepiece_drop_rate;
	public int cp_num;
	public int item_num;

	public UserContinueResponse()
	{
		// All three counts start at 0, which is what remains if the parser leaves them unset.
		this.battlepiece_drop_rate = 0;
		this.cp_num = 0;
		this.item_num = 0;

		this.__type = "UserContinue";
	}
	public override IEnumerator ParseResponse(Dictionary<String, System.Object> dictionary)
	{
		IEnumerator IEnm = ServerResponseParseHelper.ParseClass_UserContinueResponse(dictionary, this);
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
