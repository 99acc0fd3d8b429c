/*
 * Makes no server request. OnEnter calls _requestSuccess directly with a null response, which
 * builds 100 TournamentRecord entries from the loop index and then finishes the action.
 */
using System.Collections.Generic;
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.Tournament
{
    [ ActionCategory( "Tournament" )]
    public class TournamentGetRecordConnection : ellania.State.ConnectionLauncherDesableState
    {
        public override void OnEnter()
        {
            _requestSuccess( null );
        }

        protected override void _requestSuccess( ServerWebResponse in_response )
        {
            List<TournamentRecord> list = new List<TournamentRecord>();
            for ( int i = 0; i < 100; ++i )
            {
                TournamentRecord record = new TournamentRecord();
                record.round_name = "らうんどなんちゃら";
                record.time = "8/13 16:52";
                // Values cycle with the index. For example, i = 5 gives battle_type 1, result 2,
                // transaction_id 500 and a rival name ending in "@5".
                record.battle_type = i % 2;
                record.result = i % 3;
                record.rival_name = "らいばるねーむ@" + i;
                record.transaction_id = i * 100;
                list.Add( record );
            }
            Finish();
        }
    }
}
