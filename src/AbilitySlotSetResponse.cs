/*
 * Holds the AbilitySlotSet reply. card_data starts as an empty CardData, and ParseResponse fills
 * it by stepping ServerResponseParseHelper's parse one move at a time.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class AbilitySlotSetResponse : ServerWebResponse
{
	public CardData card_data;


	public AbilitySlotSetResponse()
		: base()
	{
		card_data = new CardData();

		__type = "AbilitySlotSet";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator e = ServerResponseParseHelper.ParseClass_AbilitySlotSetResponse(dictionary, this);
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
