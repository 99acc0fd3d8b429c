/*
 * Holds the CardComposeSimulate reply. The before and after cards start as empty CardData, and
 * both experience gains start at zero until the parse helper fills them.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class CardComposeSimulateResponse : ServerWebResponse
{
	public CardData before_data;
	public CardData after_data;
	public int add_exp;
	public int add_friendship_exp;


	public CardComposeSimulateResponse()
		: base()
	{
		before_data = new CardData();
		after_data = new CardData();
		add_exp = 0;
		add_friendship_exp = 0;

		__type = "CardComposeSimulate";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator e = ServerResponseParseHelper.ParseClass_CardComposeSimulateResponse(dictionary, this);
		// A failing parse step is caught, recorded by SetException, and stops the loop. The
		// exception does not escape to the caller.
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
