/*
 * Holds the CardLock reply, which declares no data fields of its own. ParseResponse only reports
 * through the parse helper or SetException.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class CardLockResponse : ServerWebResponse
{


	public CardLockResponse()
		: base()
	{

		__type = "CardLock";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator e = ServerResponseParseHelper.ParseClass_CardLockResponse(dictionary, this);
		while (true) {
			try {
				if (!e.MoveNext()) {
					break;
				}
			}
			catch (Exception ex) {
				SetException(ex);
				break;
			}
			yield return e;
		}
	}
}
