/*
 * Holds the TournamentDetail result in seven fields covering the tournament, the tournament party,
 * quest parties, cards, user data, cost limit and round battle count. The parse helper stepped by
 * ParseResponse fills them, and any exception is stored through SetException.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;


public class TournamentDetailResponse : ServerWebResponse
{
	//レスポンスメンバー変数
	//	TournamentDetail	tournament_detail
	public TournamentDetail tournament_detail;
	//	Int32	cost_max
	public int cost_max;
	//	TournamentPartyData	tournament_party
	public TournamentPartyData tournament_party;
	//	PartyData[]	quest_party_list
	public PartyData[] quest_party_list;
	//	CardData[]	card_list
	public CardData[] card_list;
	//	TournamentUserData	tournament_user_data
	public TournamentUserData tournament_user_data;
	//	Int32	round_battle_num
	public int round_battle_num;

	//コンストラクタ
	public TournamentDetailResponse()
	{
		tournament_detail = new TournamentDetail();
		// The int fields default to 0, which cannot be told apart from a 0 sent by the server.
		cost_max = 0;
		tournament_party = new TournamentPartyData();
		// The two arrays start as null, while the three object fields start as empty instances, so
		// only the arrays need a null check if the helper leaves them unset.
		quest_party_list = null;
		card_list = null;
		tournament_user_data = new TournamentUserData();
		round_battle_num = 0;

		__type = "TournamentDetail";
	}

    //パース処理
    override public IEnumerator ParseResponse(Dictionary<string, object> dictionary)
    {
        IEnumerator e = ServerResponseParseHelper.ParseClass_TournamentDetailResponse(dictionary, this);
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
