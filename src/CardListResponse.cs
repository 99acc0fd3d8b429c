/*
 * Holds the CardList reply. card_list and party_list both start as null rather than empty arrays,
 * so readers must check for null.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class CardListResponse : ServerWebResponse
{
	public CardData[] card_list;
	public PartyData[] party_list;


	public CardListResponse()
		: base()
	{
		card_list = null;
		party_list = null;

		__type = "CardList";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator e = ServerResponseParseHelper.ParseClass_CardListResponse(dictionary, this);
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
