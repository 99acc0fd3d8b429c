/*
 * Holds the CardCompose reply. The card list starts null, result and money start at zero, and the
 * before card, after card and quest info start as empty objects until parsed.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class CardComposeResponse : ServerWebResponse
{
	public CardData[] card_list;
	public SByte result;
	public int money;
	public CardData before_data;
	public CardData after_data;
	public QuestShowInfo open_character_quest;


	public CardComposeResponse()
		: base()
	{
		card_list = null;
		result = 0;
		money = 0;
		before_data = new CardData();
		after_data = new CardData();
		open_character_quest = new QuestShowInfo();

		__type = "CardCompose";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator e = ServerResponseParseHelper.ParseClass_CardComposeResponse(dictionary, this);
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
			// What is yielded is the inner enumerator object itself, not e.Current, so a caller
			// driving this loop receives e at each step.
			yield return e;
		}
	}
}
