/*
 * Holds the reply to a TutorialStatus request, which adds no fields. ParseResponse steps the
 * generated parser and passes any thrown exception to SetException.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// レスポンスのユーザーデータ形式
public class TutorialStatusResponse : ServerWebResponse
{
	public TutorialStatusResponse()
	{
		this.__type = "TutorialStatus";
	}
	public override IEnumerator ParseResponse(Dictionary<String, System.Object> dictionary)
	{
		IEnumerator IEnm = ServerResponseParseHelper.ParseClass_TutorialStatusResponse(dictionary, this);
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
