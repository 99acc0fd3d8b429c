/*
 * Holds the reply to a TournamentReward request, which adds no fields of its own. ParseResponse
 * steps the generated parser one MoveNext at a time. If a step throws, the exception goes to
 * SetException and parsing stops.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// レスポンスのユーザーデータ形式
public class TournamentRewardResponse : ServerWebResponse
{
	public TournamentRewardResponse()
	{
		this.__type = "TournamentReward";
	}
	public override IEnumerator ParseResponse(Dictionary<String, System.Object> dictionary)
	{
		IEnumerator IEnm = ServerResponseParseHelper.ParseClass_TournamentRewardResponse(dictionary, this);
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
