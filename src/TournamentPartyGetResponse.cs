/*
 * Holds the TournamentPartyGet result: the cost limit, the party and the card list. cost_max
 * starts at 0 and party as an empty instance. card_list starts as null until the parse helper that
 * ParseResponse steps assigns it, and any exception is stored through SetException.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;


public class TournamentPartyGetResponse : ServerWebResponse
{
	//レスポンスメンバー変数
	//	Int32						cost_max
	public int cost_max;
	//	TournamentPartyData			party
	public TournamentPartyData party;
	//	CardData[]	card_list
	public CardData[] card_list;

	//コンストラクタ
	public TournamentPartyGetResponse()
	{
		cost_max = 0;
		party = new TournamentPartyData();
		card_list = null;

		__type = "TournamentPartyGet";
	}

    //パース処理
    override public IEnumerator ParseResponse(Dictionary<string, object> dictionary)
    {
        IEnumerator e = ServerResponseParseHelper.ParseClass_TournamentPartyGetResponse(dictionary, this);
        while (true)
        {
            try
            {
                if(!e.MoveNext()) break;
            }
            catch (Exception ex2)
            {
                SetException(ex2);
                break;
            }

            yield return e;
        }
    }
};
