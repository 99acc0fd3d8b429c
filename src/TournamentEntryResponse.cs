/*
 * Holds the reply to TournamentEntry, which has no data fields; ParseResponse steps the parse
 * helper and records any exception with SetException.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;


public class TournamentEntryResponse : ServerWebResponse
{
	//コンストラクタ
	public TournamentEntryResponse()
	{
		__type = "TournamentEntry";
	}

    //パース処理
    override public IEnumerator ParseResponse(Dictionary<string, object> dictionary)
    {
        IEnumerator e = ServerResponseParseHelper.ParseClass_TournamentEntryResponse(dictionary, this);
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
