/*
 * Holds the CardSell reply. The card list starts null and the four money and ring amounts start at
 * zero until the parse helper sets them.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class CardSellResponse : ServerWebResponse
{
	public CardData[] card_list;
	public int get_money;
	public int get_ring;
	public int total_money;
	public int total_ring;


	public CardSellResponse()
		: base()
	{
		card_list = null;
		get_money = 0;
		get_ring = 0;
		total_money = 0;
		total_ring = 0;

		__type = "CardSell";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator e = ServerResponseParseHelper.ParseClass_CardSellResponse(dictionary, this);
		// A throw from the helper is caught, recorded with SetException, and stops parsing.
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
