/*
 * Holds the CardEvolve reply. The card list starts null, money starts at zero, and the before and
 * after cards start empty until parsed.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class CardEvolveResponse : ServerWebResponse
{
	public CardData[] card_list;
	public int money;
	public CardData before_data;
	public CardData after_data;


	public CardEvolveResponse()
		: base()
	{
		card_list = null;
		money = 0;
		before_data = new CardData();
		after_data = new CardData();

		__type = "CardEvolve";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator e = ServerResponseParseHelper.ParseClass_CardEvolveResponse(dictionary, this);
		// Parsing moves only as far as the caller pumps this iterator. A throw ends it after
		// SetException records the error.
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
